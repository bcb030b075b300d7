/// <summary>
/// Ways a map can be shown alongside the player's view.
/// </summary>
public enum MapMode
{
    None,
    MinimapFirst,
    Splitscreen,
    SplitscreenHidePlayer
}
