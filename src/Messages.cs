using System.Collections.Generic;
using Logic;
using ProtoBuf;

// Network messages and their sub-objects that live in the global namespace.
// Requests are MSGC2S_*, replies and pushes MSGS2C_* (MSGLOGIC2C_* answer a MSGC2LOGIC_*).

#region Player

[ProtoContract]
public class MSGC2S_PLAYER_INFO
{
    [ProtoMember(1)]
    public int playerid;
}

/// <summary>
/// A player's data, the reply to MSGC2S_PLAYER_INFO. For the main player it also carries the
/// currencies and the server time.
/// </summary>
[ProtoContract]
public class MSGS2C_PLAYER_INFO
{
    [ProtoMember(1)]
    public uint playerid;
    [ProtoMember(2)]
    public string rolename;
    [ProtoMember(3)]
    public uint level;
    [ProtoMember(4)]
    public byte occupation;
    [ProtoMember(5)]
    public int occstage;
    [ProtoMember(6)]
    public int vip;
    [ProtoMember(7)]
    public long power;
    [ProtoMember(8)]
    public string tradename;
    [ProtoMember(9)]
    public int knightid;
    [ProtoMember(10)]
    public uint titleid;
    [ProtoMember(11)]
    public uint proppoint;
    [ProtoMember(12)]
    public List<int> hotkey = new List<int>();
    [ProtoMember(13)]
    public List<Goods> equips = new List<Goods>();
    [ProtoMember(14)]
    public List<Goods> bag = new List<Goods>();
    [ProtoMember(15)]
    public List<FightPropInfo> fightprop = new List<FightPropInfo>();
    [ProtoMember(16)]
    public List<IntDataInfo> intdata = new List<IntDataInfo>();
    [ProtoMember(17)]
    public List<PetData> pets = new List<PetData>();
    [ProtoMember(18)]
    public List<PetEquipSever> petequips = new List<PetEquipSever>();
    [ProtoMember(19)]
    public int showpetid;
    [ProtoMember(20)]
    public long gold;
    [ProtoMember(21)]
    public long gem;
    [ProtoMember(22)]
    public long coupons;
    [ProtoMember(23)]
    public uint servertime;
}

/// <summary>
/// One fight property of a player (HP, attack...), by its server property id.
/// </summary>
[ProtoContract]
public class FightPropInfo
{
    [ProtoMember(1)]
    public uint id;
    [ProtoMember(2)]
    public long value;
}

/// <summary>
/// One named int variable of a player (counters, flags).
/// </summary>
[ProtoContract]
public class IntDataInfo
{
    [ProtoMember(1)]
    public string key;
    [ProtoMember(2)]
    public int value;
}

/// <summary>
/// Int variables of the main player that changed.
/// </summary>
[ProtoContract]
public class MSGS2C_INTDATA
{
    [ProtoMember(1)]
    public List<IntDataInfo> data = new List<IntDataInfo>();
}

/// <summary>
/// An activity's state (4: running) and its end time in server seconds.
/// </summary>
[ProtoContract]
public class MSGS2C_ACTIVE_STATE
{
    [ProtoMember(1)]
    public int activeid;
    [ProtoMember(2)]
    public int state;
    [ProtoMember(3)]
    public uint endtime;
}

[ProtoContract]
public class MSGC2S_MISC_WORLDLEVEL
{
}

[ProtoContract]
public class MSGS2C_MISC_WORLDLEVEL
{
    [ProtoMember(1)]
    public int worldlevel;
    // Experience bonus in percent below the world level.
    [ProtoMember(2)]
    public int factor;
}

#endregion

#region Scene and rooms

/// <summary>
/// The scene the player is in: its map, its server scene type and the values of its region scripts.
/// </summary>
[ProtoContract]
public class MSGS2C_SCENE_INFO
{
    [ProtoMember(1)]
    public uint mapid;
    [ProtoMember(2)]
    public ServerSceneType scenetype;
    [ProtoMember(3)]
    public List<MSGS2C_SCENE_REGION> regions = new List<MSGS2C_SCENE_REGION>();
}

/// <summary>
/// The value of one region script of the scene, sent again when it changes.
/// </summary>
[ProtoContract]
public class MSGS2C_SCENE_REGION
{
    [ProtoMember(1)]
    public string script;
    [ProtoMember(2)]
    public long value;
}

