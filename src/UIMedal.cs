/// <summary>
/// Medal window. NowMedalID is the medal to select when it opens; HaveRedTip is set by the network
/// handler.
/// </summary>
public class UIMedal : UIWindow
{
    public static bool HaveRedTip = false;
    public static uint NowMedalID = 0;
}
