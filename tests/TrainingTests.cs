// J8–J15: the six trainings played from the menus through the host's command reader, as a user types.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrainingTests : IDisposable
{
    /// <summary>
    /// The level number is appended directly, so level 1 clicks SelectLevel1.
    /// </summary>
    const string Level = "click Training_Difficulty/Training_DifficultyPanel/TrainingDiffMainPanel/Left/SelectLevel";
    /// <summary>
    /// xUnit builds a new instance for each test and calls Dispose afterwards, so every test gets
    /// its own data folder, which is then deleted.
    /// </summary>
    readonly TestHost h = new TestHost();

    public void Dispose() => h.Dispose();

    // A local user whose perspective and progress in one training are stored, logged in.
    void Login(bool allo = false, int challenge = 0, int progress = 0)
    {
        // The preferences are written after Start and before the login commands; progress is keyed
        // by the user name with the challenge number appended.
        h.Start();
        PlayerPrefs.SetString("username", "ann");
        PlayerPrefs.SetInt("ann_perspective", allo ? 1 : 0);
        PlayerPrefs.SetInt("ann_progress" + challenge, progress);
        h.Run("type LoginMenu/LoginPanel/UsernameInputField ann", "click LoginMenu/LoginPanel/LoginButton");
    }

    // From StartMenu: the training (by its title), the level, its instructions, start.
    void Play(string training, int level, int seed = 1)
    {
        h.Run("click StartMenu/StartMenuTab/StartMenu_Training");
        // Seeding just before the training is chosen fixes the random layout it builds, such as
        // dead-end sides and map orders.
        UnityEngine.Random.InitState(seed);
        h.Run("click " + PathOf(training), Level + level, "click TaskInstructionsMenu/Button_toTaskProgressMenu");
    }

    /// <summary>
    /// show prints one "path: text" line per visible text element; this returns the path whose text
    /// equals the given title.
    /// </summary>
    string PathOf(string text) => h.Show().Split('\n').First(l => l.EndsWith(": " + text)).Split(':')[0];
    /// <summary>
    /// Returns null when no line has that path, which the tests use to check that an element is
    /// hidden.
    /// </summary>
    string Text(string path) => h.Show().Split('\n').FirstOrDefault(l => l.StartsWith(path + ": "))?.Substring(path.Length + 2);
    string Coins => Text("GameHUD/CoinsLabel");
    string DataLog => File.ReadAllText(h.DataFile("DataLog/DataLog.txt"));
    /// <summary>
    /// First throws if none of the names exists; DeadEnd(i) tells whether dead end i is on the l or
    /// the r side.
    /// </summary>
    static string Active(params string[] names) => names.First(n => GameObject.Find(n) != null);
    static string DeadEnd(int i) => Active("l" + i, "r" + i);

    [Fact]
    public void J8_NavigationPreviewsThePathThenScoresCoinsDeadEndsAndFinish()
    {
        Login();
        Play("Volgorde van Afslagen", 1);
        Assert.Equal("DemoHUD", h.Page);
        h.Run("wait 27");
        Assert.Equal("0/2", Coins);
        Assert.Null(Text("GameHUD/OriTextBar"));
        h.Run("goto Coin");
        Assert.Equal("1/2", Coins);
        // A dead end takes back the coin just earned (1/2 to 0/2), and a second dead end leaves
        // the count at 0.
        h.Run("goto " + DeadEnd(0));
        Assert.Equal("0/2", Coins);
        h.Run("goto " + DeadEnd(1));
        Assert.Equal("0/2", Coins);
        h.Run("goto Coin", "goto Finish");
        Assert.Equal("Ronde 1 voltooid!", Text("BetweenGames/RondeText"));
        h.Run("wait 3");
        // The tab-separated log line is matched around a decimal field that varies from run to
        // run.
        Assert.Matches(@"\t1\t0\t0\t[\d.]+\t1\tappversion", DataLog);
        Assert.Contains("LandMarks = off;\tNrofDeadEnds = 2;", DataLog);
    }

    [Fact]
    public void J9_LandmarksDemoIsReplacedByTheScrambledMapThatIsPlayed()
    {
        Login();
        Play("Herkenningspunten en Afslagen", 1, 2);
        // Reads the text after '=' in the latest "ini load map" log entry for that phase.
        string Map(string phase) => h.Logs.Last(l => l.StartsWith("ini load map " + phase + " =")).Split('=')[1];
        Assert.Equal(("RL", "LR"), (Map("demo"), Map("play")));
        Assert.NotNull(Text("DemoHUD/LM_uitleg"));
        Assert.Null(Text("DemoHUD/noLM_uitleg"));
        Assert.StartsWith("Landmarks/Egocentric_DecisionPoint/Landmark_Rect",
            GameObject.Find("Junction(Clone)/Landmark").GetComponent<Renderer>().sharedMaterial.mainTexture.name);
        // Until the demo stops, the dead ends follow the demo map; afterwards they switch to the
        // played map's sides.
        Assert.Equal("r0 l1", DeadEnd(0) + " " + DeadEnd(1));
        h.Run("wait 27");
        Assert.Contains("stop de demo", h.Logs);
        Assert.Equal("l0 r1", DeadEnd(0) + " " + DeadEnd(1));
        Assert.Equal(8, GameObject.FindGameObjectsWithTag("EgoSeq").Length);
        h.Run("goto Coin", "goto Coin", "goto Finish");
        Assert.Equal("Ronde 1 voltooid!", Text("BetweenGames/RondeText"));
        h.Run("wait 3");
        Assert.Contains("\t2\tappversion", DataLog);
        Assert.Contains("LandMarks = on;\tNrofDeadEnds = 0;\tRealEnvironment = LR;\tDemoEnvironment = RL;", DataLog);
    }

    // Turns the player so that it points deg degrees to the right of the entrance.
    void Point(float deg)
    {
        Transform p = GameObject.Find("FPSController(Clone)").transform, t = GameObject.Find("Ego_Ori_OrientationPoint").transform;
        // Atan2 of x over z gives both the bearing to the orientation point and the player's
        // heading; their difference is the turn in radians that faces the point, and deg is then
        // added in degrees.
        float yaw = Mathf.Atan2(t.position.x - p.position.x, t.position.z - p.position.z) - Mathf.Atan2(p.forward.x, p.forward.z);
        // Invariant formatting keeps a point in the number whatever the current culture.
        h.Run(FormattableString.Invariant($"turn {yaw * Mathf.Rad2Deg + deg}"));
    }

    [Fact]
    public void J10_OrientationScoresPointingBackAtTheEntranceAtEachMeasuringPoint()
    {
        Login();
        Play("Richtingsgevoel", 1);
        Assert.Equal("0/10", Coins);
        h.Run("goto MeasuringPoint");
        Assert.Equal("Wijs naar de ingang en druk op SPATIE", Text("GameHUD/OriTextBar/OriText"));
        // While a pointing answer is awaited, walking is refused and goto prints this line.
        Assert.Equal("goto: the player cannot walk now\n", h.Run("goto Ender"));
        Point(10);
        h.Run("key Space");
        // Pointing 10 degrees off scores 2 coins, and 45 degrees off at the next point adds 1,
        // giving 3/10.
        Assert.Equal("2/10", Coins);
        Assert.StartsWith("U kunt zich nu", Text("GameHUD/OriTextBar/OriText"));
        h.Run("wait 2"); // the walls fade to their transparency level and stay there
        Assert.All(UnityEngine.Object.FindObjectOfType<OriManager>().wallMaterials, m => Assert.InRange(m.color.a, 0.38f, 0.45f));
        h.Run("key Space", "goto MeasuringPoint");
        Point(-45);
        h.Run("key Space");
        Assert.Equal("3/10", Coins);
        Assert.Equal("goto: the player cannot walk now\n", h.Run("key Space", "goto Ender"));
        Point(20);
        // Empty output means both the Space press and the walk to Ender were accepted.
        Assert.Equal("", h.Run("key Space", "goto Ender"));
        Assert.Equal("Ronde 1 voltooid!", Text("BetweenGames/RondeText"));
        h.Run("wait 3");
        Assert.Contains("\t3\tappversion", DataLog);
        Assert.Contains("MeanPointingDev = 11", DataLog);
        h.Run("goto MeasuringPoint");
        Assert.Equal("Wijs naar de ingang en druk op SPATIE", Text("GameHUD/OriTextBar/OriText"));
    }

    [Fact]
    public void J11_DistalShowsTheMinimapThenChargesDetoursAndEndsAtTheTarget()
    {
        Login(allo: true);
        Play("Herkenningspunten", 1);
        // In allocentric mode this training opens on the minimap, and the legend shows only the
        // goal.
        Assert.Equal("MinimapMenu", h.Page);
        Assert.Equal("Doel", Text("MinimapMenu/Legend/GoalText"));
        Assert.Null(Text("MinimapMenu/Legend/StartText"));
        h.Run("click MinimapMenu/MinimapPanel/StartButton");
        // The round starts full at 2 of 2 coins, and visiting a local landmark costs one.
        Assert.Equal("2/2", Coins);
        Assert.NotNull(Text("GameHUD/DistanceBar"));
        h.Run("goto LocalLM1");
        Assert.Equal("1/2", Coins);
        h.Run("click GameHUD/AbortButton");
        // The start button sits beside the title under the same parent, so its path is the title's
        // path with the last name swapped; starting again refills the coins.
        h.Run("click " + PathOf("Herkenningspunten").Replace("Title", "StartButton"),
            "click TaskInstructionsMenu/Button_toTaskProgressMenu", "click TaskProgressMenu/Button_toGame", "click MinimapMenu/MinimapPanel/StartButton");
        Assert.Equal("2/2", Coins);
        h.Run("goto LocalLM1", "goto LocalLM2", "goto Target_Location");
        Assert.Contains("second penalty, spawning marker", h.Logs);
        Assert.Equal("Ronde 1 voltooid!", Text("BetweenGames/RondeText"));
        h.Run("wait 3");
        Assert.Contains("\t0\tappversion", DataLog);
        Assert.Contains("NrofLocalLMs= 3;\t", DataLog);
        Assert.Contains("TravelDist = ", DataLog);
    }

    // The first Map use room (Room_A1..) that the test holds true of.
    static string Room(Func<Transform, Transform, bool> what) => Enumerable.Range(0, 36)
        .Select(i => GameObject.Find("Room_" + (char)('A' + i / 6) + (i % 6 + 1))).Where(g => g != null)
        .First(g => what(g.transform, g.transform.Find("Landmark"))).name;
    /// <summary>
    /// Room tries Room_A1 to Room_F6 (i = 7 gives letter 'A' + 1 and digit 2, so Room_B2) and
    /// returns the first present room that passes the test; this one wants a visible landmark whose
    /// texture name ends in RoadBlock.
    /// </summary>
    static readonly Func<Transform, Transform, bool> Roadblock = (room, mark) =>
        mark.gameObject.activeSelf && mark.GetComponent<Renderer>().sharedMaterial.mainTexture.name.EndsWith("RoadBlock");
    /// <summary>
    /// An empty room has neither a visible landmark nor a target, but its hitbox is still live.
    /// </summary>
    static readonly Func<Transform, Transform, bool> Empty = (room, mark) => !mark.gameObject.activeSelf
        && !room.Find("Target_Location").gameObject.activeSelf && room.Find("RoomHitbox").GetComponent<Collider>().enabled;
    /// <summary>
    /// Pause-menu button that leaves the training for the menus; used between plays.
    /// </summary>
    const string Menu = "click PauseMenu/PauseMenuPanel/ContentPanel/Paused_toMenu";

    [Fact]
    public void J12_MapUseChargesRoomsAndRoadblocksInEachMapMode()
    {
        // Stored progress 6 for challenge 3 makes level 1 open at 6 of 3 coins.
        Login(allo: true, challenge: 3, progress: 6);
        Play("Gebruik van een Plattegrond", 1);
        Assert.Equal("6/3", Coins);
        Assert.NotNull(Text("GameHUD/MapUseText/MapUseTextA"));
        Assert.Null(Text("GameHUD/MapUseText/MapUseTextB"));
        string block = Room(Roadblock), empty = Room(Empty);
        // A roadblock costs 2 (6 to 4); the empty room plus a second roadblock visit then cost
        // only 1 together (4 to 3).
        h.Run("goto " + block);
        Assert.Equal("4/3", Coins);
        h.Run("goto " + empty, "goto " + block);
        Assert.Equal("3/3", Coins);
        // In this level the start marker moves with the player; in level 4 it sits under a room.
        Assert.Equal("FPSController(Clone)", GameObject.Find("Start_Location").transform.parent.name);
        h.Run("goto Target_Location");
        Assert.Equal("Ronde 1 voltooid!", Text("BetweenGames/RondeText"));
        h.Run("wait 3");
        Assert.Contains("\t2\tappversion", DataLog);
        Assert.Contains("NRofRoomsVisited= 3;\tNRofRoadBlocksVisited = 1;", DataLog);

        h.Run("key Escape", Menu);
        Play("Gebruik van een Plattegrond", 4);
        Assert.Null(Text("GameHUD/MapUseText/MapUseTextA"));
        Assert.NotNull(Text("GameHUD/MapUseText/MapUseTextB"));
        h.Run("goto " + Room(Empty));
        Assert.Equal("5/3", Coins);
        Assert.StartsWith("Room_", GameObject.Find("Start_Location").transform.parent.name);

        h.Run("key Escape", Menu);
        Play("Gebruik van een Plattegrond", 7);
        Assert.Equal("MinimapMenu", h.Page);
        Assert.Equal("Doel", Text("MinimapMenu/Legend/GoalText"));
        Assert.Equal("Start", Text("MinimapMenu/Legend/StartText"));
        // On the minimap, walking is refused until StartButton is clicked.
        Assert.Equal("goto: the player cannot walk now\n", h.Run("goto Target_Location"));
        h.Run("click MinimapMenu/MinimapPanel/StartButton");
        Assert.Null(Text("GameHUD/MapUseText/MapUseTextA") ?? Text("GameHUD/MapUseText/MapUseTextB"));
        h.Run("goto Target_Location");
        Assert.Equal("Ronde 1 voltooid!", Text("BetweenGames/RondeText"));
    }

    [Fact]
    public void J13_ConfigurationScoresBumpersInOrderUpToTheLastLevelsNineOrders()
    {
        Login(allo: true, challenge: 4, progress: 8);
        Play("Volgorde en Plekken", 1);
        Assert.Equal("MinimapMenu", h.Page);
        Assert.Null(Text("MinimapMenu/Legend/GoalText") ?? Text("MinimapMenu/Legend/StartText"));
        h.Run("click MinimapMenu/MinimapPanel/StartButton");
        Assert.Equal("Loop naar de 1e locatie en druk op spatie", Text("GameHUD/MiniInstructions/CorsiTxt"));
        // A wrong bumper scores nothing; the right one adds a coin and moves the instruction to
        // the 2nd location.
        h.Run("goto BumperX", "key Space");
        Assert.Equal("0/2", Coins);
        h.Run("goto Bumper1", "key Space");
        Assert.Equal("1/2", Coins);
        Assert.Equal("Loop naar de 2e locatie en druk op spatie", Text("GameHUD/MiniInstructions/CorsiTxt"));
        h.Run("click GameHUD/RestartButton", "click MinimapMenu/MinimapPanel/StartButton");
        Assert.Equal("Loop naar de 1e locatie en druk op spatie", Text("GameHUD/MiniInstructions/CorsiTxt"));
        h.Run("goto Bumper1", "key Space");
        Assert.Equal("1/2", Coins);
        // Pressing Space again at the bumper just scored drops the count to 0.
        h.Run("key Space");
        Assert.Equal("0/2", Coins);
        h.Run("goto Bumper2", "key Space");
        Assert.Equal("Ronde 1 voltooid!", Text("BetweenGames/RondeText"));
        // After the round the minimap returns; StartButton, Escape and the menu button then leave
        // the training.
        h.Run("wait 3", "click MinimapMenu/MinimapPanel/StartButton", "key Escape", Menu);

        // The last level's map holds nine orders; the round ends after the ninth.
        Play("Volgorde en Plekken", 9);
        h.Run("click MinimapMenu/MinimapPanel/StartButton");
        for (int i = 1; i <= 8; i++) h.Run("goto Bumper" + i, "key Space");
        Assert.Equal("8/9", Coins);
        h.Run("goto Bumper9", "key Space");
        Assert.Equal("Ronde 1 voltooid!", Text("BetweenGames/RondeText"));
        h.Run("wait 3", "click MinimapMenu/MinimapPanel/StartButton", "key Escape", Menu);
        Assert.Matches(@"\t4\t8\t0\t[\d.]+\t9\tappversion", DataLog);

        // A minimap after Configuration's shows the goal legend again.
        Play("Herkenningspunten", 1);
        Assert.Equal("Doel", Text("MinimapMenu/Legend/GoalText"));
    }

    [Fact]
    public void J14_RoundsAreLoggedThenResultsRaiseProgressAndShowTips()
    {
        // The mock service replaces the local login, and 1234 appears at the start of each matched
        // log line.
        h.Start("--service", "mock");
        Play("Volgorde van Afslagen", 1);
        for (int round = 1; round <= 3; round++)
        {
            // Each round plays the demo, both coins and the finish, then waits 2.5 + 0.5 seconds
            // between rounds.
            h.Run("wait 27", "goto Coin", "goto Coin", "goto Finish", "wait 2.5");
            Assert.Equal($"Ronde {round} voltooid!", Text("BetweenGames/RondeText"));
            h.Run("wait 0.5");
            // The round index logged is round - 1, starting at 0.
            Assert.Matches($@"1234\t1\t0\t{round - 1}\t[\d.]+\t2\tappversion", DataLog);
            // Results are logged once per round, so the count equals the round number.
            Assert.Equal(round, h.Count("level uitgespeeld, function: Log Results"));
        }
        Assert.Equal("ResultMenu", h.Page);
        Assert.Equal("Overzicht: |  Ronde 1= 2 punten |  Ronde 2= 2 punten |  Ronde 3= 2 punten |  | ", Text("ResultMenu/ResultPanel/Message"));
        h.Run("wait 17");
        Assert.EndsWith("U heeft een niveau vrijgespeeld!", Text("ResultMenu/ResultPanel/MotivatingTxt"));
        Assert.Equal("2", Text("ResultMenu/ResultPanel/ResultGraph/CurrentLevel"));
        Assert.Equal(1, GameObject.Find("ResultBar").GetComponent<UnityEngine.UI.Image>().fillAmount, 2);
        Assert.Contains("plays GameWin", h.Logs);
        Assert.Contains("level uitgespeeld, function: Progress", h.Logs);
        // Block progress is stored as six comma-separated numbers; only the second has risen, to
        // 1.
        Assert.Equal("0,1,0,0,0,0", File.ReadAllText(h.DataFile("BP/BlockProgress.txt")).Trim());
        h.Run("click ResultMenu/Button");
        Assert.StartsWith("<b>Tip 1:</b> Goed navigeren begint", Text("PostTrainingTips/TipsPanel/InsertTip1"));
        h.Run("click PostTrainingTips/Button");
        Assert.Equal("StartMenu", h.Page);
    }

    [Fact]
    public void J15_EscapePausesAndResumesRestartReplaysAbortLeaves()
    {
        Login();
        Play("Richtingsgevoel", 1);
        h.Run("key Escape");
        Assert.Equal("PauseMenu", h.Page);
        Assert.StartsWith("Stel het richtingsgevoel voor", Text("PauseMenu/Advice/Content/MenuTip1"));
        Assert.Equal("goto: the player cannot walk now\n", h.Run("goto DirectionHider"));
        h.Run("click PauseMenu/PauseMenuPanel/ContentPanel/Paused_Resume");
        Assert.Equal("GameHUD", h.Page);
        // Empty output means both walks and the restart were accepted; restarting runs the round
        // again, so its navigate log appears a second time.
        Assert.Equal("", h.Run("goto DirectionHider", "goto MeasuringPoint", "click GameHUD/RestartButton"));
        Assert.Equal(2, h.Count("Navigate EgoOrientation block 0 round 0"));
        Assert.Equal("", h.Run("goto DirectionHider", "click GameHUD/AbortButton"));
        Assert.Equal("GameMenu", h.Page);
        h.Run("click " + PathOf("Richtingsgevoel").Replace("Title", "StartButton"),
            "click TaskInstructionsMenu/Button_toTaskProgressMenu", "click TaskProgressMenu/Button_toGame", "key Escape", Menu);
        // Starting again from the game menu logs the round a third time, and leaving through the
        // pause menu still returns the time scale to 1.
        Assert.Equal(3, h.Count("Navigate EgoOrientation block 0 round 0"));
        Assert.Equal("StartMenu", h.Page);
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain(h.Logs, l => l.Contains("Exception"));
    }
}