/// <summary>
/// The room is over: the player is sent out after this many seconds.
/// </summary>
[ProtoContract]
public class MSGS2C_COPYROOM_EXITCOUNTDOWN
{
    [ProtoMember(1)]
    public int seconds;
}

/// <summary>
/// A drop in the blood room: who got how many of which goods.
/// </summary>
[ProtoContract]
public class MSGS2C_COPYROOM_BLOODWAR_DROP
{
    [ProtoMember(1)]
    public string rolename;
    [ProtoMember(2)]
    public int goodsid;
    [ProtoMember(3)]
    public int num;
}

/// <summary>
/// The NPCs of the room on map 403 (all of them on entering, one when it changes).
/// </summary>
[ProtoContract]
public class MSGS2C_MISC_DEVILLACEY_NPCSTATE
{
    [ProtoMember(1)]
    public List<ServerScSwNpcState> npcs = new List<ServerScSwNpcState>();
}

#endregion

#region Charm and relations

[ProtoContract]
public class MSGLOGIC2C_CHARM_THUMB_UP
{
    [ProtoMember(1)]
    public uint id;
    [ProtoMember(2)]
    public long charm;
}

[ProtoContract]
public class MSGLOGIC2C_THROW_EGG
{
    [ProtoMember(1)]
    public uint id;
    [ProtoMember(2)]
    public long charm;
}

[ProtoContract]
public class MSGLOGIC2C_PLACE_FLOWERS
{
    [ProtoMember(1)]
    public uint id;
    [ProtoMember(2)]
    public long charm;
}

[ProtoContract]
public class MSGC2S_NRELATION_INTIMACY
{
    [ProtoMember(1)]
    public uint nID;
}

[ProtoContract]
public class MSGS2C_NRELATION_INTIMACY
{
    [ProtoMember(1)]
    public uint nID;
    [ProtoMember(2)]
    public int nIntimacy;
}

/// <summary>
/// Puts the named player in a relation list (nType: an E_NRELATION_TYPE).
/// </summary>
[ProtoContract]
public class MSGC2S_NRELATION_CHANGE
{
    [ProtoMember(1)]
    public int nType;
    [ProtoMember(2)]
    public string szName;
}

/// <summary>
/// One relation list of the player: nType 1 friends, 2 recent contacts, 3 foes, 4 blocked.
/// </summary>
[ProtoContract]
public class MSGS2C_NRELATION_LIST
{
    [ProtoMember(1)]
    public int nType;
    [ProtoMember(2)]
    public List<FriendInfo> data = new List<FriendInfo>();
}

#endregion

#region Mail

[ProtoContract]
public class MailInfo
{
    [ProtoMember(1)]
    public uint mailid;
    // String id of a localized title with sztitle as its argument; 0: sztitle is the title.
    [ProtoMember(2)]
    public uint titlestrid;
    [ProtoMember(3)]
    public string sztitle;
    [ProtoMember(4)]
    public string szsendtime;
    // 1: unread.
    [ProtoMember(5)]
    public int nState;
    [ProtoMember(6)]
    public uint accessory;
}

/// <summary>
/// The player's mails, pushed by the server.
/// </summary>
[ProtoContract]
public class MSGS2C_MAIL_LIST
{
    [ProtoMember(1)]
    public List<MailInfo> data = new List<MailInfo>();
}

#endregion

#region Recharge activities

[ProtoContract]
public class MSGS2C_MC_FSTCHARGE_QUERY
{
    [ProtoMember(1)]
    public FirstRechargeInfo info;
}

[ProtoContract]
public class MSGS2C_MC_FSTCHARGE_REWARD
{
    // 0: claimed.
    [ProtoMember(1)]
    public int result;
}

[ProtoContract]
public class OurTreasureRwdInfo
{
    [ProtoMember(1)]
    public int nSysID;
    // 0: not reached, 1: can be claimed, 2: claimed.
    [ProtoMember(2)]
    public int nState;
    // Server recharge total the tier needs.
    [ProtoMember(3)]
    public int nGem;
    // Personal recharge the tier needs.
    [ProtoMember(4)]
    public int nPersonGem;
    [ProtoMember(5)]
    public int[] arrRwdID = new int[0];
    [ProtoMember(6)]
    public int[] arrRwdCount = new int[0];
}

