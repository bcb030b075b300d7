using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The start and the menus (J1, J3-J7, J16-J18), driven through the command reader as a user types.
public class HostTests
{
    /// <summary>
    /// Path prefixes: Start and Level take a suffix naming the tab or the level number, Select
    /// takes the roman numeral of the training, and Text1 ends in ": " so appending the text gives
    /// the line as Show prints it.
    /// </summary>
    const string Start = "StartMenu/StartMenuTab/StartMenu_", Select = "TrainingSelect/TrainingSelectionPanel/GameContainerType",
        Level = "Training_Difficulty/Training_DifficultyPanel/TrainingDiffMainPanel/Left/SelectLevel",
        Text1 = "TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel1/Instruct1/Instruct_Text1: ";

    /// <summary>
    /// Types the name into the login field, then clicks the login button, in one Run.
    /// </summary>
    static void LogIn(TestHost h, string name) =>
        h.Run("type LoginMenu/LoginPanel/UsernameInputField " + name, "click LoginMenu/LoginPanel/LoginButton");

    // Each step is "PATH > page the click leads to".
    static void Walk(TestHost h, params string[] steps)
    {
        foreach (var step in steps)
        {
            // Splitting on the spaced " > " lets a path hold no such separator; an empty reply is
            // what a successful click returns.
            var parts = step.Split(" > ");
            Assert.Equal("", h.Run("click " + parts[0]));
            Assert.Equal(parts[1], h.Page);
        }
    }

    // A user whose progress was stored by an earlier run.
    static void Saved(string name, int perspective, params int[] progress)
    {
        // Progress goes in as name + "_progress" + index; Saved(x, 1, 0, 0, 0, 6) stores 0, 0, 0,
        // 6 at indices 0 to 3 with perspective 1.
        PlayerPrefs.SetString("username", name);
        PlayerPrefs.SetInt(name + "_perspective", perspective);
        for (var i = 0; i < progress.Length; i++) PlayerPrefs.SetInt(name + "_progress" + i, progress[i]);
    }

    /// <summary>
    /// The instructions page's Hulp tab is what leads to MainMenu.
    /// </summary>
    static void ToMainMenu(TestHost h) => Walk(h, Start + "Training > TrainingSelect", Select + "I/Button > Training_Difficulty",
        Level + "1 > TaskInstructionsMenu", "TaskInstructionsMenu/StartMenuTab/StartMenu_Hulp > MainMenu");

    [Fact]
    public void J1_StartShowsLoginOrTheRestoredStartMenu()
    {
        using var h = new TestHost().Start();
        // Without arguments the login page comes first; with the mock service a restart lands
        // straight on StartMenu.
        Assert.Equal("LoginMenu", h.Page);
        Assert.Contains("LoginMenu/LoginPanel/Title: Inloggen\n", h.Show());
        h.Start("--service", "mock");
        Assert.Equal("StartMenu", h.Page);
    }

