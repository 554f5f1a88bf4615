/*
 * Shows the main player's character sheet inside the role screen: HP, MP and experience bars,
 * fight power, current title, and two grids of property rows. Show fills everything once;
 * afterwards FixedUpdate redraws whenever refreshAllData is raised, and fills the world-level
 * panel once myWorldLv becomes positive. CheckAllRed computes the add-point and knight red dots,
 * which feed HaveRedTip for UIRoleMainCtrl's tab. sub_type_id, set by UIRoleMainCtrl, can open the
 * knight or add-point sub panel directly.
 */
using UnityEngine;

public class UIRoleProperty : UIWindow
{
	public static bool refreshAllData;

	/// <summary>
	/// A positive value makes FixedUpdate call SetWorldInfo, which resets it to 0.
	/// </summary>
	public static int myWorldLv;

	/// <summary>
	/// Percentage shown as the world-level experience bonus when the player qualifies.
	/// </summary>
	public static int nFactor;

	private bool bInit;

	private UIKnight uiKnight;

	private UIRolePropertyHelp uiRPH;

	private UIRolePropertyAdd uiRPA;

	private UILabel labCurTitle;

	private UISlider sliHp;

	private UISlider sliExp;

	private UISlider sliEp;

	private UILabel labHp;

	private UILabel labMp;

	private UILabel labExp;

	private UILabel labFP;

	/// <summary>
	/// Sizes match the InitComponent loops: six base rows and ten high rows.
	/// </summary>
	private Item_PropertyInfo[] proBase = new Item_PropertyInfo[6];

	private Item_PropertyInfo[] proHigh = new Item_PropertyInfo[10];

	public static int sub_type_id = 0;

	private GameObject objAddPoint_Red;

	private GameObject objKnight_Red;

	private static bool AddPointHaveRed = false;

	private GameObject objWorld;

	private UILabel labWorldLv;

	private UILabel labWorldExpUp;

	/// <summary>
	/// Becomes true on the first SetWorldInfo; until then ShowWorldLv sends a request instead of
	/// showing the panel.
	/// </summary>
	private bool WorldLvIsSet;

