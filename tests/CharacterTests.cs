/*
 * Drives the character window and its attributes panel end to end. Each test starts the game
 * against a scripted server whose player-info reply is filled from Start's level, occupation and
 * point arguments. It then opens the window through UIManager or a HUD click, advances game time
 * with Run, and checks which objects are shown and what their labels say. Static flags on other UI
 * classes (red tips, canUpList, refresh flags) are set directly, and they only take effect after
 * the next Run. Paths are built from the shared prefix constants, so renaming an object in the
 * view breaks many assertions at once.
 */
using System.Reflection;
using Xunit;
using static TestGame;

/// <summary>
/// The character window (UIRoleMainCtrl), its attributes panel (UIRoleProperty) and its sub-pages,
/// from the start against the server stand-in.
/// </summary>
public class CharacterTests
{
    /// <summary>
    /// The prefixes end in '/' so a child name can be appended directly; Panel has no slash because
    /// Shown also checks it on its own.
    /// </summary>
    private const string Main = "UIRoot/UIRoleMain/";
    private const string Tabs = "UIRoot/UIRoleMain/Toggles/";
    private const string Panel = "UIRoot/UIRoleProperty";
    private const string Pro = Panel + "/";
    private const string Rows = Pro + "UIProPertyDetail/";
    private const string Gen = Pro + "UIPropertyGeneral/";

    // The main player: title 5701, knight 2, properties 1/2 HP, 7-8 and 9-10 attack ranges,
    // 15 crit (percent, scale 0.01) and 17 move speed (float).
    private const string Script = "MSGC2S_PLAYER_INFO: MSGS2C_PLAYER_INFO {'playerid': $req.playerid, 'level': LV, 'occupation': OCC, "
        + "'power': 5000, 'knightid': 2, 'titleid': 5701, 'proppoint': PTS, 'fightprop': [{'id': 1, 'value': 4500}, {'id': 2, 'value': 9000}, "
        + "{'id': 7, 'value': 100}, {'id': 8, 'value': 200}, {'id': 9, 'value': 300}, {'id': 10, 'value': 400}, {'id': 15, 'value': 25}, {'id': 17, 'value': 25}]}\n"
        + "MSGC2S_MISC_WORLDLEVEL: MSGS2C_MISC_WORLDLEVEL {'worldlevel': 130, 'factor': 20}\n";

    /// <summary>
    /// xUnit builds a new instance for each test, but canUpList is static. Clearing it here keeps
    /// the 1 added by HeadButtonOpensAttributesWithLocksAndDots from lighting dots in later tests.
    /// </summary>
    public CharacterTests()
    {
        UIshenghen.canUpList.Clear();
    }

    /// <summary>
    /// The placeholders are replaced before the quotes are turned into double quotes, giving the
    /// JSON the script reader expects. For example, Start(80) yields "level": 80, "occupation": 1
    /// and "proppoint": 5. The defaults give level 120, the first occupation and 5 unspent points.
    /// </summary>
    private static void Start(int level = 120, int occ = 1, int points = 5)
    {
        TestGame.Start(Script.Replace("LV", level.ToString()).Replace("OCC", occ.ToString()).Replace("PTS", points.ToString()).Replace('\'', '"'));
    }

