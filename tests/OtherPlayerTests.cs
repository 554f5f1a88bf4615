/*
 * Drives another player's info window, its pet panel, the charm window and the intimacy window end
 * to end. Each test starts the game against a scripted server and opens a window through its
 * static entry point or a button click. It then runs the loop until the expected widget shows and
 * reads text, sprites and sent messages by their paths under UIRoot. Script builds that server
 * script, and OpenInfo, OpenCharm and OpenPet build on one another, so every window is reached the
 * way a player reaches it.
 */
using Xunit;
using static TestGame;

/// <summary>
/// Another player's info window, its pet panel, and the charm and intimacy windows, from the start
/// against the server stand-in.
/// </summary>
public class OtherPlayerTests
{
    /// <summary>
    /// These are path prefixes, and each test appends the path of a child widget under a window.
    /// </summary>
    const string Info = "UIRoot/UIOtherInfo/";
    const string Pet = Info + "PetInfo/";
    const string Charm = "UIRoot/UICharmValue/";
    const string Grade = "UIRoot/UIIntimacyGrade/Friend_IntimacyGrade/";
    /// <summary>
    /// Bag contents are written in the script's JSON with ' for the quote, and Script turns it into
    /// " later.
    /// </summary>
    const string Eggs = "[{'index': 710101, 'count': 5}]";
    const string Flowers = "[{'index': 710201, 'count': 1}]";

    /// <summary>
    /// Every player asked for gets this template; pet 501 wears pet goods at positions 1 and 3.
    /// </summary>
    private static string Script(uint level = 80, string trade = "Dawn", string bag = Eggs, string talents = "", int intimacy = 0)
    {
        // Each line pairs a request name with the reply to send, and $req.field echoes a field of
        // the request. Lines keyed connect name no request. The final Replace turns every ' into
        // ", so no value in this script can hold a '. The relation list names player 20001 Anna,
        // and the intimacy window takes its name from there.
        return ("MSGC2S_PLAYER_INFO: MSGS2C_PLAYER_INFO {'playerid': $req.playerid, 'rolename': 'Ann', 'level': " + level
            + ", 'vip': 1000, 'power': 777, 'tradename': '" + trade + "', 'knightid': 2, 'showpetid': 501, 'bag': " + bag
            + ", 'equips': [{'index': 710001, 'count': 1, 'pos': 1}, {'index': 710013, 'count': 1, 'pos': 13}]"
            + ", 'pets': [{'ID': 501, 'Index': 1, 'PetCurSkill': [{'skillID': 7301, 'skillLv': 2}, {'skillID': 7302, 'skillLv': 1}], 'talentList': [" + talents + "]}]"
            + ", 'petequips': [{'PetID': 501, 'EquipPos': 1, 'eIndex': 7501, 'upLevel': 3}, {'PetID': 501, 'EquipPos': 3, 'eIndex': 7502, 'upLevel': 0}]}\n"
            + "connect: MSGS2C_NRELATION_LIST {'nType': 1, 'data': [{'pid': 20001, 'pname': 'Anna'}]}\n"
            + "MSGC2LOGIC_CHARM_THUMB_UP: MSGLOGIC2C_CHARM_THUMB_UP {'id': $req.id, 'charm': 88}\n"
            + "MSGC2LOGIC_THROW_EGG: MSGLOGIC2C_THROW_EGG {'id': $req.id, 'charm': 87}\n"
            + "MSGC2LOGIC_PLACE_FLOWERS: MSGLOGIC2C_PLACE_FLOWERS {'id': $req.id, 'charm': 98}\n"
            + "MSGC2S_NRELATION_INTIMACY: MSGS2C_NRELATION_INTIMACY {'nID': $req.nID, 'nIntimacy': " + intimacy + "}\n").Replace('\'', '"');
    }

    private static void OpenInfo(string script)
    {
        Start(script);
        // The request goes out for player 20001, and the reply echoes it as playerid.
        UIOtherInfo.CheckInfo(20001);
        // Checking Shown alone is not enough, because the label can appear before the reply fills
        // it, so the wait also needs non-empty text.
        RunUntil(delegate { return Shown(Info + "LabName") && Text(Info + "LabName") != ""; });
    }

    private static void OpenCharm(string bag)
    {
        OpenInfo(Script(bag: bag));
        // The like button opens the charm window and sends the thumb-up, whose reply sets the
        // charm value this wait looks for.
        Click(Info + "BtnDianZhan");
        RunUntil(delegate { return Shown(Charm + "Lab_Value"); });
    }

