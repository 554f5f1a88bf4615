/*
 * Shows one reward tier row. It caches its child widgets once, fills the reward slots and one of
 * three status indicators from a reward record, and sends a claim request for that record's id.
 * SetData must run before GetReward, because GetReward sends the id that SetData stores.
 */
using UnityEngine;

public class Item_Treasure : MonoBehaviour
{
    private int m_nID;
    private UILabel m_labRechargeInfo;
    private GameObject m_goGotSprite;
    private GameObject m_goGetBtn;
    private GameObject m_goUnReachSprite;
    /// <summary>
    /// Holds every child whose name starts with "ItemRW_", in child order, so slot i shows reward i
    /// of the record.
    /// </summary>
    private System.Collections.Generic.List<Item_Good> m_listItem = new System.Collections.Generic.List<Item_Good>();
    /// <summary>
    /// Set to true only when SetData sees state 1.
    /// </summary>
    public bool m_bCanGet;

    private bool m_bInitComponent = false;

    /// <summary>
    /// The flag stops repeated SetData calls from adding the same slots to m_listItem again.
    /// </summary>
    private void InitComponent()
    {
        if (m_bInitComponent == true) return;
        m_bInitComponent = true;

        m_labRechargeInfo = gameObject.transform.FindChild("LabRechargeInfo").GetComponent<UILabel>();
        m_goGotSprite = gameObject.transform.FindChild("IsGet").gameObject;
        m_goGetBtn = gameObject.transform.FindChild("Btn_GetReward").gameObject;
        m_goUnReachSprite = gameObject.transform.FindChild("UnReach").gameObject;

        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            if (gameObject.transform.GetChild(i).name.StartsWith("ItemRW_"))
            {
                m_listItem.Add(gameObject.transform.GetChild(i).GetComponent<Item_Good>());
            }
        }
    }

    public void SetData(OurTreasureRwdInfo rwdInfo)
    {
        InitComponent();

        m_nID = rwdInfo.nSysID;
        m_labRechargeInfo.text = UnitySingleton<DataManager>.Instance.Format(5600042, rwdInfo.nGem, rwdInfo.nPersonGem);
        // Slots past the end of arrRwdID, or whose reward id is 0, are hidden. For example, with 4
        // slots and arrRwdID {101, 0, 205}, slots 0 and 2 are shown and slots 1 and 3 are hidden.
        // arrRwdCount is read with the same index, so it needs at least as many entries as
        // arrRwdID.
        for (int i = 0; i < m_listItem.Count; i++)
        {
            if (i < rwdInfo.arrRwdID.Length)
            {
                if (rwdInfo.arrRwdID[i] == 0)
                {
                    m_listItem[i].gameObject.SetActive(false);
                }
                else
                {
                    m_listItem[i].gameObject.SetActive(true);
                    m_listItem[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(rwdInfo.arrRwdID[i]), 0, false);
                    m_listItem[i].SetNumShow(rwdInfo.arrRwdCount[i], false);
                }
            }
            else
            {
                m_listItem[i].gameObject.SetActive(false);
            }
        }

        // State 0 shows the unreached marker, 1 shows the claim button, and 2 shows the claimed
        // marker. Any other value leaves the indicators and m_bCanGet as they were.
        switch (rwdInfo.nState)
        {
            case 0:
                m_goUnReachSprite.SetActive(true);
                m_goGetBtn.SetActive(false);
                m_goGotSprite.SetActive(false);
                m_bCanGet = false;
                break;
            case 1:
                m_goUnReachSprite.SetActive(false);
                m_goGetBtn.SetActive(true);
                m_goGotSprite.SetActive(false);
                m_bCanGet = true;
                break;
            case 2:
                m_goUnReachSprite.SetActive(false);
                m_goGetBtn.SetActive(false);
                m_goGotSprite.SetActive(true);
                m_bCanGet = false;
                break;
        }
    }

    /// <summary>
    /// Sends only the stored id and does not change the row. The row looks different only after a
    /// later SetData receives the updated state.
    /// </summary>
    public void GetReward()
    {
        MSGC2S_MC_OURTREASURE_GETREWARD diamondRewardInfo = new MSGC2S_MC_OURTREASURE_GETREWARD();
        diamondRewardInfo.id = m_nID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(diamondRewardInfo));
    }
}
