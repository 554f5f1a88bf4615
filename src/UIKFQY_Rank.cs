/*
 * Shows the quiz ranking in a scrolling list that reuses a fixed set of row objects. The static
 * S2C_Response handler stores ranking data by message type and raises flags. FixedUpdate reacts to
 * those flags by redrawing the player's own rank line and the list. Left-side rank data and the
 * open flag are public statics for other code to read.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class UIKFQY_Rank : UIWindow {
    /// <summary>
    /// Number of row objects laid out directly, which is also the most rows drawn without the wrap
    /// callback.
    /// </summary>
    private const int RANKLIST_MAX = 7;
    private bool bInit = false;
    private UIKFQY_Rank_Item[] rankItem;
    private UIScrollView rankPanel_Scroll;
    UIMyWrapContent rankPanel_Wrap;
    private UIPanel rankPanel;
    private SpringPanel rankPanel_Spring;
    private UILabel lab_MyRank;
    private Transform rank_bg1;
    private Transform rank_bg2;
    private Transform rank_bg3;

    public static bool refreshLeftRank = false;
    public static int leftRankLength = 0;
    public static bool canOpen = false;
    public static KFQY_Rank_Data[] leftRankData;
    public static int myRankIndex = 0;

    private static bool refreshRank = false;
    private static int rankLength = 0;
    private static KFQY_Rank_Data[] rankData;
    List<KFQY_Rank_Data> rankList = new List<KFQY_Rank_Data>();

    private void Init()
    {
        if (bInit) return;
        bInit = true;

        #region 排行列表
        rankPanel = transform.Find("Panel").GetComponent<UIPanel>();
        rankPanel_Scroll = rankPanel.GetComponent<UIScrollView>();
        rankPanel_Wrap = rankPanel.GetComponent<UIMyWrapContent>();
        rankPanel_Spring = rankPanel.GetComponent<SpringPanel>();
        // Rows are found by the names Item_Player0 and upwards, one per child of the wrap content.
        rankItem = new UIKFQY_Rank_Item[rankPanel_Wrap.transform.childCount];
        for (int i = 0; i < rankItem.Length; i++)
        {
            rankItem[i] = rankPanel_Wrap.transform.Find("Item_Player" + i).GetComponent<UIKFQY_Rank_Item>();
        }
        rankPanel_Wrap.onInitializeItem = OnInitializeItem;
        #endregion

        lab_MyRank = transform.Find("Frame/Lab_MyRank").GetComponent<UILabel>();

        rank_bg1 = transform.Find("rank_bg/ba1");
        rank_bg2 = transform.Find("rank_bg/ba2");
        rank_bg3 = transform.Find("rank_bg/ba3");
    }

    public override void Show()
    {
        Init();
        SelfInfoRefresh();
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    private void FixedUpdate()
    {
        if (refreshRank)
        {
            refreshRank = false;
            SelfInfoRefresh();
            RefreshRankList();
        }
    }

    #region 点击事件
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Hide();
                break;
            default:
                break;
        }
    }
    #endregion

    #region 排行榜列表
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (go.name.StartsWith("Item_Player"))
        {
            int index = 0;
            int.TryParse(go.name.Replace("Item_Player", string.Empty), out index);
            // The index range runs from 0 down to 1 − rankLength, so wrap indices are negative and
            // Abs turns them into row numbers: −5 becomes row 5.
            realIndex = Mathf.Abs(realIndex);
            if (rankData != null && realIndex < rankData.Length)
            {
                rankItem[index].gameObject.SetActive(true);
                KFQY_Rank_Data data = rankData[realIndex];
                rankItem[index].SetData(data.rank, data.rolename.ToString(), data.occ, data.occstage, data.lucky);
            }
            else
            {
                // Rows past the end of the data are hidden, not left with old text.
                rankItem[index].gameObject.SetActive(false);
            }
        }
    }

    void RefreshRankList()
    {
        rankList.Clear();
        for (int i = 0; i < rankLength; i++)
        {
            rankList.Add(rankData[i]);
        }

        // For 20 entries the range is −19 to 0, one step for each entry.
        rankPanel_Wrap.maxIndex = 0;
        rankPanel_Wrap.minIndex = 1 - rankLength;
        if (rankList.Count > RANKLIST_MAX)
        {
            //排行榜数据数量大于列表实例数量
            for (int i = 0; i < RANKLIST_MAX; i++)
            {
                KFQY_Rank_Data data = rankList[i];
                rankItem[i].SetData(data.rank, data.rolename.ToString(), data.occ, data.occstage, data.lucky);
                // Rows sit 88 units apart going down, so the seventh row is at y −528.
                rankItem[i].transform.localPosition = new Vector3(0, (-88 * i), 0);
            }
        }
        else
        {
            //排行榜数据数量小于或等于列表实例数量
            for (int i = 0; i < RANKLIST_MAX; i++)
            {
                rankItem[i].transform.localPosition = new Vector3(0, (-88 * i), 0);
                if (i >= rankList.Count)
                {
                    // With fewer entries than row objects, the unused rows are hidden.
                    rankItem[i].Hide();
                    continue;
                }
                KFQY_Rank_Data data = rankList[i];
                rankItem[i].SetData(data.rank, data.rolename.ToString(), data.occ, data.occstage, data.lucky);
            }
        }
        rankPanel_Wrap.minIndex = 1 - rankLength;
        // Scroll state, panel position and clip offset are reset before forcing the wrap, so the
        // refreshed list starts at the top.
        rankPanel_Scroll.ResetPosition();
        rankPanel.transform.localPosition = new Vector3(324, 188, 0);
        rankPanel.clipOffset = new Vector2(-324, -234);
        rankPanel_Wrap.WrapContentForce();
    }
    #endregion

    private void SelfInfoRefresh()
    {
        // A rank of 0 means unranked, and a localized placeholder is shown in its place.
        string rnkStr = myRankIndex != 0 ? myRankIndex.ToString() : UnitySingleton<DataManager>.Instance.GetString(150424);
        lab_MyRank.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(540095), rnkStr);
    }

    #region 消息处理
    public static void DataClear()
    {
        refreshLeftRank = false;
        canOpen = false;
        leftRankData = null;
        myRankIndex = 0;
        refreshRank = false;
        rankData = null;
    }

    public static void S2C_Response(MSGS2C_MSERVERANSWER_RANKLIST msg)
    {
        // Type 1 updates only the left list and type 2 only the main list, which also allows the
        // window to open. Type 0 with a positive count fills both lists at once.
        if (msg.type == 1)
        {
            refreshLeftRank = true;
            leftRankData = msg.data;
        }
        else if (msg.type == 2)
        {
            canOpen = true;
            refreshRank = true;
            rankData = msg.data;
            rankLength = msg.data.Length;
        }
        else if (msg.type == 0 && msg.num > 0)
        {
            refreshLeftRank = true;
            refreshRank = true;
            int[] arr = UnitySingleton<DataManager>.Instance.KFQY_RankLengthSetting();
            // Each list is cut to its configured limit: 50 entries with limits 10 and 30 give a
            // left list of 10 and a main list of 30.
            leftRankLength = msg.data.Length < arr[0] ? msg.data.Length : arr[0];
            rankLength = msg.data.Length < arr[1] ? msg.data.Length : arr[1];

            leftRankData = new KFQY_Rank_Data[leftRankLength];
            for (int i = 0; i < leftRankLength; i++)
            {
                leftRankData[i] = msg.data[i];
            }
            rankData = new KFQY_Rank_Data[rankLength];
            Array.Copy(msg.data, rankData, rankLength);
        }
    }
    #endregion
}