    private static void OpenPet(string talents)
    {
        OpenInfo(Script(talents: talents));
        // SendMessage calls the panel's Show method by name, so renaming that method fails only at
        // run time.
        Find(Info + "PetInfo").SendMessage("Show");
        // A short run lets the panel build its widgets before the asserts read them.
        Run(0.1f);
    }

    private static UISprite Sprite(string path)
    {
        return Find(path).GetComponent<UISprite>();
    }

    [Fact]
    public void InfoShowsPlayerGearAndModel()
    {
        OpenInfo(Script());

        Assert.Equal("777", Text(Info + "Label_FP"));
        Assert.True(Shown(Info + "_LabGuild"));
        // vip 1000 in the script is expected to show as the V03 sprite.
        Assert.Equal("V03", Sprite(Info + "sprVip").spriteName);
        Assert.Equal("Ann", Text(Info + "LabName"));
        Assert.Equal("(Lv.80)", Text(Info + "LabSmallLv"));
        Assert.Equal("[Viscount]", Text(Info + "LabMilitary"));
        // The equips at pos 1 and pos 13 fill Item_Eq1 and Item_Eq13. Item_Eq2 holds no item, and
        // its icon is disabled rather than the slot hidden.
        Assert.Equal("Icon_Blade", Sprite(Info + "Items/Item_Eq1/Sprite_Icon").spriteName);
        Assert.False(Sprite(Info + "Items/Item_Eq2/Sprite_Icon").enabled);
        Assert.True(Sprite(Info + "Items/Item_Eq13/Sprite_Icon").enabled);
        Assert.Equal("Icon_Amulet", Sprite(Info + "Items/Item_Eq13/Sprite_Icon").spriteName);
        Assert.True(Shown(Info + "ModelPos/MPos/OtherRole_20001"));
        // Viewing someone else must not replace the main player, whose ID still matches the saved
        // role.
        Assert.Equal((uint)GameSetting.Load().RoleID, UnitySingleton<PlayerManager>.Instance.MainPlayer.ID);

        // Closing and reopening for the same player must leave a single model under MPos, not a
        // second copy.
        Click(Info + "btnClose");
        UIOtherInfo.CheckInfo(20001);
        RunUntil(delegate { return Shown(Info + "LabName"); });
        Assert.Equal(1, Find(Info + "ModelPos/MPos").transform.childCount);
    }

    [Fact]
    public void LevelShownInlineUpTo370ThenWithIcon()
    {
        // 370 is the last level shown inline in LabSmallLv. At 371 that label empties and IconLv
        // shows LabLv as 1. An empty trade name hides _LabGuild.
        OpenInfo(Script(370, ""));
        Assert.Equal("(Lv.370)", Text(Info + "LabSmallLv"));
        Assert.False(Shown(Info + "IconLv"));
        Assert.False(Shown(Info + "_LabGuild"));

        OpenInfo(Script(371, ""));
        Assert.Equal("", Text(Info + "LabSmallLv"));
        Assert.True(Shown(Info + "IconLv"));
        Assert.Equal("1", Text(Info + "LabLv"));
    }

    [Fact]
    public void LikeOpensCharmWindowAndFriendAsks()
    {
        OpenInfo(Script());
        Click(Info + "BtnFriend");
        // The friend button sends one relation change with nType 1 and the shown name.
        Assert.Equal(1, Sent("MSGC2S_NRELATION_CHANGE {\"nType\":1,\"szName\":\"Ann\"}"));

        Click(Info + "BtnDianZhan");
        // The click itself sets CurrName and CurrID, before the charm window has drawn.
        Assert.Equal("Ann", UICharmValue.CurrName);
        Assert.Equal(20001u, UICharmValue.CurrID);
        RunUntil(delegate { return Shown(Charm + "Lab_Value"); });
        Assert.Equal(1, Sent("MSGC2LOGIC_CHARM_THUMB_UP {\"id\":20001}"));
        Assert.Equal("To Ann", Text(Charm + "Lab_Name"));
        Assert.Equal("Charm: 88", Text(Charm + "Lab_Value"));
    }

