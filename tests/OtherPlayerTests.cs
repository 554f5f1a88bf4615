using UnityEngine;
using Xunit;

/// <summary>
/// Another player's info window, its pet panel, and the charm and intimacy windows, from the start
/// against the server stand-in.
/// </summary>
public class OtherPlayerTests
{
    const string Info = "UIRoot/UIOtherInfo/";
    const string Pet = Info + "PetInfo/";
    const string Charm = "UIRoot/UICharmValue/";
    const string Grade = "UIRoot/UIIntimacyGrade/Friend_IntimacyGrade/";
    const string Eggs = "[{\"index\": 710101, \"count\": 5}]";
    const string Flowers = "[{\"index\": 710201, \"count\": 1}]";

    /// <summary>
    /// Every player asked for gets this template; pet 501 wears pet goods at positions 1 and 3.
    /// </summary>
    private static string Script(uint level, string trade, string bag, string talents, int intimacy)
    {
        return "MSGC2S_PLAYER_INFO: MSGS2C_PLAYER_INFO {\"playerid\": $req.playerid, \"rolename\": \"Ann\", \"level\": " + level
            + ", \"vip\": 1000, \"power\": 777, \"tradename\": \"" + trade + "\", \"knightid\": 2, \"showpetid\": 501, \"bag\": " + bag
            + ", \"equips\": [{\"index\": 710001, \"count\": 1, \"pos\": 1}, {\"index\": 710013, \"count\": 1, \"pos\": 13}]"
            + ", \"pets\": [{\"ID\": 501, \"Index\": 1, \"PetCurSkill\": [{\"skillID\": 7301, \"skillLv\": 2}, {\"skillID\": 7302, \"skillLv\": 1}], \"talentList\": [" + talents + "]}]"
            + ", \"petequips\": [{\"PetID\": 501, \"EquipPos\": 1, \"eIndex\": 7501, \"upLevel\": 3}, {\"PetID\": 501, \"EquipPos\": 3, \"eIndex\": 7502, \"upLevel\": 0}]}\n"
            + "connect: MSGS2C_NRELATION_LIST {\"nType\": 1, \"data\": [{\"pid\": 20001, \"pname\": \"Anna\"}]}\n"
            + "MSGC2LOGIC_CHARM_THUMB_UP: MSGLOGIC2C_CHARM_THUMB_UP {\"id\": $req.id, \"charm\": 88}\n"
            + "MSGC2LOGIC_THROW_EGG: MSGLOGIC2C_THROW_EGG {\"id\": $req.id, \"charm\": 87}\n"
            + "MSGC2LOGIC_PLACE_FLOWERS: MSGLOGIC2C_PLACE_FLOWERS {\"id\": $req.id, \"charm\": 98}\n"
            + "MSGC2S_NRELATION_INTIMACY: MSGS2C_NRELATION_INTIMACY {\"nID\": $req.nID, \"nIntimacy\": " + intimacy + "}\n";
    }

    private static void OpenInfo(string script)
    {
        TestGame.Start(script);
        UIOtherInfo.CheckInfo(20001);
        TestGame.RunUntil(delegate { return TestGame.Shown(Info + "LabName") && TestGame.Text(Info + "LabName") != ""; });
    }

    private static void OpenCharm(string bag)
    {
        OpenInfo(Script(80, "Dawn", bag, "", 0));
        TestGame.Click(Info + "BtnDianZhan");
        TestGame.RunUntil(delegate { return TestGame.Shown(Charm + "Lab_Value"); });
    }

    private static void OpenPet(string talents)
    {
        OpenInfo(Script(80, "Dawn", Eggs, talents, 0));
        TestGame.Find(Info + "PetInfo").SendMessage("Show");
        TestGame.Run(0.1f);
    }

    private static UISprite Sprite(string path)
    {
        return TestGame.Find(path).GetComponent<UISprite>();
    }

    private static bool Received(string line)
    {
        lock (TestGame.Server.Received)
            return TestGame.Server.Received.Contains(line);
    }

    [Fact]
    public void InfoShowsPlayerGearAndModel()
    {
        OpenInfo(Script(80, "Dawn", Eggs, "", 0));

        Assert.Equal("777", TestGame.Text(Info + "Label_FP"));
        Assert.True(TestGame.Shown(Info + "_LabGuild"));
        Assert.Equal("V03", Sprite(Info + "sprVip").spriteName);
        Assert.Equal("Ann", TestGame.Text(Info + "LabName"));
        Assert.Equal("(Lv.80)", TestGame.Text(Info + "LabSmallLv"));
        Assert.Equal("[Viscount]", TestGame.Text(Info + "LabMilitary"));
        Assert.Equal("Icon_Blade", Sprite(Info + "Items/Item_Eq1/Sprite_Icon").spriteName);
        Assert.False(Sprite(Info + "Items/Item_Eq2/Sprite_Icon").enabled);
        Assert.True(Sprite(Info + "Items/Item_Eq13/Sprite_Icon").enabled);
        Assert.Equal("Icon_Amulet", Sprite(Info + "Items/Item_Eq13/Sprite_Icon").spriteName);
        Assert.True(TestGame.Shown(Info + "ModelPos/MPos/OtherRole_20001"));

        TestGame.Click(Info + "btnClose");
        UIOtherInfo.CheckInfo(20001);
        TestGame.RunUntil(delegate { return TestGame.Shown(Info + "LabName"); });
        Assert.Equal(1, TestGame.Find(Info + "ModelPos/MPos").transform.childCount);
    }