[ProtoContract]
public class MSGC2S_MC_OURTREASURE_INFO
{
}

[ProtoContract]
public class MSGS2C_MC_OURTREASURE_INFO
{
    // Seconds left.
    [ProtoMember(1)]
    public uint nActivtyTime;
    [ProtoMember(2)]
    public int nAllGem;
    [ProtoMember(3)]
    public int nPresonGem;
    [ProtoMember(4)]
    public int num;
    [ProtoMember(5)]
    public OurTreasureRwdInfo[] data = new OurTreasureRwdInfo[0];
}

[ProtoContract]
public class MSGC2S_MC_OURTREASURE_GETREWARD
{
    [ProtoMember(1)]
    public int id;
}

[ProtoContract]
public class MSGS2C_MC_OURTREASURE_GETREWARD
{
    [ProtoMember(1)]
    public int id;
    // 1: claimed.
    [ProtoMember(2)]
    public int result;
}

/// <summary>
/// Progress of the cumulative recharge (nType 1: today, 0: in total): the amount and the reward
/// tiers that can be claimed.
/// </summary>
[ProtoContract]
public class MSGS2C_PRE_QUESTCUMURECHARGEINFO
{
    [ProtoMember(1)]
    public int nType;
    [ProtoMember(2)]
    public int nValue;
    [ProtoMember(3)]
    public List<int> canlist = new List<int>();
    // Days until the cumulative recharge ends (nType 0), 0 when it is over.
    [ProtoMember(4)]
    public int nEndDay;
}

/// <summary>
/// Progress of the cumulative spending (nType 1: today, 0: in total).
/// </summary>
[ProtoContract]
public class MSGS2C_PRE_QUESTCUMUCOSTINFO
{
    [ProtoMember(1)]
    public int nType;
    [ProtoMember(2)]
    public int nValue;
    [ProtoMember(3)]
    public List<int> canlist = new List<int>();
}

[ProtoContract]
public class QuestRankData
{
    [ProtoMember(1)]
    public int rank;
    [ProtoMember(2)]
    public string rolename;
    [ProtoMember(3)]
    public int value;
}

/// <summary>
/// The recharge (nType 0) or spending (nType 1) ranking and the player's place in it (selfrank 0:
/// not ranked).
/// </summary>
[ProtoContract]
public class MSGS2C_PRE_QUESTRANKINFO
{
    [ProtoMember(1)]
    public int nType;
    [ProtoMember(2)]
    public List<QuestRankData> data = new List<QuestRankData>();
    [ProtoMember(3)]
    public int selfrank;
    [ProtoMember(4)]
    public int selfvalue;
}

/// <summary>
/// The player's reward of the recharge (nType 0) or spending (nType 1) ranking: nState 0 none,
/// 1 can be claimed, 2 claimed.
/// </summary>
[ProtoContract]
public class MSGS2C_PRE_QUESTRANKREWARD
{
    [ProtoMember(1)]
    public int nType;
    [ProtoMember(2)]
    public int nState;
}

/// <summary>
/// The celebration: the amount so far and the reward tiers that can be claimed.
/// </summary>
[ProtoContract]
public class MSGS2C_PRE_QUESTREVELRYINFO
{
    [ProtoMember(1)]
    public int nValue;
    [ProtoMember(2)]
    public List<int> canlist = new List<int>();
    // When the celebration runs (server seconds).
    [ProtoMember(3)]
    public uint nStartTime;
    [ProtoMember(4)]
    public uint nEndTime;
}

#endregion

#region Cross-server quiz

[ProtoContract]
public class MSGC2S_MSERVERANSWER_SELECT
{
    // Answer 1 to 4.
    [ProtoMember(1)]
    public int select;
}

[ProtoContract]
public class MSGS2C_MSERVERANSWER_SELECT
{
    [ProtoMember(1)]
    public int select;
    // 0: accepted.
    [ProtoMember(2)]
    public int result;
}

