namespace GameEvent
{
    /// <summary>
    /// Recharge window (UI_ID_NAME.UIRechargeSystem). wantOpenUI is the page to open next;
    /// HaveRedTip is set by the rest of the game (the host's `set` stands in for it).
    /// </summary>
    public class UIRechargeSyetem : UIWindow
    {
        public static bool HaveRedTip = false;
        public static UIRecSyetem_Type wantOpenUI = UIRecSyetem_Type.CumulativeRecharge;
    }
}
