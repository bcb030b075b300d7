/*
 * Runs the app host against a local web API server that reads a temporary users file, driving it
 * only through text commands and reading back what the "show" command prints. xUnit builds a new
 * instance for each test, so every test gets its own temporary folder, users file and running
 * server, and Dispose removes them afterwards. Start launches a host in web-service mode with the
 * server's URL format, Login types credentials and clicks the button, and Screen polls the printed
 * screen until the expected text appears.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// J2: DataService against the replacement web API (stubs/Server), started in-process, through the host.
public class WebServiceTests : IDisposable
{
    /// <summary>
    /// Holds the users file, the host's data folder and the log file the server writes.
    /// </summary>
    readonly string dir = Directory.CreateTempSubdirectory("webservice").FullName;
    readonly StringWriter output = new StringWriter();
    readonly ApiServer server;
    string Users => Path.Combine(dir, "users.txt");

    public WebServiceTests()
    {
        // One user line whose last field is the block progress that the first test expects the
        // server to rewrite.
        File.WriteAllText(Users, "# test users\nann@example.org;secret;Ann;1;1,0,0,0,0,0\n");
        server = new ApiServer(0, Users);
        server.Start();
    }

    public void Dispose()
    {
        server.Dispose();
        Directory.Delete(dir, true);
    }

    CommandReader Start() =>
        new CommandReader(new[] { "--service", "web", "--url", server.UrlFormat, "--data", Path.Combine(dir, "data") }, output);

    // The screen once it holds text: replies take real time, so frames run until then (5 s at most).
    string Screen(CommandReader host, string text = "")
    {
        for (var i = 0; ; i++)
        {
            // Clearing the shared writer first leaves only this frame's "show" output in the
            // screen.
            output.GetStringBuilder().Clear();
            host.Execute("show");
            var screen = output.ToString();
            // With the default empty text, Contains is always true, so the first frame is
            // returned; otherwise frames i = 0 to 50 run, each followed by a 0.1 s wait.
            if (screen.Contains(text) || i == 50) return screen;
            host.Execute("wait 0.1");
        }
    }

    CommandReader Login(string password)
    {
        var host = Start();
        host.Execute("type LoginMenu/LoginPanel/UsernameInputField ann@example.org");
        host.Execute("type LoginMenu/LoginPanel/PasswordInputField " + password);
        host.Execute("click LoginMenu/LoginPanel/LoginButton");
        return host;
    }

    [Fact]
    public void LoginIsRestoredAtTheNextStartAndRoundsReachTheServer()
    {
        Assert.Contains("StartMenu/Button_Logout", Screen(Login("secret"), "StartMenu/"));

        var host = Start();
        // No login is typed here, so the start menu comes only from the login kept from the
        // previous host.
        Assert.Contains("StartMenu/Button_Logout", Screen(host));
        var user = App.model.currentUser;
        Assert.Equal((UserPerspective.AlloCentric, "1,0,0,0,0,0"), (user.perspective, string.Join(",", user.blockProgress)));

        // As Controller.CompleteRound reports a round and a passed block.
        var done = 0;
        App.service.LogResult(user.token, 3, 0, 1, 12.5f, 4, "scene: x;\tparam: 2;", () => done++);
        App.service.Progress(user.token, new[] { 2, 0, 0, 0, 0, 0 }, () => done++);
        // Waits until both callbacks have run, or for 50 waits of 0.1 s.
        for (var i = 0; done < 2 && i < 50; i++) host.Execute("wait 0.1");
        Assert.Contains("ann@example.org;secret;Ann;1;2,0,0,0,0,0", File.ReadAllText(Users));
        // The tab inside the message reaches the log as a space, keeping the tab-separated fields
        // apart.
        Assert.EndsWith("\tann@example.org\t3\t0\t1\t12.5\t4\tscene: x; param: 2;\n", File.ReadAllText(Path.Combine(dir, "log.txt")));
    }

    [Fact]
    public void WrongPasswordLogoutStaleTokenAndNoServerLeadToTheLoginPage()
    {
        var screen = Screen(Login("wrong"), "ErrorPanel/");
        Assert.Contains("ErrorPanel/Panel/Message: Geen geldige login gegevens. Controleer je email adres en wachtwoord.", screen);
        Assert.DoesNotContain("StartMenu/", screen);

        var host = Login("secret");
        Screen(host, "StartMenu/");
        host.Execute("click StartMenu/Button_Logout");
        screen = Screen(host);
        Assert.Contains("LoginMenu/LoginPanel/LoginButton", screen);
        Assert.DoesNotContain("StartMenu/", screen);
        // A fresh host after logout shows the login page, so logout also dropped the kept login.
        Assert.Contains("LoginMenu/LoginPanel/LoginButton", Screen(Start()));

        // A token the server no longer knows (it restarted) also asks for a login.
        PlayerPrefs.SetString("token", "stale");
        // The persisted token is now one the server never issued.
        screen = Screen(Start());
        Assert.Contains("LoginMenu/LoginPanel/LoginButton", screen);
        Assert.DoesNotContain("ErrorPanel/", screen);

        // An unreachable server: the login page, and a login shows the network error.
        server.Dispose();
        screen = Screen(Login("secret"), "ErrorPanel/");
        Assert.Contains("LoginMenu/LoginPanel/LoginButton", screen);
        Assert.Contains("ErrorPanel/Panel/Message: Connection refused", screen);

        // A server that answers with a plain text error page: the login page, and a login shows its status.
        using var page = new HttpListener();
        // Listening on the stopped server's port makes the host's unchanged URL reach this
        // listener.
        page.Prefixes.Add("http://127.0.0.1:" + server.Port + "/");
        page.Start();
        Task.Run(async () => {
            while (true)
            {
                var response = (await page.GetContextAsync()).Response;
                response.StatusCode = 404;
                response.OutputStream.Write(Encoding.UTF8.GetBytes("404 page not found"));
                response.Close();
            }
        });
        screen = Screen(Login("secret"), "ErrorPanel/");
        Assert.Contains("LoginMenu/LoginPanel/LoginButton", screen);
        Assert.Contains("ErrorPanel/Panel/Message: 404 Not Found", screen);
    }
}
