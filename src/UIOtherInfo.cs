/*
 * Shows another player's profile: a 3D clone of the player, thirteen equipment slots, power,
 * guild, VIP badge, name, level and knight title. CheckInfo sends the info request. SetUpdateInfo
 * sets a static flag and opens the window, and the next Update runs UpdateRoleInfo, which reads
 * PlayerManager.CheckPlayer. Markers beside the name and guild labels are offset by half those
 * labels' printed widths. The click handler hands the checked player's name and ID to UICharmValue
 * before sending a thumb-up message.
 */
using UnityEngine;
using Cross;

public class UIOtherInfo : UIWindow
{
	Item_Good[] itemEquip = new Item_Good[13];

	bool bInit = false;
	/// <summary>
	/// Static so it can be set before this window is opened. It stays set until an instance's
	/// Update consumes it.
	/// </summary>
	static bool updateRoleInfo;
	
	Player pRole;
	Transform tranModelPos;
	//lab
	UILabel labFP;
	UISprite vipS;
	UILabel labGuild;
	UILabel labName;
	UILabel labMilitary;
	GameObject _labGuild;
	GameObject IconLv;
	UILabel labLv;
	UILabel labSmallLv;

	void InitComponent()
	{
		if (bInit)
			return;
		
		bInit = true;
		
		InitOtherRole();
	}
	
	public override void Show()
	{
		base.Show();
		
		InitComponent();
	}
	
	public override void Hide()
	{
		ClearModel();
		base.Hide();
	}
	
	// ------------other player info-------------
	public static void CheckInfo(uint playerid)
	{
		MSGC2S_PLAYER_INFO cm = new MSGC2S_PLAYER_INFO();
		// The ID is narrowed from uint to int for the message field.
		cm.playerid = (int)playerid;
		UnitySingleton<NetManager>.Instance.SendMsg(cm);
	}
	
	void Update()
	{
		if (updateRoleInfo)
		{
			updateRoleInfo = false;
			UpdateRoleInfo();
		}
	}
	
