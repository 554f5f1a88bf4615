/*
 * Maps each server message class to the code that handles it. Dispatch calls RegisterHandlers
 * once, the first time a message arrives, and each On<T> call fills the handler table. Most
 * handlers store the message in a manager singleton or a static UI field, then set a flag that the
 * UI reads later. RecActiveChanged, ChargeChanged and RelayoutHud are the shared follow-ups.
 */
using Cross;
using GameEvent;
using Logic;
using table;
using UnityEngine;

/// <summary>
/// Which code each server message goes to.
/// </summary>
public partial class NetManager
{
    /// <summary>
    /// Holds the last cross-server quiz self-info, replaced whole on each
    /// MSGS2C_MSERVERANSWER_SELFINFO.
    /// </summary>
    public MSGS2C_MSERVERANSWER_SELFINFO kfqy_SelfInfo;

    private void RegisterHandlers()
    {
        On<MSGS2C_PLAYER_INFO>(delegate(MSGS2C_PLAYER_INFO msg)
        {
            // The role id from the app settings tells whether the message is about the main player
            // or another player being viewed.
            uint mainRoleId = UnitySingleton<App>.Instance.setting.RoleID;
            UnitySingleton<PlayerManager>.Instance.OnPlayerInfo(msg, mainRoleId);
            if (msg.playerid != mainRoleId)
            {
                UIOtherInfo.SetUpdateInfo();
            }
            else
            {
                // The main player's data changed: the attributes panel and the tab dots redraw.
                UIRoleProperty.CheckAllRed();
                // These flags are only set here and are read later by the role panels.
                UIRoleProperty.refreshAllData = true;
                UIRoleMainCtrl.bRefreshRedTip = true;
            }
        });

        // SetIntData overwrites a key that already exists and appends a new one. If one message
        // repeats a key, the later value wins.
        On<MSGS2C_INTDATA>(delegate(MSGS2C_INTDATA msg)
        {
            for (int i = 0; i < msg.data.Count; i++)
            {
                UnitySingleton<PlayerManager>.Instance.MainPlayer.SetIntData(msg.data[i].key, msg.data[i].value);
            }
            UIKfbf_ZC.refresh = true;
        });
        On<MSGS2C_ACTIVE_STATE>(delegate(MSGS2C_ACTIVE_STATE msg)
        {
            // The state and the end time are stored under the activity id, replacing whatever that
            // id held before.
            UnitySingleton<ActiveManager>.Instance.ActiveStates[msg.activeid] = msg.state;
            UnitySingleton<ActiveManager>.Instance.ActiveEndTimes[msg.activeid] = msg.endtime;
        });
        On<MSGS2C_TEAM_INFO>(delegate(MSGS2C_TEAM_INFO msg)
        {
            UnitySingleton<TeamManager>.Instance.teamLeaderID = msg.leaderid;
        });

        // Scene and rooms: the HUD's top-right bar lays itself out again for a new scene.
        On<MSGS2C_SCENE_INFO>(delegate(MSGS2C_SCENE_INFO msg)
        {
            SceneManager.CurMapID = msg.mapid;
            SceneManager.CurServerSceneType = msg.scenetype;
            // The region values are cleared before refilling, so regions of the previous scene
            // don't linger. A single MSGS2C_SCENE_REGION later only sets one entry.
            SceneManager.RegionValues.Clear();
            for (int i = 0; i < msg.regions.Count; i++)
            {
                SceneManager.RegionValues[msg.regions[i].script] = msg.regions[i].value;
            }
            RelayoutHud();
        });
        On<MSGS2C_QUEST_LIST>(delegate(MSGS2C_QUEST_LIST msg)
        {
            UnitySingleton<QuestManager>.Instance.NowQuestList = msg.nowlist;
            UnitySingleton<QuestManager>.Instance.QuestCanGetList = msg.cangetlist;
        });
        On<MSGS2C_TRADELEAGUE_INFO>(delegate(MSGS2C_TRADELEAGUE_INFO msg)
        {
            UnitySingleton<TradeManager>.Instance.nTimeLeagueState = msg.state;
            // The league state, own info and league list are replaced whole; the HUD is then laid
            // out again because the top-right bar depends on them.
            UnitySingleton<TradeManager>.Instance.myTradeLWInfo = msg.myinfo;
            UnitySingleton<TradeManager>.Instance.tradeLeagueList = msg.leagues;
            RelayoutHud();
        });
        On<MSGS2C_PURCHASE_STATE>(delegate(MSGS2C_PURCHASE_STATE msg)
        {
            UnitySingleton<DataManager>.Instance.NeedShowZGInfo = msg.directpurchase;
            // The server's value is stored as is; a value of 1 means the money purchase activity
            // is running.
            MoneyPurchaseMSG.HaveThisActive = msg.moneypurchase;
            RelayoutHud();
        });
        On<MSGS2C_SCENE_REGION>(delegate(MSGS2C_SCENE_REGION msg)
        {
            SceneManager.RegionValues[msg.script] = msg.value;
            // GetTopRight gives null while the bar is not present. In that case the region value
            // is still stored, but no button updates.
            UITopRight_Btn bar = UIMainHUD.GetTopRight();
            if (bar != null)
            {
                bar.UpdateBloodBtnShow();
            }
        });
        On<MSGS2C_COPYROOM_EXITCOUNTDOWN>(delegate(MSGS2C_COPYROOM_EXITCOUNTDOWN msg)
        {
            // The seconds are stored before the start flag is raised, so the countdown starts from
            // the new value.
            UITopRight_Btn.ExitCountdown = msg.seconds;
            UITopRight_Btn.bStartCountDown = true;
        });
        On<MSGS2C_COPYROOM_BLOODWAR_DROP>(delegate(MSGS2C_COPYROOM_BLOODWAR_DROP msg)
        {
            Goods goods = UnitySingleton<GoodsManager>.Instance.GetGoods(msg.goodsid);
            // The name comes from the goods table. When the goods id is not in the table, the id
            // itself is used as text, so goods 1001 shows "1001". The name then fills string
            // 531088 with the role name and the count.
            UnitySingleton<DataManager>.Instance.BloodDropRecord.Add(UnitySingleton<DataManager>.Instance.Format(531088, msg.rolename, goods != null ? goods.name : msg.goodsid.ToString(), msg.num));
            UITopRight_Btn.bDropDes = true;
        });
        On<MSGS2C_MISC_DEVILLACEY_NPCSTATE>(delegate(MSGS2C_MISC_DEVILLACEY_NPCSTATE msg)
        {
            // An empty list stores nothing, but because its count is not 1 it still asks for all
            // buttons to redraw.
            for (int i = 0; i < msg.npcs.Count; i++)
            {
                ScSwRoomManager.NpcStates[msg.npcs[i].nIndex] = msg.npcs[i];
            }
            // One NPC that changed flashes its button; a full list redraws all three.
            if (msg.npcs.Count == 1)
                UITopRight_Btn.UpdateScSwBtnIndex = msg.npcs[0].nIndex;
            else
                UITopRight_Btn.InitScSwBtnIndex = true;
        });
        On<CloudBuyServerInfo>(delegate(CloudBuyServerInfo msg)
        {
            UnitySingleton<DataManager>.Instance.cloudBuyServerInfo = msg;
            UITopRight_Btn bar = UIMainHUD.GetTopRight();
            if (bar != null)
            {
                // The cloud-buy button shows only while the end time is later than the server time
                // in seconds; an equal time hides it.
                bar.SetCloudBuyShow(msg.activeEndTime > Global.ServerTimeForSecond);
            }
        });

        // Cross-server arena
        On<MSGS2C_MSERVERARENA_ALLSEASONSTATE>(MyKFBattleFieldInfo.UpdateRewardInfo);
        // These arena messages go straight to MyKFBattleFieldInfo methods that take the message as
        // their argument.
        On<MSGS2C_MSERVERARENA_WORLDTOP100_REWARD>(MyKFBattleFieldInfo.UpdateSeasonRewardInfo);
        On<MSGS2C_MSERVERARENA_HONORREWARD_LIST>(MyKFBattleFieldInfo.UpdateHonourList);
        On<MSGS2C_MSERVERARENA_GETHONORREWARD>(MyKFBattleFieldInfo.AddHonourList);
        On<MSGS2C_MSERVERARENA_HONORSCORE>(MyKFBattleFieldInfo.UpdateHonourValue);
        On<MSGS2C_MSERVERARENA_WININFO>(MyKFBattleFieldInfo.UpdateFightInfo);
        On<KFZCTOP3PlayerInfo>(MyKFBattleFieldInfo.UpdateTopThreeInfo);
        On<MSGS2C_MSERVERARENA_FIGHTCTRL>(MyKFBattleFieldInfo.UpdataCurrMatchNum);
        On<MSGS2C_MSERVERARENA_WORLDTOP100_LIST>(delegate(MSGS2C_MSERVERARENA_WORLDTOP100_LIST msg)
        {
            // The list is stored before the flag is raised, so the panel finds it when it next
            // checks.
            UIKfbf_MRT.topMSG = msg;
            UIKfbf_MRT.bTop = true;
        });
        On<MSGS2C_MSERVERARENA_MATCH>(delegate(MSGS2C_MSERVERARENA_MATCH msg)
        {
            MyKFBattleFieldInfo.CurrRankMatchState = msg.state;
            UIKfbf_ZC.bUpdataMatchState = true;
        });
        On<MSGS2C_MSERVERARENA_MATCHRESULT>(delegate(MSGS2C_MSERVERARENA_MATCHRESULT msg)
        {
            MyKFBattleFieldInfo.CurrMatchInfo = msg;
            UIKfbf_ZC.bUpdataMatchInfo = true;
        });

        // Cross-server quiz
        On<MSGS2C_MSERVERANSWER_QUESTION>(UIKFQA.S2C_QuestionGet);
        On<MSGS2C_MSERVERANSWER_SUPPORT>(UIKFQA.S2C_AnswerSupportRate);
        On<MSGS2C_MSERVERANSWER_RANKLIST>(UIKFQY_Rank.S2C_Response);
        On<MSGS2C_MSERVERANSWER_SELECT>(delegate(MSGS2C_MSERVERANSWER_SELECT msg)
        {
            // Only result 0 marks the answer as accepted; any other result leaves the flag
            // unchanged.
            if (msg.result == 0)
            {
                UIKFQA.AnswerSelectSuccess = true;
            }
        });
        On<MSGS2C_MSERVERANSWER_SELFINFO>(delegate(MSGS2C_MSERVERANSWER_SELFINFO msg)
        {
            kfqy_SelfInfo = msg;
            // Besides storing the whole message in kfqy_SelfInfo, the rank goes to the rank panel
            // and the quiz window is told to refresh its gold count.
            UIKFQY_Rank.myRankIndex = msg.selfrank;
            UIKFQA.RefreshGoldCount = true;
        });

        // Recharge activities
        On<MSGS2C_MC_OURTREASURE_INFO>(delegate(MSGS2C_MC_OURTREASURE_INFO msg)
        {
            UIOurTreasure.s_TreasureInfo = msg;
            UIOurTreasure.OnTreasureInfo();
        });
        On<MSGS2C_MC_OURTREASURE_GETREWARD>(UIOurTreasure.OnGetReward);
        On<MSGS2C_MC_FSTCHARGE_QUERY>(delegate(MSGS2C_MC_FSTCHARGE_QUERY msg)
        {
            // The whole info and its status are both kept, and both the first-recharge window and
            // the HUD red dot are flagged.
            UIFirstRecharge.curInfo = msg.info;
            UIFirstRecharge.State = msg.info.nStatus;
            UIFirstRecharge.bUpdate = true;
            UITopRight_Btn.up_red_tip = true;
            ChargeChanged();
        });
        On<MSGS2C_MC_FSTCHARGE_REWARD>(delegate(MSGS2C_MC_FSTCHARGE_REWARD msg)
        {
            // A nonzero result returns before any state changes, so a failed claim leaves State
            // and the HUD as they were.
            if (msg.result != 0)
            {
                return;
            }
            // A successful claim sets State to 2 here, without waiting for a new query reply.
            UIFirstRecharge.State = 2;
            UIFirstRecharge.bUpdateReward = true;
            UITopRight_Btn.up_red_tip = true;
            ChargeChanged();
        });
        On<MSGS2C_PRE_QUESTCUMURECHARGEINFO>(delegate(MSGS2C_PRE_QUESTCUMURECHARGEINFO msg)
        {
            // nType 1 is the daily record. Any other value counts as the total record, and only
            // that path updates the end day and the charge button.
            if (msg.nType == 1)
                UIRecActives.UIDayCumu = msg;
            else
            {
                UIRecActives.UITotalCumu = msg;
                UnitySingleton<DataManager>.Instance.nCumuRechargeEndDay = msg.nEndDay;
                ChargeChanged();
            }
            UIRecActives.bRefresh = true;
            RecActiveChanged();
        });
        On<MSGS2C_PRE_QUESTCUMUCOSTINFO>(delegate(MSGS2C_PRE_QUESTCUMUCOSTINFO msg)
        {
            // As with recharge, nType 1 is stored as the daily cost record and any other value as
            // the total.
            if (msg.nType == 1)
                UIRecActives.UIDayCost = msg;
            else
                UIRecActives.UITotalCost = msg;
            UIRecActives.bRefresh = true;
            RecActiveChanged();
        });
        On<MSGS2C_PRE_QUESTRANKINFO>(delegate(MSGS2C_PRE_QUESTRANKINFO msg)
        {
            // nType 1 goes to the cost rank and every other value to the recharge rank.
            if (msg.nType == 1)
                UIRecARank.costRankMsg = msg;
            else
                UIRecARank.rechargeRankMsg = msg;
            UIRecARank.bRefresh = true;
            RecActiveChanged();
        });
        On<MSGS2C_PRE_QUESTRANKREWARD>(delegate(MSGS2C_PRE_QUESTRANKREWARD msg)
        {
            // The reward split follows the same rule as the rank list: 1 for cost, anything else
            // for recharge.
            if (msg.nType == 1)
                UIRecARank.myCostRankRewardM = msg;
            else
                UIRecARank.myRechargeRankR = msg;
            UIRecARank.bRefresh = true;
            RecActiveChanged();
        });
        On<MSGS2C_PRE_QUESTREVELRYINFO>(delegate(MSGS2C_PRE_QUESTREVELRYINFO msg)
        {
            UIRevelry.RevelryMsg = msg;
            // The revelry start and end times are also copied into DataManager, apart from the
            // message kept by UIRevelry.
            UnitySingleton<DataManager>.Instance.nStartTime = msg.nStartTime;
            UnitySingleton<DataManager>.Instance.nEndTime = msg.nEndTime;
            UIRevelry.bRefresh = true;
            RecActiveChanged();
        });

        // Role
        On<MSGS2C_MISC_WORLDLEVEL>(delegate(MSGS2C_MISC_WORLDLEVEL msg)
        {
            // The world level and its factor are only stored; the role panel reads them later.
            UIRoleProperty.myWorldLv = msg.worldlevel;
            UIRoleProperty.nFactor = msg.factor;
        });

        // Social
        On<MSGLOGIC2C_CHARM_THUMB_UP>(delegate(MSGLOGIC2C_CHARM_THUMB_UP msg)
        {
            UICharmValue.CurrValue = msg.charm;
            // A thumb-up opens the charm window, while an egg or flowers only set a refresh flag
            // for a window that may already be open.
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UICharmValue);
        });
        On<MSGLOGIC2C_THROW_EGG>(delegate(MSGLOGIC2C_THROW_EGG msg)
        {
            UICharmValue.CurrValue = msg.charm;
            UICharmValue.bRefreshbad = true;
        });
        On<MSGLOGIC2C_PLACE_FLOWERS>(delegate(MSGLOGIC2C_PLACE_FLOWERS msg)
        {
            UICharmValue.CurrValue = msg.charm;
            UICharmValue.bRefreshgood = true;
        });
        On<MSGS2C_NRELATION_INTIMACY>(delegate(MSGS2C_NRELATION_INTIMACY msg)
        {
            UIIntimacyGrade.UpdateInfo(msg.nIntimacy);
        });
        On<MSGS2C_NRELATION_LIST>(delegate(MSGS2C_NRELATION_LIST msg)
        {
            DataManager data = UnitySingleton<DataManager>.Instance;
            // Values 1 to 4 pick the friend, temporary, foe or black list. Any other nType is
            // ignored.
            switch (msg.nType)
            {
                case 1:
                    data.FriendList = msg.data;
                    break;
                case 2:
                    data.TempList = msg.data;
                    break;
                case 3:
                    data.FoeList = msg.data;
                    break;
                case 4:
                    data.BlackList = msg.data;
                    break;
            }
        });
        On<MSGS2C_MAIL_LIST>(delegate(MSGS2C_MAIL_LIST msg)
        {
            // The list is replaced whole and the panel is told to redraw.
            UIMailPanel.mailList = msg.data;
            UIMailPanel.bRefresh = true;
        });
    }

    /// <summary>
    /// A recharge-activity reply: the red dots are recomputed and the open window shows them.
    /// </summary>
    private static void RecActiveChanged()
    {
        // The red dots are recomputed first, so the window and the HUD flags raised next show
        // fresh values.
        UIRechargeActive.CheckRed();
        UIRechargeActive.bRefreshRed = true;
        UITopRight_Btn.refreshRecActiveShow = true;
        UITopRight_Btn.up_red_tip = true;
    }

    /// <summary>
    /// The first or the cumulative recharge changed: the HUD picks its charge button again.
    /// </summary>
    private static void ChargeChanged()
    {
        UITopRight_Btn bar = UIMainHUD.GetTopRight();
        if (bar != null)
        {
            bar.SetChargeBtnState();
        }
    }

    /// <summary>
    /// The HUD's top-right bar lays itself out again when it shows.
    /// </summary>
    private void RelayoutHud()
    {
        // The HUD is opened again only if UIManager already has it, so this never creates a HUD
        // that isn't there.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIMainHUD))
        {
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIMainHUD);
        }
    }
}
