namespace GameEvent
{
    /// <summary>
    /// Experience-room purchase window; the opener sets the page to show (1, 2 or 3) before opening.
    /// </summary>
    public class UIExpRoomBuy : UIWindow
    {
        public static int wantShowType = 0;
    }
}
