using System.Collections.Generic;
using GameDefine;
using UnityEngine;

/// <summary>
/// Recharge and spending ranking panel of the recharge-activity window: the ranking and the player's
/// own place. The replies stay in statics, so the tabs and red dots work while the panel is closed.
/// </summary>
public class UIRecARank : MonoBehaviour
{
    public static MSGS2C_PRE_QUESTRANKINFO rechargeRankMsg;
    public static MSGS2C_PRE_QUESTRANKINFO costRankMsg;
    public static MSGS2C_PRE_QUESTRANKREWARD myRechargeRankR;
    public static MSGS2C_PRE_QUESTRANKREWARD myCostRankRewardM;
    /// <summary>
    /// Set with a new reply; the open panel redraws on its next FixedUpdate.
    /// </summary>
    public static bool bRefresh = false;

    /// <summary>
    /// The player's ranking reward can be claimed (nState 1).
    /// </summary>
    public static bool haveRechargeRankRed
    {
        get { return myRechargeRankR != null && myRechargeRankR.nState == 1; }
    }

    public static bool haveCostRankRed
    {
        get { return myCostRankRewardM != null && myCostRankRewardM.nState == 1; }
    }

    private UIRecAcitve_Type curShowType = UIRecAcitve_Type.NULL;
    private UILabel labMyRank;
    private UILabel labMyValue;
    private List<Transform> rows = new List<Transform>();
    private bool bInit = false;

    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labMyRank = transform.FindChild("Label_MyRank").GetComponent<UILabel>();
        labMyValue = transform.FindChild("Label_MyValue").GetComponent<UILabel>();
        // Each child of List is a ranking row, in rank order.
        Transform list = transform.FindChild("List");
        for (int i = 0; i < list.childCount; i++)
        {
            rows.Add(list.GetChild(i));
        }
    }

    /// <summary>
    /// Shows the recharge ranking (RechargeRankA) or the spending ranking (CostRankActive).
    /// </summary>
    public void Show(UIRecAcitve_Type type)
    {
        Init();
        curShowType = type;
        SetUI();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// A rank of 0 means the player is not ranked and shows "-"; rows past the ranking are hidden.
    /// </summary>
    private void SetUI()
    {
        MSGS2C_PRE_QUESTRANKINFO rankMsg = curShowType == UIRecAcitve_Type.CostRankActive ? costRankMsg : rechargeRankMsg;
        int count = rankMsg != null ? rankMsg.data.Count : 0;
        for (int i = 0; i < rows.Count; i++)
        {
            if (i < count)
            {
                rows[i].gameObject.SetActive(true);
                rows[i].FindChild("Label_Rank").GetComponent<UILabel>().text = rankMsg.data[i].rank.ToString();
                rows[i].FindChild("Label_Name").GetComponent<UILabel>().text = rankMsg.data[i].rolename;
                rows[i].FindChild("Label_Value").GetComponent<UILabel>().text = rankMsg.data[i].value.ToString();
            }
            else
            {
                rows[i].gameObject.SetActive(false);
            }
        }
        labMyRank.text = rankMsg != null && rankMsg.selfrank > 0 ? rankMsg.selfrank.ToString() : "-";
        labMyValue.text = rankMsg != null ? rankMsg.selfvalue.ToString() : "0";
    }

    private void FixedUpdate()
    {
        if (bRefresh)
        {
            bRefresh = false;
            SetUI();
        }
    }
}
