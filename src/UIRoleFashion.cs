/// <summary>
/// Wardrobe window (UI_ID_NAME.UIFashion); HaveRedTip is set by the rest of the game (the host's `set` stands in for it).
/// </summary>
public class UIRoleFashion : UIWindow
{
    public static bool HaveRedTip = false;
}
