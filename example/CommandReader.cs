// The start's command reader: it does the Unity player's part (loads the scenes, runs frames, feeds
// input) and reads typed commands, one a line. The tests drive it too.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class CommandReader
{
    /// <summary>Game time run after each command, so that what it started settles.</summary>
    public const float Settle = 0.1f;

    public const string Usage = "usage: [--service local|mock|web] [--url FORMAT] [--data DIR]";
    public const string Commands = "commands: click PATH, type PATH TEXT, key NAME, goto NAME, turn DEGREES, wait SECONDS, show, quit";

    private readonly TextWriter output;
    // The web service waits for real requests, so its frames take real time as in the player.
    private readonly bool realTime;

    public CommandReader(string[] args, TextWriter output)
    {
        this.output = output;
        string service = "local", url = null, data = Path.Combine(Directory.GetCurrentDirectory(), "data");
        for (var i = 0; i < args.Length; i += 2)
        {
            var value = i + 1 < args.Length ? args[i + 1] : throw new ArgumentException(Usage);
            switch (args[i])
            {
                case "--service": service = value; break;
                case "--url": url = value; break;
                case "--data": data = value; break;
                default: throw new ArgumentException(Usage);
            }
        }
        if (service != "local" && service != "mock" && service != "web") throw new ArgumentException(Usage);
        realTime = service == "web";

        ResetGameStatics();
        Engine.Reset(Path.GetFullPath(data));
        Engine.RegisterScene("Main", () => MainScene.Build(service, url));
        TrainingScenes.RegisterAll();
        SceneManager.LoadScene("Main");

        // The first page shows once the service has answered whether a session can be restored.
        for (var frames = 0; frames < 300 && !PageShown(); frames++) Frames(Engine.FrameTime);
    }

    /// <summary>Reads commands until quit, the game quits, or the input ends.</summary>
    public void Run(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null && Execute(line)) { }
    }

    /// <summary>Runs one command; false once the game or the user quit.</summary>
    public bool Execute(string line)
    {
        var parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0 || parts[0].StartsWith("#")) return !Application.quitRequested;
        var arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "click": Click(arg); break;
            case "type": Enter(arg); break;
            case "key": Key(arg); break;
            case "goto": Goto(arg); break;
            case "turn": Turn(arg); break;
            case "wait":
                if (TryNumber(arg, out var seconds)) Frames(seconds);
                return !Application.quitRequested;
            case "show": Show(); return !Application.quitRequested;
            case "quit": return false;
            default: output.WriteLine("unknown command: " + parts[0] + "; " + Commands); return !Application.quitRequested;
        }
        Frames(Settle);
        return !Application.quitRequested;
    }

    private void Click(string path)
    {
        var go = Element(path);
        var button = go?.GetComponent<Button>();
        if (go == null) return;
        if (button == null) output.WriteLine("click: " + path + " is not a button");
        else if (!button.interactable) output.WriteLine("click: " + path + " is locked");
        else Safely(() => button.OnPointerClick(new PointerEventData()));
    }

    private void Enter(string arg)
    {
        var space = arg.IndexOf(' ');
        var path = space < 0 ? arg : arg.Substring(0, space);
        var go = Element(path);
        var field = go?.GetComponent<InputField>();
        if (go == null) return;
        if (field == null) output.WriteLine("type: " + path + " is not an input field");
        else if (!field.interactable) output.WriteLine("type: " + path + " is locked");
        else Safely(() =>
        {
            field.text = space < 0 ? "" : arg.Substring(space + 1);
            field.DeactivateInputField();
        });
    }

    private void Key(string name)
    {
        if (Enum.TryParse(name, true, out KeyCode key) && !int.TryParse(name, out _)) Engine.PressKey(key);
        else output.WriteLine("key: unknown key " + name);
    }

    private void Goto(string name)
    {
        var player = Player("goto");
        if (player == null) return;
        var target = GameObject.Find(name);
        if (target == null) output.WriteLine("goto: no active object " + name);
        else if (!player.Walk(target.transform.position)) output.WriteLine("goto: the player cannot walk now");
    }

    private void Turn(string degrees)
    {
        var player = Player("turn");
        if (player != null && TryNumber(degrees, out var angle) && !player.Turn(angle))
            output.WriteLine("turn: the player cannot turn now");
    }

    /// <summary>
    /// Prints each visible element under the canvas that has a Text, InputField or Button, with its
    /// text on one line; a control that cannot be used says "(locked)".
    /// </summary>
    private void Show()
    {
        var canvas = UnityEngine.Object.FindObjectOfType<Canvas>();
        if (canvas != null) Print(canvas.transform, "");
    }

    private void Print(Transform parent, string prefix)
    {
        foreach (Transform child in parent)
        {
            if (!child.gameObject.activeSelf) continue;
            var path = prefix + child.name;
            var field = child.GetComponent<InputField>();
            var text = child.GetComponent<Text>();
            if (field != null || text != null || child.GetComponent<Button>() != null)
            {
                var shown = field != null ? field.text : text != null ? text.text : "";
                var locked = child.GetComponent<Selectable>()?.interactable == false ? " (locked)" : "";
                output.WriteLine(path + ": " + (shown ?? "").Replace("\r", "").Replace("\n", " | ") + locked);
            }
            Print(child, path + "/");
        }
    }

    /// <summary>The visible element at path under the canvas, or null after saying why not.</summary>
    private GameObject Element(string path)
    {
        var canvas = UnityEngine.Object.FindObjectOfType<Canvas>();
        var t = path.Length == 0 || canvas == null ? null : canvas.transform.Find(path);
        if (t == null) output.WriteLine("no element " + path + " under the canvas");
        else if (!t.gameObject.activeInHierarchy) output.WriteLine(path + " is not visible");
        else return t.gameObject;
        return null;
    }

    private FirstPersonController Player(string command)
    {
        var go = GameObject.Find("FPSController(Clone)");
        var player = go == null ? null : go.GetComponent<FirstPersonController>();
        if (player == null) output.WriteLine(command + ": the player is not in play");
        return player;
    }

    private bool TryNumber(string text, out float value)
    {
        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) return true;
        output.WriteLine("not a number: " + text);
        return false;
    }

    /// <summary>An exception in a UI handler is logged and the game goes on, as Unity's event system does.</summary>
    private static void Safely(Action action)
    {
        try { action(); }
        catch (Exception e) { UnityEngine.Debug.LogException(e); }
    }

    private void Frames(float seconds)
    {
        for (var i = (int)Math.Ceiling(seconds / Engine.FrameTime - 1e-4); i > 0; i--)
        {
            Engine.Step();
            if (realTime) Thread.Sleep((int)(Engine.FrameTime * 1000));
        }
    }

    /// <summary>True once the pages are no longer all showing, as they are in the edited scene.</summary>
    private static bool PageShown()
    {
        var canvas = UnityEngine.Object.FindObjectOfType<Canvas>();
        return canvas != null && canvas.transform.Cast<Transform>().Any(t => !t.gameObject.activeSelf);
    }

    /// <summary>
    /// A start is a new player process: every static field of the game's scripts gets its initial
    /// value again (its declared initializer, else the default).
    /// </summary>
    private static void ResetGameStatics()
    {
        foreach (var type in typeof(App).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            // Reflection would not run an initializer twice; a call from emitted code does.
            if (type.TypeInitializer == null) continue;
            var rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, type.Module, true);
            var il = rerun.GetILGenerator();
            il.Emit(OpCodes.Call, type.TypeInitializer);
            il.Emit(OpCodes.Ret);
            ((Action)rerun.CreateDelegate(typeof(Action)))();
        }
    }
}