    [Fact]
    public void J3_LocalProgressComesBackAtTheNextLoginOfThatName()
    {
        using var h = new TestHost().Start();
        LogIn(h, "anna");
        Assert.Equal("StartMenu", h.Page);
        // A name never seen before starts with six zeros.
        Assert.Equal(new int[6], App.model.currentUser.blockProgress);
        var saved = false;
        // The callback has run by the time Progress returns, so the flag can be checked right
        // away.
        App.service.Progress(App.model.currentUser.token, new[] { 1, 2, 3, 4, 5, 6 }, () => saved = true);
        Assert.True(saved);

        // Restarting and logging in with the same name brings the stored progress back, while
        // another name still starts from zeros.
        h.Start();
        LogIn(h, "anna");
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, App.model.currentUser.blockProgress);
        Walk(h, "StartMenu/Button_Logout > LoginMenu");
        LogIn(h, "bob");
        Assert.Equal(new int[6], App.model.currentUser.blockProgress);
    }

    [Fact]
    public void J4_MockRestoresFromTheProgressFileAndLogsInAfterItsDelay()
    {
        using var h = new TestHost();
        // The mock reads its progress from BP/BlockProgress.txt in the host's data folder, one
        // comma-separated line.
        Directory.CreateDirectory(h.DataFile("BP"));
        File.WriteAllText(h.DataFile("BP/BlockProgress.txt"), "1,2,3,0,0,4\n");
        h.Start("--service", "mock");
        Assert.Equal("StartMenu", h.Page);
        Assert.Equal(new[] { 1, 2, 3, 0, 0, 4 }, App.model.currentUser.blockProgress);

        Walk(h, "StartMenu/Button_Logout > LoginMenu");
        h.Run("type LoginMenu/LoginPanel/UsernameInputField piet");
        // Finds the first seed whose first Random.Range(0.1f, 2f) draw exceeds 1; a delay drawn
        // that way lies between 1 and 2 s, so the page is unchanged at 0.5 s and is StartMenu by 2
        // s.
        var seed = Enumerable.Range(0, 100).First(s => { Random.InitState(s); return Random.Range(0.1f, 2f) > 1; });
        Random.InitState(seed);
        h.Run("click LoginMenu/LoginPanel/LoginButton", "wait 0.5");
        Assert.Equal("LoginMenu", h.Page);
        h.Run("wait 1.5");
        Assert.Equal("StartMenu", h.Page);
        Assert.Equal("piet", App.model.currentUser.email);
    }

    [Fact]
    public void J5_TabsReachTheirPagesAndAfsluitenQuits()
    {
        using var h = new TestHost().Start();
        LogIn(h, "anna");
        // Before a training is chosen the game menu button is hidden, and the click replies with
        // this message instead of "".
        Assert.Equal("MainMenu/Button_toGameMenu is not visible\n", h.Run("click MainMenu/Button_toGameMenu"));
        Walk(h, Start + "Hulp > HulpMenu", "HulpMenu/HulpMenuTab/HulpMenu_Educatie > EducatieMenu",
            "EducatieMenu/EducatieTab/Educatie_Hulp > HulpMenu", "HulpMenu/HulpMenuTab/HulpMenu_Training > TrainingSelect",
            "TrainingSelect/TrainingSelectTab/TrainingSelect_Educatie > EducatieMenu",
            "EducatieMenu/EducatieTab/Educatie_Training > TrainingSelect", "TrainingSelect/TrainingSelectTab/TrainingSelect_Hulp > HulpMenu",
            "HulpMenu/HulpMenuTab/HulpMenu_Training > TrainingSelect", Select + "I/Button > Training_Difficulty",
            Level + "1 > TaskInstructionsMenu", "TaskInstructionsMenu/StartMenuTab/StartMenu_Hulp > MainMenu");
        // Each main menu button leads to its page, whose Button_toMainMenu leads back.
        foreach (var (button, page) in new[] { ("GameMenu", "GameMenu"), ("ProgressMenu", "ProgressMenu"),
            ("Instructions", "GeneralInstructionsMenu"), ("BackGroundInfo", "BackGroundMenu") })
            Walk(h, "MainMenu/Button_to" + button + " > " + page, page + "/Button_toMainMenu > MainMenu");
        Walk(h, "MainMenu/Button_Logout > LoginMenu", "LoginMenu/LoginPanel/LoginButton > StartMenu", Start + "Educatie > EducatieMenu");
        // Execute gives true for an ordinary command and false for the Afsluiten tab, which also
        // sets Application.quitRequested.
        Assert.True(h.Reader.Execute("click EducatieMenu/EducatieTab/Educatie_Hulp"));
        Assert.False(h.Reader.Execute("click HulpMenu/HulpMenuTab/HulpMenu_Afsluiten"));
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void J6_TrainingSelectionLocksLevelsAndStartsTheChosenBlock()
    {
        using var h = new TestHost().Start();
        // An allocentric user with 6 at index 3: training III opens levels 1 to 7, leaves 8 and 9
        // locked, and colours level 7, the current one, yellow and the completed ones white.
        Saved("bob", 1, 0, 0, 0, 6);
        LogIn(h, "bob");
        h.Run("click " + Start + "Training");
        var show = h.Show();
        foreach (var title in new[] { "I/Button: Volgorde en Plekken\n", "II/Button: Herkenningspunten\n", "III/Button: Gebruik van een Plattegrond\n" })
            Assert.Contains(Select + title, show);

        h.Run("click " + Select + "III/Button");
        var buttons = App.ui.LevelButtons;
        Assert.Equal(new[] { true, true, true, true, true, true, true, false, false }, buttons.Select(b => b.interactable));
        Assert.Equal(Color.yellow, buttons[6].GetComponent<Image>().color);
        Assert.Equal(Color.white, buttons[5].GetComponent<Image>().color);
        // Clicking a locked level replies with a message containing "is locked".
        Assert.Contains("is locked", h.Run("click " + Level + "8"));

        h.Run("click " + Level + "1");
        Assert.Contains(Text1 + "U krijgt een plattegrond te zien van de stad. De blauwe cirkel laat uw huidige", h.Show());
        // Back to the level list from the instructions, then level 7; starting it navigates block
        // 6, as block numbers count from 0.
        h.Run("click TaskInstructionsMenu/Instruction_MainPanel/Instructions_Goals/Instruction_Static_Goal/Button_toMenu", "click " + Level + "7");
        show = h.Show();
        Assert.Contains("TaskInstructionsMenu/Title: Gebruik van een Plattegrond\n", show);
        Assert.Contains(Text1 + "U krijgt eerst een plattegrond te zien", show);
        h.Run("click TaskInstructionsMenu/Button_toTaskProgressMenu");
        Assert.Contains("Navigate AlloMap block 6 round 0", h.Logs);
    }

    [Fact]
    public void J7_GameMenuStartsAtTheCurrentLevelAfterTheTaskProgressBar()
    {
        using var h = new TestHost().Start();
        // An egocentric user with 2 at index 0: container II shows level 3 and its bar score is 2
        // * 23 + 8 = 54.
        Saved("anna", 0, 2);
        LogIn(h, "anna");
        ToMainMenu(h);
        Walk(h, "MainMenu/Button_toGameMenu > GameMenu");
        var show = h.Show();
        Assert.Contains("GameMenu/Panel/GameContainerTypeII/Title: Richtingsgevoel\n", show);
        Assert.Contains("GameMenu/Panel/GameContainerTypeII/Progress: Huidig Niveau: 3\n", show);
        Walk(h, "GameMenu/Panel/GameContainerTypeII/StartButton > TaskInstructionsMenu");
        Assert.Contains("TaskInstructionsMenu/Title: Richtingsgevoel\n", h.Show());
        Walk(h, "TaskInstructionsMenu/Button_toTaskProgressMenu > TaskProgressMenu");
        Assert.Equal(2 * 23 + 8, SingleProgressBarRun.instance.display_Score);
        // After 7 s the bar's fill has reached 54 / 100 = 0.54.
        h.Run("wait 7");
        Assert.Equal(0.54f, SingleProgressBarRun.instance.ProgressBarObject.fillAmount, 2);
        h.Run("click TaskProgressMenu/Button_toGame");
        // Level 3 starts block 2 of EgoOrientation.
        Assert.Contains("Navigate EgoOrientation block 2 round 0", h.Logs);
    }

    [Fact]
    public void AllocentricProgressLabelsAndBarsReadTheirOwnTraining()
    {
        using var h = new TestHost().Start();
        Saved("bob", 1, 0, 0, 0, 0, 1, 3);
        LogIn(h, "bob");
        ToMainMenu(h);
        h.Run("click MainMenu/Button_toProgressMenu");
        var show = h.Show();
        foreach (var label in new[] { "1: local objects\n", "2: distant objects\n", "3: using maps\n" })
            Assert.Contains("ProgressMenu/Button_Game" + label, show);
        h.Run("click ProgressMenu/Button_toMainMenu", "click MainMenu/Button_toGameMenu");
        Assert.Contains("GameMenu/Panel/GameContainerTypeI/Progress: Huidig Niveau: 2\n", h.Show());
        h.Run("click GameMenu/Panel/GameContainerTypeI/StartButton", "click TaskInstructionsMenu/Button_toTaskProgressMenu");
        Assert.Equal(1 * 23 + 8, SingleProgressBarRun.instance.display_Score);
    }

    [Fact]
    public void AUserWithoutAProgressRecordStartsAtLevelOne()
    {
        using var h = new TestHost().Start();
        LogIn(h, "anna");
        // A null progress array acts as all zeros: only level 1 opens and both bars sit at the
        // base score 8.
        App.model.currentUser.blockProgress = null; // as a service that keeps no progress hands it over
        ToMainMenu(h);
        Assert.Equal(new[] { true, false }, App.ui.LevelButtons.Take(2).Select(b => b.interactable));
        Walk(h, "MainMenu/Button_toProgressMenu > ProgressMenu", "ProgressMenu/Button_Game1 > ProgressMenu");
        Assert.Equal(8, ProgressBarRun.instance.display_Score);
        Walk(h, "ProgressMenu/Button_toMainMenu > MainMenu", "MainMenu/Button_toGameMenu > GameMenu",
            "GameMenu/Panel/GameContainerTypeI/StartButton > TaskInstructionsMenu", "TaskInstructionsMenu/Button_toTaskProgressMenu > TaskProgressMenu");
        Assert.Equal(8, SingleProgressBarRun.instance.display_Score);
    }

    [Fact]
    public void J16_ProgressMenuFillsTheBarAndPlaysTheTones()
    {
        using var h = new TestHost().Start();
        // Index 1 holds 3, so the first game's bar fills to 3 * 23 + 8 = 77, a fill of 0.77,
        // playing tones s1 to s4 once each and s5 not at all.
        Saved("anna", 0, 0, 3);
        LogIn(h, "anna");
        ToMainMenu(h);
        Walk(h, "MainMenu/Button_toProgressMenu > ProgressMenu");
        var show = h.Show();
        foreach (var label in new[] { "1: sequence of turns\n", "2: senso of direction\n", "3: pictures and turns\n" })
            Assert.Contains("ProgressMenu/Button_Game" + label, show);
        // Clearing the log first counts only the tones of this fill.
        h.Logs.Clear();
        h.Run("click ProgressMenu/Button_Game1", "wait 10");
        Assert.Equal(0.77f, ProgressBarRun.instance.ProgressBarObject.fillAmount, 2);
        Assert.Equal(new[] { 1, 1, 1, 1, 0 }, new[] { "s1", "s2", "s3", "s4", "s5" }.Select(s => h.Count("plays " + s)));
    }

    [Fact]
    public void J17_PptRegisterWritesTheOutputFileThenShowsTheGames()
    {
        using var h = new TestHost().Start();
        LogIn(h, "anna");
        // The register page is shown directly, and its name field starts empty.
        App.ui.Show(UIPage.PPTRegister);
        Assert.Contains("PPTRegister/NameInputField: \n", h.Show());
        h.Run("type PPTRegister/NameInputField anna");
        Walk(h, "PPTRegister/Button > GameMenu");
        // Submitting writes Output/Bsc17 + name + .txt in the data folder, starting with a
        // tab-separated header, and opens GameMenu.
        Assert.StartsWith("PPT\tDate\tTask\tRound\t", File.ReadAllText(h.DataFile("Output/Bsc17anna.txt")));
    }

    [Fact]
    public void J18_AudioSystemPlaysTheNamedTuneOnce()
    {
        using var h = new TestHost().Start();
        // Startup plays oneCoin once.
        Assert.Equal(1, h.Count("plays oneCoin"));
        AudioSystem.PlayTune = "GameWin";
        // Within a second the named tune plays once and PlayTune falls back to "mute", so it is
        // not played again; "stop" then logs one stop.
        h.Run("wait 1");
        Assert.Equal(1, h.Count("plays GameWin"));
        Assert.Equal("mute", AudioSystem.PlayTune);
        AudioSystem.PlayTune = "stop";
        h.Run("wait 1");
        Assert.Equal(1, h.Count("stops"));
    }
}
