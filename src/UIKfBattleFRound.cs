namespace table
{
    /// <summary>
    /// Round result window of a cross-server arena match; closed with Hide when the next round
    /// starts.
    /// </summary>
    public class UIKfBattleFRound : UIWindow
    {
    }
}
