using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

// Test helper: the start (CommandReader) in a fresh data folder, with what it prints and logs.
public sealed class TestHost : IDisposable
{
    public readonly string Data = Path.Combine(Path.GetTempPath(), "hosttest-" + Guid.NewGuid().ToString("N"));
    public readonly StringWriter Output = new StringWriter();
    public readonly List<string> Logs = new List<string>();   // every Debug message, as logged
    public CommandReader Reader { get; private set; }

    public TestHost()
    {
        Directory.CreateDirectory(Data);
        Application.logMessageReceived += OnLog;
    }

    /// <summary>Starts (again) on the same data folder, as the next run of the program would.</summary>
    public TestHost Start(params string[] args)
    {
        Reader = new CommandReader(args.Concat(new[] { "--data", Data }).ToArray(), Output);
        return this;
    }

    /// <summary>Runs the commands; returns what they printed.</summary>
    public string Run(params string[] commands)
    {
        var from = Output.GetStringBuilder().Length;
        foreach (var command in commands) Reader.Execute(command);
        return Output.ToString().Substring(from);
    }

    public string Show() => Run("show");

    /// <summary>The visible pages (canvas children), comma-separated.</summary>
    public string Page => string.Join(",", UnityEngine.Object.FindObjectOfType<Canvas>().transform
        .Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));

    public string DataFile(string relative) => Path.Combine(Data, relative);

    public int Count(string log) => Logs.Count(l => l == log);

    private void OnLog(string condition, string stackTrace, LogType type) => Logs.Add(condition);

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        try { Directory.Delete(Data, true); } catch (IOException) { }
    }
}

// Test helper for tests that build their own objects: the engine reset on a temp folder, and every
// Debug message since then as "<LogType>: <message>".
public static class EngineLog
{
    public static readonly List<string> Lines = new List<string>();

    static EngineLog() => Application.logMessageReceived += (c, s, t) => Lines.Add(t + ": " + c);

    public static string Reset(string folder)
    {
        var dir = Path.Combine(Path.GetTempPath(), folder);
        Engine.Reset(dir);
        Lines.Clear();
        return dir;
    }
}
