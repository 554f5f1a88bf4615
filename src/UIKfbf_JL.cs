/*
 * Shows the current season's honor reward list. Show runs Init once to cache the child widgets,
 * fills the honor-count and month-end labels, and copies the season's honor targets into showList,
 * sorted by Compare. It then lays out six reused rows, and UIMyWrapContent refills them through
 * OnInitializeItem as the list scrolls. The static CheckRedTip sets bHaveTip when any of the same
 * targets has RewardState 1. When the static refresh flag is set, the next FixedUpdate clears it,
 * asks each row to UpdateState, and raises UIKfzcSystem.bRefurbishRedTip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIKfbf_JL : MonoBehaviour
{
    /// <summary>
    /// Six pooled row components; slot i is the child named Item_JLGlory followed by i + 1, and
    /// OnInitializeItem relies on that suffix to find the slot.
    /// </summary>
    private Item_JLGlory[] Item_JLGlory = new Item_JLGlory[6];

    private bool bInit = false;
    private UILabel labGloryNum;
    private UILabel labTime;
    private UIMyWrapContent uiWrap;
    private SpringPanel springP;
    private UIScrollView uiScrollViewSe;
    private UIPanel panelSe;
    

    private List<KFSeaHonorTarget> showList = new List<KFSeaHonorTarget>();//当前展示的奖励列表

    /// <summary>
    /// Result of CheckRedTip; it is reset to false on every call, so a missing season leaves no
    /// tip.
    /// </summary>
    public static bool bHaveTip = false;
    /// <summary>
    /// Consumed by FixedUpdate: each time it is set, the rows refresh once and the flag goes back
    /// to false.
    /// </summary>
    public static bool refresh = false;

    public static void CheckRedTip()
    {
        bHaveTip = false;
        List<KFSeaHonorTarget> TempList = new List<KFSeaHonorTarget>();
        KFSeasonList SeasonInfoTemp = UnitySingleton<DataManager>.Instance.GetKFSeasonInfoByID(MyKFBattleFieldInfo.CurrSeason);
        if (SeasonInfoTemp == null)
        {
            return;
        }
        // The targets are copied first and then scanned; the scan stops at the first entry with
        // state 1.
        List<KFSeaHonorTarget> listTemp = SeasonInfoTemp.kfSeaHonorReward.kfSeaHonorTarget;
        for (int i = 0; i < listTemp.Count; i++)
        {
            TempList.Add(listTemp[i]);
        }
        for (int i = 0; i < TempList.Count; i++)
        {
            if (TempList[i].RewardState != 1)
                continue;

            bHaveTip = true;
            break;
        }
    }

    private void Init()
    {
        // The guard lets Show and FixedUpdate both call Init freely; the lookups and the wrap
        // callback binding happen only once.
        if (bInit)
        {
            return;
        }
        bInit = true;
        labGloryNum = transform.FindChild("Lab_GloryNum").GetComponent<UILabel>();
        labTime = transform.FindChild("Lab_Time").GetComponent<UILabel>();
        uiWrap = transform.FindChild("Panel").GetComponent<UIMyWrapContent>();
        springP = transform.FindChild("Panel").GetComponent<SpringPanel>();
        uiScrollViewSe = transform.FindChild("Panel").GetComponent<UIScrollView>();
        panelSe = transform.FindChild("Panel").GetComponent<UIPanel>();
        for (int i = 0; i < 6; i++)
        {
            Item_JLGlory[i] = transform.FindChild("Panel/Item_JLGlory" + (i + 1).ToString()).GetComponent<Item_JLGlory>();
        }
        uiWrap.onInitializeItem = OnInitializeItem;
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // realIndex is never above 0 here because maxIndex is 0, so its absolute value is the list
        // position; for example, realIndex -8 shown in Item_JLGlory3 fills slot 2 with
        // showList[8].
        if (go.name.StartsWith("Item_JLGlory"))
        {
            int itemNum = 0;
            int.TryParse(go.name.Replace("Item_JLGlory", string.Empty), out itemNum);
            int nsub = Mathf.Abs(realIndex);
            // Positions past the end of the list hide the row instead of indexing out of range.
            if (nsub > showList.Count - 1)
            {
                Item_JLGlory[itemNum - 1].Hide();
            }
            else
            {
                Item_JLGlory[itemNum - 1].SetData(showList[nsub]);
            }
        }
    }

    public void Show()
    {
        Init();
        labGloryNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532010), MyKFBattleFieldInfo.CurrKFHonour);
        DateTime serTime = Helper.GetServerUTCTime();
        // The first day of the server month plus one month minus one day gives that month's last
        // day, so a 30-day month yields day 30.
        DateTime endTimeTemp = new DateTime(serTime.Year, serTime.Month, 1);
        DateTime realEndTime = endTimeTemp.AddMonths(1).AddDays(-1);
        labTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532009), realEndTime.Year, realEndTime.Month, realEndTime.Day);
        GetCurrShowList();
        // Scroll range is -(Count - 1) to 0; ten targets give -9..0, one per list entry.
        uiWrap.minIndex = -showList.Count + 1;
        // With more than six entries all six rows are filled and the wrap recycles them; otherwise
        // rows beyond the list are hidden.
        if (showList.Count > 6)
        {
            uiWrap.maxIndex = 0;
            uiWrap.minIndex = -showList.Count + 1;
            for (int i = 0; i < 6; i++)
            {
                Item_JLGlory[i].SetData(showList[i]);
                // Rows are stacked 130 units apart downward from the panel origin.
                Item_JLGlory[i].transform.localPosition = new Vector3(0, 0 - i * 130, 0);
            }
        }
        else
        {
            uiWrap.minIndex = -showList.Count + 1;
            for (int i = 0; i < 6; i++)
            {
                Item_JLGlory[i].transform.localPosition = new Vector3(0, 0 - i * 130, 0);
                if (i >= showList.Count)
                {
                    Item_JLGlory[i].Hide();
                }
                else
                {
                    Item_JLGlory[i].SetData(showList[i]);
                }
            }
        }
        // The spring is stopped and the scroll position, panel position and clip offset are reset,
        // so the list always reopens at its first entry.
        springP.enabled = false;
        uiScrollViewSe.ResetPosition();
        panelSe.transform.localPosition = new Vector3(104, 225, 0);
        panelSe.clipOffset = Vector2.zero;
        gameObject.SetActive(true);
    }

    private void GetCurrShowList()
    {
        showList.Clear();
        KFSeasonList SeasonInfoTemp = UnitySingleton<DataManager>.Instance.GetKFSeasonInfoByID(MyKFBattleFieldInfo.CurrSeason);
        if (SeasonInfoTemp == null)
        {
            return;
        }
        List<KFSeaHonorTarget> listTemp = SeasonInfoTemp.kfSeaHonorReward.kfSeaHonorTarget;
        for (int i = 0; i < listTemp.Count; i++)
        {
            showList.Add(listTemp[i]);
        }
        showList.Sort(Compare);
    }

    /// <summary>
    /// Order: claimable (1) first, then unclaimable (0), then claimed (2), with ascending Honor
    /// inside each state. Equal pairs return 0.
    /// </summary>
    private int Compare(KFSeaHonorTarget a, KFSeaHonorTarget b)
    {
        //1可领取 0不能领取 2已领取
        if (a.RewardState == 1 && b.RewardState != 1)
        {
            return -1;
        }
        if (a.RewardState == 0 && b.RewardState == 2)
        {
            return -1;
        }
        if (a.RewardState == 0 && b.RewardState == 0)
        {
            if (a.Honor < b.Honor)
            {
                return -1;
            }
        }
        else if (a.RewardState == 1 && b.RewardState == 1)
        {
            if (a.Honor < b.Honor)
            {
                return -1;
            }
        }
        else if (a.RewardState == 2 && b.RewardState == 2)
        {
            if (a.Honor < b.Honor)
            {
                return -1;
            }
        }
        // The earlier branches only return -1. Any other unequal pair returns 1: a state 2 against
        // a state 1, or a state 0 with Honor 50 against a state 0 with Honor 30.
        return a.RewardState == b.RewardState && a.Honor == b.Honor ? 0 : 1;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }


    void FixedUpdate()
    {
        // UpdateState runs on the six existing rows without rebuilding showList, so the list order
        // stays the same until the next Show.
        if (refresh)
        {
            refresh = false;
            Init();
            for (int i = 0; i < 6; i++)
            {
                Item_JLGlory[i].UpdateState();
            }
            UIKfzcSystem.bRefurbishRedTip = true;
        }
    }
}
