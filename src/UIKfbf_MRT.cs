/*
 * Season ranking panel with a selector for past seasons. ShowBtn rebuilds the season dropdown from
 * the btnQ template, marks seasons with a red dot, and requests the top-100 list for the current
 * season. FixedUpdate polls the static flags bTop and bRedTip; each set flag is cleared and runs
 * ShowTop100Info or UpdateRedTip once. ShowTop100Info fills the player's rank statistics from
 * topMSG, lays out the ranked list with six reused rows, and decides whether the season's reward
 * goods show as claimed, claimable or unavailable. _OnClick opens and closes the dropdown,
 * switches seasons by sending a new request, and sends the reward claim for CurrChoiceSeason.
 */
using System;
using System.Collections.Generic;
using Snake.Unity.Service;
using UnityEngine;

public class UIKfbf_MRT : MonoBehaviour
{
    /// <summary>
    /// Six reward goods slots under MyInfo; goods past the sixth are not shown.
    /// </summary>
    private Item_Good[] MyReward = new Item_Good[6];
    /// <summary>
    /// Six pooled ranking rows, matched to the children named Item_MRTrank followed by i + 1.
    /// </summary>
    private Item_MRTrank[] Item_MRTrank = new Item_MRTrank[6];

    private bool bInit = false;
    private UILabel labSeasonNum;
    private UILabel labMyRank;
    private UILabel labMyNum;
    private UILabel labMyInte;
    private UILabel labMyOdds;
    private GameObject subclassBtn;
    private UIPanel SubPanel;
    private GameObject btnQ;
    private GameObject btnChoseSeason;
    private UILabel labChoseDes;
    private GameObject ChoseSeasonRedTip;
    private UISprite sprFZ;
    /// <summary>
    /// Whether the season dropdown is open; it must stay in step with subclassBtn being active and
    /// the flip of sprFZ.
    /// </summary>
    private bool bchoice = false;
    private GameObject NoRankTip;
    private UIMyWrapContent uiWrap;
    private SpringPanel springP;
    private UIScrollView uiScrollViewSe;
    private UIPanel panelSe;
    private GameObject YesReward;
    private GameObject btnGetReward;
    private GameObject noRewardTip;
    private GameObject noTopTips;
    

    private List<KFZCWORLDTOP100> showList = new List<KFZCWORLDTOP100>();//当前展示的排名

    //处理排名
    public static MSGS2C_MSERVERARENA_WORLDTOP100_LIST topMSG = new MSGS2C_MSERVERARENA_WORLDTOP100_LIST();
    public static bool bTop = false;
    public static bool bRedTip = false;

    /// <summary>
    /// Season currently displayed. ShowBtn sets it to the current season, ShowTop100Info replaces
    /// it with the response's season, and Btn_Get claims for it.
    /// </summary>
    public static int CurrChoiceSeason = 0;
    public static bool bHaveTip = false;

