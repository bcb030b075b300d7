/// <summary>
/// A logged-in user's identity, token, perspective and per-block progress values.
/// </summary>
public class User
{
    public string email;
    public string token;
    public UserPerspective perspective;
    public int[] blockProgress;
    public string name;
}
