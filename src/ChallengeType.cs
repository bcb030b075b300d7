/// <summary>
/// Kinds of navigation training challenge, split into egocentric and allocentric tasks.
/// </summary>
public enum ChallengeType
{
    EgoOrientation,
    EgoNavigation,
    EgoNavigationLandmarks,
    AlloMap,
    AlloOrientationConfiguration,
    AlloOrientationDistal
}
