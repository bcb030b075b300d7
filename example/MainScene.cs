// Stands in for the game's main Unity scene, which is not in this repository: the canvas with every
// element the scripts address (all pages active, as in the edited scene), the managers with their
// inspector references (blank placeholder sprites, clips and prefabs), the chosen service, and the
// Controller last, so that each Start finds what it looks up.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public static class MainScene
{
    // Canvas elements, one line per parent: "Parent: child, child=Label". Each element gets a Text
    // (holding the label), a Button and an Image; a name ending in InputField gets an InputField too.
    // Parents between them are plain RectTransforms.
    const string Elements = @"
LoginMenu: Afsluiten=Afsluiten
LoginMenu/LoginPanel: Title=Inloggen, UsernameInputField, PasswordInputField, LoginButton=Inloggen
ErrorPanel/Panel: Message, CloseButton=Sluiten
StartMenu: Button_Logout=Uitloggen
StartMenu/StartMenuTab: StartMenu_Training=Training, StartMenu_Educatie=Educatie, StartMenu_Hulp=Hulp, StartMenu_Afsluiten=Afsluiten
EducatieMenu/EducatieTab: Educatie_Training=Training, Educatie_Hulp=Hulp, Educatie_Afsluiten=Afsluiten
HulpMenu/HulpMenuTab: HulpMenu_Training=Training, HulpMenu_Educatie=Educatie, HulpMenu_Afsluiten=Afsluiten
TrainingSelect/TrainingSelectTab: TrainingSelect_Educatie=Educatie, TrainingSelect_Hulp=Hulp, TrainingSelect_Afsluiten=Afsluiten
TrainingSelect/TrainingSelectionPanel/GameContainerTypeI: Button, Button/Subscript
TrainingSelect/TrainingSelectionPanel/GameContainerTypeII: Button, Button/Subscript
TrainingSelect/TrainingSelectionPanel/GameContainerTypeIII: Button, Button/Subscript
Training_Difficulty/Training_DifficultyTab: Training_Difficulty_Training=Training, Training_Difficulty_Educatie=Educatie, Training_Difficulty_Hulp=Hulp, Training_Difficulty_Afsluiten=Afsluiten
Training_Difficulty/Training_DifficultyPanel/MenuPanelTitle: BackButton=Terug
Training_Difficulty/Training_DifficultyPanel/TrainingDiffMainPanel/Left: SelectLevel1=1, SelectLevel2=2, SelectLevel3=3, SelectLevel4=4, SelectLevel5=5, SelectLevel6=6, SelectLevel7=7, SelectLevel8=8, SelectLevel9=9
TaskInstructionsMenu: Title, Button_toTaskProgressMenu=Start
TaskInstructionsMenu/StartMenuTab: StartMenu_Training=Training, StartMenu_Educatie=Educatie, StartMenu_Hulp=Hulp, StartMenu_Afsluiten=Afsluiten
TaskInstructionsMenu/Instruction_MainPanel/Instructions_Goals: Instruction_Dynamic_Goal/Text, Instruction_Static_Goal/Button_toMenu=Terug
TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels: InstructionPanel1/Instruct1/Instruct_Text1, InstructionPanel1/Image1/Instruct_Image1, InstructionPanel2/Instruct2/Instruct_Text2, InstructionPanel2/Image2/Instruct_Image2, InstructionPanel3/Instruct3/Instruct_Text3, InstructionPanel3/Image3/Instruct_Image3
TaskProgressMenu: TaskProgressBackground, TaskProgressBar, Button_toGame=Start
MainMenu: Button_toGameMenu=Spellen, Button_toProgressMenu=Voortgang, Button_toInstructions=Instructies, Button_toBackGroundInfo=Achtergrond, Button_Logout=Uitloggen, Button_Afsluiten=Afsluiten
GameMenu: Button_toMainMenu=Hoofdmenu
GameMenu/Panel/GameContainerTypeI: Title, Progress, StartButton=Start
GameMenu/Panel/GameContainerTypeII: Title, Progress, StartButton=Start
GameMenu/Panel/GameContainerTypeIII: Title, Progress, StartButton=Start
ProgressMenu: Button_Game1, Button_Game2, Button_Game3, ProgressBar, Button_toMainMenu=Hoofdmenu
GeneralInstructionsMenu: Button_toMainMenu=Hoofdmenu
BackGroundMenu: Button_toMainMenu=Hoofdmenu
PPTRegister: NameInputField, Button=Verder
EndBlock: ToSelection_Button=Verder
PauseMenu/PauseMenuPanel/ContentPanel: Paused_Resume=Hervatten, Paused_toMenu=Menu
PauseMenu/Advice/Content: MenuTip1, MenuTip2, MenuTip3
PostTrainingTips/TipsPanel: InsertTip1, InsertTip2, InsertTip3, InsertTip4, InsertTip5
PostTrainingTips: Button=Verder
DemoHUD: LM_uitleg, noLM_uitleg, AbortButton=Stoppen
BetweenGames: RondeText
ResultMenu: Title
ResultMenu/ResultPanel: Message, MotivatingTxt
ResultMenu/ResultPanel/ResultGraph: ResultBar, Godrays, CurrentLevel
ResultMenu: Button=Verder
MinimapMenu/Legend: StartIcon, StartText=Start, GoalIcon, GoalText=Doel
MinimapMenu/MinimapPanel: StartButton=Start
GameHUD: ProgressLabel, CoinsLabel, DistanceBar, DistanceBar/Bar, MapUseText, MapUseText/MapUseTextA, MapUseText/MapUseTextB
GameHUD: MiniInstructions/CorsiTxt, OriTextBar, OriTextBar/OriText, GameTipsBackground/GameTipsText
GameHUD: AbortButton=Stoppen, RestartButton=Opnieuw";

    /// <summary>Builds the scene; service is local, mock or else web (url sets DataService.urlFormat).</summary>
    public static void Build(string service, string url)
    {
        var canvas = new GameObject("Canvas", typeof(RectTransform));
        canvas.AddComponent<Canvas>();
        foreach (var line in Elements.Split('\n').Where(l => l.Contains(':')))
        {
            var parent = line.Substring(0, line.IndexOf(':')).Trim();
            foreach (var item in line.Substring(line.IndexOf(':') + 1).Split(','))
            {
                var parts = item.Split('=');
                var go = Node(canvas.transform, parent + "/" + parts[0].Trim()).gameObject;
                go.AddComponent<Image>();
                go.AddComponent<Button>();
                go.AddComponent<Text>().text = parts.Length > 1 ? parts[1].Trim() : "";
                if (go.name.EndsWith("InputField")) go.AddComponent<InputField>();
            }
        }
        Func<string, GameObject> ui = path => canvas.transform.Find(path).gameObject;

        // Scripts that sit on their page, so they run while it shows.
        var results = ui("ResultMenu").AddComponent<ResultsUI>();
        results.ResultBar = ui("ResultMenu/ResultPanel/ResultGraph/ResultBar").GetComponent<Image>();
        results.Godrays = ui("ResultMenu/ResultPanel/ResultGraph/Godrays").GetComponent<Image>();
        ui("ProgressMenu").AddComponent<ProgressBarRun>().ProgressBarObject = ui("ProgressMenu/ProgressBar").GetComponent<Image>();
        ui("TaskProgressMenu").AddComponent<SingleProgressBarRun>().ProgressBarObject = ui("TaskProgressMenu/TaskProgressBar").GetComponent<Image>();
        ui("PPTRegister/NameInputField").AddComponent<GetPPname>();
        ui("GameHUD/DistanceBar").AddComponent<DistanceBar>().DistanceBarObject = ui("GameHUD/DistanceBar/Bar");

        new GameObject("DirectoryHandler").AddComponent<DirectoryHandler>();
        var audio = new GameObject("AudioSystem");
        audio.AddComponent<AudioSource>();
        Placeholders<AudioClip>(audio.AddComponent<AudioSystem>(), name => new AudioClip { name = name });
        new GameObject("CreateFile").AddComponent<CreateFile>();

        switch (service)
        {
            case "local": new GameObject("LocalService").AddComponent<LocalService>(); break;
            case "mock": new GameObject("MockDataService").AddComponent<MockDataService>(); break;
            default:
                var web = new GameObject("DataService").AddComponent<DataService>();
                if (url != null) web.urlFormat = url;
                break;
        }

        var minimap = new GameObject("MinimapCamera").AddComponent<Camera>();

        var appUI = new GameObject("AppUI").AddComponent<AppUI>();
        appUI.UI_Canvas = canvas.GetComponent<Canvas>();
        Placeholders<Sprite>(appUI, name => new Sprite { name = name });
        appUI.PointUp_prefab = Prefab("PointUp", "Point_Up_image");
        appUI.TwoPointUp_prefab = Prefab("TwoPointUp", "2Point_Up_image");
        appUI.PointDown_prefab = Prefab("PointDown", "PointDown_L", "PointDown_R", "PointDown_M");
        appUI.LevelButtons = Enumerable.Range(1, 9).Select(i =>
            ui("Training_Difficulty/Training_DifficultyPanel/TrainingDiffMainPanel/Left/SelectLevel" + i).GetComponent<Button>()).ToArray();

        var player = Engine.NewPrefab("FPSController", typeof(FirstPersonController));
        var eyes = new GameObject("FirstPersonCharacter");
        eyes.AddComponent<Camera>();
        eyes.transform.SetParent(player.transform, false);

        var controller = new GameObject("Controller").AddComponent<Controller>();
        controller.playerPrefab = player;
        controller.minimapCamera = minimap;
        controller.Canvas = canvas;
    }

    /// <summary>The element at path under root, made (with its parents) as plain UI objects if missing.</summary>
    static Transform Node(Transform root, string path)
    {
        foreach (var name in path.Split('/'))
        {
            var child = root.Find(name);
            if (child == null)
            {
                child = new GameObject(name, typeof(RectTransform)).transform;
                child.SetParent(root, false);
            }
            root = child;
        }
        return root;
    }

    /// <summary>A UI prefab whose named children each hold an Animator, as the point animations have.</summary>
    static GameObject Prefab(string name, params string[] animated)
    {
        var prefab = Engine.NewPrefab(name, typeof(RectTransform));
        foreach (var child in animated)
        {
            var go = new GameObject(child, typeof(RectTransform));
            go.AddComponent<Image>();
            go.AddComponent<Animator>();
            go.transform.SetParent(prefab.transform, false);
        }
        return prefab;
    }

    /// <summary>Fills every public field of type T with a blank placeholder named after the field.</summary>
    static void Placeholders<T>(object target, Func<string, T> make)
    {
        foreach (var field in target.GetType().GetFields().Where(f => f.FieldType == typeof(T)))
            field.SetValue(target, make(field.Name));
    }
}