	private void InitComponent()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		Transform tranGeneral = base.transform.FindChild("UIPropertyGeneral");
		this.labCurTitle = tranGeneral.FindChild("Btn_LookTitle/Label_CurTitile").GetComponent<UILabel>();
		this.sliHp = tranGeneral.FindChild("ProgressHP").GetComponent<UISlider>();
		this.sliExp = tranGeneral.FindChild("ProgressExp").GetComponent<UISlider>();
		this.sliEp = tranGeneral.FindChild("ProgressMP").GetComponent<UISlider>();
		this.labFP = tranGeneral.FindChild("Label_FightPower").GetComponent<UILabel>();
		this.labHp = this.sliHp.transform.FindChild("Label_PNum").GetComponent<UILabel>();
		this.labMp = this.sliEp.transform.FindChild("Label_PNum").GetComponent<UILabel>();
		this.labExp = this.sliExp.transform.FindChild("Label_PNum").GetComponent<UILabel>();
		this.uiRPH = base.transform.FindChild("UIProHelp").GetComponent<UIRolePropertyHelp>();
		this.uiKnight = base.transform.FindChild("UIKnight").GetComponent<UIKnight>();
		this.uiRPA = base.transform.FindChild("UIAddProperty").GetComponent<UIRolePropertyAdd>();
		this.objAddPoint_Red = base.transform.FindChild("UIProPertyDetail/Btn_AddProperty/sprRed").gameObject;
		this.objKnight_Red = base.transform.FindChild("UIPropertyGeneral/Btn_ShowKnight/sprTip").gameObject;
		// Row names are 1-based, so i = 0 looks up Item_Base1.
		for (int i = 0; i < 6; i++)
		{
			this.proBase[i] = base.transform.FindChild("UIProPertyDetail/BaseProperty/Item_Base" + (i + 1)).GetComponent<Item_PropertyInfo>();
		}
		for (int i = 0; i < 10; i++)
		{
			this.proHigh[i] = base.transform.FindChild("UIProPertyDetail/HighProperty/Item_Base" + (i + 1)).GetComponent<Item_PropertyInfo>();
		}
		this.objWorld = tranGeneral.FindChild("ObjWorldInfo").gameObject;
		this.labWorldLv = this.objWorld.transform.FindChild("labWorldLv").GetComponent<UILabel>();
		this.labWorldExpUp = this.objWorld.transform.FindChild("LabExpUp").GetComponent<UILabel>();
	}

	public override void InitUI()
	{
		base.InitUI();
		this.InitComponent();
	}

	private void _ShowProInfo()
	{
		int occupationType = Occupation.GetOccupationType(UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation);
		// The first base row shows property 1 or 2 according to occupation type and keeps its
		// configured ItemProID for any other type; the remaining rows always use their own
		// ItemProID.
		if (occupationType == 1)
		{
			this.proBase[0].InitData(1);
		}
		else if (occupationType == 2)
		{
			this.proBase[0].InitData(2);
		}
		for (int i = 1; i < 6; i++)
		{
			this.proBase[i].InitData();
		}
		for (int i = 0; i < 10; i++)
		{
			this.proHigh[i].InitData();
		}
	}

	public override void Show()
	{
		// This window works only inside the role screen; opened alone, it hides itself at once.
		if (!UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRoleMain))
		{
			this.Hide();
			return;
		}
		base.Show();
		// Red flags are recomputed before setRedPoint reads them.
		UIRoleProperty.CheckAllRed();
		this._ShowProInfo();
		this.SetData();
		this.setRedPoint();
		Helper.SetPropBar(UnitySingleton<PlayerManager>.Instance.MainPlayer, this.sliHp, this.sliExp, this.sliEp, this.labHp, this.labMp, this.labExp);
		// 1 opens the knight panel and 2 the add-point panel; the id is then cleared so the next
		// Show opens neither.
		switch (UIRoleProperty.sub_type_id)
		{
		case 1:
			this.uiKnight.Show();
			break;
		case 2:
			this.uiRPA.Show();
			break;
		}
		UIRoleProperty.sub_type_id = 0;
	}

	public static bool HaveRedTip
	{
		get
		{
			return UIKnight.HaveRedTip || UIRoleProperty.AddPointHaveRed;
		}
	}

	/// <summary>
	/// With no main player the add-point flag stays false; otherwise any unspent property point
	/// turns it on.
	/// </summary>
	public static void CheckAllRed()
	{
		UIKnight.CheckRed();
		UIRoleProperty.AddPointHaveRed = false;
		if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
		{
			UIRoleProperty.AddPointHaveRed = (UnitySingleton<PlayerManager>.Instance.MainPlayer.SurplusPropPoint != 0u);
		}
	}

	private void setRedPoint()
	{
		// The knight lock uses function 33, the same id OnClick checks.
		base.transform.FindChild("UIPropertyGeneral/Btn_ShowKnight/Lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(33, false));
		this.objAddPoint_Red.SetActive(UIRoleProperty.AddPointHaveRed);
		this.objKnight_Red.SetActive(UIKnight.HaveRedTip);
	}

	public void ShowWorldLv()
	{
		if (!this.WorldLvIsSet)
		{
			// The panel is not shown on this path; it appears only through SetWorldInfo, which
			// FixedUpdate calls once myWorldLv is positive.
			UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MISC_WORLDLEVEL>();
		}
		else
		{
			this.objWorld.SetActive(true);
		}
	}

	private void SetWorldInfo(int wLv)
	{
		// Clearing the trigger first makes FixedUpdate run this once per value.
		UIRoleProperty.myWorldLv = 0;
		this.WorldLvIsSet = true;
		this.labWorldLv.text = wLv.ToString();
		int byLevel = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
		// No bonus below level 110 or at or above the world level: with world level 120, level 115
		// shows nFactor% and level 120 shows 0%.
		if (byLevel < 110 || byLevel >= wLv)
		{
			this.labWorldExpUp.text = "0%";
		}
		else
		{
			this.labWorldExpUp.text = UIRoleProperty.nFactor + "%";
		}
		this.objWorld.SetActive(true);
	}

	public void CloseWorldInfo()
	{
		this.objWorld.SetActive(false);
	}

	private void FixedUpdate()
	{
		if (UIRoleProperty.refreshAllData)
		{
			// Returning here leaves refreshAllData set, so the refresh runs on the first
			// FixedUpdate after InitComponent; it also skips the world-level check for that step.
			if (!this.bInit)
			{
				return;
			}
			this._ShowProInfo();
			this.SetData();
			Helper.SetPropBar(UnitySingleton<PlayerManager>.Instance.MainPlayer, this.sliHp, this.sliExp, this.sliEp, this.labHp, this.labMp, this.labExp);
			this.labFP.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.PowerValue.ToString();
			this.setRedPoint();
			UIRoleProperty.refreshAllData = false;
		}
		if (UIRoleProperty.myWorldLv > 0)
		{
			this.SetWorldInfo(UIRoleProperty.myWorldLv);
		}
	}

	private void SetData()
	{
		Transform tranGeneral = base.transform.FindChild("UIPropertyGeneral");
		RoleTitleInfo roleTitleByID = UnitySingleton<DataManager>.Instance.GetRoleTitleByID((int)UnitySingleton<PlayerManager>.Instance.MainPlayer.ShowTitleID);
		this.labFP.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.PowerValue.ToString();
		// The title is colored by its quality, or left empty when the title id has no table entry.
		this.labCurTitle.text = ((roleTitleByID == null) ? string.Empty : MyColor.GetColor(roleTitleByID.NameIndex, (EMyColor)roleTitleByID.Quality));
		Helper.SetProp(tranGeneral, UnitySingleton<PlayerManager>.Instance.MainPlayer, false);
	}

	public void OnClick(string btnName)
	{
		if (btnName != null)
		{
			if (btnName != "Btn_LookTitle")
			{
				if (btnName != "Btn_HelpD")
				{
					if (btnName != "Btn_ShowKnight")
					{
						if (btnName != "Btn_AddProperty")
						{
							return;
						}
						this.uiRPA.Show();
						return;
					}
					else
					{
						if (UnitySingleton<DataManager>.Instance.FunctionCanUse(33, true))
						{
							this.uiKnight.Show();
						}
						return;
					}
				}
				else
				{
					this.uiRPH.Show();
					return;
				}
			}
			else
			{
				// SetUIReOpenData receives UIRoleProperty, UITitleSystem and 1 before the title
				// window opens.
				UIManager.SetUIReOpenData(UI_ID_NAME.UIRoleProperty, UI_ID_NAME.UITitleSystem, 1);
				UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITitleSystem);
				return;
			}
		}
	}
}
