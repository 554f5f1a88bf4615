/*
 * Shows a panel for a target player held in the static CurrName, CurrID and CurrValue fields, with
 * two rows of up to four goods slots: type 1 ("bad") and type 2 ("good"). Show builds both rows
 * from the charm-value config and selects each row's first configured goods ID. A Btn_bad or
 * Btn_good click then sends a throw-egg or place-flowers message for the target, carrying that
 * selection. Public static flags let other code ask for a re-check or a refresh, which FixedUpdate
 * handles on the next physics step. Hide clears the target fields, so a later Show displays empty
 * values unless they are set again.
 */
using Cross;
using System;
using UnityEngine;


    public class UICharmValue : UIWindow
    {
        #region 成员变量
        /// <summary>
        /// The goods ID each button sends. It stays 0 if the config row for its type is missing,
        /// because Show zeroes it before calling SetData.
        /// </summary>
        public static int NowBadUpGoodsID = 0;
        public static int NowGoodUpGoodsID = 0;
        public static string CurrName = string.Empty;
        public static uint CurrID = 0;
        public static long CurrValue = 0;
        /// <summary>
        /// Request flags that FixedUpdate polls and clears. The Refresh flags also show a tip and
        /// redraw the row from config before re-checking it.
        /// </summary>
        public static bool bBadCheck = false;
        public static bool bGoodCheck = false;
        public static bool bRefreshbad = false;
        public static bool bRefreshgood = false;
        private const int MAXGOODNUM = 4;
        /// <summary>
        /// Slot arrays indexed 0..3, filled from the children Props/Goods1..Goods4 under Bad and
        /// Good.
        /// </summary>
        Item_CharmValue[] badGoods = new Item_CharmValue[MAXGOODNUM];
        Item_CharmValue[] goodGoods = new Item_CharmValue[MAXGOODNUM];
        bool bInit = false;
        UILabel lab_Name;
        UILabel lab_Value;
        GameObject badObj;
        GameObject goodObj;
        #endregion

        #region 系统函数
        void Init()
        {
            // The lookups run once; later Shows reuse the cached components.
            if (bInit)
            {
                return;
            }
            bInit = true;
            lab_Name = base.transform.FindChild("Lab_Name").GetComponent<UILabel>();
            lab_Value = base.transform.FindChild("Lab_Value").GetComponent<UILabel>();
            badObj = base.transform.FindChild("Bad").gameObject;
            goodObj = base.transform.FindChild("Good").gameObject;
            for (int i = 0; i < MAXGOODNUM; i++)
            {
                badGoods[i] = badObj.transform.FindChild("Props/Goods" + (i + 1)).GetComponent<Item_CharmValue>();
                goodGoods[i] = goodObj.transform.FindChild("Props/Goods" + (i + 1)).GetComponent<Item_CharmValue>();
            }
        }

        public override void Show()
        {
            Init();
            lab_Name.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532551), CurrName);
            lab_Value.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532557), CurrValue);

            // Zeroed first so that a missing config row leaves no selection from a previous
            // target.
            NowBadUpGoodsID = 0;
            NowGoodUpGoodsID = 0;
            SetData(1);
            SetData(2);

            base.Show();
        }

        public override void Hide()
        {
            CurrName = string.Empty;
            CurrID = 0;
            CurrValue = 0;
            base.Hide();
        }

        void FixedUpdate()
        {
            // Each flag is cleared before its work runs, so one set triggers exactly one pass. The
            // bad and good rows are handled independently in the same step.
            if (bBadCheck)
            {
                bBadCheck = false;
                CheckBad();
            }
            if(bGoodCheck)
            {
                bGoodCheck = false;
                CheckGood();
            }
            if (bRefreshbad)
            {
                bRefreshbad = false;
                // Unlike SetData, UpdateValue keeps the current selection and only redraws the
                // value label and slots.
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532559));
                UpdateValue(1);
                CheckBad();
            }
            if (bRefreshgood)
            {
                bRefreshgood = false;
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532560));
                UpdateValue(2);
                CheckGood();
            }
        }

        public void _OnClick(string btnName)
        {
            switch (btnName)
            {
                case "Btn_bad":
                    {
                        SendMsg(1);
                        break;
                    }
                case "Btn_good":
                    {
                        SendMsg(2);
                        break;
                    }
                case "Btn_Help":
                    {
                        UnitySingleton<UIManager>.Instance.ShowHelp(98468, 100242);
                        break;
                    }
            }
        }
        #endregion

        #region 自定义函数

        /// <summary>
        /// Passes the selected goods ID to every slot of the bad row through CheckMe; CheckGood
        /// does the same for the good row.
        /// </summary>
        void CheckBad()
        {
            for (int i = 0; i < MAXGOODNUM; i++)
            {
                badGoods[i].CheckMe(NowBadUpGoodsID);
            }
        }

        void CheckGood()
        {
            for (int i = 0; i < MAXGOODNUM; i++)
            {
                goodGoods[i].CheckMe(NowGoodUpGoodsID);
            }
        }

        /// <summary>
        /// Type 1 fills the bad row and any other type fills the good row. The first config entry
        /// becomes the selection, then entries are copied into slots in order. Slots past the entry
        /// count are skipped and keep whatever they last showed; with 2 entries, slots 2 and 3 are
        /// untouched.
        /// </summary>
        void SetData(int type)
        {
            CharmValueDataInfo info = UnitySingleton<DataManager>.Instance.GetCharmValueByID(type);
            if (info == null)
            {
                Debug.LogError("魅力值配表错误");
                return;
            }
            if (type == 1)
            {
                NowBadUpGoodsID = info.GoodsDataInfo[0].GoodsID;
            }
            else
            {
                NowGoodUpGoodsID = info.GoodsDataInfo[0].GoodsID;
            }
            for (int i = 0; i < MAXGOODNUM; i++)
            {
                if (i >= info.GoodsDataInfo.Count)
                {
                    continue;
                }
                if (type == 1)
                {
                    badGoods[i].Show(info.GoodsDataInfo[i], type);
                }
                else
                {
                    goodGoods[i].Show(info.GoodsDataInfo[i], type);
                }
            }
            if (type == 1)
            {
                CheckBad();
            }
            else
            {
                CheckGood();
            }

        }

        /// <summary>
        /// Redraws the value label from CurrValue and reshows the slots for a type without touching
        /// the selected goods ID. Slots past the entry count are skipped, as in SetData.
        /// </summary>
        void UpdateValue(int type)
        {
            CharmValueDataInfo info = UnitySingleton<DataManager>.Instance.GetCharmValueByID(type);
            if (info == null)
            {
                Debug.LogError("魅力值配表错误");
                return;
            }

            lab_Value.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532557), CurrValue);
            for (int i = 0; i < MAXGOODNUM; i++)
            {
                if (i >= info.GoodsDataInfo.Count)
                {
                    continue;
                }
                if (type == 1)
                {
                    badGoods[i].Show(info.GoodsDataInfo[i], type);
                }
                else
                {
                    goodGoods[i].Show(info.GoodsDataInfo[i], type);
                }
            }
        }

        /// <summary>
        /// Sends only when the main player holds at least one of the selected goods; otherwise it
        /// shows the no-goods tip for that ID. Both messages carry CurrID as the target.
        /// </summary>
        void SendMsg(int type)
        {
            if (type == 1)
            {
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(NowBadUpGoodsID) > 0)
                {
                    MSGC2LOGIC_THROW_EGG cm = new MSGC2LOGIC_THROW_EGG();
                    cm.id = CurrID;
                    cm.goodsid = NowBadUpGoodsID;
                    UnitySingleton<NetManager>.Instance.SendMsg(cm);
                }
                else
                {
                    UnitySingleton<UIManager>.Instance.ShowNoGoodTip(NowBadUpGoodsID, 0, null);
                }
            }
            else
            {
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(NowGoodUpGoodsID) > 0)
                {
                    MSGC2LOGIC_PLACE_FLOWERS cm = new MSGC2LOGIC_PLACE_FLOWERS();
                    cm.id = CurrID;
                    cm.goodsid = NowGoodUpGoodsID;
                    UnitySingleton<NetManager>.Instance.SendMsg(cm);
                }
                else
                {
                    UnitySingleton<UIManager>.Instance.ShowNoGoodTip(NowGoodUpGoodsID, 0, null);
                }
            }
        }
        #endregion
    }