	public static void SetUpdateInfo()
	{
		updateRoleInfo = true;
		
		UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIOtherInfo);
	}
	
	void InitOtherRole()
	{
		vipS = transform.FindChild("sprVip").GetComponent<UISprite>();
		labGuild = transform.FindChild("LabGuild").GetComponent<UILabel>();
		labName = transform.FindChild("LabName").GetComponent<UILabel>();
		labMilitary = transform.FindChild("LabMilitary").GetComponent<UILabel>();
		_labGuild = transform.FindChild("_LabGuild").gameObject;
		IconLv = transform.FindChild("IconLv").gameObject;
		labLv = transform.FindChild("LabLv").GetComponent<UILabel>();
		labSmallLv = transform.FindChild("LabSmallLv").GetComponent<UILabel>();
		labFP = transform.FindChild("Label_FP").GetComponent<UILabel>();
		tranModelPos = transform.FindChild("ModelPos/MPos");
		
		// Slot i is bound to child Items/Item_Eq(i+1) and initialised with position i+1, so slot
		// positions run 1..13.
		for (int i = 0; i < 13; i++)
		{
			itemEquip[i] = transform.FindChild("Items/Item_Eq" + (i + 1).ToString()).GetComponent<Item_Good>();
			itemEquip[i].Init(GoodsPosType.CheckInfo, i + 1);
		}
	}

	
	void ShowEquipAndModel()
	{
		// Destroys the previous clone first, so a repeated refresh replaces the model instead of
		// adding another.
		ClearModel();
		
		UnitySingleton<PlayerManager>.Instance.TryGetCheckPlayer();

		if (UnitySingleton<PlayerManager>.Instance.CheckPlayer != null)
		{
            Global.MainCreateType = CreateType.NormalUse;
            // 加载Prefab
			pRole = UnitySingleton<PlayerManager>.Instance.CreatePlayerClone(
                                      UnitySingleton<PlayerManager>.Instance.CheckPlayer.ID,
                                      UnitySingleton<PlayerManager>.Instance.CheckPlayer, RoleState.STATE_PEACE, ModelSpecialType.Type_UIRole, 180, false, true);
			OnModelCreateEnd(pRole.transform);
		}
		
		// Each position maps to slot eqPos-1. When no clone was created, every slot is shown
		// empty.
		for (EQUIP_POS eqPos = EQUIP_POS.EPOS_WEAPON; (int)eqPos <= 13; eqPos++)
		{
			if (pRole != null && pRole.HaveEquipByPos(eqPos))
			{
				Goods eb = pRole.GetEquipment(eqPos);

				itemEquip[(int)eqPos - 1].SetData(eb);
			}
			else
			{
				itemEquip[(int)eqPos - 1].ShowEmpty();
			}			
		}
		
		// With no checked player, the labels keep their earlier text.
		if (UnitySingleton<PlayerManager>.Instance.CheckPlayer == null)
			return;
		
		labFP.text = UnitySingleton<PlayerManager>.Instance.CheckPlayer.PowerValue.ToString();

		string tradeName = UnitySingleton<TradeManager>.Instance.GetTradeNameByPlayerID(UnitySingleton<PlayerManager>.Instance.CheckPlayer.ID);
		labGuild.text = tradeName;
		if (string.IsNullOrEmpty(tradeName))
		{
			_labGuild.SetActive(false);
		}
		else
		{
			_labGuild.SetActive(true);
			
			// The marker sits left of the guild label by half its printed width plus 5; a label
			// 100 units wide puts it at x = -55.
			_labGuild.transform.localPosition = new Vector3(-(labGuild.printedSize.x/2 + 5),
			                                                labGuild.transform.localPosition.y,
			                                                labGuild.transform.localPosition.z);
		}

		int OtherVipLv = UnitySingleton<DataManager>.Instance.GetVipLevel(UnitySingleton<PlayerManager>.Instance.CheckPlayer.m_Vip);
		// The badge is hidden for VIP level 0 or below. When shown, it goes right of the guild
		// label, or 21 units left of the guild label's x when there is no guild.
		vipS.enabled = (OtherVipLv > 0);
		if (OtherVipLv > 0)
		{
			vipS.spriteName = "V" + Helper.IntToString(OtherVipLv, 2);

			if (!string.IsNullOrEmpty(tradeName))
			{
				vipS.transform.localPosition = new Vector3(labGuild.printedSize.x/2 + 5, 301.4f,
			                                                 labGuild.transform.localPosition.z);
			}
			else
			{
				vipS.transform.localPosition = new Vector3(labGuild.transform.localPosition.x - 21,
			                                             labGuild.transform.localPosition.y,
			                                             labGuild.transform.localPosition.z);
			}
		}

		labName.text = UnitySingleton<PlayerManager>.Instance.CheckPlayer.DisName;

		labSmallLv.text = string.Empty;
		// Levels up to the supreme cap show inline as "(Lv.N)". Higher levels use the icon plus the
		// value returned by Helper.SupremeLvNum.
		if (UnitySingleton<PlayerManager>.Instance.CheckPlayer.byLevel <= Helper.SupremeLvCap)
		{
			labSmallLv.text = "(Lv." + UnitySingleton<PlayerManager>.Instance.CheckPlayer.byLevel + ")";
			labSmallLv.transform.localPosition = new Vector3(labName.printedSize.x/2 + 5,
			                                            labName.transform.localPosition.y,
			                                            labName.transform.localPosition.z);

			IconLv.SetActive(false);
			labLv.text = string.Empty;
		}
		else
		{
			IconLv.SetActive(true);
			IconLv.transform.localPosition = new Vector3(
				labName.printedSize.x/2 + 5,
				labName.transform.localPosition.y,
				labName.transform.localPosition.z);

			labLv.text = Helper.SupremeLvNum(UnitySingleton<PlayerManager>.Instance.CheckPlayer.byLevel).ToString();
			// The number label sits 29 units right of the level icon.
			labLv.transform.localPosition = new Vector3(
				IconLv.transform.localPosition.x + 29,
				IconLv.transform.localPosition.y,
				IconLv.transform.localPosition.z);
		}

		string strKnight = string.Empty;
		KnightInfo ki = UnitySingleton<DataManager>.Instance.GetKnightInfo(UnitySingleton<PlayerManager>.Instance.CheckPlayer.KnightID);
		if (ki != null)
		{
			strKnight = string.Format("[{0}]", UnitySingleton<DataManager>.Instance.GetKnightName(ki.KnightID));
		}
		
		labMilitary.text = strKnight;
		// The knight title sits left of the name, mirroring the level label on the right. It is
		// empty when no knight info is found.
		labMilitary.transform.localPosition = new Vector3(-(labName.printedSize.x/2 + 5),
		                                                 labName.transform.localPosition.y,
		                                                 labName.transform.localPosition.z);
	}
	
	/// <summary>
	/// Setting pRole to null makes a second call a no-op, so Hide and ShowEquipAndModel can both
	/// call it.
	/// </summary>
	void ClearModel()
	{
		if (pRole != null)
		{
			DestroyObject(pRole.gameObject);
			pRole = null;
		}
	}
	
	void OnModelCreateEnd(Transform tran)
	{
		if (tran != null)
		{
			// The holder's rotation is reset while the model itself is turned 180 degrees about Y.
			// The name uses pRole.ID, so pRole must already be assigned when this runs.
			tran.parent = tranModelPos;
			tran.gameObject.SetActive(true);

			tran.name = "OtherRole_" + pRole.ID;
			tran.localScale = Vector3.one;
			tran.localPosition = Vector3.zero;
			tranModelPos.localRotation = Quaternion.identity;
			tran.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
		}
	}
	
	void UpdateRoleInfo()
	{
		InitComponent();
		
		ShowEquipAndModel();
	}
	
	// 点击事件
	public void _OnClick(string btnName)
	{
		switch(btnName)
		{
		case "btnClose":
			Hide();
			break;
		case "BtnDianZhan":
			{
				DianZhan();
			}
			break;
		}
	}
	
	public void ToBeFriend()
	{
		UISocialMail.SendChangeSocial(E_NRELATION_TYPE.NRELATION_FRIEND, UnitySingleton<PlayerManager>.Instance.CheckPlayer.DisName);
	}
	
	/// <summary>
	/// Stores the target for UICharmValue before sending, since that window shows CurrName and
	/// sends CurrID in its messages.
	/// </summary>
	void DianZhan()
	{
		UICharmValue.CurrName = UnitySingleton<PlayerManager>.Instance.CheckPlayer.DisName;
		UICharmValue.CurrID = UnitySingleton<PlayerManager>.Instance.CheckPlayer.ID;

		MSGC2LOGIC_CHARM_THUMB_UP cm = new MSGC2LOGIC_CHARM_THUMB_UP();
		cm.id = UnitySingleton<PlayerManager>.Instance.CheckPlayer.ID;
		UnitySingleton<NetManager>.Instance.SendMsg(cm);

	}
}
