using System;
using UnityEngine;

/// <summary>
/// Offline service that reads user data from PlayerPrefs; only Login does anything.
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
        var usr = new User();

        usr.email = username;

        // Saved values are loaded only when the name matches the stored "username"; otherwise the
        // user gets just an email, with a null blockProgress.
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

    public void Progress(string usercode, int[] progress, Action onComplete)
    {
    }

    public void LogResult(string usercode, int challenge, int block, int round, float duration, int coins, string details, Action onComplete)
    {
    }

    public void RestoreSession(Action<bool, string> onResult)
    {
    }

    public void Logout()
    {
    }
}