    [Fact]
    public void PetPanelShowsModelSkillsEquipAndTalents()
    {
        // SID 12 fills slot I1 and SID 21 fills another slot. No talent here carries a SID for
        // slot 3, so I3 shows its None widget.
        OpenPet("{'SID': 12, 'TalentID': 7401, 'TalentLv': 2}, {'SID': 21, 'TalentID': 7402, 'TalentLv': 1}");

        Assert.True(Shown(Pet + "PetModel/ModelPos/ModelPos/Pet_Fox"));
        // Skill widgets are named skillID,skillLv, so skill 7301 at level 2 sits at 7301,2. With
        // only two skills sent, Skill2 stays hidden.
        Assert.Equal("Skill_Bite", Sprite(Pet + "PetModel/7301,2/icon").spriteName);
        Assert.Equal("SkillQuality2", Sprite(Pet + "PetModel/7301,2/quan").spriteName);
        Assert.True(Shown(Pet + "PetModel/7302,1"));
        Assert.False(Shown(Pet + "PetModel/Skill2"));
        // EquipPos 1 maps to Equip0 and EquipPos 3 maps to Equip2, while Equip1 has no goods and
        // hides. upLevel 3 shows as +3, and upLevel 0 shows as empty text.
        Assert.Equal("PetEq_Collar", Sprite(Pet + "PetModel/Equip0/icon").spriteName);
        Assert.Equal("+3", Text(Pet + "PetModel/Equip0/lab"));
        Assert.True(Sprite(Pet + "PetModel/Equip0/quan").enabled);
        Assert.Equal("", Text(Pet + "PetModel/Equip2/lab"));
        Assert.False(Shown(Pet + "PetModel/Equip1"));
        Assert.Equal("Swift", Text(Pet + "PetZizhi/I1/Show/LabName"));
        Assert.Equal("(2/5)", Text(Pet + "PetZizhi/I1/Show/LabLV"));
        Assert.Equal("Speed +4%, dodge +2%", Text(Pet + "PetZizhi/I1/Show/LabDesc"));
        Assert.True(Shown(Pet + "PetZizhi/I3/None"));

        // Clicking a skill opens its description, showing that skill's level.
        Click(Pet + "PetModel/7301,2");
        Assert.Equal("Lv.2", Text(Pet + "PetModel/UISkillDesc/Label_Level"));
    }

    [Fact]
    public void TalentSlotTriesSid1BeforeSid2()
    {
        // Both talents belong to slot 1. SID 11 wins even though it is listed second, so the slot
        // shows level 1 of 3.
        OpenPet("{'SID': 12, 'TalentID': 7401, 'TalentLv': 2}, {'SID': 11, 'TalentID': 7402, 'TalentLv': 1}");
        Assert.Equal("Stone Skin", Text(Pet + "PetZizhi/I1/Show/LabName"));
        Assert.Equal("(1/3)", Text(Pet + "PetZizhi/I1/Show/LabLV"));
    }

    [Fact]
    public void CharmWindowThrowsHeldEggAndTipsMissingFlower()
    {
        OpenCharm(Eggs);
        // On open, the first held egg is checked and shows its count of 5.
        Assert.True(Shown(Charm + "Bad/Props/Goods1/Sprite_Check"));
        Assert.False(Shown(Charm + "Bad/Props/Goods2/Sprite_Check"));
        Assert.Equal("5", Text(Charm + "Bad/Props/Goods1/Label_Num"));

        // The Eggs bag holds no flower, so the good button only raises the tip.
        Click(Charm + "Btn_good");
        Assert.Equal("You have no Rose", Text("UIRoot/UITip/Label_Text"));

        Click(Charm + "Btn_bad");
        // Charm 87 comes from the throw reply, and the goodsid sent is that of the checked good.
        RunUntil(delegate { return Text(Charm + "Lab_Value") == "Charm: 87"; });
        Assert.Equal(1, Sent("MSGC2LOGIC_THROW_EGG {\"id\":20001,\"goodsid\":710101}"));
        Assert.Equal("You threw it. Their charm went down!", Text("UIRoot/UITip/Label_Text"));
        // The check stays on the same good after the throw.
        Assert.True(Shown(Charm + "Bad/Props/Goods1/Sprite_Check"));

        Click(Charm + "Btn_Close");
        // Closing the window resets its static target to an empty name and ID 0.
        Assert.Equal("", UICharmValue.CurrName);
        Assert.Equal(0u, UICharmValue.CurrID);
    }

    [Fact]
    public void CharmGoodsCheckPerSide()
    {
        // This bag holds two flowers and no eggs, so the bad side tips. Choosing Goods2 on the
        // good side moves the check there, and that good's id is what gets sent.
        OpenCharm("[{'index': 710201, 'count': 1}, {'index': 710202, 'count': 3}]");
        Click(Charm + "Btn_bad");
        Assert.Equal("You have no Rotten Egg", Text("UIRoot/UITip/Label_Text"));

        Click(Charm + "Good/Props/Goods2");
        Assert.True(Shown(Charm + "Good/Props/Goods2/Sprite_Check"));
        Assert.False(Shown(Charm + "Good/Props/Goods1/Sprite_Check"));
        Click(Charm + "Btn_good");
        RunUntil(delegate { return Text(Charm + "Lab_Value") == "Charm: 98"; });
        Assert.Equal(1, Sent("MSGC2LOGIC_PLACE_FLOWERS {\"id\":20001,\"goodsid\":710202}"));
        Assert.Equal("You gave it. Their charm went up!", Text("UIRoot/UITip/Label_Text"));
        // The failed bad click sent no throw request at all.
        Assert.Equal(0, Sent("MSGC2LOGIC_THROW_EGG"));
    }

