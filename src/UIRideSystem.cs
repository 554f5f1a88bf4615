/// <summary>
/// Mount window. sub_type_id is the page to open next; HaveRedTip is set by the rest of the game (the host's `set` stands in for it).
/// </summary>
public class UIRideSystem : UIWindow
{
    public static bool HaveRedTip = false;
    public static int sub_type_id = 0;
}
