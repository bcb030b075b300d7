/*
 * Places gameplay behaviours from Elevator.Behaviours on hand-built objects and advances the
 * engine with Engine.Step. Each test checks the behaviour's effect on transforms, static values,
 * the log or the loaded scene. SpawnPlayer builds the player as an FPSController(Clone) with a
 * FirstPersonCharacter camera child; the billboard, distance and bumper tests react to it. Placed
 * sets fields on an inactive object before activating it, so Awake already sees them. Static
 * values such as DistCalc's and Controller.PercentageOfPath outlive a test, while Setup resets
 * only the engine and the log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Elevator.Behaviours;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

// J21: scene behaviours placed on a few objects, run frame by frame as the host does.
public class SceneBehaviourTests
{
    static List<string> Logs => EngineLog.Lines;
    static void Setup() => EngineLog.Reset("scenetests");

    // The player as Controller spawns it: a clone of the FPSController prefab with its camera child.
    static GameObject SpawnPlayer()
    {
        var prefab = Engine.NewPrefab("FPSController", typeof(FirstPersonController));
        new GameObject("FirstPersonCharacter", typeof(Camera)).transform.SetParent(prefab.transform, false);
        return UnityEngine.Object.Instantiate(prefab);
    }

    // A behaviour whose fields are set before its Awake, as the scene file does.
    static T Placed<T>(string name, Action<T> wire) where T : Component
    {
        var go = new GameObject(name);
        // While the object is inactive, AddComponent does not run Awake; it runs at
        // SetActive(true), after wire.
        go.SetActive(false);
        var c = go.AddComponent<T>();
        wire(c);
        go.SetActive(true);
        return c;
    }

    [Fact]
    public void ObjectsRotateFallBackGetARandomYawOrVanish()
    {
        Setup();
        var rotator = new GameObject("Wheel").AddComponent<Rotator>();
        // After 30 steps the wheel is expected at yaw 90, which matches 90 degrees per second if
        // each Step advances 1/30 second.
        rotator.speed = 90;
        var faller = new GameObject("Box", typeof(fallrestore));
        faller.transform.position = new Vector3(3, -5, 4);
        var low = new GameObject("Low", typeof(fallrestore));
        low.transform.position = new Vector3(0, -1.5f, 0);
        // A fixed seed makes the three random yaws repeatable.
        UnityEngine.Random.InitState(7);
        var spun = Enumerable.Range(0, 3).Select(i =>
        {
            var go = new GameObject("Crate" + i);
            go.transform.rotation = Quaternion.Euler(30, 0, 0);
            go.AddComponent<RandomOrientationOnAwake>();
            return go.transform;
        }).ToList();

        for (int i = 0; i < 30; i++) Engine.Step();
        Assert.True(Quaternion.Angle(Quaternion.Euler(0, 90, 0), rotator.transform.rotation) < 0.01f);
        // The box below the threshold is put back at y 1 with its x and z kept, while the one at
        // -1.5 is left in place.
        Assert.Equal(new Vector3(3, 1, 4), faller.transform.position);
        Assert.Equal(-1.5f, low.transform.position.y);
        // Each crate loses its 30-degree pitch so its up axis is vertical, and all three end with
        // different yaws.
        Assert.All(spun, t => Assert.True(Vector3.Angle(Vector3.up, t.rotation * Vector3.up) < 0.01f));
        Assert.Equal(3, spun.Select(t => Math.Round((t.rotation * Vector3.forward).x, 3)).Distinct().Count());

        var doomed = new GameObject("Doomed");
        doomed.AddComponent<DestroyOnAwake>();
        // The object is destroyed during AddComponent itself; the engine's overloaded == reports a
        // destroyed object as null.
        Assert.True(doomed == null);
        Assert.Null(GameObject.Find("Doomed"));
        Assert.Contains("Log: Destroyed", Logs);
    }

    [Fact]
    public void BillboardFacesThePlayersCameraOnceItExists()
    {
        Setup();
        var board = new GameObject("Sign", typeof(BillBoard_Cam_Facing));
        Engine.Step();
        // Without a player the board keeps its identity rotation and, as the last assertion shows,
        // throws nothing.
        Assert.Equal(Quaternion.identity, board.transform.rotation);

        var player = SpawnPlayer();
        player.transform.rotation = Quaternion.Euler(0, 120, 0);
        player.transform.Find("FirstPersonCharacter").localRotation = Quaternion.Euler(20, 0, 0);
        Engine.Step();
        // The board copies the camera's world rotation: player yaw 120 combined with camera pitch
        // 20.
        Assert.True(Quaternion.Angle(Quaternion.Euler(20, 120, 0), board.transform.rotation) < 0.01f);
        Assert.DoesNotContain(Logs, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void DistanceIsSummedOnceThePlayerAppearsAndTheBarFollowsThePath()
    {
        Setup();
        new GameObject("DistCalc", typeof(DistCalc));
        var bar = new GameObject("Bar");
        bar.transform.localScale = new Vector3(0.3f, 0.2f, 1);
        Placed<DistanceBar>("DistanceBar", d => d.DistanceBarObject = bar);
        Controller.PercentageOfPath = 0.25f;
        Engine.Step();
        // Without a player, distance summing has not started, although the bar already follows
        // PercentageOfPath.
        Assert.False(DistCalc.StartDistCalc);
        Assert.Equal(new Vector3(0.25f, 0.2f, 1), bar.transform.localScale);

        var fpc = SpawnPlayer().GetComponent<FirstPersonController>();
        Engine.Step();
        Assert.True(DistCalc.StartDistCalc);
        Assert.Equal(-0.99f, DistCalc.DistanceTravelled, 3); // the start allowance
        Assert.True(fpc.Walk(new Vector3(3, 0, 0)));
        Engine.Step();
        Assert.True(fpc.Walk(new Vector3(3, 0, 4)));
        Engine.Step();
        // Walking 3 along x and then 4 along z adds 3 + 4 = 7 to the -0.99 start, giving 6.01.
        Assert.Equal(6.01f, DistCalc.DistanceTravelled, 3);

        Controller.PercentageOfPath = 0.5f;
        Engine.Step();
        Assert.Equal(0.5f, bar.transform.localScale.x);
        // Set back to 1 because the value is static and would otherwise carry 0.5 into other
        // tests.
        Controller.PercentageOfPath = 1;
    }

    [Fact]
    public void ABumperLogsOnlyThePlayersHit()
    {
        Setup();
        var bumper = new GameObject("Bumper1", typeof(PlayerCollision));
        // A collision from an object that is not the player logs nothing.
        Engine.SendMessage(bumper, "OnCollisionEnter", new Collision(new GameObject("Ball")));
        Assert.DoesNotContain("Log: bumper1hit", Logs);
        Engine.SendMessage(bumper, "OnCollisionEnter", new Collision(SpawnPlayer()));
        Assert.Contains("Log: bumper1hit", Logs);
    }

    [Fact]
    public void LoadersInstantiateTheMenuLoadAScenesAndOpenAURL()
    {
        Setup();
        var menu = Engine.NewPrefab("Menu");
        // The menu clone exists right after activation, without a Step, so it is created in Awake.
        Placed<MenuSceneLoader>("Loader", l => l.menuUI = menu);
        Assert.NotNull(GameObject.Find("Menu(Clone)"));

        Engine.RegisterScene("Start", () => new GameObject("Links", typeof(SceneAndURLLoader)));
        Engine.RegisterScene("Next", () => new GameObject("NextRoot"));
        SceneManager.LoadScene("Start");
        Engine.Step();
        var links = UnityEngine.Object.FindObjectOfType<SceneAndURLLoader>();
        links.LoadURL("https://example.org/help");
        Assert.Contains("Log: OpenURL https://example.org/help", Logs);
        // Loading Next replaces Start after the Step: Links is gone and Next becomes the active
        // scene.
        links.SceneLoad("Next");
        Engine.Step();
        Assert.NotNull(GameObject.Find("NextRoot"));
        Assert.Null(GameObject.Find("Links"));
        Assert.Equal("Next", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ReferenceContentTestLogsTheAllocentricChallengeCount()
    {
        Setup();
        // contentref is set after AddComponent has already run Awake, so the count can only be
        // logged once Step runs the behaviour.
        new GameObject("Probe").AddComponent<ReferenceContentTest>().contentref = GenerateContent.DefaultContent();
        Engine.Step();
        Assert.Contains("Log: 3", Logs);
    }
}
