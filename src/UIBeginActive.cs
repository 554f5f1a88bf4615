namespace GameEvent
{
    /// <summary>
    /// Opening-event window. The rest of the game sets whether the event runs and whether a
    /// reward waits (the host's `set` stands in for it); the HUD reads both.
    /// </summary>
    public class UIBeginActive : UIWindow
    {
        public static bool CheckBeginActive = false;
        public static bool HaveRedTip = false;
    }
}
