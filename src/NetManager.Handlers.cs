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
    public MSGS2C_MSERVERANSWER_SELFINFO kfqy_SelfInfo;

    private void RegisterHandlers()
    {
        On<MSGS2C_PLAYER_INFO>(delegate(MSGS2C_PLAYER_INFO msg)
        {
            uint mainRoleId = UnitySingleton<App>.Instance.setting.RoleID;
            UnitySingleton<PlayerManager>.Instance.OnPlayerInfo(msg, mainRoleId);
            if (msg.playerid != mainRoleId)
            {
                UIOtherInfo.SetUpdateInfo();
            }
        });

        // Cross-server arena
        On<MSGS2C_MSERVERARENA_ALLSEASONSTATE>(MyKFBattleFieldInfo.UpdateRewardInfo);
        On<MSGS2C_MSERVERARENA_WORLDTOP100_REWARD>(MyKFBattleFieldInfo.UpdateSeasonRewardInfo);
        On<MSGS2C_MSERVERARENA_HONORREWARD_LIST>(MyKFBattleFieldInfo.UpdateHonourList);
        On<MSGS2C_MSERVERARENA_GETHONORREWARD>(MyKFBattleFieldInfo.AddHonourList);
        On<MSGS2C_MSERVERARENA_HONORSCORE>(MyKFBattleFieldInfo.UpdateHonourValue);
        On<MSGS2C_MSERVERARENA_WININFO>(MyKFBattleFieldInfo.UpdateFightInfo);
        On<KFZCTOP3PlayerInfo>(MyKFBattleFieldInfo.UpdateTopThreeInfo);
        On<MSGS2C_MSERVERARENA_FIGHTCTRL>(MyKFBattleFieldInfo.UpdataCurrMatchNum);
        On<MSGS2C_MSERVERARENA_WORLDTOP100_LIST>(delegate(MSGS2C_MSERVERARENA_WORLDTOP100_LIST msg)
        {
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
            UIKFQA.AnswerSelectSuccess = true;
        });
        On<MSGS2C_MSERVERANSWER_SELFINFO>(delegate(MSGS2C_MSERVERANSWER_SELFINFO msg)
        {
            kfqy_SelfInfo = msg;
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
            UIFirstRecharge.curInfo = msg.info;
            UIFirstRecharge.State = msg.info.nStatus;
            UIFirstRecharge.bUpdate = true;
        });
        On<MSGS2C_MC_FSTCHARGE_REWARD>(delegate(MSGS2C_MC_FSTCHARGE_REWARD msg)
        {
            UIFirstRecharge.State = 2;
            UIFirstRecharge.bUpdateReward = true;
        });

        // Role
        On<MSGS2C_MISC_WORLDLEVEL>(delegate(MSGS2C_MISC_WORLDLEVEL msg)
        {
            UIRoleProperty.myWorldLv = msg.worldlevel;
            UIRoleProperty.nFactor = msg.factor;
        });

        // Social
        On<MSGLOGIC2C_CHARM_THUMB_UP>(delegate(MSGLOGIC2C_CHARM_THUMB_UP msg)
        {
            UICharmValue.CurrValue = msg.charm;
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
            switch (msg.nType)
            {
                case 1: data.FriendList = msg.data; break;
                case 2: data.TempList = msg.data; break;
                case 3: data.FoeList = msg.data; break;
                case 4: data.BlackList = msg.data; break;
            }
        });
        On<MSGS2C_MAIL_LIST>(delegate(MSGS2C_MAIL_LIST msg)
        {
            UIMailPanel.mailList = msg.data;
            UIMailPanel.bRefresh = true;
        });
    }
}
