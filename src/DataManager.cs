/*
 * Holds the game's config tables and some server-fed lists, and answers lookups on them.
 * LoadConfig reads each table once through LoadTable from an XML file named after its row class.
 * It files rows into dictionaries by a key field, into lists sorted by a lower bound for range
 * lookups, or keeps only the first row of a one-row table. Lookups only make sense after
 * LoadConfig: before it, and for any missing key, they give null, an empty string or 0. The friend
 * lists, the drop record and the activity fields are public and are written from outside; this
 * class only reads them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Logic;
using table;
using UnityEngine;

/// <summary>
/// The config tables (read once by LoadConfig from Config/ROWCLASS.xml) and the data the server
/// sends about friends and activities. A lookup without a row gives null.
/// </summary>
public class DataManager : UnitySingleton<DataManager>
{
    /// <summary>
    /// Static, so the static web-page helpers can read it without an instance; LoadConfig replaces
    /// it with the AppConfig table's first row, or a fresh empty config when that table has no
    /// rows.
    /// </summary>
    public static AppConfig AppConfig = new AppConfig();

    // Filled by server messages.
    public List<FriendInfo> FriendList = new List<FriendInfo>();
    /// <summary>
    /// TempList, FoeList and BlackList are not searched here; GetFriend and the friend checks look
    /// only in FriendList.
    /// </summary>
    public List<FriendInfo> TempList = new List<FriendInfo>();
    public List<FriendInfo> FoeList = new List<FriendInfo>();
    public List<FriendInfo> BlackList = new List<FriendInfo>();
    public CloudBuyServerInfo cloudBuyServerInfo;
    public int nCumuRechargeEndDay;
    public uint nStartTime;
    public uint nEndTime;
    public bool NeedShowZGInfo;
    public List<string> BloodDropRecord = new List<string>();

    // Tables that are read as a whole.
    public List<Flower> flowerList = new List<Flower>();
    public MiscConfig miscConfig = new MiscConfig();
    public KfBattleFieldConfig KfBattleFieldConfig = new KfBattleFieldConfig();

    /// <summary>
    /// Keyed tables; each key is the row field named in LoadConfig, e.g. goodsDict by
    /// GoodsInfo.Index and elderDict by ElderInfo.EID.
    /// </summary>
    private Dictionary<int, StringInfo> stringDict = new Dictionary<int, StringInfo>();
    private Dictionary<int, FunctionOpenInfo> functionOpenDict = new Dictionary<int, FunctionOpenInfo>();
    private Dictionary<uint, AcCopyInfo> acCopyDict = new Dictionary<uint, AcCopyInfo>();
    private Dictionary<int, BloodBtnScriptInfo> bloodBtnDict = new Dictionary<int, BloodBtnScriptInfo>();
    private Dictionary<int, CharmValueDataInfo> charmValueDict = new Dictionary<int, CharmValueDataInfo>();
    private Dictionary<uint, ElderInfo> elderDict = new Dictionary<uint, ElderInfo>();
    private Dictionary<int, GameBasePropertyInfo> gameBaseProDict = new Dictionary<int, GameBasePropertyInfo>();
    private Dictionary<int, AddtionInfo> addtionDict = new Dictionary<int, AddtionInfo>();
    private Dictionary<int, KnightInfo> knightDict = new Dictionary<int, KnightInfo>();
    private Dictionary<int, OccstageupStageInfo> awakeStageDict = new Dictionary<int, OccstageupStageInfo>();
    private Dictionary<int, RoleTitleInfo> roleTitleDict = new Dictionary<int, RoleTitleInfo>();
    private Dictionary<int, KFSeasonList> seasonDict = new Dictionary<int, KFSeasonList>();
    private Dictionary<int, KFQY_Active_Config> kfqyConfigDict = new Dictionary<int, KFQY_Active_Config>();
    private Dictionary<uint, OnePetInfo> petDict = new Dictionary<uint, OnePetInfo>();
    private Dictionary<int, PetTalentInfo> petTalentDict = new Dictionary<int, PetTalentInfo>();
    private Dictionary<int, PetGood> petGoodDict = new Dictionary<int, PetGood>();
    private Dictionary<int, SkillInfo> skillDict = new Dictionary<int, SkillInfo>();
    private Dictionary<int, ModelInfo> modelDict = new Dictionary<int, ModelInfo>();
    private Dictionary<int, GoodsInfo> goodsDict = new Dictionary<int, GoodsInfo>();
    private Dictionary<int, CurrencyInfo> currencyDict = new Dictionary<int, CurrencyInfo>();
    private Dictionary<int, OccupationInfo> occupationDict = new Dictionary<int, OccupationInfo>();
    private Dictionary<int, MapInfo> mapDict = new Dictionary<int, MapInfo>();
    private Dictionary<int, KFGHZFightTimeInfo> fightTimeDict = new Dictionary<int, KFGHZFightTimeInfo>();
    // Sorted by their lower bound.
    private List<IntimacyInfo> intimacyList = new List<IntimacyInfo>();
    private List<KfScoreDan> scoreDanList = new List<KfScoreDan>();
    private List<VipInfo> vipList = new List<VipInfo>();
    /// <summary>
    /// Not sorted: FindFirstRechargeModel returns the first row in file order that matches
    /// occupation and type.
    /// </summary>
    private List<OccstageupStageModel> firstRechargeModelList = new List<OccstageupStageModel>();
    /// <summary>
    /// First row of the TitleInfo table, or null when that table has no rows.
    /// </summary>
    private TitleInfo title;
    /// <summary>
    /// Largest Stage seen over all awake-stage rows; it stays 0 when there are none.
    /// </summary>
    private int maxAwakeStage;

    /// <summary>
    /// Reads the rows of Config/ROWCLASS.xml (root Rows); no file gives no rows.
    /// </summary>
    private static List<T> LoadTable<T>()
    {
        // Example: GoodsInfo rows come from the file GoodsInfo.xml in the Config folder under
        // Application.dataPath.
        string path = Path.Combine(Path.Combine(Application.dataPath, "Config"), typeof(T).Name + ".xml");
        if (!File.Exists(path))
            return new List<T>();
        using (FileStream fs = File.OpenRead(path))
        {
            // XmlSerializer expects a Rows root whose children are named after the row class, with
            // values in the attributes and elements that the row class maps.
            return (List<T>)new XmlSerializer(typeof(List<T>), new XmlRootAttribute("Rows")).Deserialize(fs);
        }
    }

    public void LoadConfig()
    {
        // Rows are assigned by key, so a later row with a duplicate key replaces the earlier one
        // without any error.
        foreach (StringInfo row in LoadTable<StringInfo>())
        {
            stringDict[row.id] = row;
        }
        foreach (FunctionOpenInfo row in LoadTable<FunctionOpenInfo>())
        {
            functionOpenDict[row.ID] = row;
        }
        foreach (AcCopyInfo row in LoadTable<AcCopyInfo>())
        {
            acCopyDict[row.MapID] = row;
        }
        foreach (BloodBtnScriptInfo row in LoadTable<BloodBtnScriptInfo>())
        {
            bloodBtnDict[row.Index] = row;
        }
        foreach (CharmValueDataInfo row in LoadTable<CharmValueDataInfo>())
        {
            charmValueDict[row.ID] = row;
        }
        foreach (ElderInfo row in LoadTable<ElderInfo>())
        {
            elderDict[row.EID] = row;
        }
        foreach (GameBasePropertyInfo row in LoadTable<GameBasePropertyInfo>())
        {
            gameBaseProDict[row.ID] = row;
        }
        foreach (AddtionInfo row in LoadTable<AddtionInfo>())
        {
            addtionDict[row.Type] = row;
        }
        foreach (KnightInfo row in LoadTable<KnightInfo>())
        {
            knightDict[row.KnightID] = row;
        }
        foreach (OccstageupStageInfo row in LoadTable<OccstageupStageInfo>())
        {
            awakeStageDict[row.Stage] = row;
            // Math.Max only ever raises the value, so the order of the rows does not change the
            // result.
            maxAwakeStage = Math.Max(maxAwakeStage, row.Stage);
        }
        foreach (RoleTitleInfo row in LoadTable<RoleTitleInfo>())
        {
            roleTitleDict[row.ID] = row;
        }
        foreach (KFSeasonList row in LoadTable<KFSeasonList>())
        {
            seasonDict[row.SeasonID] = row;
        }
        foreach (KFQY_Active_Config row in LoadTable<KFQY_Active_Config>())
        {
            kfqyConfigDict[row.id] = row;
        }
        foreach (OnePetInfo row in LoadTable<OnePetInfo>())
        {
            petDict[row.Index] = row;
        }
        foreach (PetTalentInfo row in LoadTable<PetTalentInfo>())
        {
            petTalentDict[row.ID] = row;
        }
        foreach (PetGood row in LoadTable<PetGood>())
        {
            petGoodDict[row.Index] = row;
        }
        foreach (SkillInfo row in LoadTable<SkillInfo>())
        {
            skillDict[row.ID] = row;
        }
        foreach (ModelInfo row in LoadTable<ModelInfo>())
        {
            modelDict[row.ID] = row;
        }
        foreach (GoodsInfo row in LoadTable<GoodsInfo>())
        {
            goodsDict[row.Index] = row;
        }
        foreach (CurrencyInfo row in LoadTable<CurrencyInfo>())
        {
            currencyDict[row.Type] = row;
        }
        foreach (OccupationInfo row in LoadTable<OccupationInfo>())
        {
            occupationDict[row.ID] = row;
        }
        foreach (MapInfo row in LoadTable<MapInfo>())
        {
            mapDict[row.ID] = row;
        }
        foreach (KFGHZFightTimeInfo row in LoadTable<KFGHZFightTimeInfo>())
        {
            fightTimeDict[row.ID] = row;
        }

        intimacyList = LoadTable<IntimacyInfo>();
        // Sorted ascending by minPoint because GetIntimacy stops at the first higher tier;
        // List.Sort is not stable, so rows with equal bounds keep no fixed order.
        intimacyList.Sort(delegate(IntimacyInfo a, IntimacyInfo b) { return a.minPoint.CompareTo(b.minPoint); });
        scoreDanList = LoadTable<KfScoreDan>();
        // MinScore order keeps the dans in rank order, which GetKfScoreNextDanInfo relies on to
        // step to the following dan.
        scoreDanList.Sort(delegate(KfScoreDan a, KfScoreDan b) { return a.MinScore.CompareTo(b.MinScore); });
        vipList = LoadTable<VipInfo>();
        // GetVipLevel scans in this Level order, so the last qualifying row sets the result.
        vipList.Sort(delegate(VipInfo a, VipInfo b) { return a.Level.CompareTo(b.Level); });
        firstRechargeModelList = LoadTable<OccstageupStageModel>();
        // Kept in file order; nothing in this class sorts or keys the flowers.
        flowerList = LoadTable<Flower>();

        List<TitleInfo> titles = LoadTable<TitleInfo>();
        title = titles.Count > 0 ? titles[0] : null;
        List<AppConfig> apps = LoadTable<AppConfig>();
        // One-row tables keep only their first row; an empty table falls back to a new default
        // object, so callers of AppConfig, miscConfig and KfBattleFieldConfig always get a
        // non-null value.
        AppConfig = apps.Count > 0 ? apps[0] : new AppConfig();
        List<MiscConfig> miscs = LoadTable<MiscConfig>();
        miscConfig = miscs.Count > 0 ? miscs[0] : new MiscConfig();
        List<KfBattleFieldConfig> kfbfs = LoadTable<KfBattleFieldConfig>();
        KfBattleFieldConfig = kfbfs.Count > 0 ? kfbfs[0] : new KfBattleFieldConfig();
    }

    #region Strings

    /// <summary>
    /// Empty when the id has no row.
    /// </summary>
    public string GetString(int id)
    {
        StringInfo info;
        if (stringDict.TryGetValue(id, out info))
            return info.text;
        // An empty string rather than null, so callers can format or display the result without a
        // null check.
        return string.Empty;
    }

    public string GetString(int id, string arg)
    {
        return Format(id, arg);
    }

    /// <summary>
    /// The table text is used as a composite format string; a missing id formats to an empty
    /// string, and a placeholder index past the given arguments makes string.Format throw
    /// FormatException.
    /// </summary>
    public string Format(int id, params object[] args)
    {
        return string.Format(GetString(id), args);
    }

    #endregion

    #region Functions and app

    /// <summary>
    /// True when the function's unlock level is reached; a locked function shows its tip when asked.
    /// </summary>
    public bool FunctionCanUse(int id, bool showTip)
    {
        // No main player yet, or a function id without a row, gives false and never shows a tip.
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        FunctionOpenInfo info;
        if (player == null || !functionOpenDict.TryGetValue(id, out info))
            return false;
        if (player.byLevel >= info.OpenLevel)
            return true;
        // Example: OpenLevel 30 and player level 29 give false, and with showTip the TipIndex text
        // is shown with 30 as its {0}.
        if (showTip)
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, Format(info.TipIndex, info.OpenLevel));
        return false;
    }

    /// <summary>
    /// The special recharge page is an iOS web page, shown when this build has one.
    /// </summary>
    public static bool GetShowSpecialRecBtn()
    {
        // Both conditions must hold: the running platform is the iPhone player, and the loaded
        // AppConfig has a non-empty special recharge URL.
        return Application.platform == RuntimePlatform.IPhonePlayer && !string.IsNullOrEmpty(AppConfig.SpecialRecURL);
    }

    public static string GetShowSpecialRecURL()
    {
        return AppConfig.SpecialRecURL;
    }

    public void OpenFBDianZhan()
    {
        SDKManager.OpenIosWeb(AppConfig.FBDianZanURL);
    }

    #endregion

    #region Friends

    public FriendInfo GetFriend(uint playerId)
    {
        // Linear scan; the first entry with a matching pid wins.
        for (int i = 0; i < FriendList.Count; i++)
        {
            if (FriendList[i].pid == playerId)
                return FriendList[i];
        }
        return null;
    }

    /// <summary>
    /// The two ints are 0 at every call in the game; only the friend list is searched.
    /// </summary>
    public bool IsMyFriend(uint pid, int a, int b)
    {
        return GetFriend(pid) != null;
    }

    public bool FriendIsOnline(uint pid)
    {
        FriendInfo friend = GetFriend(pid);
        // A pid that is not in the friend list counts as offline.
        return friend != null && friend.online;
    }

    public List<IntimacyInfo> GetAllIntimacyInfo()
    {
        // Returns the live sorted list itself, so a caller that changes it also changes later
        // GetIntimacy results.
        return intimacyList;
    }

    /// <summary>
    /// The highest tier whose minPoint the value reaches.
    /// </summary>
    public IntimacyInfo GetIntimacy(int value)
    {
        IntimacyInfo current, next;
        GetIntimacy(value, out current, out next);
        return current;
    }

    public void GetIntimacy(int value, out IntimacyInfo current, out IntimacyInfo next)
    {
        current = null;
        next = null;
        // Relies on the ascending sort. With bounds 0, 100 and 500, a value of 250 gives current
        // 100 and next 500; -5 gives no current and next 0; 600 gives current 500 and no next.
        for (int i = 0; i < intimacyList.Count; i++)
        {
            if (intimacyList[i].minPoint > value)
            {
                next = intimacyList[i];
                break;
            }
            current = intimacyList[i];
        }
    }

    public AddtionInfo GetAddtionInfo(int type)
    {
        AddtionInfo info;
        addtionDict.TryGetValue(type, out info);
        return info;
    }

    #endregion

    #region Role

    public GameBasePropertyInfo GetGameBaseProInfo(int id)
    {
        GameBasePropertyInfo info;
        gameBaseProDict.TryGetValue(id, out info);
        return info;
    }

    public RoleTitleInfo GetRoleTitleByID(int id)
    {
        RoleTitleInfo info;
        roleTitleDict.TryGetValue(id, out info);
        return info;
    }

    /// <summary>
    /// The title of the first recharge.
    /// </summary>
    public TitleInfo GetTitle()
    {
        return title;
    }

    public OccstageupStageModel GetFirstRechargeModel(byte occupation)
    {
        return FindFirstRechargeModel(occupation, 1);
    }

    public OccstageupStageModel GetFirstRechargeWeapon(byte occupation)
    {
        return FindFirstRechargeModel(occupation, 2);
    }

    /// <summary>
    /// GetFirstRechargeModel asks for Type 1 and GetFirstRechargeWeapon for Type 2; null when no
    /// row matches both occupation and type.
    /// </summary>
    private OccstageupStageModel FindFirstRechargeModel(byte occupation, int type)
    {
        for (int i = 0; i < firstRechargeModelList.Count; i++)
        {
            if (firstRechargeModelList[i].Occupation == occupation && firstRechargeModelList[i].Type == type)
                return firstRechargeModelList[i];
        }
        return null;
    }

    public OccstageupStageInfo GetAwakeStepInfo(int stage)
    {
        OccstageupStageInfo info;
        awakeStageDict.TryGetValue(stage, out info);
        return info;
    }

    public int GetMaxAwakeStage()
    {
        return maxAwakeStage;
    }

    public KnightInfo GetKnightInfo(int knightId)
    {
        KnightInfo info;
        knightDict.TryGetValue(knightId, out info);
        return info;
    }

    public string GetKnightName(int knightId)
    {
        KnightInfo info = GetKnightInfo(knightId);
        // Empty when the knight has no row, and also when its NameIndex has no string.
        return info == null ? string.Empty : GetString(info.NameIndex);
    }

    /// <summary>
    /// The highest VIP level whose exp the value reaches; 0 below the first.
    /// </summary>
    public int GetVipLevel(int vip)
    {
        int level = 0;
        for (int i = 0; i < vipList.Count; i++)
        {
            // Later rows in Level order overwrite earlier ones. Example: with exps 100, 300 and
            // 600 for levels 1 to 3, a value of 350 gives 2.
            if (vipList[i].NeedExp <= vip)
                level = vipList[i].Level;
        }
        return level;
    }

    public CharmValueDataInfo GetCharmValueByID(int type)
    {
        CharmValueDataInfo info;
        charmValueDict.TryGetValue(type, out info);
        return info;
    }

    #endregion

    #region Goods, currencies, occupations, maps

    public GoodsInfo GetGoodsInfo(int index)
    {
        GoodsInfo info;
        goodsDict.TryGetValue(index, out info);
        return info;
    }

    public CurrencyInfo GetCurrencyInfo(int type)
    {
        CurrencyInfo info;
        currencyDict.TryGetValue(type, out info);
        return info;
    }

    public OccupationInfo GetOccupationInfo(int occ)
    {
        OccupationInfo info;
        occupationDict.TryGetValue(occ, out info);
        return info;
    }

    public MapInfo GetMapInfo(int mapId)
    {
        MapInfo info;
        mapDict.TryGetValue(mapId, out info);
        return info;
    }

    /// <summary>
    /// The trade league war's fight time of a grade.
    /// </summary>
    public KFGHZFightTimeInfo GetKFGHZFightTimeInfo(int grade)
    {
        KFGHZFightTimeInfo info;
        fightTimeDict.TryGetValue(grade, out info);
        return info;
    }

    #endregion

    #region Pets and skills

    public OnePetInfo GetPetInfoByIndex(uint index)
    {
        OnePetInfo info;
        petDict.TryGetValue(index, out info);
        return info;
    }

    public string GetModelName(int modelId)
    {
        ModelInfo info;
        if (modelDict.TryGetValue(modelId, out info))
            return info.ModelName;
        return string.Empty;
    }

    public PetTalentInfo GetPetTalentInfo(int talentId)
    {
        PetTalentInfo info;
        petTalentDict.TryGetValue(talentId, out info);
        return info;
    }

    public PetTalentLevel GetPetTalentLevelInfo(PetTalentInfo info, int level)
    {
        // info must not be null; the first level entry whose Level equals level is returned.
        for (int i = 0; i < info.petTLevel.Count; i++)
        {
            if (info.petTLevel[i].Level == level)
                return info.petTLevel[i];
        }
        return null;
    }

    public bool GameHaveThisPetGood(int index)
    {
        return petGoodDict.ContainsKey(index);
    }

    public PetGood GetPetGood(int index)
    {
        PetGood info;
        petGoodDict.TryGetValue(index, out info);
        return info;
    }

    public bool GameHaveThisSkill(int skillId)
    {
        return skillDict.ContainsKey(skillId);
    }

    public SkillInfo GetSkillByID(int skillId)
    {
        SkillInfo info;
        skillDict.TryGetValue(skillId, out info);
        return info;
    }

    public Skill_Lv GetSkillLVInfo(int skillId, int level)
    {
        SkillInfo skill = GetSkillByID(skillId);
        if (skill == null)
            return null;
        // The first level entry whose Level matches is returned; null when either the skill or
        // that level is missing.
        for (int i = 0; i < skill.levels.Count; i++)
        {
            if (skill.levels[i].Level == level)
                return skill.levels[i];
        }
        return null;
    }

    #endregion

    #region Cross-server arena

    public KFSeasonList GetKFSeasonInfoByID(int seasonId)
    {
        KFSeasonList info;
        seasonDict.TryGetValue(seasonId, out info);
        return info;
    }

    /// <summary>
    /// The season of a month given as year * 100 + month.
    /// </summary>
    public KFSeasonList GetKFSeasonInfoByDay(int yyyymm)
    {
        // Linear scan over the dictionary; if two seasons share a Month, the one returned depends
        // on the dictionary's enumeration order.
        foreach (KFSeasonList season in seasonDict.Values)
        {
            if (season.Month == yyyymm)
                return season;
        }
        return null;
    }

    public ElderInfo GetElderByEID(uint elderId)
    {
        ElderInfo info;
        elderDict.TryGetValue(elderId, out info);
        return info;
    }

    public KfScoreDan GetKfScoreDanInfo(int score)
    {
        for (int i = 0; i < scoreDanList.Count; i++)
        {
            // Both bounds are inclusive. The first dan in MinScore order that contains the score
            // wins, and a score outside every range gives null.
            if (score >= scoreDanList[i].MinScore && score <= scoreDanList[i].MaxScore)
                return scoreDanList[i];
        }
        return null;
    }

    /// <summary>
    /// The dan after the score's dan; the top dan is its own next.
    /// </summary>
    public KfScoreDan GetKfScoreNextDanInfo(int score)
    {
        KfScoreDan dan = GetKfScoreDanInfo(score);
        if (dan == null)
            return null;
        // dan came from this list, so IndexOf finds it. Example: with three dans, a score in the
        // second gives the third, and a score in the third gives the third again.
        int index = scoreDanList.IndexOf(dan);
        return index + 1 < scoreDanList.Count ? scoreDanList[index + 1] : dan;
    }

    #endregion

    #region Cross-server quiz

    public KFQY_Active_Config KFQY_GetActiveConfigByID(int id)
    {
        KFQY_Active_Config info;
        kfqyConfigDict.TryGetValue(id, out info);
        return info;
    }

    /// <summary>
    /// The activity of the quiz (config row 1).
    /// </summary>
    public int KFQY_ActiveID()
    {
        KFQY_Active_Config info = KFQY_GetActiveConfigByID(1);
        // 0 when config row 1 is missing.
        return info != null ? info.activeID : 0;
    }

    /// <summary>
    /// The lengths of the side rank list and of the full rank list (config row 1).
    /// </summary>
    public int[] KFQY_RankLengthSetting()
    {
        KFQY_Active_Config info = KFQY_GetActiveConfigByID(1);
        // A missing row gives {0, 0}; index 0 is the side list length and index 1 the full list
        // length.
        if (info == null)
            return new int[2];
        return new int[] { info.leftRankLength, info.rankLength };
    }

    #endregion

    #region Rooms

    /// <summary>
    /// The activity room of the map the player is on.
    /// </summary>
    public AcCopyInfo GetMyActiveRoomInfo()
    {
        AcCopyInfo info;
        // Keyed by the current map id, so the result follows the player from map to map; null on a
        // map without a room row.
        acCopyDict.TryGetValue(SceneManager.CurMapID, out info);
        return info;
    }

    public BloodBtnScriptInfo FindBBScriptInfoByIndex(int index)
    {
        BloodBtnScriptInfo info;
        bloodBtnDict.TryGetValue(index, out info);
        return info;
    }

    /// <summary>
    /// The blood-room drop record, one line per drop.
    /// </summary>
    public string GetBloodDropDes(out int count)
    {
        // count is the number of recorded drops; an empty record gives 0 and an empty string.
        count = BloodDropRecord.Count;
        return string.Join("\n", BloodDropRecord.ToArray());
    }

    public void RoomFindRole(bool b)
    {
        // Walking to a role in the room is the scene's part of the game.
        Debug.Log("DataManager: finding the role in the room belongs to the rest of the game (" + b + ")");
    }

    #endregion
}