    /// <summary>
    /// Run(0.2f) gives the window time to finish opening, so a click made right after it is not
    /// dropped.
    /// </summary>
    private static void OpenWindow()
    {
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRoleMain);
        Run(0.2f);
    }

    /// <summary>
    /// Unlike Click, this lets no game time pass. Two ClickNow calls therefore land in the same
    /// frame, which is what the dropped-click and close-while-opening tests need.
    /// </summary>
    private static void ClickNow(string path)
    {
        Find(path).GetComponent<UIButton>().Click();
    }

    /// <summary>
    /// Comparing the checkmark's local y with a tab's local y is how the tests check that the
    /// checkmark sits on the chosen tab.
    /// </summary>
    private static float Y(string path)
    {
        return Find(path).transform.localPosition.y;
    }

    /// <summary>
    /// Reads the value label of a row under UIProPertyDetail; the path names the group and item,
    /// for example "BaseProperty/Item_Base2".
    /// </summary>
    private static string Row(string path)
    {
        return Text(Rows + path + "/LabelPro");
    }

    [Fact]
    public void HeadButtonOpensAttributesWithLocksAndDots()
    {
        // Level 80 is below the unlock level of shenghen and shengwu (the tip in
        // LockedTabShowsItsTipAndOpensNothing says 90), while the medal tab is already open at
        // this level.
        Start(80);
        UIMedal.HaveRedTip = true;
        UIshenghen.canUpList.Add(1);
        Click("UIRoot/UIMainHUD/UITopRight_Btn/Btn_HeadShow");

        Assert.True(Shown(Pro + "UIPropertyGeneral"));
        Assert.True(Shown(Main + "Checkmark"));
        Assert.Equal(Y(Tabs + "ToggleProperty"), Y(Main + "Checkmark"));
        Assert.True(Shown(Tabs + "Toggleshenghen/Lock"));
        Assert.True(Shown(Tabs + "Toggleshengwu/Lock"));
        Assert.False(Shown(Tabs + "ToggleMedal/Lock"));
        Assert.True(Shown(Tabs + "ToggleMedal/sprRedTip"));
        Assert.True(Shown(Tabs + "ToggleProperty/sprRedTip"));
        // A locked function keeps its dot off.
        Assert.False(Shown(Tabs + "Toggleshenghen/sprRedTip"));

        // Setting HaveRedTip alone is not enough: bRefreshRedTip asks the window to recompute its
        // dots, and that happens during the Run.
        UIRideSystem.HaveRedTip = true;
        UIRoleMainCtrl.bRefreshRedTip = true;
        Run(0.1f);
        Assert.True(Shown(Tabs + "ToggleRide/sprRedTip"));
    }

    [Fact]
    public void TabsOpenTheirPanelInTheirSlotAndCloseThePrevious()
    {
        Start();
        OpenWindow();
        // The window opens on the attributes panel, so the first tab click must close
        // UIRoleProperty. The list ends on Property, which checks the return to the start.
        string last = "UIRoleProperty";
        foreach (string tab in new string[] { "Ride:UIRideSystem", "Medal:UIMedal", "Wardrobe:UIFashion", "shenghen:UIShenghen", "shengwu:UIShengWu", "Property:UIRoleProperty" })
        {
            string[] t = tab.Split(':');
            Click(Tabs + "Toggle" + t[0]);
            Assert.True(Shown("UIRoot/" + t[1]));
            Assert.False(Shown("UIRoot/" + last));
            Assert.Equal(Y(Tabs + "Toggle" + t[0]), Y(Main + "Checkmark"));
            last = t[1];
        }
    }

    [Fact]
    public void ClicksDroppedWhileOpeningAndOnTheShownTab()
    {
        Start();
        OpenWindow();
        // Both clicks fall in the same frame: the Ride panel is still opening when Wardrobe is
        // clicked, so the Wardrobe click is dropped rather than queued.
        ClickNow(Tabs + "ToggleRide");
        ClickNow(Tabs + "ToggleWardrobe");
        Run(0.1f);
        Assert.True(Shown("UIRoot/UIRideSystem"));
        Assert.False(Shown("UIRoot/UIFashion"));

        // The shown tab does not reopen, so it does not hold up the next click.
        ClickNow(Tabs + "ToggleRide");
        ClickNow(Tabs + "ToggleProperty");
        Run(0.1f);
        Assert.True(Shown(Panel));
        Assert.False(Shown("UIRoot/UIRideSystem"));
    }

    [Fact]
    public void LockedTabShowsItsTipAndOpensNothing()
    {
        Start(80);
        OpenWindow();
        Click(Tabs + "Toggleshenghen");
        Assert.Equal("Unlocks at level 90", Text("UIRoot/UITip/Label_Text"));
        Assert.False(Shown("UIRoot/UIShenghen"));
        Assert.True(Shown(Panel));
    }

    [Fact]
    public void CloseClosesThePanelAndOneStillOpening()
    {
        Start();
        OpenWindow();
        // The medal panel has been asked for but not finished opening when close is clicked; the
        // asserts check that it does not appear afterwards.
        ClickNow(Tabs + "ToggleMedal");
        ClickNow(Main + "Btn_CloseUI");
        Run(0.2f);
        Assert.False(Shown("UIRoot/UIRoleMain"));
        Assert.False(Shown(Panel));
        Assert.False(Shown("UIRoot/UIMedal"));

        // The next open starts again on the attributes panel.
        OpenWindow();
        Assert.True(Shown(Panel));
    }

    /// <summary>
    /// SetGoWayInfo is private and static, so it is reached by reflection. If it is renamed or its
    /// binding changes, GetMethod returns null and Invoke throws NullReferenceException.
    /// </summary>
    private static void GoWay(EMainUIType type, int subType)
    {
        GoWayInfo info = new GoWayInfo();
        info.SpecialType = (int)type;
        info.SpecialType2 = subType;
        typeof(UIRoleMainCtrl).GetMethod("SetGoWayInfo", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { info });
        OpenWindow();
    }

    [Fact]
    public void GoWayOpensItsTabAndSubPage()
    {
        Start();
        // For the attributes tab, sub-type 2 opens the add-point page and 1 opens the knight page.
        // For the medal tab, the sub-type becomes the selected medal ID, which is checked as 7u
        // because NowMedalID is unsigned.
        GoWay(EMainUIType.UIRoleProperty, 2);
        Assert.True(Shown(Pro + "UIAddProperty"));
        Assert.False(Shown(Pro + "UIKnight"));
        Click(Main + "Btn_CloseUI");
        GoWay(EMainUIType.UIRoleProperty, 1);
        Assert.True(Shown(Pro + "UIKnight"));
        Click(Main + "Btn_CloseUI");
        GoWay(EMainUIType.UIMedel, 7);
        Assert.True(Shown("UIRoot/UIMedal"));
        Assert.Equal(7u, UIMedal.NowMedalID);
    }

    [Fact]
    public void AttributesPanelShowsTitlePowerBarsAndRows()
    {
        Start();
        OpenWindow();
        Assert.Equal("[ffff00]Big Spender[-]", Text(Gen + "Btn_LookTitle/Label_CurTitile"));
        Assert.Equal("5000", Text(Gen + "Label_FightPower"));
        Assert.Equal("4500/9000", Text(Gen + "ProgressHP/Label_PNum"));
        // The bar fill is current over maximum: properties 1 and 2 give 4500/9000, which is 0.5.
        Assert.Equal(0.5f, Find(Gen + "ProgressHP").GetComponent<UISlider>().value);
        Assert.Equal("Physical attack", Text(Rows + "BaseProperty/Item_Base1/LabelName"));
        Assert.Equal("HP", Text(Rows + "BaseProperty/Item_Base2/LabelName"));

        // A new player data message redraws the open panel once.
        MSGS2C_PLAYER_INFO msg = new MSGS2C_PLAYER_INFO();
        msg.playerid = 10001;
        msg.level = 120;
        msg.occupation = 1;
        msg.power = 7777;
        Receive(msg);
        Assert.Equal("7777", Text(Gen + "Label_FightPower"));
        Assert.Equal("0", Row("BaseProperty/Item_Base2"));
        Assert.False(UIRoleProperty.refreshAllData);
    }

    [Fact]
    public void RowFormats()
    {
        // Occupation 2 makes the first row use properties 9 and 10 (300-400) instead of 7 and 8.
        Start(120, 2);
        OpenWindow();
        // Magic occupation: the first row is the magic attack range.
        Assert.Equal("Magic attack", Text(Rows + "BaseProperty/Item_Base1/LabelName"));
        Assert.Equal("300-400", Row("BaseProperty/Item_Base1"));
        Assert.Equal("9000", Row("BaseProperty/Item_Base2"));
        // Move speed, property 17, is shown as a float with one decimal: 25 gives "25.0".
        Assert.Equal("25.0", Row("BaseProperty/Item_Base6"));
        // Crit, property 15, is 25 at scale 0.01, which is 0.25. The expected text is built with
        // the same "P1" format, so the check holds whatever the current culture's percent format.
        Assert.Equal(0.25f.ToString("P1"), Row("HighProperty/Item_Base3"));
    }

    [Fact]
    public void PanelOpenedAloneHidesItself()
    {
        Start();
        // Opening the attributes panel without the main window still creates it (GetUIByID finds
        // it), but it stays hidden.
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRoleProperty);
        Run(0.2f);
        Assert.NotNull(UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIRoleProperty));
        Assert.False(Shown(Panel));
    }

    [Fact]
    public void WorldLevelAskedOnceThenShown()
    {
        Start();
        OpenWindow();
        Click(Gen + "Btn_WorldLv");
        // RunUntil waits for the scripted reply (world level 130, factor 20) to arrive and show
        // the info box.
        RunUntil(delegate { return Shown(Gen + "ObjWorldInfo"); });
        Assert.Equal("130", Text(Gen + "ObjWorldInfo/labWorldLv"));
        Assert.Equal("20%", Text(Gen + "ObjWorldInfo/LabExpUp"));

        Click(Gen + "ObjWorldInfo/Btn_CloseWorld");
        Assert.False(Shown(Gen + "ObjWorldInfo"));
        // Reopening after close shows the box at once from the stored reply, so exactly one
        // request is counted.
        Click(Gen + "Btn_WorldLv");
        Assert.True(Shown(Gen + "ObjWorldInfo"));
        Assert.Equal(1, Sent("MSGC2S_MISC_WORLDLEVEL"));
    }

    [Fact]
    public void WorldLevelBonusBounds()
    {
        Start();
        OpenWindow();
        Player p = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        MSGS2C_MISC_WORLDLEVEL msg = new MSGS2C_MISC_WORLDLEVEL();
        msg.factor = 20;
        // Each row is player level, world level and expected bonus. A gap of 21 levels gives
        // nothing, a gap of 1 gives the whole factor of 20, and equal levels give nothing.
        foreach (int[] c in new int[][] { new int[] { 109, 130, 0 }, new int[] { 129, 130, 20 }, new int[] { 130, 130, 0 } })
        {
            p.byLevel = (uint)c[0];
            msg.worldlevel = c[1];
            // Receiving the message redraws the label, which is why each case can be checked right
            // after setting byLevel and the world level.
            Receive(msg);
            Assert.Equal(c[2] + "%", Text(Gen + "ObjWorldInfo/LabExpUp"));
        }
    }

    [Fact]
    public void SubPagesAndAddPointDot()
    {
        Start();
        OpenWindow();
        // The dot on the add-point button follows the 5 unspent points from Start;
        // NoPointsNoDotAndLockedKnight checks that 0 points hides it.
        Assert.True(Shown(Rows + "Btn_AddProperty/sprRed"));
        Click(Gen + "Btn_ShowKnight");
        // Knight ID 2 from the script is shown by name.
        Assert.Equal("Viscount", Text(Pro + "UIKnight/Label_Name"));
        Click(Rows + "Btn_AddProperty");
        Assert.Equal("5", Text(Pro + "UIAddProperty/Label_Point"));
        Assert.Equal("9000", Text(Pro + "UIAddProperty/Item_RPA1/LabelPro"));
        Assert.Equal("0", Text(Pro + "UIAddProperty/Item_RPA1/LabelAdd"));
        Click(Rows + "Btn_HelpD");
        Assert.Equal("Crit rate", Text(Pro + "UIProHelp/Item10/LabPropertyInfo"));
        Assert.Equal("Chance of a critical hit", Text(Pro + "UIProHelp/Item10/LabPropertyDesc"));
        // The percent shows the same on the help page as in the property rows.
        Assert.Equal(Row("HighProperty/Item_Base3"), Text(Pro + "UIProHelp/Item10/LabPropertyValue"));
    }

    [Fact]
    public void NoPointsNoDotAndLockedKnight()
    {
        // Level 30 with 0 points: the knight page stays locked until level 35, and clicking it
        // only shows the tip.
        Start(30, 1, 0);
        OpenWindow();
        Assert.False(Shown(Rows + "Btn_AddProperty/sprRed"));
        Assert.True(Shown(Gen + "Btn_ShowKnight/Lock"));
        Click(Gen + "Btn_ShowKnight");
        Assert.False(Shown(Pro + "UIKnight"));
        Assert.Equal("Unlocks at level 35", Text("UIRoot/UITip/Label_Text"));
    }
}
