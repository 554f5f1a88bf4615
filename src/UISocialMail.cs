using UnityEngine;

/// <summary>
/// Entry to the social and mail window. Its social page is the UISocialNew window; the other pages
/// belong to the rest of the game.
/// </summary>
public class UISocialMail : MonoBehaviour
{
    /// <summary>
    /// Opens the social page with the list selectType shown (UISocialNew.SelectType). The HUD asks
    /// for page 0, the social page, which is the only page this project has.
    /// </summary>
    public static void Open(int page, int selectType)
    {
        UISocialNew.SelectType = selectType;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UISocialNew);
    }

    /// <summary>
    /// Asks the server to put the named player in a relation list (friend, foe, blocked).
    /// </summary>
    public static void SendChangeSocial(E_NRELATION_TYPE type, string name)
    {
        MSGC2S_NRELATION_CHANGE msg = new MSGC2S_NRELATION_CHANGE();
        msg.nType = (int)type;
        msg.szName = name;
        UnitySingleton<NetManager>.Instance.SendMsg(msg);
    }
}
