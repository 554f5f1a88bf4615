/*
 * Shows the intimacy window for one friend. GetIntimacy sends the intimacy request for the chosen
 * player, records that player's id and name in static fields, and opens this window. Show binds
 * the child widgets once, fills the grade list from DataManager and rebuilds one gift button per
 * flower. When a value arrives, UpdateInfo only stores it and raises a static flag. The next
 * FixedUpdate clears the flag and calls Refresh, which fills the labels, arrows and property texts
 * for the current and next grade. The static fields carry state from the static entry points to
 * the window instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIIntimacyGrade : UIWindow
{
	/// <summary>
	/// A fixed pool of row items, Grade_1 to Grade_N, under the list panel; the wrap content
	/// recycles them as the list scrolls.
	/// </summary>
	private Item_IntimacyGrade[] intimacyGradeArray;

	// List
	private UIPanel gradeList_panel;
	private UIScrollView gradeList_scroll;
	private SpringPanel gradeList_spring;
	private UIMyWrapContent gradeList_wrap;

	// button - gift
	private GameObject giftButton;
	private UIGrid giftButtonList;
	private IntimacyGiftButton[] intimacyGiftButton;

	// FriendInfo
	private UILabel friendName_lab;
	private UILabel intimacy_current_lab; //good fellow value
	private GameObject intimacy_arrow;
	private UILabel intimacy_next_lab;
	private UILabel grade_current_lab; //intimacy grade
	private GameObject grade_arrow;
	private UILabel grade_next_lab;
	private UILabel lab_CurrentProperty;
	private UILabel lab_NextProperty;
	private GameObject[] propertyArrowArray;

	private List<IntimacyInfo> intimacyList;

	/// <summary>
	/// Set by the static UpdateInfo and consumed in FixedUpdate, so Refresh runs on the window
	/// instance on a later physics step rather than inside UpdateInfo.
	/// </summary>
	private static bool refreshData = false;
	private static uint SelectedPlayerId = 0;
	private static string friendName_str;
	private static int intimacyValue_Current;
	public static int numberSent;

	bool bInit = false;

	void Init()
	{
		// Show calls Init every time, so this flag limits the child lookups to the first Show.
		if (bInit)
			return;
		bInit = true;

		// btnGift
		giftButton = transform.Find("Friend_IntimacyGrade/GiftButton_1").gameObject;
		giftButtonList = transform.Find("Friend_IntimacyGrade/GiftButtonList").GetComponent<UIGrid>();
		
		//Info
		Transform info_trans = transform.Find("Friend_IntimacyGrade");
		friendName_lab = info_trans.Find("Lab_FriendName").GetComponent<UILabel>();
		intimacy_current_lab = info_trans.Find("Lab_CurrentValue").GetComponent<UILabel>();
		intimacy_arrow = info_trans.Find("Frame/bg1").gameObject;
		intimacy_next_lab = info_trans.Find("Lab_NextValue").GetComponent<UILabel>();
		grade_current_lab = info_trans.Find("Lab_CurrentGrade").GetComponent<UILabel>();
		grade_arrow = info_trans.Find("Frame/bg2").gameObject;
		grade_next_lab = info_trans.Find("Lab_NextGrade").GetComponent<UILabel>();
		lab_CurrentProperty = info_trans.Find("Lab_CurrentProperty").GetComponent<UILabel>();
		lab_NextProperty = info_trans.Find("Lab_NextProperty").GetComponent<UILabel>();
		Transform propertyArrow = info_trans.Find("Frame/PropertyArrow");
		// One arrow per child of PropertyArrow, found by the child names "0", "1" and so on. Slot
		// i holds the child named i.
		propertyArrowArray = new GameObject[propertyArrow.childCount];
		for (int i = 0; i < propertyArrowArray.Length; ++i)
		{
			propertyArrowArray[i] = propertyArrow.Find(i.ToString()).gameObject;
		}

		// Grade list
		gradeList_panel = transform.Find("IntimacyGradDesc/GradeList").GetComponent<UIPanel>();
		gradeList_scroll = transform.Find("IntimacyGradDesc/GradeList").GetComponent<UIScrollView>();
		gradeList_spring = transform.Find("IntimacyGradDesc/GradeList").GetComponent<SpringPanel>();
		gradeList_wrap = transform.Find("IntimacyGradDesc/GradeList").GetComponent<UIMyWrapContent>();

		// Rows must be named Grade_1 through Grade_N, where N is the child count; slot i-1 holds
		// Grade_i.
		intimacyGradeArray = new Item_IntimacyGrade[gradeList_panel.transform.childCount];
		for (int i = 1; i <= gradeList_panel.transform.childCount; i++)
		{
			intimacyGradeArray[i - 1] = gradeList_panel.transform.Find("Grade_" + i).GetComponent<Item_IntimacyGrade>();
		}
		gradeList_wrap.onInitializeItem = new UIWrapContent.OnInitializeItem(OnInitializedItem);

		// The arrows stay hidden until Refresh decides whether a next grade exists.
		HideArrow();
	}

	public override void Show()
	{
		Init();
		base.Show();
		ShowAllIntimacyGrade();
	}

	public override void Hide()
	{
		base.Hide();
	}

	void HideArrow()
	{
		intimacy_arrow.gameObject.SetActive(false);
		grade_arrow.gameObject.SetActive(false);
	}

	public void _OnClick(string info)
	{
		switch (info)
		{
		case "Btn_Close":
			Hide();
			break;
		default:
			break;
		}
	}

	void FixedUpdate()
	{
		if (refreshData)
		{
			refreshData = false;
			Refresh();
		}
	}

	void ShowAllIntimacyGrade()
	{
		intimacyList = UnitySingleton<DataManager>.Instance.GetAllIntimacyInfo();
		// The wrap content counts realIndex downward from zero. With 8 grades, minIndex is -7, so
		// realIndex runs from 0 to -7, and OnInitializedItem maps that to 0 through 7.
		gradeList_wrap.minIndex = 1 - intimacyList.Count;
		// With more grades than rows, every row is filled now and the wrap content fills the rest
		// on scroll. Otherwise the surplus rows are hidden. Rows sit 76 units apart, so the third
		// row is at y -152.
		if (intimacyList.Count > intimacyGradeArray.Length)
		{
			for (int i = 0; i < intimacyGradeArray.Length; i++)
			{
				intimacyGradeArray[i].transform.localPosition = new Vector3(0, 0 - i * 76, 0);
				intimacyGradeArray[i].SetData(intimacyList[i]);
			}
		}
		else
		{
			for (int i = 0; i < intimacyGradeArray.Length; i++)
			{
				if (i >= intimacyList.Count)
				{
					intimacyGradeArray[i].gameObject.SetActive(false);
					continue;
				}
				intimacyGradeArray[i].transform.localPosition = new Vector3(0, 0 - i * 76, 0);
				intimacyGradeArray[i].SetData(intimacyList[i]);
			}
		}

		// Turning off the spring and resetting the scroll puts the list back at its top on each
		// Show: the panel sits at y 202 with no clip offset.
		gradeList_spring.enabled = false;
		gradeList_scroll.ResetPosition();
		gradeList_panel.transform.localPosition = new Vector3(0, 202, 0);
		gradeList_panel.clipOffset = Vector2.zero;

		List<Flower> flowerList = UnitySingleton<DataManager>.Instance.flowerList;
		// A fresh set of gift buttons is cloned on every Show and parented under the grid. The
		// previous set is taken off the grid first, so the grid lays out only the new one.
		while (giftButtonList.transform.childCount > 0)
		{
			GameObject oldButton = giftButtonList.transform.GetChild(0).gameObject;
			oldButton.transform.parent = null;
			GameObject.Destroy(oldButton);
		}
		intimacyGiftButton = new IntimacyGiftButton[flowerList.Count];
		for (int i = 0; i < flowerList.Count; i++)
		{
			// Each clone is given the current SelectedPlayerId, so GetIntimacy has to run before
			// Show for the buttons to target that player.
			GameObject giftButtonClone = (GameObject)GameObject.Instantiate(giftButton);
			intimacyGiftButton[i] = giftButtonClone.GetComponent<IntimacyGiftButton>();
			intimacyGiftButton[i].SetData(SelectedPlayerId, flowerList[i].goodsIndex, flowerList[i].addValue);

			giftButtonClone.transform.Find("bg").GetComponent<UISprite>().spriteName = flowerList[i].iconName;
			giftButtonClone.name = "GiftButton_" + flowerList[i].id;
			giftButtonClone.transform.parent = giftButtonList.transform;
			// The grid recomputes the real layout once repositionNow is set below.
			giftButtonClone.transform.position = Vector3.zero;
			giftButtonClone.transform.localScale = Vector3.one;
			giftButtonClone.SetActive(true);
		}
		giftButtonList.repositionNow = true;
	}

	void OnInitializedItem(GameObject go, int wrapIndex, int realIndex)
	{
		if (go.name.StartsWith("Grade_"))
		{
			int tempIndex = 0;
			int.TryParse(go.name.Replace("Grade_", string.Empty), out tempIndex);
			// realIndex is zero or negative because of minIndex, so its absolute value is the
			// grade index. Rows whose index goes past Count are hidden instead of filled.
			realIndex = Mathf.Abs(realIndex);
			if (realIndex > intimacyList.Count)
			{
				intimacyGradeArray[tempIndex - 1].gameObject.SetActive(false);
				return;
			}
			intimacyGradeArray[tempIndex - 1].SetData(intimacyList[realIndex]);
		}
	}

	public static void GetIntimacy(uint playerId)
	{
		MSGC2S_NRELATION_INTIMACY msg = new MSGC2S_NRELATION_INTIMACY();
		msg.nID = playerId;
		SelectedPlayerId = playerId;
		UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_NRELATION_INTIMACY>(msg);

		// The name is read from the friend list, so the player must be found there.
		friendName_str = UnitySingleton<DataManager>.Instance.GetFriend(playerId).GetUIRoleInfo().pname;
	
		// The window opens right after the request is sent. Its labels stay unfilled until
		// UpdateInfo raises refreshData.
		UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIIntimacyGrade);
	}

	public static void UpdateInfo(int intimacyValue)
	{
		refreshData = true;
		// Only stores the value. FixedUpdate turns it into a Refresh on the window.
		intimacyValue_Current = intimacyValue;

	}

	void Refresh()
	{
		friendName_lab.text = friendName_str;
		intimacy_current_lab.text = intimacyValue_Current + string.Empty;
		// intimacyGiftButton is built in ShowAllIntimacyGrade, so Refresh depends on Show having
		// run first.
		for (int i = 0; i < intimacyGiftButton.Length; i++)
		{
			intimacyGiftButton[i].RefreshCount();
		}

		IntimacyInfo intimacy_Current, intimacy_Next;
		// Fills in the current grade and the next grade for the value. When there is no next grade
		// (null), the next labels and both arrows are cleared below.
		UnitySingleton<DataManager>.Instance.GetIntimacy(intimacyValue_Current, out intimacy_Current, out intimacy_Next);

		grade_current_lab.text = UnitySingleton<DataManager>.Instance.GetString(intimacy_Current.descId);
		if (intimacy_Next != null)
		{
			grade_next_lab.text = UnitySingleton<DataManager>.Instance.GetString(intimacy_Next.descId);
			grade_arrow.SetActive(true);
			intimacy_next_lab.text = intimacy_Next.minPoint + string.Empty;
			intimacy_arrow.SetActive(true);
		}
		else
		{
			grade_next_lab.text = string.Empty;
			grade_arrow.SetActive(false);
			intimacy_next_lab.text = string.Empty;
			intimacy_arrow.SetActive(false);
		}

		lab_CurrentProperty.text = string.Empty;
		lab_NextProperty.text = string.Empty;

		for (int i = 0; i < propertyArrowArray.Length; ++i)
		{
			propertyArrowArray[i].SetActive(false);
		}
		// Each line is the attribute name, "+" and the value, with "%" appended for
		// EGAP_INTIMACY_EXP. Lines are joined by newlines with no trailing one; a value of 5 shows
		// as "+5%".
		for (int i = 0; i < intimacy_Current.propertyList.Count; i++)
		{
			lab_CurrentProperty.text += UnitySingleton<DataManager>.Instance.GetString(
				UnitySingleton<DataManager>.Instance.GetAddtionInfo(intimacy_Current.propertyList[i].type).NameIndex)
				+ "+" + (intimacy_Current.propertyList[i].value);

			if (intimacy_Current.propertyList[i].name == "EGAP_INTIMACY_EXP")
			{
				lab_CurrentProperty.text += "%";
			}
			if (i < intimacy_Current.propertyList.Count - 1)
			{ 
				lab_CurrentProperty.text += "\n";
			}
		}
		if(intimacy_Next != null)
		{
		for (int i = 0; i < intimacy_Next.propertyList.Count; i++)
		{
			lab_NextProperty.text += UnitySingleton<DataManager>.Instance.GetString(
				UnitySingleton<DataManager>.Instance.GetAddtionInfo(intimacy_Next.propertyList[i].type).NameIndex)
				+ "+" + (intimacy_Next.propertyList[i].value);

			if (intimacy_Next.propertyList[i].name == "EGAP_INTIMACY_EXP")
			{
				lab_NextProperty.text += "%";
			}
			if (i < intimacy_Next.propertyList.Count - 1)
			{
				lab_NextProperty.text += "\n";
			}	
			// Lights the arrow by position, one per next-grade property, so there must be at least
			// as many arrows as properties.
			propertyArrowArray[i].SetActive(true);
		}
		}
	}
}
