namespace GameEvent
{
    /// <summary>
    /// Top bar shown in the cross-server arena. The HUD closes it with Hide when the player leaves.
    /// </summary>
    public class UIArena_Top : UIWindow
    {
    }
}
