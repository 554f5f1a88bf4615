namespace GameEvent
{
    /// <summary>
    /// Opening-event window. The network handler sets whether the event runs and whether a reward
    /// waits; the HUD reads both.
    /// </summary>
    public class UIBeginActive : UIWindow
    {
        public static bool CheckBeginActive = false;
        public static bool HaveRedTip = false;
    }
}