    public static void CheckRedTip()
    {
        bHaveTip = false;
        int season = MyKFBattleFieldInfo.CurrSeason;
        // Checks up to five earlier seasons (current minus 1 through minus 5); with current season
        // 3, only seasons 2 and 1 are checked.
        for (int i = 1; i < 6; i++)
        {
            if (season - i <= 0)//第一赛季没有赛季奖励
            {
                continue;
            }
            // A result of 0 is the same value that shows the claim button in UpdateRedTip; the
            // first such season turns the tip on.
            if(MyKFBattleFieldInfo.GetSeasonRewardInfo(season - i) == 0)
            {
                bHaveTip = true;
                break;
            }
        }
    }

    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labSeasonNum = transform.FindChild("Lab_SeasonNum").GetComponent<UILabel>();
        labMyRank = transform.FindChild("Lab_MyRank").GetComponent<UILabel>();
        labMyNum = transform.FindChild("Lab_MyNum").GetComponent<UILabel>();
        labMyInte = transform.FindChild("Lab_MyInte").GetComponent<UILabel>();
        labMyOdds = transform.FindChild("Lab_MyOdds").GetComponent<UILabel>();
        subclassBtn = transform.FindChild("SubclassBtn").gameObject;
        btnQ = subclassBtn.transform.FindChild("Btn_Q").gameObject;
        SubPanel = subclassBtn.transform.FindChild("Panel").GetComponent<UIPanel>();
        btnChoseSeason = transform.FindChild("Btn_ChoseSeason").gameObject;
        ChoseSeasonRedTip = btnChoseSeason.transform.FindChild("RedTip").gameObject;
        labChoseDes = btnChoseSeason.transform.FindChild("LabDes").GetComponent<UILabel>();
        sprFZ = btnChoseSeason.transform.FindChild("sprFZ").GetComponent<UISprite>();
        NoRankTip = transform.FindChild("_labTip").gameObject;
        uiWrap = transform.FindChild("Panel").GetComponent<UIMyWrapContent>();
        springP = transform.FindChild("Panel").GetComponent<SpringPanel>();
        uiScrollViewSe = transform.FindChild("Panel").GetComponent<UIScrollView>();
        panelSe = transform.FindChild("Panel").GetComponent<UIPanel>();
        noTopTips = transform.FindChild("_labTip").gameObject;
        for (int i = 0; i < 6; i++)
        {
            Item_MRTrank[i] = transform.FindChild("Panel/Item_MRTrank" + (i + 1).ToString()).GetComponent<Item_MRTrank>();
        }
        Transform GoodsTemp = transform.FindChild("MyInfo");
        for (int i = 0; i < 6; i++)
        {
            MyReward[i] = GoodsTemp.FindChild("Item_Goods" + (i + 1).ToString()).GetComponent<Item_Good>();
        }
        YesReward = GoodsTemp.FindChild("YesReward").gameObject;
        btnGetReward = GoodsTemp.FindChild("Btn_Get").gameObject;
        noRewardTip = GoodsTemp.FindChild("noRewardTip").gameObject;
        uiWrap.onInitializeItem = OnInitializeItem;
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // The name suffix picks the row slot and abs(realIndex) picks the ranking entry; entries
        // past the list hide the row.
        if (go.name.StartsWith("Item_MRTrank"))
        {
            int itemNum = 0;
            int.TryParse(go.name.Replace("Item_MRTrank", string.Empty), out itemNum);
            int nsub = Mathf.Abs(realIndex);
            if (nsub > showList.Count - 1)
            {
                Item_MRTrank[itemNum - 1].Hide();
            }
            else
            {
                Item_MRTrank[itemNum - 1].SetData(showList[nsub]);
            }
        }
    }

    public void ShowBtn()
    {
        Init();

        CurrChoiceSeason = MyKFBattleFieldInfo.CurrSeason;
        // With season 1 or earlier there is no past season to choose, so the selector and dropdown
        // stay hidden.
        if (CurrChoiceSeason <= 1)
        {
            subclassBtn.SetActive(false);
            btnChoseSeason.SetActive(false);
        }
        else
        {
            labChoseDes.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532030), CurrChoiceSeason);
            // The child count is read once before destroying; buttons created below are not caught
            // by this loop.
            for (int i = SubPanel.transform.childCount, k = 0; k < i; k++)
            {
                GameObject.Destroy(SubPanel.transform.GetChild(k).gameObject);
            }
            int btnCount = 0;
            // One button per season from current down to 1; for season 4 the buttons BtnQ_4,
            // BtnQ_3, BtnQ_2 and BtnQ_1 sit at y 250, 200, 150 and 100.
            for (int k = 0; k < CurrChoiceSeason; k++)
            {
                if (CurrChoiceSeason - k <= 0)
                {
                    continue;
                }
                GameObject gotemp = GameObject.Instantiate(btnQ) as GameObject;
                // The season number after the underscore is what UpdateRedTip and _OnClick parse
                // back out of the name.
                gotemp.transform.name = "BtnQ_" + (CurrChoiceSeason - k);
                gotemp.transform.parent = SubPanel.transform;
                gotemp.transform.localScale = Vector3.one;
                gotemp.transform.localPosition = new Vector3(0, 250 - btnCount * 50, 0);
                btnCount++;
                gotemp.transform.FindChild("Lab").GetComponent<UILabel>().text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532030), CurrChoiceSeason - k);
                // Each button's red dot shows when that season's reward info is 0, the current
                // season included.
                gotemp.transform.FindChild("RedTip").gameObject.SetActive(MyKFBattleFieldInfo.GetSeasonRewardInfo(CurrChoiceSeason - k) == 0);
                gotemp.SetActive(true);
            }
            // The dropdown starts closed, with the sprite flipped horizontally and bchoice false,
            // matching the closed state in _OnClick.
            subclassBtn.SetActive(false);
            sprFZ.flip = UIBasicSprite.Flip.Horizontally;
            bchoice = false;
            btnChoseSeason.SetActive(true);
        }
        CheckRedTip();
        ChoseSeasonRedTip.SetActive(bHaveTip);

        // Only the request is sent here; the ranking display waits until the next FixedUpdate sees
        // bTop.
        MyKFBattleFieldInfo.SendTopMsg(CurrChoiceSeason);

        gameObject.SetActive(true);
    }

    private void UpdateRedTip()
    {
        // Each button's season comes from its name, so BtnQ_3 refreshes the red dot for season 3.
        for (int i = SubPanel.transform.childCount, k = 0; k < i; k++)
        {
            string name = SubPanel.transform.GetChild(k).gameObject.name;
            string[] s_Array = name.Split(new char[] { '_' });
            int tempID = 0;
            int.TryParse(s_Array[1], out tempID);
            SubPanel.transform.GetChild(k).FindChild("RedTip").gameObject.SetActive(MyKFBattleFieldInfo.GetSeasonRewardInfo(tempID) == 0);
        }
        CheckRedTip();
        ChoseSeasonRedTip.SetActive(bHaveTip);

        // The claim marker and claim button are set from the displayed season's reward info: 1
        // shows claimed, 0 shows the button.
        noRewardTip.SetActive(false);
        YesReward.SetActive(MyKFBattleFieldInfo.GetSeasonRewardInfo(CurrChoiceSeason) == 1);
        btnGetReward.SetActive(MyKFBattleFieldInfo.GetSeasonRewardInfo(CurrChoiceSeason) == 0);
    }

    private void ShowTop100Info()
    {
        // Taking the season from the response keeps the later claim and the dropdown comparison
        // tied to the data actually shown.
        CurrChoiceSeason = topMSG.seasonid;
        labSeasonNum.text = "S" + topMSG.seasonid;
        labChoseDes.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532030), topMSG.seasonid);
        // A self rank of 0 shows the unranked text 532029 instead of a number.
        labMyRank.text = topMSG.selfrank != 0 ? topMSG.selfrank.ToString() : UnitySingleton<DataManager>.Instance.GetString(532029);
        labMyNum.text = topMSG.paramcount.ToString();
        labMyInte.text = topMSG.score.ToString();
        // Win rate is wins divided by games played; 7 of 20 gives 0.35, shown from 35. Zero games
        // gives 0 instead of dividing by zero.
        float Odd = topMSG.paramcount <= 0 ? 0 : (float)topMSG.wincount / (float)topMSG.paramcount;
        labMyOdds.text = Helper.DoubleToInt(Odd * 100) + "%";
        showList.Clear();
        // Exactly topMSG.num entries are copied from topMSG.data.
        for (int k = 0; k < topMSG.num; k++)
        {
            showList.Add(topMSG.data[k]);
        }

        // An empty ranking hides the scroll panel and shows the no-rank tip instead.
        if (showList.Count <= 0)
        {
            panelSe.gameObject.SetActive(false);
            NoRankTip.SetActive(true);
        }
        else
        {
            panelSe.gameObject.SetActive(true);
            NoRankTip.SetActive(false);
            uiWrap.minIndex = -showList.Count + 1;
            if (showList.Count > 6)
            {
                uiWrap.maxIndex = 0;
                uiWrap.minIndex = -showList.Count + 1;
                for (int i = 0; i < 6; i++)
                {
                    Item_MRTrank[i].SetData(showList[i]);
                    // Ranking rows are 80 units apart, and the panel resets to y 50 rather than
                    // the 225 used by the other lists.
                    Item_MRTrank[i].transform.localPosition = new Vector3(0, 0 - i * 80, 0);
                }
            }
            else
            {
                uiWrap.minIndex = -showList.Count + 1;
                for (int i = 0; i < 6; i++)
                {
                    Item_MRTrank[i].transform.localPosition = new Vector3(0, 0 - i * 80, 0);
                    if (i >= showList.Count)
                    {
                        Item_MRTrank[i].Hide();
                    }
                    else
                    {
                        Item_MRTrank[i].SetData(showList[i]);
                    }
                }
            }
            springP.enabled = false;
            uiScrollViewSe.ResetPosition();
            panelSe.transform.localPosition = new Vector3(104, 50, 0);
            panelSe.clipOffset = Vector2.zero;
        }
        
        // All goods slots are hidden first so goods from a previously viewed season do not remain.
        for(int i = 0; i < 6; i++)
        {
            MyReward[i].gameObject.SetActive(false);
        }
        KFSeasonList SeasonInfoTemp = UnitySingleton<DataManager>.Instance.GetKFSeasonInfoByID(topMSG.seasonid);
        if (SeasonInfoTemp == null)
        {
            YesReward.SetActive(false);
            btnGetReward.SetActive(false);
            noRewardTip.SetActive(true);
            return;
        }
        // Rewards apply only when games played reach NeedParamCount; GetGoods then picks goods
        // from the player's rank and score.
        if(topMSG.paramcount >= SeasonInfoTemp.kfSeaSeasonTarget.NeedParamCount)
        {
            List<KFSeaTGoods> GoodsList = SeasonInfoTemp.kfSeaSeasonTarget.GetGoods(topMSG.selfrank, topMSG.score);
            if(GoodsList.Count <= 0)
            {
                YesReward.SetActive(false);
                btnGetReward.SetActive(false);
                noRewardTip.SetActive(true);
                return;
            }
            for(int i = 0; i < GoodsList.Count; i++)
            {
                if(i < 6)
                {
                    MyReward[i].gameObject.SetActive(true);
                    MyReward[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(GoodsList[i].Index), GoodsList[i].Count, false);
                }
            }
            noRewardTip.SetActive(false);
            // For a past season, isget 1 shows the claimed marker and 0 shows the claim button;
            // any other value shows neither.
            if(topMSG.seasonid == MyKFBattleFieldInfo.CurrSeason)//当前赛季不让领
            {
                YesReward.SetActive(false);
                btnGetReward.SetActive(false);
            }
            else
            {
                YesReward.SetActive(topMSG.isget == 1);
                btnGetReward.SetActive(topMSG.isget == 0);
            }
        }
        else
        {
            YesReward.SetActive(false);
            btnGetReward.SetActive(false);
            noRewardTip.SetActive(true);
        }
    }

    void FixedUpdate()
    {
        // Each flag is cleared before its handler runs, so one set flag triggers exactly one
        // update.
        if(bTop)
        {
            bTop = false;
            ShowTop100Info();
        }
        if(bRedTip)
        {
            bRedTip = false;
            UpdateRedTip();
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void _OnClick(string btnName)
    {
        // Dropdown buttons carry their season in the name; a parse failure gives 0 and the click
        // is ignored.
        if (btnName.StartsWith("BtnQ_"))
        {
            string[] s_Array = btnName.Split(new char[] { '_' });
            int tempID = 0;
            int.TryParse(s_Array[1], out tempID);
            if (tempID == 0)
            {
                return;
            }
            // Picking the season already shown sends no request; the dropdown closes in both
            // cases.
            if (tempID != CurrChoiceSeason)
            {
                MyKFBattleFieldInfo.SendTopMsg(tempID);
            }
            subclassBtn.SetActive(false);
            sprFZ.flip = UIBasicSprite.Flip.Horizontally;
            bchoice = false;
        }
        else
        {
            switch (btnName)
            {
                case "Btn_ChoseSeason":
                    {
                        // Toggles the dropdown between open and closed; the arrow sprite is
                        // unflipped while open and flipped while closed.
                        if (bchoice == false)
                        {
                            subclassBtn.SetActive(true);
                            sprFZ.flip = UIBasicSprite.Flip.Nothing;
                            bchoice = true;
                        }
                        else
                        {
                            subclassBtn.SetActive(false);
                            sprFZ.flip = UIBasicSprite.Flip.Horizontally;
                            bchoice = false;
                        }
                        break;
                    }
                case "ObjHelp":
                    {
                        UnitySingleton<UIManager>.Instance.ShowHelp(504056, 100242, NGUIText.Alignment.Left);
                        break;
                    }
                case "Btn_Get":
                    {
                        // The claim is sent for the displayed season.
                        MSGC2S_MSERVERARENA_WORLDTOP100_REWARD temp = new MSGC2S_MSERVERARENA_WORLDTOP100_REWARD();
                        temp.seasonid = CurrChoiceSeason;
                        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(temp));
                        break;
                    }
                default:
                    break;
            }
        }
    }
}
