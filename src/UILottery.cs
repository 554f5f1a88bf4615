namespace GameEvent
{
    /// <summary>
    /// Lottery window; RedTip (a draw is waiting) is set by the rest of the game (the host's `set` stands in for it).
    /// </summary>
    public class UILottery : UIWindow
    {
        public static bool RedTip = false;
    }
}
