namespace GameEvent
{
    /// <summary>
    /// Welfare window; HaveRedTip (a welfare reward waits) is set by the rest of the game (the host's `set` stands in for it).
    /// </summary>
    public class UIWelfare : UIWindow
    {
        public static bool HaveRedTip = false;
    }
}