[ProtoContract]
public class MSGS2C_MSERVERANSWER_QUESTION
{
    // Question number in the event, from 1.
    [ProtoMember(1)]
    public uint seq;
    [ProtoMember(2)]
    public uint endtime;
    [ProtoMember(3)]
    public int questionid;
    [ProtoMember(4)]
    public int answer1;
    [ProtoMember(5)]
    public int answer2;
    [ProtoMember(6)]
    public int answer3;
    [ProtoMember(7)]
    public int answer4;
}

[ProtoContract]
public class MSGS2C_MSERVERANSWER_SUPPORT
{
    [ProtoMember(1)]
    public uint seq;
    [ProtoMember(2)]
    public int support1;
    [ProtoMember(3)]
    public int support2;
    [ProtoMember(4)]
    public int support3;
    [ProtoMember(5)]
    public int support4;
}

[ProtoContract]
public class KFQY_Rank_Data
{
    [ProtoMember(1)]
    public int rank;
    [ProtoMember(2)]
    public string rolename;
    [ProtoMember(3)]
    public int occ;
    [ProtoMember(4)]
    public int occstage;
    [ProtoMember(5)]
    public int lucky;
}

/// <summary>
/// type 0: both rankings, 1: the side list, 2: the full list.
/// </summary>
[ProtoContract]
public class MSGS2C_MSERVERANSWER_RANKLIST
{
    [ProtoMember(1)]
    public int type;
    [ProtoMember(2)]
    public int num;
    [ProtoMember(3)]
    public KFQY_Rank_Data[] data = new KFQY_Rank_Data[0];
}

/// <summary>
/// The main player's quiz gold and rank (0: not ranked).
/// </summary>
[ProtoContract]
public class MSGS2C_MSERVERANSWER_SELFINFO
{
    [ProtoMember(1)]
    public ulong selfgold;
    [ProtoMember(2)]
    public int selfrank;
}

#endregion

#region Cross-server arena

[ProtoContract]
public class MSGC2S_LEAVETEAM
{
}

/// <summary>
/// The player's team leader, 0 when the player is in no team.
/// </summary>
[ProtoContract]
public class MSGS2C_TEAM_INFO
{
    [ProtoMember(1)]
    public long leaderid;
}

[ProtoContract]
public class MSGC2S_MSERVERARENA_MATCH
{
}

/// <summary>
/// Match state: 1 while matching, 0 otherwise.
/// </summary>
[ProtoContract]
public class MSGS2C_MSERVERARENA_MATCH
{
    [ProtoMember(1)]
    public int state;
}

[ProtoContract]
public class MSGC2S_MSERVERARENA_CANCELMATCH
{
}

[ProtoContract]
public class MSGC2S_MSERVERARENA_BUYCOUNT
{
}

[ProtoContract]
public class MSGC2S_MSERVERARENA_HONORREWARD_LIST
{
}

[ProtoContract]
public class MSGC2S_MSERVERARENA_WORLDTOP100_LIST
{
    [ProtoMember(1)]
    public int seasonid;
}

/// <summary>
/// The opponent found by matching.
/// </summary>
[ProtoContract]
public class MSGS2C_MSERVERARENA_MATCHRESULT
{
    [ProtoMember(1)]
    public string rolename;
    [ProtoMember(2)]
    public string servername;
    [ProtoMember(3)]
    public byte occ;
    [ProtoMember(4)]
    public uint level;
}

[ProtoContract]
public class MSGS2C_MSERVERARENA_ROUNDRESULT
{
}

[ProtoContract]
public class MSGS2C_MSERVERARENA_SUFFERINFO
{
}

[ProtoContract]
public class MSGS2C_MSERVERARENA_TOTALRESULT
{
}

[ProtoContract]
public class MSGS2C_MSERVERARENA_FIGHTCTRL
{
    [ProtoMember(1)]
    public int round;
    [ProtoMember(2)]
    public float remaintime;
}

[ProtoContract]
public class MSGS2C_MSERVERARENA_WININFO
{
    [ProtoMember(1)]
    public int paramcount;
    [ProtoMember(2)]
    public int wincount;
    [ProtoMember(3)]
    public int conwincount;
}

[ProtoContract]
public class MSGS2C_MSERVERARENA_HONORSCORE
{
    [ProtoMember(1)]
    public int score;
    [ProtoMember(2)]
    public int honor;
}

