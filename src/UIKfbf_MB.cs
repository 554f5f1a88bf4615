/*
 * Shows the current season's rank target list. Show runs Init once, writes the month-end label,
 * and writes a tip that adds participation progress while the player's count is below the season
 * requirement. It then copies the season's rank targets into showList and lays out six reused rows
 * that UIMyWrapContent refills through OnInitializeItem while scrolling. If no season data is
 * found, the panel hides itself instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIKfbf_MB : MonoBehaviour
{
    /// <summary>
    /// Six pooled rows; slot i is the child named Item_MBGlory followed by i + 1.
    /// </summary>
    private Item_MBGlory[] Item_MBGlory = new Item_MBGlory[6];

    private bool bInit = false;
    private UILabel labTime;
    private UILabel labTip;
    private UIMyWrapContent uiWrap;
    private SpringPanel springP;
    private UIScrollView uiScrollViewSe;
    private UIPanel panelSe;


    private List<KFSeaDanTarget> showList = new List<KFSeaDanTarget>();//当前展示的展示列表

    private void Init()
    {
        // Cached once; repeated Show calls reuse the same widget references and callback.
        if (bInit)
        {
            return;
        }
        bInit = true;
        labTime = transform.FindChild("Lab_Time").GetComponent<UILabel>();
        labTip = transform.FindChild("Lab_Tip").GetComponent<UILabel>();
        uiWrap = transform.FindChild("Panel").GetComponent<UIMyWrapContent>();
        springP = transform.FindChild("Panel").GetComponent<SpringPanel>();
        uiScrollViewSe = transform.FindChild("Panel").GetComponent<UIScrollView>();
        panelSe = transform.FindChild("Panel").GetComponent<UIPanel>();
        for (int i = 0; i < 6; i++)
        {
            Item_MBGlory[i] = transform.FindChild("Panel/Item_MBGlory" + (i + 1).ToString()).GetComponent<Item_MBGlory>();
        }
        uiWrap.onInitializeItem = OnInitializeItem;
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // The suffix of the row name selects the array slot, and abs(realIndex) selects the list
        // entry; realIndex -4 in Item_MBGlory2 sets slot 1 from showList[4].
        if (go.name.StartsWith("Item_MBGlory"))
        {
            int itemNum = 0;
            int.TryParse(go.name.Replace("Item_MBGlory", string.Empty), out itemNum);
            int nsub = Mathf.Abs(realIndex);
            // Positions beyond the list hide the row.
            if (nsub > showList.Count - 1)
            {
                Item_MBGlory[itemNum - 1].Hide();
            }
            else
            {
                Item_MBGlory[itemNum - 1].SetData(showList[nsub]);
            }
        }
    }

    public void Show()
    {
        Init();
        DateTime serTime = Helper.GetServerUTCTime();
        DateTime endTimeTemp = new DateTime(serTime.Year, serTime.Month, 1);
        // The first day of the month plus one month minus one day gives the last day of the
        // server's current month.
        DateTime realEndTime = endTimeTemp.AddMonths(1).AddDays(-1);
        labTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532009), realEndTime.Year, realEndTime.Month, realEndTime.Day);
        KFSeasonList SeasonInfoTemp = UnitySingleton<DataManager>.Instance.GetKFSeasonInfoByID(MyKFBattleFieldInfo.CurrSeason);
        if(SeasonInfoTemp == null)
        {
            // The panel hides before any layout happens, so the rows keep whatever they showed
            // last.
            Hide();
            return;
        }
        labTip.text = UnitySingleton<DataManager>.Instance.GetString(532015);
        // Progress is appended only while CurrRankAllNum is below NeedParamCount; 3 played against
        // 10 needed fills 532075 with 3 and 10.
        if (MyKFBattleFieldInfo.CurrRankAllNum < SeasonInfoTemp.kfSeaSeasonTarget.NeedParamCount)
        {
            labTip.text = UnitySingleton<DataManager>.Instance.GetString(532015) + string.Format(UnitySingleton<DataManager>.Instance.GetString(532075), MyKFBattleFieldInfo.CurrRankAllNum, SeasonInfoTemp.kfSeaSeasonTarget.NeedParamCount);
        }

        GetCurrShowList();
        // Scroll range runs from -(Count - 1) to 0, one step per target.
        uiWrap.minIndex = -showList.Count + 1;
        // More than six targets fill all six rows and rely on the wrap; fewer hide the unused
        // rows.
        if (showList.Count > 6)
        {
            uiWrap.maxIndex = 0;
            uiWrap.minIndex = -showList.Count + 1;
            for (int i = 0; i < 6; i++)
            {
                Item_MBGlory[i].SetData(showList[i]);
                Item_MBGlory[i].transform.localPosition = new Vector3(0, 0 - i * 130, 0);
            }
        }
        else
        {
            uiWrap.minIndex = -showList.Count + 1;
            for (int i = 0; i < 6; i++)
            {
                Item_MBGlory[i].transform.localPosition = new Vector3(0, 0 - i * 130, 0);
                if (i >= showList.Count)
                {
                    Item_MBGlory[i].Hide();
                }
                else
                {
                    Item_MBGlory[i].SetData(showList[i]);
                }
            }
        }
        // Stopping the spring and resetting scroll, position and clip offset reopens the list at
        // its first target.
        springP.enabled = false;
        uiScrollViewSe.ResetPosition();
        panelSe.transform.localPosition = new Vector3(104, 225, 0);
        panelSe.clipOffset = Vector2.zero;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Unlike the honor list, the targets keep their configured order with no sort; a missing
    /// season leaves the list empty.
    /// </summary>
    private void GetCurrShowList()
    {
        showList.Clear();
        KFSeasonList SeasonInfoTemp = UnitySingleton<DataManager>.Instance.GetKFSeasonInfoByID(MyKFBattleFieldInfo.CurrSeason);
        if(SeasonInfoTemp == null)
        {
            return;
        }
        List<KFSeaDanTarget> listTemp = SeasonInfoTemp.kfSeaSeasonTarget.kfSeaDanTarget;
        for (int i = 0; i < listTemp.Count; i++)
        {
            showList.Add(listTemp[i]);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
