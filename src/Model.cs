/// <summary>
/// Shared app state: content, current user, session, challenge and display settings.
/// </summary>
public class Model
{
    public Content content;
    public User currentUser;
    public Session currentSession;
    public Challenge currentChallenge;
    public float minimapCameraSize;
    public string buildVersion;
}
