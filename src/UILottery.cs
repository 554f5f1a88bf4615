namespace GameEvent
{
    /// <summary>
    /// Lottery window; RedTip (a draw is waiting) is set by the network handler.
    /// </summary>
    public class UILottery : UIWindow
    {
        public static bool RedTip = false;
    }
}
