/// <summary>
/// What the player chose at login.
/// </summary>
public class LoginInfo
{
    public static string CurChoseServerName = string.Empty;
}
