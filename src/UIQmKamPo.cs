namespace GameEvent
{
    /// <summary>
    /// Lucky-dial window; HaveThisActive above 0 means the event runs (set by the rest of the game (the host's `set` stands in for it)).
    /// </summary>
    public class UIQmKamPo : UIWindow
    {
        public static int HaveThisActive = 0;
    }
}
