/// <summary>
/// Viewpoint used for a challenge: self-centred or world-centred.
/// </summary>
public enum UserPerspective
{
    EgoCentric,
    AlloCentric
}