    [Fact]
    public void IntimacyWindowShowsTiersAndGrades()
    {
        // The bag holds one flower, and intimacy is 620.
        Start(Script(bag: Flowers, intimacy: 620));
        UIIntimacyGrade.GetIntimacy(20001);
        RunUntil(delegate { return Shown(Grade + "Lab_FriendName") && Text(Grade + "Lab_FriendName") == "Anna"; });

        string list = "UIRoot/UIIntimacyGrade/IntimacyGradDesc/GradeList/";
        Assert.Equal("Soulmate", Text(list + "Grade_4/Label_Grade"));
        // Grade_2's y of -76 pins the row layout of the grade list.
        Assert.Equal(-76f, Find(list + "Grade_2").transform.localPosition.y);
        // There are two gift buttons even though the bag holds one kind of flower, and
        // GiftButton_1 shows its held count of 1.
        Assert.Equal(2, Find(Grade + "GiftButtonList").transform.childCount);
        Assert.Equal("1", Text(Grade + "GiftButtonList/GiftButton_1/Label_Count"));
        // 620 lies in the tier from 500 to 2000, so the window shows Close friend now, Soulmate
        // next at 2000, and each tier's bonuses.
        Assert.Equal("620", Text(Grade + "Lab_CurrentValue"));
        Assert.Equal("Close friend", Text(Grade + "Lab_CurrentGrade"));
        Assert.Equal("Soulmate", Text(Grade + "Lab_NextGrade"));
        Assert.Equal("2000", Text(Grade + "Lab_NextValue"));
        Assert.Equal("Intimacy exp+3%\nAttack+100", Text(Grade + "Lab_CurrentProperty"));
        Assert.Equal("Intimacy exp+5%\nAttack+200", Text(Grade + "Lab_NextProperty"));
        Assert.True(Shown(Grade + "Frame/PropertyArrow/1"));

        // Shown again: one button per flower, laid out from the start of the grid.
        UIIntimacyGrade.GetIntimacy(20001);
        Run(0.1f);
        Assert.Equal(2, Find(Grade + "GiftButtonList").transform.childCount);
        // GiftButton_2 at x 100 means the grid lays out again from its start on reopening, instead
        // of continuing after the earlier buttons.
        Assert.Equal(100f, Find(Grade + "GiftButtonList/GiftButton_2").transform.localPosition.x);
        Click(Grade + "GiftButtonList/GiftButton_1");
        Assert.Equal(1, Sent("MSGC2LOGIC_PLACE_FLOWERS {\"id\":20001,\"goodsid\":710201}"));
        // GiftButton_2's flower is not held, so the click tips and the total flower requests stay
        // at one.
        Click(Grade + "GiftButtonList/GiftButton_2");
        Assert.Equal("You have no Bouquet", Text("UIRoot/UITip/Label_Text"));
        Assert.Equal(1, Sent("MSGC2LOGIC_PLACE_FLOWERS"));
    }

    [Fact]
    public void IntimacyTierBoundsAndTheTopTier()
    {
        // Intimacy 5 opens the window in the lowest tier. The wait checks the value, not only that
        // the label shows.
        Start(Script(intimacy: 5));
        UIIntimacyGrade.GetIntimacy(20001);
        RunUntil(delegate { return Shown(Grade + "Lab_CurrentValue") && Text(Grade + "Lab_CurrentValue") == "5"; });
        // Tiers start at 0, 100, 500 and 2000.
        int[] values = { 1999, 2000 };
        string[] grades = { "Close friend", "Soulmate" };
        string[] next = { "2000", "" };
        // 1999 is the last value of the tier that starts at 500, so it still points to 2000. 2000
        // itself is the top tier and has no next value.
        for (int i = 0; i < values.Length; i++)
        {
            UIIntimacyGrade.UpdateInfo(values[i]);
            Run(0.1f);
            Assert.Equal(grades[i], Text(Grade + "Lab_CurrentGrade"));
            Assert.Equal(next[i], Text(Grade + "Lab_NextValue"));
        }
        // After the loop the top tier is showing, so there is no next grade, and bg2 and arrow 0
        // hide.
        Assert.Equal("", Text(Grade + "Lab_NextGrade"));
        Assert.False(Shown(Grade + "Frame/bg2"));
        Assert.False(Shown(Grade + "Frame/PropertyArrow/0"));
    }
}
