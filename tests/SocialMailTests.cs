/*
 * Drives social rows and the contact popup by calling the row component directly, then checks the
 * mail rows and PropertyBase's XML. Open starts the game with a script, opens one window and runs
 * 0.2 s. OpenSocial loads four relation lists, nType 1 to 4, and waits until the blacklist has
 * entries. Row sets the static UISocialNew.SelectType before SetData, so the same row shows an
 * entry from whichever list that type names, and Markers reads the popup's type markers as one
 * string.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;
using static TestGame;

/// <summary>
/// The social rows and contact popup (driven as the social window would), the mail window's rows
/// and PropertyBase's XML, from the start against the server stand-in.
/// </summary>
public class SocialMailTests
{
    const string Player = "MSGC2S_PLAYER_INFO: MSGS2C_PLAYER_INFO {'playerid': $req.playerid, 'rolename': 'Hero', 'level': 80}\n";
    /// <summary>
    /// Anna is in both list 1 and list 2; Zed's level 380 is above the cap a row shows.
    /// </summary>
    const string Lists = Player
        + "connect: MSGS2C_NRELATION_LIST {'nType': 1, 'data': [{'pid': 1, 'pname': 'Anna', 'lv': 85, 'junxian_id': 2, 'intimacy': 2500, 'online': true}, {'pid': 2, 'pname': 'Bo', 'lv': 42, 'intimacy': 150}, {'pid': 3, 'pname': 'Zed', 'lv': 380}]}\n"
        + "connect: MSGS2C_NRELATION_LIST {'nType': 2, 'data': [{'pid': 1, 'pname': 'Anna', 'lv': 85, 'intimacy': 2500}, {'pid': 4, 'pname': 'Cy', 'lv': 60}]}\n"
        + "connect: MSGS2C_NRELATION_LIST {'nType': 3, 'data': [{'pid': 5, 'pname': 'Dee', 'lv': 77, 'junxian_id': 3}]}\n"
        + "connect: MSGS2C_NRELATION_LIST {'nType': 4, 'data': [{'pid': 6, 'pname': 'Eve', 'lv': 30}]}\n";
    const string Mails = Player
        + "connect: MSGS2C_MAIL_LIST {'data': [{'mailid': 1, 'titlestrid': 520101, 'sztitle': 'Arena', 'szsendtime': '05-01', 'nState': 1, 'accessory': 1}, "
        + "{'mailid': 2, 'sztitle': 'Hi', 'szsendtime': '05-02', 'nState': 2}, {'mailid': 3, 'sztitle': 'C'}, {'mailid': 4, 'sztitle': 'D'}, {'mailid': 5, 'sztitle': 'E'}]}\n";
    const string Social = "UIRoot/UISocialNew/";
    const string Mail = "UIRoot/UIMail/MailPanel/";

    private static void Open(string script, UI_ID_NAME id)
    {
        Start(script.Replace('\'', '"'));
        UnitySingleton<UIManager>.Instance.Open(id);
        Run(0.2f);
    }

    private static void OpenSocial()
    {
        Open(Lists, UI_ID_NAME.UISocialNew);
        RunUntil(delegate { return UnitySingleton<DataManager>.Instance.BlackList.Count > 0; });
    }

    /// <summary>
    /// SelectType is static and stays set after the call, so it is set again before each SetData.
    /// </summary>
    private static UIChat1To1 Row(int i, int type, int index)
    {
        UISocialNew.SelectType = type;
        UIChat1To1 row = Find(Social + "Row" + i).GetComponent<UIChat1To1>();
        row.SetData(index);
        return row;
    }

    private static string Markers()
    {
        // Marker names are appended in a fixed order, e.g. "LXR" when only LXR shows and "" when
        // none does.
        string s = "";
        foreach (string m in new string[] { "HY", "LXR", "CR", "HMD" })
            if (Shown(Social + "ChatInfo/" + m))
                s += m;
        return s;
    }

    [Fact]
    public void SocialRowShowsFriend()
    {
        OpenSocial();
        Row(0, 1, 0).SetNewMark(true);
        Row(1, 1, 1);
        Row(2, 1, 2);

        // junxian_id 2 adds "·Viscount"; intimacy 2500 gives a 24-wide star and 150 an 8-wide one;
        // only row 0 got SetNewMark(true), so only it shows bg2.
        Assert.Equal("Anna·Viscount", Text(Social + "Row0/go/labName"));
        Assert.Equal("Online", Text(Social + "Row0/go/lab1"));
        Assert.Equal("Lv.85", Text(Social + "Row0/go/labLevel"));
        Assert.Equal(24, Find(Social + "Row0/go/IntimacyStar").GetComponent<UISprite>().width);
        Assert.True(Shown(Social + "Row0/go/bg2"));
        Assert.Equal("Offline", Text(Social + "Row1/go/lab1"));
        Assert.Equal(8, Find(Social + "Row1/go/IntimacyStar").GetComponent<UISprite>().width);
        Assert.False(Shown(Social + "Row1/go/bg2"));
        // Over the supreme cap: the icon and the level over the cap.
        Assert.Equal("10", Text(Social + "Row2/go/labLevel"));
        Assert.True(Shown(Social + "Row2/go/IconLv"));
        Assert.False(Shown(Social + "Row0/go/IconLv"));
    }

    [Fact]
    public void SocialRowListBySelectType()
    {
        OpenSocial();
        Row(0, 1, 0);
        // Index 1 of list 2 is Cy, who is not in list 1, so the row reads "Not a friend" and shows
        // no stars.
        Row(0, 2, 1);
        Assert.Equal("Cy", Text(Social + "Row0/go/labName"));
        Assert.Equal("Not a friend", Text(Social + "Row0/go/lab1"));
        Assert.False(Shown(Social + "Row0/go/IntimacyStar"));
        // A friend on another tab: online state, no stars.
        Row(0, 2, 0);
        Assert.Equal("Online", Text(Social + "Row0/go/lab1"));
        Assert.False(Shown(Social + "Row0/go/IntimacyStar"));
        Row(0, 3, 0);
        Assert.Equal("Dee·Count", Text(Social + "Row0/go/labName"));
        Row(0, 4, 0);
        Assert.Equal("Eve", Text(Social + "Row0/go/labName"));
    }

    [Fact]
    public void SocialRowIndexRules()
    {
        OpenSocial();
        Row(0, 1, 1);
        FriendInfo bo = UnitySingleton<DataManager>.Instance.FriendList[1];
        bo.pname = "Bob";
        bo.online = true;
        // UpdateData re-reads the entry after the FriendList item is edited in place.
        Find(Social + "Row0").GetComponent<UIChat1To1>().UpdateData();
        Assert.Equal("Bob", Text(Social + "Row0/go/labName"));
        Assert.Equal("Online", Text(Social + "Row0/go/lab1"));
        // Index 7 is past the three friends, and the row keeps showing Bob.
        Row(0, 1, 7);
        Assert.Equal("Bob", Text(Social + "Row0/go/labName"));

        // A negative index hides the row.
        Row(1, 1, -1);
        Assert.False(Shown(Social + "Row1"));
    }

    [Fact]
    public void ContactPopupShowsNameLevelAndOneMarker()
    {
        OpenSocial();
        Row(0, 2, 1);
        Click(Social + "Row0");
        Assert.Equal("Cy", Text(Social + "ChatInfo/pName"));
        Assert.Equal("Lv.60", Text(Social + "ChatInfo/pLevel"));
        Assert.False(Shown(Social + "ChatInfo/IconLv"));
        Assert.Equal("LXR", Markers());

        // Reused: one marker for types 1 to 4, none for another.
        string[] expected = { "", "HY", "LXR", "CR", "HMD" };
        // expected is indexed by type, so type 0 expects no marker.
        foreach (int type in new int[] { 1, 4, 3, 0 })
        {
            Row(0, type, 0);
            Click(Social + "Row0");
            Assert.Equal(expected[type], Markers());
        }
        Click(Social + "ChatInfo/Btn_Close");
        Assert.False(Shown(Social + "ChatInfo"));
    }

    [Fact]
    public void MailRowsShowTheListAndSwipeTurnsThePage()
    {
        Open(Mails, UI_ID_NAME.UIMail);
        UIMailPanel.UpdatePage(-9);
        // Frames run after UpdatePage so the rows draw before they are read.
        Run(0.1f);

        Assert.Equal("05-01", Text(Mail + "Item0/go/lab1"));
        // Mail 1 has a titlestrid and sztitle 'Arena', and its row is expected to read "Reward of
        // the Arena"; nState 1 shows mail_close, nState 2 shows mail_open, and accessory 1 enables
        // the attachment sprite.
        Assert.Equal("Reward of the Arena", Text(Mail + "Item0/go/labName"));
        Assert.Equal("mail_close", Find(Mail + "Item0/go/bg_state").GetComponent<UISprite>().spriteName);
        Assert.True(Find(Mail + "Item0/go/bg_fujian").GetComponent<UISprite>().enabled);
        Assert.Equal("Hi", Text(Mail + "Item1/go/labName"));
        Assert.Equal("mail_open", Find(Mail + "Item1/go/bg_state").GetComponent<UISprite>().spriteName);
        Assert.False(Find(Mail + "Item1/go/bg_fujian").GetComponent<UISprite>().enabled);

        // SetRead gets an inactive marker and is expected to switch row 0 to mail_open and show
        // the marker under Item0/go.
        GameObject marker = new GameObject("ReadMark");
        marker.SetActive(false);
        Find(Mail + "Item0").GetComponent<UIMailItem>().SetRead(marker.transform);
        Assert.Equal("mail_open", Find(Mail + "Item0/go/bg_state").GetComponent<UISprite>().spriteName);
        Assert.True(Shown(Mail + "Item0/go/ReadMark"));

        // A swipe of more than 10 turns the page, up or down; one of 10 keeps it.
        Swipe(10f);
        Assert.Equal("Reward of the Arena", Text(Mail + "Item0/go/labName"));
        // Of five mails, the second page holds only the fifth, E, so Item1 hides.
        Swipe(15f);
        Assert.Equal("E", Text(Mail + "Item0/go/labName"));
        Assert.False(Shown(Mail + "Item1/go"));
        Swipe(-15f);
        Assert.Equal("Reward of the Arena", Text(Mail + "Item0/go/labName"));
    }

    private static void Swipe(float y)
    {
        // The drag goes through UICamera on row Item2, then frames run so the page can turn.
        UICamera.Drag(Find(Mail + "Item2"), new Vector2(0, y));
        Run(0.1f);
    }

    [Fact]
    public void PropertyBaseXmlLeavesValue2Out()
    {
        // The two constructor arguments come back as Type and Value.
        PropertyBase p = new PropertyBase(3, 40);
        p.MinValue = 1; p.MaxValue = 99; p.AddType = 2; p.PeiShiTypeValue = 7; p.Value2 = 55;
        XmlSerializer xs = new XmlSerializer(typeof(PropertyBase));
        StringWriter w = new StringWriter();
        xs.Serialize(w, p);

        // Value2 is not written, so the round trip gives 0 for it while each other field set above
        // keeps its value.
        Assert.DoesNotContain("Value2", w.ToString());
        PropertyBase back = (PropertyBase)xs.Deserialize(new StringReader(w.ToString()));
        Assert.Equal(new int[] { 3, 40, 1, 99, 2, 7, 0 }, new int[] { back.Type, back.Value, back.MinValue, back.MaxValue, back.AddType, back.PeiShiTypeValue, back.Value2 });
    }
}
