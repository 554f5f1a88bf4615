namespace GameEvent
{
    /// <summary>
    /// Trade league battle window; HaveRedTip is set by the rest of the game (the host's `set` stands in for it).
    /// </summary>
    public class UITradeBattle : UIWindow
    {
        public static bool HaveRedTip = false;
    }
}
