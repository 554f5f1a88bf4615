namespace GameEvent
{
    /// <summary>
    /// Lucky-dial window; HaveThisActive above 0 means the event runs (set by the network handler).
    /// </summary>
    public class UIQmKamPo : UIWindow
    {
        public static int HaveThisActive = 0;
    }
}
