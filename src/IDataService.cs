/*
 * Backend contract for session restore, login and logout, and uploading progress and per-round
 * results, with completion reported through callbacks.
 */
using System;

public interface IDataService
{
    string name { get; }
    void RestoreSession(Action<bool, string> onResult);
    void Login(string username, string password, Action<bool, string> onResult);
    void Logout();
    void Progress(string usercode, int[] progress, Action onComplete);
    void LogResult(string usercode, int challenge, int block, int round, float duration, int coins, string details, Action onComplete);
}
