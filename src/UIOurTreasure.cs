/*
 * Shows a shared recharge activity whose data lives in static fields, so network handlers can
 * update it while the panel is closed. Show requests fresh info and draws whatever is already
 * cached. OnTreasureInfo and OnGetReward set s_bRefresh, and the next FixedUpdate redraws. A wrap
 * list fills one Item_Treasure per reward record. Once per second, a local countdown lowers the
 * remaining activity time. The red-tip check reports whether any record is claimable.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIOurTreasure : MonoBehaviour
{
    /// <summary>
    /// Stays null until assigned elsewhere, and every reader returns early on null.
    /// </summary>
    public static MSGS2C_MC_OURTREASURE_INFO s_TreasureInfo;

    private UILabel m_labPersonRecharge;
    private UILabel m_labServerRecharge;
    private UILabel m_labActivityTime;
    private UIMyWrapContent m_uiWrapRechargeList;
    /// <summary>
    /// Keyed by nSysID and holding the same objects as s_TreasureInfo.data, so setting nState here
    /// also changes what the rows draw.
    /// </summary>
    private static Dictionary<int, OurTreasureRwdInfo> m_dicTreasureItem;
    private static bool m_bHasRedTip;
    /// <summary>
    /// Rescans the records on every read.
    /// </summary>
    public static bool HaveRedTip
    {
        get
        {
            CheckRed();
            return m_bHasRedTip;
        }
    }
    public static bool s_bRefresh = false;

    private bool m_bInitComponent = false;
    private void InitComponent()
    {
        if (m_bInitComponent == true) return;
        m_bInitComponent = true;

        m_labPersonRecharge = gameObject.transform.FindChild("LabPersonRecharge").GetComponent<UILabel>();
        m_labServerRecharge = gameObject.transform.FindChild("LabServerRecharge").GetComponent<UILabel>();
        m_labActivityTime = gameObject.transform.FindChild("LabActiveInfo").GetComponent<UILabel>();
        m_uiWrapRechargeList = gameObject.transform.FindChild("Panel").GetComponent<UIMyWrapContent>();
        m_uiWrapRechargeList.onInitializeItem = OnInitItemInfo;
    }

    /// <summary>
    /// The request goes out before SetUI, so this first draw uses the previously cached data. The
    /// server's answer triggers a redraw through s_bRefresh.
    /// </summary>
    public void Show()
    {
        InitComponent();
        SendOurTreasureInfoMsg();
        SetUI();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public static void SendOurTreasureInfoMsg()
    {
        MSGC2S_MC_OURTREASURE_INFO treasureInfo = new MSGC2S_MC_OURTREASURE_INFO();
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(treasureInfo));
    }

    /// <summary>
    /// If the activity is no longer running, the panel hides itself and shows a tip instead of
    /// drawing.
    /// </summary>
    private void SetUI()
    {
        if (s_TreasureInfo == null) return;
        if (IsActive() == false)
        {
            gameObject.SetActive(false);
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5600044));
            return;
        }
        m_labPersonRecharge.text = UnitySingleton<DataManager>.Instance.Format(5600039, s_TreasureInfo.nPresonGem);
        m_labServerRecharge.text = UnitySingleton<DataManager>.Instance.Format(5600040, s_TreasureInfo.nAllGem);
        m_labActivityTime.text = UnitySingleton<DataManager>.Instance.Format(5600041, Helper.Instance.SetDayTimeShow(s_TreasureInfo.nActivtyTime, 1));

        // Real indices run from minIndex up to 0. With num = 5, minIndex is -4, and OnInitItemInfo
        // maps -4..0 through Mathf.Abs to data[4..0].
        m_uiWrapRechargeList.minIndex = -s_TreasureInfo.num + 1;
        m_uiWrapRechargeList.MyUpdate();

        // Starts the local countdown from the server's remaining time.
        m_nActivityEndTime = s_TreasureInfo.nActivtyTime;
        m_bTimeGo = true;
    }

    public void ShowHelp()
    {
        UnitySingleton<UIManager>.Instance.ShowHelp(
            UnitySingleton<DataManager>.Instance.GetString(5600045).Replace("\\n", "\n"), 100242, NGUIText.Alignment.Left);
    }

    public void ToRecharge()
    {
        UIManager.SetUIReOpenData(UI_ID_NAME.UIRecActives, UI_ID_NAME.UIRechargeSystem, null);
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRechargeSystem);
    }

    /// <summary>
    /// Rebuilds the id lookup from the current message and asks both this panel and the recharge
    /// activity red dot to refresh.
    /// </summary>
    public static void OnTreasureInfo()
    {
        if (s_TreasureInfo == null) return;
        m_dicTreasureItem = GetRewardInfoData();
        s_bRefresh = true;
        UIRechargeActive.bRefreshRed = true;
    }

    private static Dictionary<int, OurTreasureRwdInfo> GetRewardInfoData()
    {
        if (s_TreasureInfo == null) return null;
        Dictionary<int, OurTreasureRwdInfo> dicData = new Dictionary<int, OurTreasureRwdInfo>();
        // Dictionary.Add throws on a repeated nSysID, so the ids in data must be unique.
        for (int i = 0; i < s_TreasureInfo.data.Length; i++)
        {
            dicData.Add(s_TreasureInfo.data[i].nSysID, s_TreasureInfo.data[i]);
        }
        return dicData;
    }

    public static void OnGetReward(MSGS2C_MC_OURTREASURE_GETREWARD getRewardInfoResult)
    {
        if (s_TreasureInfo == null) return;
        // Builds the lookup if it hasn't been built yet. The returned id must be one of the nSysID
        // values, or the indexer throws.
        if (m_dicTreasureItem == null || m_dicTreasureItem.Count == 0) m_dicTreasureItem = GetRewardInfoData();
        if (m_dicTreasureItem != null && getRewardInfoResult.result == 1)
        {
            m_dicTreasureItem[getRewardInfoResult.id].nState = 2;

            s_bRefresh = true;
            UIRechargeActive.bRefreshRed = true;
        }
    }

    private void OnInitItemInfo(GameObject goItem, int nWrapIndex, int nRealIndex)
    {
        if (s_TreasureInfo == null) return;
        // With num = 5, a real index of 5 or -5 has magnitude 5, which is greater than 4, so that
        // row is hidden.
        if (Mathf.Abs(nRealIndex) > s_TreasureInfo.num - 1)
        {
            goItem.SetActive(false);
            return;
        }

        goItem.SetActive(true);
        goItem.GetComponent<Item_Treasure>().SetData(s_TreasureInfo.data[Mathf.Abs(nRealIndex)]);
    }

    // 以下是静态方法，给外面用的
    public static bool IsActive()
    {
        // nActivtyTime is treated as remaining time, so any positive value means the activity is
        // running.
        if (s_TreasureInfo == null) return false;
        if (s_TreasureInfo.nActivtyTime > 0)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Stops at the first record in state 1. The flag stays false when there is none or when the
    /// activity is inactive.
    /// </summary>
    public static void CheckRed()
    {
        m_bHasRedTip = false;
        if (IsActive() == false) return;

        for (int i = 0; i < s_TreasureInfo.data.Length; i++)
        {
            if (s_TreasureInfo.data[i].nState == 1)
            {
                m_bHasRedTip = true;
                return;
            }
        }
    }

    // 更新活动的时间
    private bool m_bTimeGo = false;
    private uint m_nActivityEndTime = 0;
    private float m_fTimeUse = 1f;
    /// <summary>
    /// FixedUpdate calls this once per elapsed second. Reaching zero stops the countdown and zeroes
    /// the cached time, which makes IsActive return false. The value is written back and the label
    /// rewritten only on ticks where GetUTCTime of the remaining time reports Second 59, not on
    /// every tick.
    /// </summary>
    private void UpdateActivityTime()
    {
        m_nActivityEndTime--;
        if (m_nActivityEndTime <= 0)
        {
            m_bTimeGo = false;
            if (s_TreasureInfo != null) s_TreasureInfo.nActivtyTime = 0;
        }
        if (Helper.GetUTCTime(m_nActivityEndTime).Second == 59)
        {
            s_TreasureInfo.nActivtyTime = m_nActivityEndTime;
            m_labActivityTime.text = UnitySingleton<DataManager>.Instance.Format(5600041, Helper.Instance.SetDayTimeShow(s_TreasureInfo.nActivtyTime, 1));
        }
    }

    private void FixedUpdate()
    {
        if (m_bTimeGo == true)
        {
            // Counts fixed timesteps down from 1 second, runs one countdown tick, and then resets
            // the timer.
            m_fTimeUse -= Time.fixedDeltaTime;
            if (m_fTimeUse <= float.Epsilon)
            {
                UpdateActivityTime();
                m_fTimeUse = 1f;
            }
        }

        if (s_bRefresh == true)
        {
            // The flag is cleared before SetUI, so each refresh request causes one redraw.
            s_bRefresh = false;
            SetUI();
        }
    }
}