/// <summary>
/// Ids of the honour goals already claimed.
/// </summary>
[ProtoContract]
public class MSGS2C_MSERVERARENA_HONORREWARD_LIST
{
    [ProtoMember(1)]
    public int[] data = new int[0];
}

[ProtoContract]
public class MSGC2S_MSERVERARENA_GETHONORREWARD
{
    [ProtoMember(1)]
    public int honortargetid;
}

[ProtoContract]
public class MSGS2C_MSERVERARENA_GETHONORREWARD
{
    [ProtoMember(1)]
    public int honortargetid;
}

[ProtoContract]
public class KFZCSeasonState
{
    [ProtoMember(1)]
    public int seasonid;
    // 1: the season reward is claimed.
    [ProtoMember(2)]
    public int isget;
}

[ProtoContract]
public class MSGS2C_MSERVERARENA_ALLSEASONSTATE
{
    [ProtoMember(1)]
    public KFZCSeasonState[] data = new KFZCSeasonState[0];
}

[ProtoContract]
public class MSGS2C_MSERVERARENA_WORLDTOP100_REWARD
{
    [ProtoMember(1)]
    public int seasonid;
}

/// <summary>
/// The arena's top three: for rank n, numN > 0 when someone holds it, dataN that player's look and
/// ScoreDanN the dan.
/// </summary>
[ProtoContract]
public class KFZCTOP3PlayerInfo
{
    [ProtoMember(1)]
    public int num1;
    [ProtoMember(2)]
    public int ScoreDan1;
    [ProtoMember(3)]
    public byte[] data1;
    [ProtoMember(4)]
    public int num2;
    [ProtoMember(5)]
    public int ScoreDan2;
    [ProtoMember(6)]
    public byte[] data2;
    [ProtoMember(7)]
    public int num3;
    [ProtoMember(8)]
    public int ScoreDan3;
    [ProtoMember(9)]
    public byte[] data3;
}

/// <summary>
/// One row of the world top 100.
/// </summary>
[ProtoContract]
public class KFZCWORLDTOP100
{
    [ProtoMember(1)]
    public int rank;
    [ProtoMember(2)]
    public string rolename;
    [ProtoMember(3)]
    public string servername;
    [ProtoMember(4)]
    public int score;
}

/// <summary>
/// A season's world top 100 and the player's own standing in it (selfrank 0: not ranked).
/// </summary>
[ProtoContract]
public class MSGS2C_MSERVERARENA_WORLDTOP100_LIST
{
    [ProtoMember(1)]
    public int seasonid;
    [ProtoMember(2)]
    public int selfrank;
    [ProtoMember(3)]
    public int paramcount;
    [ProtoMember(4)]
    public int wincount;
    [ProtoMember(5)]
    public int score;
    // 1: the season reward is claimed.
    [ProtoMember(6)]
    public int isget;
    [ProtoMember(7)]
    public int num;
    [ProtoMember(8)]
    public KFZCWORLDTOP100[] data = new KFZCWORLDTOP100[0];
}

#endregion

#region HUD

/// <summary>
/// The player's quests: the ones taken and the ones on offer.
/// </summary>
[ProtoContract]
public class MSGS2C_QUEST_LIST
{
    [ProtoMember(1)]
    public List<GameEvent.QuestInfo> nowlist = new List<GameEvent.QuestInfo>();
    [ProtoMember(2)]
    public List<GameEvent.QuestCanGetInfo> cangetlist = new List<GameEvent.QuestCanGetInfo>();
}

/// <summary>
/// The trade league war: its state (3: on), the player's own place (none when null) and the leagues.
/// </summary>
[ProtoContract]
public class MSGS2C_TRADELEAGUE_INFO
{
    [ProtoMember(1)]
    public int state;
    [ProtoMember(2)]
    public MyTradeLWInfo myinfo;
    [ProtoMember(3)]
    public List<TradeLeagueWarInfo> leagues = new List<TradeLeagueWarInfo>();
}

/// <summary>
/// Which purchase offers are on: the direct purchase and the money purchase (1).
/// </summary>
[ProtoContract]
public class MSGS2C_PURCHASE_STATE
{
    [ProtoMember(1)]
    public bool directpurchase;
    [ProtoMember(2)]
    public int moneypurchase;
}

#endregion
