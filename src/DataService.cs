using System;
using System.Collections;
using System.Text;
using Common.Json;
using UnityEngine;

public class DataService : MonoBehaviour, IDataService
{
    public string urlFormat = "https://service.example/api/{0}.json";
    
    private void Awake()
    {
        // The first instance registers itself and survives scene loads, while a later copy hands
        // its game object to ExtensionMethods.Destroy, so App.service keeps the first one.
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

    public void RestoreSession(Action<bool, string> onResult)
    {
        // With no stored token nothing is sent, and the callback gets NOT_LOGGED_IN at once.
        if (PlayerPrefs.HasKey("token"))
        {
            var token = PlayerPrefs.GetString("token");
            
            var www = @get("users/get/" + token);
            
            // The user is rebuilt from the reply, but the token kept is the stored one, not one
            // from the reply.
            request<LoginResult>(www, result => {
                
                App.model.currentUser = new User
                {
                    name = result.name,
                    email = result.email,
                    token = token,
                    perspective = (UserPerspective)result.perspective,
                    blockProgress = unpack(result.progress)
                };
                onResult(true, string.Empty);
            }, error => {
                onResult(false, error);
            });
        }
        else
        {
            onResult(false, "NOT_LOGGED_IN");
        }
    }

    public void Logout()
    {
        PlayerPrefs.DeleteKey("token");
        App.model.currentUser = null;
        App.model.currentSession = null;
        App.model.currentChallenge = null;
    }
    
    public void Login(string email, string password, Action<bool, string> onComplete)
    {
        var www = post("users/login", "data[User][email]", email, "data[User][password]", password);
        
        Debug.Log(www);
        
        request<LoginResult>(www, data => {
            App.model.currentUser = new User
            {
                email = email,
                name = data.name,
                token = data.token,
                perspective = (UserPerspective)data.perspective,
                blockProgress = unpack(data.progress)
            };
            // Saving the token here is what lets RestoreSession find a session on a later start.
            PlayerPrefs.SetString("token", data.token);
            onComplete(true, string.Empty);
        }, error => {
            onComplete(false, error);
        });
    }

    public void Progress(string usercode, int[] progress, Action onComplete)
    {
        // For example, {1,0,2,0,0,0} is sent as the string "1,0,2,0,0,0". On failure the error
        // goes only to Debug.LogWarning and onComplete is not called.
        var www = post("users/updateProgress/" + usercode, "data[User][progress]", pack(progress));
        request<object>(www, data => {
            onComplete();
        }, Debug.LogWarning);
    }

    public void LogResult(string usercode, int challenge, int block, int round, float duration, int coins, string details, Action onComplete)
    {
        var www = post("users/log/" + usercode, 
            "data[Log][challenge_id] ", challenge, 
            "data[Log][blockindex]", block, 
            "data[Log][roundindex]", round, 
            "data[Log][duration]", duration,
            "data[Log][coins]", coins, 
            "data[Log][details]", details );
        
        request<object>(www, data => {
            onComplete();
        }, Debug.LogWarning);
    }

    private WWW post(string page, params object[] values)
    {
        return new WWW(makeurl(page), makeform(values));
    }
    
    private WWW get(string page, params object[] values)
    {
        return new WWW(makeurl(page, values));
    }

    private WWWForm makeform(params object[] values)
    {
        var form = new WWWForm();
        // Names sit at even indices and values at odd ones, so a trailing odd value is dropped and
        // a null value is sent as an empty string: ("a", 1, "b") adds only a=1.
        for (var i = 1; i < values.Length; i += 2)
            form.AddField(values[i - 1].ToString(), values[i] == null ? string.Empty : values[i].ToString());

        return form;
    }

    private string makeurl(string page, params object[] values)
    {
        var sb = new StringBuilder();
        sb.AppendFormat(urlFormat, page);

        // The first parameter opens with ? and each later one with &.
        char symbol = '?';

        for (var i = 1; i < values.Length; i += 2)
        {
            // An array repeats its key with [] for each element: key ids with {3,4} gives
            // ?ids[]=3&ids[]=4. Keys are appended as they are, and only values are escaped.
            var array = values[i] as Array;
            
            if (array != null)
            {
                foreach (var value in array)
                {
                    sb.Append(symbol);
                    symbol = '&';
                    sb.Append(values[i - 1]);
                    sb.Append("[]=");
                    sb.Append(WWW.EscapeURL(value == null ? string.Empty : value.ToString()));
                }
            }
            else
            {
                sb.Append(symbol);
                symbol = '&';

                sb.Append(values[i - 1]);
                sb.Append('=');
                sb.Append(WWW.EscapeURL(values[i] == null ? string.Empty : values[i].ToString()));
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// onFail runs on transport errors, and with "INVALID_DATA" for a reply that parses to nothing
    /// or throws, which is also logged.
    /// </summary>
    private void request<T>(WWW www, Action<T> onResult, Action<string> onFail) where T : class
    {
        StartCoroutine(http(www, result => {
            // A successful reply with null text calls neither onResult nor onFail.
            if (result != null)
            {
                T data = null;
                try {
                    var dictionary = JSON.Deserialize(result);
                    data = JSON.Map<T>(dictionary);
                }
                catch (Exception ex)
                {
                    Debug.LogErrorFormat("parse error: {0} at {1}, data:\n{2}", ex.Message, www.url, result);
                }
                if (data == null)
                {
                    Debug.LogErrorFormat("invalid data from {0}, data:\n{1}", www.url, result);
                    onFail("INVALID_DATA");
                }
                else
                {
                    onResult(data);
                }
            }
        }, (error, result) => {
            Debug.LogWarningFormat("network error: {0} at {1}\n{2}", error, www.url, result);
            // The error body is expected to be JSON with an error field; any other body (none, a
            // plain text or HTML page) reports the network error itself.
            ErrorResult data = null;
            try {
                var dictionary = JSON.Deserialize(result);
                data = JSON.Map<ErrorResult>(dictionary);
            }
            catch (Exception) {}
            onFail(data == null ? error : data.error);
        }));
    }

    private IEnumerator http(WWW www, Action<string> onComplete, Action<string, string> onFail)
    {
        yield return www;
        // A null error means success. On an error the body is still passed along, because the
        // error handler tries to read an error field from it.
        if (www.error == null)
        {
            onComplete(www.text);
        }
        else
        {
            onFail(www.error, www.text);
        }
    }

    /// <summary>
    /// Any string that does not split into exactly six parts gives six zeros, and "3,1,0,0,0,2"
    /// gives {3,1,0,0,0,2}. Int32.Parse throws on a non-numeric part.
    /// </summary>
    private static int[] unpack(String s)
    {
        var a = new int[6];
        var x = s.Split(',');
        if (x.Length == 6)
        {
            for (int i = 0; i < x.Length; i++)
            {
                a[i] = Int32.Parse(x[i]);
            }
        }
        return a;
    }

    private static string pack(int[] a)
    {
        string x = string.Empty;
        // Commas go only between values, so {5} gives "5" and an empty array gives an empty
        // string.
        for (int i = 0; i < a.Length; i++)
        {
            if (i > 0) x += ",";
            x += a[i].ToString();
        }
        return x;
    }
}

/// <summary>
/// Reply shape for login and session restore: perspective is cast to UserPerspective and progress
/// is unpacked.
/// </summary>
internal class LoginResult
{
    public string email;
    public string name;
    public int perspective;
    public string progress;
    public string token;
}

/// <summary>
/// Shape of a failed reply's body, of which only error is read.
/// </summary>
internal class ErrorResult
{
    public bool result;
    public string error;
}
