using System;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The character window (UIRoleMainCtrl), its attributes panel (UIRoleProperty) and its sub-pages,
/// from the start against the server stand-in.
/// </summary>
public class CharacterTests
{
    private const string Main = "UIRoot/UIRoleMain/";
    private const string Tabs = "UIRoot/UIRoleMain/Toggles/";
    private const string Panel = "UIRoot/UIRoleProperty";
    private const string Pro = Panel + "/";
    private const string Rows = Pro + "UIProPertyDetail/";
    private const string Gen = Pro + "UIPropertyGeneral/";

    // The main player: title 5701, knight 2, properties 1/2 HP, 7-8 and 9-10 attack ranges,
    // 15 crit (percent, scale 0.01) and 17 move speed (float).
    private const string Script =
        "MSGC2S_PLAYER_INFO: MSGS2C_PLAYER_INFO {\"playerid\": $req.playerid, \"level\": LV, \"occupation\": OCC, \"power\": 5000, \"knightid\": 2, \"titleid\": 5701, \"proppoint\": PTS, \"fightprop\": [{\"id\": 1, \"value\": 4500}, {\"id\": 2, \"value\": 9000}, {\"id\": 7, \"value\": 100}, {\"id\": 8, \"value\": 200}, {\"id\": 9, \"value\": 300}, {\"id\": 10, \"value\": 400}, {\"id\": 15, \"value\": 25}, {\"id\": 17, \"value\": 25}]}\n" +
        "MSGC2S_MISC_WORLDLEVEL: MSGS2C_MISC_WORLDLEVEL {\"worldlevel\": 130, \"factor\": 20}\n";

