namespace table
{
    /// <summary>
    /// Top bar of a cross-server arena match. MyKFBattleFieldInfo sets the round's remaining time
    /// and the countdown before the round starts.
    /// </summary>
    public class UIKfBattleField_Top : UIWindow
    {
        public static bool bstartCountdown = false;
        public static float countdownTime = 0f;
        public static float gameTime = 0f;
    }
}
