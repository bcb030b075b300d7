using System;
using UnityEngine;

/// <summary>
/// Offline service that keeps user data in PlayerPrefs: Login reads what Progress saves.
/// </summary>
public class LocalService : MonoBehaviour, IDataService
{
    private void Awake()
    {
        if (App.service == null)
        {
            App.service = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            ExtensionMethods.Destroy(gameObject);
        }
    }

    /// <summary>
    /// Login always succeeds and ignores the password.
    /// </summary>
    public void Login(string username, string password, Action<bool, string> onResult)
    {
        var usr = new User { blockProgress = new int[6] };

        usr.email = username;

        // Saved values are loaded only when the name matches the stored "username"; otherwise the
        // user gets just an email, with six zeros as blockProgress.
        if (PlayerPrefs.GetString("username") == usr.email)
        {
            // Keys are prefixed with the user name, e.g. "anna_progress0" through "anna_progress5"
            // for the six blocks.
            usr.perspective = (UserPerspective) PlayerPrefs.GetInt(username + "_perspective");
            usr.token = PlayerPrefs.GetString(username + "_usercode");

            // opzoeken progressen
            usr.blockProgress = new int[6];

            usr.blockProgress[0] = PlayerPrefs.GetInt(username + "_progress0");
            usr.blockProgress[1] = PlayerPrefs.GetInt(username + "_progress1");
            usr.blockProgress[2] = PlayerPrefs.GetInt(username + "_progress2");
            usr.blockProgress[3] = PlayerPrefs.GetInt(username + "_progress3");
            usr.blockProgress[4] = PlayerPrefs.GetInt(username + "_progress4");
            usr.blockProgress[5] = PlayerPrefs.GetInt(username + "_progress5");
        }

        App.model.currentUser = usr;
        onResult(true, string.Empty);
    }

    /// <summary>
    /// Saves the user's name as "username" and the six values, so the next login of that name
    /// restores them.
    /// </summary>
    public void Progress(string usercode, int[] progress, Action onComplete)
    {
        var username = App.model.currentUser.email;
        PlayerPrefs.SetString("username", username);
        for (var i = 0; i < progress.Length; i++)
        {
            PlayerPrefs.SetInt(username + "_progress" + i, progress[i]);
        }
        onComplete();
    }

    public void LogResult(string usercode, int challenge, int block, int round, float duration, int coins, string details, Action onComplete)
    {
    }

    /// <summary>
    /// There is no session to restore: reports that nobody is logged in, so the login page shows.
    /// </summary>
    public void RestoreSession(Action<bool, string> onResult)
    {
        onResult(false, "NOT_LOGGED_IN");
    }

    public void Logout()
    {
    }
}