    public CharacterTests()
    {
        // The windows keep their state in statics, which outlive the scene between tests.
        foreach (Type t in new Type[] { typeof(UIRoleMainCtrl), typeof(UIRoleProperty), typeof(UIMedal), typeof(UIRideSystem), typeof(UIKnight) })
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.FieldType.IsValueType && !f.IsLiteral)
                    f.SetValue(null, Activator.CreateInstance(f.FieldType));
            }
        }
        UIshenghen.canUpList.Clear();
    }

    private static void Start(int level = 120, int occ = 1, int points = 5)
    {
        TestGame.Start(Script.Replace("LV", level.ToString()).Replace("OCC", occ.ToString()).Replace("PTS", points.ToString()));
    }

    private static void OpenWindow()
    {
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRoleMain);
        TestGame.Run(0.2f);
    }

    private static void ClickNow(string path)
    {
        TestGame.Find(path).GetComponent<UIButton>().Click();
    }

    private static float Y(string path)
    {
        return TestGame.Find(path).transform.localPosition.y;
    }

    private static string Row(string path)
    {
        return TestGame.Text(Rows + path + "/LabelPro");
    }

    private static void Receive(object msg)
    {
        UnitySingleton<NetManager>.Instance.Dispatch(msg, msg.GetType().Name);
        TestGame.Run(0.1f);
    }

    [Fact]
    public void HeadButtonOpensAttributesWithLocksAndDots()
    {
        Start(80);
        UIMedal.HaveRedTip = true;
        UIshenghen.canUpList.Add(1);
        TestGame.Click("UIRoot/UIMainHUD/UITopRight_Btn/Btn_HeadShow");

        Assert.True(TestGame.Shown(Pro + "UIPropertyGeneral"));
        Assert.True(TestGame.Shown(Main + "Checkmark"));
        Assert.Equal(Y(Tabs + "ToggleProperty"), Y(Main + "Checkmark"));
        Assert.True(TestGame.Shown(Tabs + "Toggleshenghen/Lock"));
        Assert.True(TestGame.Shown(Tabs + "Toggleshengwu/Lock"));
        Assert.False(TestGame.Shown(Tabs + "ToggleMedal/Lock"));
        Assert.True(TestGame.Shown(Tabs + "ToggleMedal/sprRedTip"));
        Assert.True(TestGame.Shown(Tabs + "ToggleProperty/sprRedTip"));
        // A locked function keeps its dot off.
        Assert.False(TestGame.Shown(Tabs + "Toggleshenghen/sprRedTip"));

        UIRideSystem.HaveRedTip = true;
        UIRoleMainCtrl.bRefreshRedTip = true;
        TestGame.Run(0.1f);
        Assert.True(TestGame.Shown(Tabs + "ToggleRide/sprRedTip"));
    }

    [Fact]
    public void TabsOpenTheirPanelInTheirSlotAndCloseThePrevious()
    {
        Start();
        OpenWindow();
        string last = "UIRoleProperty";
        foreach (string tab in new string[] { "Ride:UIRideSystem", "Medal:UIMedal", "Wardrobe:UIFashion", "shenghen:UIShenghen", "shengwu:UIShengWu", "Property:UIRoleProperty" })
        {
            string[] t = tab.Split(':');
            TestGame.Click(Tabs + "Toggle" + t[0]);
            Assert.True(TestGame.Shown("UIRoot/" + t[1]));
            Assert.False(TestGame.Shown("UIRoot/" + last));
            Assert.Equal(Y(Tabs + "Toggle" + t[0]), Y(Main + "Checkmark"));
            last = t[1];
        }
    }

    [Fact]
    public void ClicksDroppedWhileOpeningAndOnTheShownTab()
    {
        Start();
        OpenWindow();
        ClickNow(Tabs + "ToggleRide");
        ClickNow(Tabs + "ToggleWardrobe");
        TestGame.Run(0.1f);
        Assert.True(TestGame.Shown("UIRoot/UIRideSystem"));
        Assert.False(TestGame.Shown("UIRoot/UIFashion"));

        // The shown tab does not reopen, so it does not hold up the next click.
        ClickNow(Tabs + "ToggleRide");
        ClickNow(Tabs + "ToggleProperty");
        TestGame.Run(0.1f);
        Assert.True(TestGame.Shown(Panel));
        Assert.False(TestGame.Shown("UIRoot/UIRideSystem"));
    }

    [Fact]
    public void LockedTabShowsItsTipAndOpensNothing()
    {
        Start(80);
        OpenWindow();
        TestGame.Click(Tabs + "Toggleshenghen");
        Assert.Equal("Unlocks at level 90", TestGame.Text("UIRoot/UITip/Label_Text"));
        Assert.False(TestGame.Shown("UIRoot/UIShenghen"));
        Assert.True(TestGame.Shown(Panel));
    }

    [Fact]
    public void CloseClosesThePanelAndOneStillOpening()
    {
        Start();
        OpenWindow();
        ClickNow(Tabs + "ToggleMedal");
        ClickNow(Main + "Btn_CloseUI");
        TestGame.Run(0.2f);
        Assert.False(TestGame.Shown("UIRoot/UIRoleMain"));
        Assert.False(TestGame.Shown(Panel));
        Assert.False(TestGame.Shown("UIRoot/UIMedal"));

        // The next open starts again on the attributes panel.
        OpenWindow();
        Assert.True(TestGame.Shown(Panel));
    }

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
        GoWay(EMainUIType.UIRoleProperty, 2);
        Assert.True(TestGame.Shown(Pro + "UIAddProperty"));
        Assert.False(TestGame.Shown(Pro + "UIKnight"));
        TestGame.Click(Main + "Btn_CloseUI");
        GoWay(EMainUIType.UIRoleProperty, 1);
        Assert.True(TestGame.Shown(Pro + "UIKnight"));
        TestGame.Click(Main + "Btn_CloseUI");
        GoWay(EMainUIType.UIMedel, 7);
        Assert.True(TestGame.Shown("UIRoot/UIMedal"));
        Assert.Equal(7u, UIMedal.NowMedalID);
    }

    [Fact]
    public void AttributesPanelShowsTitlePowerBarsAndRows()
    {
        Start();
        OpenWindow();
        Assert.Equal("[ffff00]Big Spender[-]", TestGame.Text(Gen + "Btn_LookTitle/Label_CurTitile"));
        Assert.Equal("5000", TestGame.Text(Gen + "Label_FightPower"));
        Assert.Equal("4500/9000", TestGame.Text(Gen + "ProgressHP/Label_PNum"));
        Assert.Equal(0.5f, TestGame.Find(Gen + "ProgressHP").GetComponent<UISlider>().value);
        Assert.Equal("Physical attack", TestGame.Text(Rows + "BaseProperty/Item_Base1/LabelName"));
        Assert.Equal("HP", TestGame.Text(Rows + "BaseProperty/Item_Base2/LabelName"));

        // A new player data message redraws the open panel once.
        MSGS2C_PLAYER_INFO msg = new MSGS2C_PLAYER_INFO();
        msg.playerid = 10001;
        msg.level = 120;
        msg.occupation = 1;
        msg.power = 7777;
        Receive(msg);
        Assert.Equal("7777", TestGame.Text(Gen + "Label_FightPower"));
        Assert.Equal("0", Row("BaseProperty/Item_Base2"));
        Assert.False(UIRoleProperty.refreshAllData);
    }

    [Fact]
    public void RowFormats()
    {
        Start(120, 2);
        OpenWindow();
        // Magic occupation: the first row is the magic attack range.
        Assert.Equal("Magic attack", TestGame.Text(Rows + "BaseProperty/Item_Base1/LabelName"));
        Assert.Equal("300-400", Row("BaseProperty/Item_Base1"));
        Assert.Equal("9000", Row("BaseProperty/Item_Base2"));
        Assert.Equal("25.0", Row("BaseProperty/Item_Base6"));
        Assert.Equal(0.25f.ToString("P1"), Row("HighProperty/Item_Base3"));
    }

    [Fact]
    public void PanelOpenedAloneHidesItself()
    {
        Start();
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRoleProperty);
        TestGame.Run(0.2f);
        Assert.NotNull(UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIRoleProperty));
        Assert.False(TestGame.Shown(Panel));
    }

    [Fact]
    public void WorldLevelAskedOnceThenShown()
    {
        Start();
        OpenWindow();
        TestGame.Click(Gen + "Btn_WorldLv");
        TestGame.RunUntil(delegate { return TestGame.Shown(Gen + "ObjWorldInfo"); });
        Assert.Equal("130", TestGame.Text(Gen + "ObjWorldInfo/labWorldLv"));
        Assert.Equal("20%", TestGame.Text(Gen + "ObjWorldInfo/LabExpUp"));

        TestGame.Click(Gen + "ObjWorldInfo/Btn_CloseWorld");
        Assert.False(TestGame.Shown(Gen + "ObjWorldInfo"));
        TestGame.Click(Gen + "Btn_WorldLv");
        Assert.True(TestGame.Shown(Gen + "ObjWorldInfo"));
        Assert.Single(TestGame.Server.Received, delegate(string r) { return r.StartsWith("recv MSGC2S_MISC_WORLDLEVEL"); });
    }

    [Fact]
    public void WorldLevelBonusBounds()
    {
        Start();
        OpenWindow();
        Player p = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        MSGS2C_MISC_WORLDLEVEL msg = new MSGS2C_MISC_WORLDLEVEL();
        msg.factor = 20;
        foreach (int[] c in new int[][] { new int[] { 109, 130, 0 }, new int[] { 110, 130, 20 }, new int[] { 129, 130, 20 }, new int[] { 130, 130, 0 } })
        {
            p.byLevel = (uint)c[0];
            msg.worldlevel = c[1];
            Receive(msg);
            Assert.Equal(c[2] + "%", TestGame.Text(Gen + "ObjWorldInfo/LabExpUp"));
        }
    }

    [Fact]
    public void SubPagesAndAddPointDot()
    {
        Start();
        OpenWindow();
        Assert.True(TestGame.Shown(Rows + "Btn_AddProperty/sprRed"));
        TestGame.Click(Gen + "Btn_ShowKnight");
        Assert.Equal("Viscount", TestGame.Text(Pro + "UIKnight/Label_Name"));
        TestGame.Click(Rows + "Btn_AddProperty");
        Assert.Equal("5", TestGame.Text(Pro + "UIAddProperty/Label_Point"));
        Assert.Equal("9000", TestGame.Text(Pro + "UIAddProperty/Item_RPA1/LabelPro"));
        Assert.Equal("0", TestGame.Text(Pro + "UIAddProperty/Item_RPA1/LabelAdd"));
        TestGame.Click(Rows + "Btn_HelpD");
        Assert.Equal("Crit rate", TestGame.Text(Pro + "UIProHelp/Item10/LabPropertyInfo"));
        Assert.Equal("Chance of a critical hit", TestGame.Text(Pro + "UIProHelp/Item10/LabPropertyDesc"));
        // The percent shows the same on the help page as in the property rows.
        Assert.Equal(Row("HighProperty/Item_Base3"), TestGame.Text(Pro + "UIProHelp/Item10/LabPropertyValue"));
    }

    [Fact]
    public void NoPointsNoDotAndLockedKnight()
    {
        Start(30, 1, 0);
        OpenWindow();
        Assert.False(TestGame.Shown(Rows + "Btn_AddProperty/sprRed"));
        Assert.True(TestGame.Shown(Gen + "Btn_ShowKnight/Lock"));
        TestGame.Click(Gen + "Btn_ShowKnight");
        Assert.False(TestGame.Shown(Pro + "UIKnight"));
        Assert.Equal("Unlocks at level 35", TestGame.Text("UIRoot/UITip/Label_Text"));
    }
}
