namespace GameEvent
{
    /// <summary>
    /// Welfare window; HaveRedTip (a welfare reward waits) is set by the network handler.
    /// </summary>
    public class UIWelfare : UIWindow
    {
        public static bool HaveRedTip = false;
    }
}
