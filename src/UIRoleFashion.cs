/// <summary>
/// Wardrobe window (UI_ID_NAME.UIFashion); HaveRedTip is set by the network handler.
/// </summary>
public class UIRoleFashion : UIWindow
{
    public static bool HaveRedTip = false;
}
