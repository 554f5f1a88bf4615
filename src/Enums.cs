// Enums of the game that live in the global namespace.

public enum AssetType
{
    Model,
}

public enum CreateType
{
    NormalUse,
}

public enum E_NRELATION_TYPE
{
    NRELATION_FRIEND = 1,
}

/// <summary>
/// The button that closed a message box.
/// </summary>
public enum EBtnType
{
    OK,
    Cancel,
}

/// <summary>
/// Tabs of the character window. The values are also the GoWayInfo.SpecialType of a link to a tab,
/// and UIRoleMainCtrl.SetCheck places each tab's check mark from them: Property, Ride, Medal,
/// Wardrobe, Shenghen, Shengwu from the top.
/// </summary>
public enum EMainUIType
{
    Unknow = 0,
    UIRoleProperty = 1,
    UIFashion = 2,
    UIRide = 3,
    UIMedel = 4,
    UIShengHen = 5,
    UIShengwu = 6,
}

/// <summary>
/// Currency types (config and server ints are cast to it).
/// </summary>
public enum EMoneyList
{
}

/// <summary>
/// Colours by quality; config ints are cast to it, 0 meaning "no colour".
/// </summary>
public enum EMyColor
{
    Green = 1,
    YELLOW = 2,
    Red = 3,
}

public enum EQuestType
{
    QUESTTYPE_JOB = 1,
}

public enum EquipUIType
{
    Upgrade,
}

public enum ERANKLIST
{
    RANK_USER_LEVEL,
    RANK_USER_PVP,
}

public enum GoodsPosType
{
    CheckInfo,
}

/// <summary>
/// What a message box is about; its callback gets it back.
/// </summary>
public enum MessageDisposType
{
    BloodRoomBB,
    BloodRoomCB,
    BloodRoomGG,
    KfzcBuyCount,
    KfzcPPhaveteam,
    LeaveArena,
    LeaveRoom,
}

/// <summary>
/// MessageCanel: OK and Cancel. TipCanel: the same with a "do not ask again" check box.
/// </summary>
public enum MessageTipType
{
    MessageCanel,
    TipCanel,
}

public enum ModelSpecialType
{
    Type_UIRole,
}

public enum RoleState
{
    STATE_PEACE,
}

/// <summary>
/// Type of the scene the player is in, as the server sends it (0: none of these).
/// </summary>
public enum ServerSceneType
{
    REGIONAI_TYPE_NORMALCOPY = 1,
    REGIONAI_TYPE_THOUSANDTOWERS = 2,
    REGIONAI_TYPE_LEADERWAR = 3,
    REGIONAI_TYPE_FVE = 4,
    REGIONAI_TYPE_DEVILLACEY = 5,
    REGIONAI_TYPE_CRYSTALMARK = 6,
    REGIONAI_TYPE_MSERVERARENA = 7,
    REGIONAI_TYPE_MSERVER_ANSWER = 8,
    REGIONAI_TYPE_MSERVER_ISLAND = 9,
    REGIONAI_TYPE_MSERVER_LEAGUE_WAR = 10,
    ROOM_USAGE_MAGICPORTAL = 11,
    ROOM_USAGE_LOADBALANCE = 12,
    ROOM_USAGE_DIMEN = 13,
    ROOM_USAGE_SPECIALCOPY = 14,
}

public enum TIPS_TYPE
{
    _System,
}

public enum TopRightBtnType
{
    Btn_None,
    Btn_Function,
    Btn_Room,
    Btn_Arena,
}

/// <summary>
/// Window ids. The character window and its tabs have fixed ids (UIRoleMainCtrl registers its open
/// events by number); UIManager loads a window from Resources/UI/&lt;member name&gt;.
/// </summary>
public enum UI_ID_NAME
{
    UIMainHUD = 1,
    UIAchievement = 2,
    UIArena_Top = 3,
    UIAuction = 4,
    UIAwakeSystem = 5,
    UIBattle_TInfo = 6,
    UIBeginActive = 7,
    UIBloodyBattleHelp = 8,
    UICloudBuy = 9,
    UIDeityDemon = 10,
    UIDirectPurchase = 11,
    UIEquipTip = 12,
    UIExpRoomBuy = 13,
    UIFirstRecharge = 14,
    UIGenie = 15,
    UIRoleMain = 16,
    UIRoleProperty = 17,
    UIIntimacyGrade = 18,
    UIKFBattleField = 19,
    UIKfBattleField_Top = 20,
    UIKfBattleFRound = 21,
    UIKFBoss = 22,
    UIKFQY_QA = 23,
    UIKFQY_Rank = 24,
    UIKfZcQuest = 25,
    UILottery = 26,
    UIMall = 27,
    UIMoneyPurchase = 28,
    UINewPlayerGift = 29,
    UIOtherInfo = 30,
    UIPackage = 31,
    UIPVPActive = 32,
    UIQmKamPo = 33,
    UIRank = 34,
    UIRecActives = 35,
    UIRechargeSystem = 36,
    UIRoom = 37,
    UISeckilling = 38,
    UIThousandTower = 39,
    UITitleSystem = 40,
    UITotem = 41,
    UITradeBattle = 42,
    UITreadeWarBlwarkC = 43,
    UIWelfare = 44,
    UIWorldBOSS = 45,
    UICharmValue = 46,
    UIMail = 47,
    UISocialNew = 48,
    UIFashion = 90,
    UIRideSystem = 126,
    UIMedal = 146,
    UIShenghen = 235,
    UIShengWu = 242,
}

public enum UIGACITVE_TYPE
{
    DAYACTIVE,
}

public enum UIKFZC_TYPE
{
    NULL,
    TYPE_ZC,
    TYPE_JL,
    TYPE_MB,
    TYPE_MRT,
}

public enum UIRecSyetem_Type
{
    CumulativeRecharge,
}
