// Replaces the game's web API (a stand-in): starts ApiServer on 127.0.0.1.
// dotnet run --project stubs/Server -- --port 5080 --users FILE
// Then the game: dotnet run --project example -- --service web --url http://127.0.0.1:5080/api/{0}.json
using System;
using System.IO;
using System.Threading;

static class Program
{
    static int Main(string[] args)
    {
        int port = 5080;
        string users = "users.txt";
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--port") port = int.Parse(args[i + 1]);
            else if (args[i] == "--users") users = args[i + 1];
            else { Console.Error.WriteLine("usage: Server [--port N] [--users FILE]"); return 2; }
        }
        if (!File.Exists(users))
        {
            Console.Error.WriteLine("users file not found: " + Path.GetFullPath(users));
            return 2;
        }
        using (var server = new ApiServer(port, users) { log = Console.Out })
        {
            server.Start();
            Console.WriteLine("listening; game url format: " + server.UrlFormat);
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
        }
        return 0;
    }
}