    [Fact]
    public void LevelShownInlineUpTo370ThenWithIcon()
    {
        OpenInfo(Script(370, "", Eggs, "", 0));
        Assert.Equal("(Lv.370)", TestGame.Text(Info + "LabSmallLv"));
        Assert.False(TestGame.Shown(Info + "IconLv"));
        Assert.False(TestGame.Shown(Info + "_LabGuild"));

        OpenInfo(Script(371, "", Eggs, "", 0));
        Assert.Equal("", TestGame.Text(Info + "LabSmallLv"));
        Assert.True(TestGame.Shown(Info + "IconLv"));
        Assert.Equal("1", TestGame.Text(Info + "LabLv"));
    }

    [Fact]
    public void LikeOpensCharmWindowAndFriendAsks()
    {
        OpenInfo(Script(80, "Dawn", Eggs, "", 0));
        TestGame.Click(Info + "BtnFriend");
        TestGame.RunUntil(delegate { return Received("recv MSGC2S_NRELATION_CHANGE {\"nType\":1,\"szName\":\"Ann\"}"); });

        TestGame.Click(Info + "BtnDianZhan");
        Assert.Equal("Ann", UICharmValue.CurrName);
        Assert.Equal(20001u, UICharmValue.CurrID);
        TestGame.RunUntil(delegate { return TestGame.Shown(Charm + "Lab_Value"); });
        Assert.True(Received("recv MSGC2LOGIC_CHARM_THUMB_UP {\"id\":20001}"));
        Assert.Equal("To Ann", TestGame.Text(Charm + "Lab_Name"));
        Assert.Equal("Charm: 88", TestGame.Text(Charm + "Lab_Value"));
    }

    [Fact]
    public void PetPanelShowsModelSkillsEquipAndTalents()
    {
        OpenPet("{\"SID\": 12, \"TalentID\": 7401, \"TalentLv\": 2}, {\"SID\": 21, \"TalentID\": 7402, \"TalentLv\": 1}");

        Assert.True(TestGame.Shown(Pet + "PetModel/ModelPos/ModelPos/Pet_Fox"));
        Assert.Equal("Skill_Bite", Sprite(Pet + "PetModel/7301,2/icon").spriteName);
        Assert.Equal("SkillQuality2", Sprite(Pet + "PetModel/7301,2/quan").spriteName);
        Assert.True(TestGame.Shown(Pet + "PetModel/7302,1"));
        Assert.False(TestGame.Shown(Pet + "PetModel/Skill2"));
        Assert.Equal("PetEq_Collar", Sprite(Pet + "PetModel/Equip0/icon").spriteName);
        Assert.Equal("+3", TestGame.Text(Pet + "PetModel/Equip0/lab"));
        Assert.Equal("", TestGame.Text(Pet + "PetModel/Equip2/lab"));
        Assert.False(TestGame.Shown(Pet + "PetModel/Equip1"));
        Assert.Equal("Swift", TestGame.Text(Pet + "PetZizhi/I1/Show/LabName"));
        Assert.Equal("(2/5)", TestGame.Text(Pet + "PetZizhi/I1/Show/LabLV"));
        Assert.Equal("Speed +4%, dodge +2%", TestGame.Text(Pet + "PetZizhi/I1/Show/LabDesc"));
        Assert.True(TestGame.Shown(Pet + "PetZizhi/I3/None"));

        TestGame.Click(Pet + "PetModel/7301,2");
        Assert.Equal("Lv.2", TestGame.Text(Pet + "PetModel/UISkillDesc/Label_Level"));
    }

    [Fact]
    public void TalentSlotTriesSid1BeforeSid2()
    {
        OpenPet("{\"SID\": 12, \"TalentID\": 7401, \"TalentLv\": 2}, {\"SID\": 11, \"TalentID\": 7402, \"TalentLv\": 1}");
        Assert.Equal("Stone Skin", TestGame.Text(Pet + "PetZizhi/I1/Show/LabName"));
        Assert.Equal("(1/3)", TestGame.Text(Pet + "PetZizhi/I1/Show/LabLV"));
    }

