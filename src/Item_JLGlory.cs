using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One honour goal row of the season window: the honour it needs, the player's honour against it,
/// its reward goods and whether the reward is out of reach, claimable or claimed.
/// </summary>
public class Item_JLGlory : MonoBehaviour
{
    private KFSeaHonorTarget target;
    private UILabel labHonor;
    private UILabel labProgress;
    private GameObject objNotReach;
    private GameObject btnGet;
    private GameObject objGot;
    private List<Item_Good> listGoods = new List<Item_Good>();

    private bool bInit = false;

    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labHonor = transform.FindChild("Label_Honor").GetComponent<UILabel>();
        labProgress = transform.FindChild("Label_Progress").GetComponent<UILabel>();
        objNotReach = transform.FindChild("Sprite_NotReach").gameObject;
        btnGet = transform.FindChild("Btn_Get").gameObject;
        objGot = transform.FindChild("Sprite_Got").gameObject;
        // Reward slots are the Item_Goods children, in child order.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name.StartsWith("Item_Goods"))
            {
                listGoods.Add(transform.GetChild(i).GetComponent<Item_Good>());
            }
        }
    }

    public void SetData(KFSeaHonorTarget t)
    {
        Init();
        target = t;
        labHonor.text = t.Honor.ToString();
        // Goods past the slots are not shown; slots past the goods are hidden.
        for (int i = 0; i < listGoods.Count; i++)
        {
            if (i < t.goods.Count)
            {
                listGoods[i].gameObject.SetActive(true);
                listGoods[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(t.goods[i].Index), t.goods[i].Count, false);
            }
            else
            {
                listGoods[i].gameObject.SetActive(false);
            }
        }
        UpdateState();
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Redraws the progress and the reward state (0 not reached, 1 claimable, 2 claimed) of the goal
    /// shown; a row that never had a goal is left as it is.
    /// </summary>
    public void UpdateState()
    {
        if (target == null)
            return;
        labProgress.text = MyKFBattleFieldInfo.CurrKFHonour + "/" + target.Honor;
        int state = target.RewardState;
        objNotReach.SetActive(state == 0);
        btnGet.SetActive(state == 1);
        objGot.SetActive(state == 2);
    }

    /// <summary>
    /// Only sends the claim; the row turns to claimed once the reply reaches AddHonourList.
    /// </summary>
    public void GetReward()
    {
        MSGC2S_MSERVERARENA_GETHONORREWARD msg = new MSGC2S_MSERVERARENA_GETHONORREWARD();
        msg.honortargetid = target.ID;
        UnitySingleton<NetManager>.Instance.SendMsg(msg);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
