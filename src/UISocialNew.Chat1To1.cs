/*
 * Displays one contact row in the social list. SetData(index) picks the list that matches
 * UISocialNew.SelectType (1 friends, 2 temporary, 3 foes, 4 blacklist) and takes that entry's role
 * info. The private SetData then fills the row. A negative index or empty info hides the row. The
 * row shows online state, name with knight title and level. The intimacy star appears only for
 * friends while type 1 is selected.
 */
using UnityEngine;

public class UIChat1To1 : MonoBehaviour
{
	bool bInit = false;

	GameObject newMark; //new news mark
	GameObject go;
	UILabel labName;
	UILabel labState;
	UILabel labLV;
	UISprite iconLv;

	UISprite intimacyStar_BG;
	UISprite intimacyStar;

	int index = -1;
	/// <summary>
	/// Starts as an empty placeholder, so IsEmpty checks work before any data is set. SetEmpty
	/// clears whatever object is held here in place.
	/// </summary>
	public UIChatRoleInfo info = UIChatRoleInfo.Empty();

	private void Init() //initialization
	{
		if (bInit)
			return;
		bInit = true;

		go = transform.FindChild("go").gameObject;
		labName = go.transform.FindChild("labName").GetComponent <UILabel>();
		labState = go.transform.FindChild("lab1").GetComponent<UILabel>();
		labLV = go.transform.FindChild("labLevel").GetComponent<UILabel>();
		newMark = go.transform.FindChild("bg2").gameObject;
		iconLv = go.transform.FindChild("IconLv").GetComponent<UISprite>();
		
		intimacyStar_BG = go.transform.Find("IntimacyStar_BG").GetComponent<UISprite>();
		intimacyStar = go.transform.Find("IntimacyStar").GetComponent<UISprite>();
		ShowIntimacyStar(false);
	}

	public void SetEmpty()
	{
		Init();
		gameObject.SetActive(false);
		go.SetActive(false);
		newMark.SetActive(false);
		info.Clear();
	}
	public void SetData(int index)
	{
		this.index = index;
		if (index >= 0)
		{
			switch (UISocialNew.SelectType)
			{
				case 1:
					// An index past the end of the list keeps the previously held info, so the row
					// redraws that earlier entry.
					if (index < UnitySingleton<DataManager>.Instance.FriendList.Count)
					{ 
						info = UnitySingleton<DataManager>.Instance.FriendList[index].GetUIRoleInfo();
					}
					break;
				case 2:
					if (index < UnitySingleton<DataManager>.Instance.TempList.Count)
					{ 
						info = UnitySingleton<DataManager>.Instance.TempList[index].GetUIRoleInfo();
					}
					break;
				case 3:
					if (index < UnitySingleton<DataManager>.Instance.FoeList.Count)
					{
						info = UnitySingleton<DataManager>.Instance.FoeList[index].GetUIRoleInfo();
					}
					break;
				case 4:
					if (index < UnitySingleton<DataManager>.Instance.BlackList.Count)
					{
						info = UnitySingleton<DataManager>.Instance.BlackList[index].GetUIRoleInfo();
					}
					break;
			}
			SetData();
		}
		else
		{
			SetEmpty();
		}
	}
	private void SetData()
	{
		// Empty info (pid 0) goes to SetEmpty, which runs Init itself. Init is called here only on
		// the filled path.
		if (info.IsEmpty)
		{
			SetEmpty();
			return;
		}

		Init();

		gameObject.SetActive(true);
		go.SetActive(true);

		// FriendState
		if (UnitySingleton<DataManager>.Instance.IsMyFriend(info.pid, 0, 0))
		{
			if (UnitySingleton<DataManager>.Instance.FriendIsOnline(info.pid))
				labState.text = UnitySingleton<DataManager>.Instance.GetString(510001);
			else
				labState.text = UnitySingleton<DataManager>.Instance.GetString(510002);

			if (UISocialNew.SelectType == 1)
			{
				SetIntimacyStar(info.intimacy);
			}
			else
			{
				ShowIntimacyStar(false);
			}
		}
		else
		{
			labState.text = UnitySingleton<DataManager>.Instance.GetString(160077); //not friend
			ShowIntimacyStar(false);
		}

		//name
		if (info.junxian_id > 0)
			labName.text = info.pname + "·" + UnitySingleton<DataManager>.Instance.GetKnightName((int)info.junxian_id);
		else
			labName.text = info.pname;

		// LV - displayed with lv.
		Helper.ShowSupremeLvIcon(info.lv, labLV, iconLv, new Vector3(6.3f, -30f, 0), new Vector3(34f, -30, 0), "Lv.");
	}

	public void UpdateData()
	{
		// Re-reads the entry at the stored index, picking up changes in the lists since the last
		// SetData.
		SetData(index);
	}

	public void SetNewMark(bool bShow)
	{
		Init();
		newMark.SetActive(bShow);
	}

	//friend value
	void SetIntimacyStar(int value)
	{
		ShowIntimacyStar(true);

		IntimacyInfo level = UnitySingleton<DataManager>.Instance.GetIntimacy(value);
		int star = level.quality;
		intimacyStar.spriteName = level.iconName;
		// The sprite width grows by 8 for each quality step above one: quality 1 gives 0 and
		// quality 4 gives 24.
		intimacyStar.width = (star - 1) * 8;
	}
	void ShowIntimacyStar(bool isShow)
	{
		intimacyStar_BG.gameObject.SetActive(isShow);
		intimacyStar.gameObject.SetActive(isShow);
	}
}