    [Fact]
    public void CharmWindowThrowsHeldEggAndTipsMissingFlower()
    {
        OpenCharm(Eggs);
        Assert.True(TestGame.Shown(Charm + "Bad/Props/Goods1/Sprite_Check"));
        Assert.False(TestGame.Shown(Charm + "Bad/Props/Goods2/Sprite_Check"));
        Assert.Equal("5", TestGame.Text(Charm + "Bad/Props/Goods1/Label_Num"));

        TestGame.Click(Charm + "Btn_good");
        Assert.Equal("You have no Rose", TestGame.Text("UIRoot/UITip/Label_Text"));

        TestGame.Click(Charm + "Btn_bad");
        TestGame.RunUntil(delegate { return TestGame.Text(Charm + "Lab_Value") == "Charm: 87"; });
        Assert.True(Received("recv MSGC2LOGIC_THROW_EGG {\"id\":20001,\"goodsid\":710101}"));
        Assert.Equal("You threw it. Their charm went down!", TestGame.Text("UIRoot/UITip/Label_Text"));
        Assert.True(TestGame.Shown(Charm + "Bad/Props/Goods1/Sprite_Check"));

        TestGame.Click(Charm + "Btn_Close");
        Assert.Equal("", UICharmValue.CurrName);
        Assert.Equal(0u, UICharmValue.CurrID);
    }

    [Fact]
    public void CharmGoodsCheckPerSide()
    {
        OpenCharm(Flowers);
        TestGame.Click(Charm + "Btn_bad");
        Assert.Equal("You have no Rotten Egg", TestGame.Text("UIRoot/UITip/Label_Text"));

        TestGame.Click(Charm + "Btn_good");
        TestGame.RunUntil(delegate { return TestGame.Text(Charm + "Lab_Value") == "Charm: 98"; });
        Assert.Equal("You gave it. Their charm went up!", TestGame.Text("UIRoot/UITip/Label_Text"));
        Assert.False(Received("recv MSGC2LOGIC_THROW_EGG {\"id\":20001,\"goodsid\":710101}"));
    }

    [Fact]
    public void IntimacyWindowShowsTiersAndGrades()
    {
        TestGame.Start(Script(80, "Dawn", Flowers, "", 620));
        UIIntimacyGrade.GetIntimacy(20001);
        TestGame.RunUntil(delegate { return TestGame.Shown(Grade + "Lab_FriendName") && TestGame.Text(Grade + "Lab_FriendName") == "Anna"; });

        string list = "UIRoot/UIIntimacyGrade/IntimacyGradDesc/GradeList/";
        Assert.Equal("Soulmate", TestGame.Text(list + "Grade_4/Label_Grade"));
        Assert.Equal(-76f, TestGame.Find(list + "Grade_2").transform.localPosition.y);
        Assert.Equal(2, TestGame.Find(Grade + "GiftButtonList").transform.childCount);
        Assert.Equal("1", TestGame.Text(Grade + "GiftButtonList/GiftButton_1/Label_Count"));
        Assert.Equal("620", TestGame.Text(Grade + "Lab_CurrentValue"));
        Assert.Equal("Close friend", TestGame.Text(Grade + "Lab_CurrentGrade"));
        Assert.Equal("Soulmate", TestGame.Text(Grade + "Lab_NextGrade"));
        Assert.Equal("2000", TestGame.Text(Grade + "Lab_NextValue"));
        Assert.Equal("Intimacy exp+3%\nAttack+100", TestGame.Text(Grade + "Lab_CurrentProperty"));
        Assert.Equal("Intimacy exp+5%\nAttack+200", TestGame.Text(Grade + "Lab_NextProperty"));
        Assert.True(TestGame.Shown(Grade + "Frame/PropertyArrow/1"));
    }

    [Fact]
    public void IntimacyTopTierHasNoNextParts()
    {
        TestGame.Start(Script(80, "Dawn", Flowers, "", 2500));
        UIIntimacyGrade.GetIntimacy(20001);
        TestGame.RunUntil(delegate { return TestGame.Shown(Grade + "Lab_CurrentValue") && TestGame.Text(Grade + "Lab_CurrentValue") == "2500"; });
        Assert.Equal("Soulmate", TestGame.Text(Grade + "Lab_CurrentGrade"));
        Assert.Equal("", TestGame.Text(Grade + "Lab_NextGrade"));
        Assert.False(TestGame.Shown(Grade + "Frame/bg2"));
        Assert.False(TestGame.Shown(Grade + "Frame/PropertyArrow/0"));
    }

    [Fact]
    public void IntimacyTierLookupBounds()
    {
        TestGame.Start(Script(80, "Dawn", Flowers, "", 0));
        IntimacyInfo cur, next;
        int[] values = { 99, 100, 1999, 2000 };
        int[] curMin = { 0, 100, 500, 2000 };
        for (int i = 0; i < values.Length; i++)
        {
            UnitySingleton<DataManager>.Instance.GetIntimacy(values[i], out cur, out next);
            Assert.Equal(curMin[i], cur.minPoint);
            Assert.Equal(i < 3 ? curMin[i + 1] : -1, next == null ? -1 : next.minPoint);
        }
    }
}
