/// <summary>
/// Menu and screen pages, each with its underlying integer value noted beside it, counting from
/// PostTrainingTips at 0 up to BackGroundMenu at 21.
/// </summary>
public enum UIPage
{
    PostTrainingTips,
    PauseMenu,          // 1
    Training_Difficulty,// 2
    EducatieMenu,       // 3
    TrainingSelect,     // 4
    StartMenu,          // 5
    EndBlock,           // 6
    HulpMenu,           // 7
    PPTRegister,        // 8
    Login,              // 9
    Results,            //10
    Gameplay,           //11
    Minimap,            //12
    SelectGame,         //13
    MainMenu,           //14
    ProgressMenu,       //15
    TaskInstructionsMenu, //16
    GeneralInstructionsMenu, //17
    TaskProgressMenu,   //18
    BetweenGames,       //19
    DemoHUD,             //20
    BackGroundMenu      //21
}
