using UnityEngine;

/// <summary>
/// Entry to the social and mail window, which belongs to the rest of the game.
/// </summary>
public class UISocialMail : MonoBehaviour
{
    /// <summary>
    /// Opens the window on a page with a list selected (UISocialNew.SelectType). The window has no
    /// view in this project, so only the list choice is kept.
    /// </summary>
    public static void Open(int page, int selectType)
    {
        UISocialNew.SelectType = selectType;
        Debug.Log("UISocialMail: page " + page + " belongs to the rest of the game and has no view here");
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
