/// <summary>
/// Medal window. NowMedalID is the medal to select when it opens; HaveRedTip is set by the rest
/// of the game (the host's `set` stands in for it).
/// </summary>
public class UIMedal : UIWindow
{
    public static bool HaveRedTip = false;
    public static uint NowMedalID = 0;
}
