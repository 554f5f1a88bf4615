using Cross;
using UnityEngine;

/// <summary>
/// A gift button of the intimacy window: the intimacy a gift adds and how many of that gift the
/// player holds.
/// </summary>
public class IntimacyGiftButton : MonoBehaviour
{
    private uint playerId;
    private int goodsIndex;

    private UILabel labAdd;
    private UILabel labCount;

    private bool bInit = false;

    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labAdd = transform.FindChild("Label_Add").GetComponent<UILabel>();
        labCount = transform.FindChild("Label_Count").GetComponent<UILabel>();
    }

    /// <summary>
    /// playerId is the friend the gift is for.
    /// </summary>
    public void SetData(uint playerId, int goodsIndex, int addValue)
    {
        Init();
        this.playerId = playerId;
        this.goodsIndex = goodsIndex;
        labAdd.text = "+" + addValue;
        RefreshCount();
    }

    public void RefreshCount()
    {
        Init();
        labCount.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(goodsIndex).ToString();
    }

    /// <summary>
    /// Gives the flower as the charm window does, or shows the no-goods tip when the player holds none.
    /// </summary>
    public void OnClick()
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(goodsIndex) > 0)
        {
            MSGC2LOGIC_PLACE_FLOWERS cm = new MSGC2LOGIC_PLACE_FLOWERS();
            cm.id = playerId;
            cm.goodsid = goodsIndex;
            UnitySingleton<NetManager>.Instance.SendMsg(cm);
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(goodsIndex, 0, null);
        }
    }
}
