namespace GameEvent
{
    /// <summary>
    /// Flash-sale window. The rest of the game stores when the sale ends (the host's `set` stands
    /// in for it); CheckHaveActive compares it with the server clock.
    /// </summary>
    public class UISeckilling : UIWindow
    {
        public static bool bHaveActive = false;
        /// <summary>
        /// Server time (seconds) at which the sale ends; 0 while there is none.
        /// </summary>
        public static uint nEndTime = 0;

        public static void CheckHaveActive()
        {
            bHaveActive = nEndTime > Global.ServerTimeForSecond;
        }
    }
}
