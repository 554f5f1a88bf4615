namespace GameEvent
{
    /// <summary>
    /// Trade league battle window; HaveRedTip is set by the network handler.
    /// </summary>
    public class UITradeBattle : UIWindow
    {
        public static bool HaveRedTip = false;
    }
}
