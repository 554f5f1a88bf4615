using UnityEngine;

/// <summary>
/// A gift button of the intimacy window: the intimacy a gift adds and how many of that gift the
/// player holds.
/// </summary>
public class IntimacyGiftButton : MonoBehaviour
{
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
    /// playerId is the friend the gift is for; showing the button does not need it.
    /// </summary>
    public void SetData(uint playerId, int goodsIndex, int addValue)
    {
        Init();
        this.goodsIndex = goodsIndex;
        labAdd.text = "+" + addValue;
        RefreshCount();
    }

    public void RefreshCount()
    {
        Init();
        labCount.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(goodsIndex).ToString();
    }
}
