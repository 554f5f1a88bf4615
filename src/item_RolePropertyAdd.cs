/*
 * Shows a property row with an extra column for a pending addition. InitData reads proID from the
 * base property table, caches the server ids and format flags, draws the current value through
 * SetData and clears the addition label. SetAddProValue later fills that label, and GetSerID1 and
 * GetSerID2 return the cached ids.
 */
using UnityEngine;

public class Item_RolePropertyAdd : MonoBehaviour
{
	private UILabel labName;

	private UILabel labProInfo;

	private UILabel labAdd;

	private bool bInit;

	public int proID;

	/// <summary>
	/// When true, the name comes from the table's short name string instead of the full name.
	/// </summary>
	public bool isShortName;

	private int psID1;

	private int psID2;

	private byte isFloat;

	private byte isPercent;

	private float floatScale;

	private void InitComponent()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.labName = base.transform.FindChild("LabelName").GetComponent<UILabel>();
		this.labProInfo = base.transform.FindChild("LabelPro").GetComponent<UILabel>();
		this.labAdd = base.transform.FindChild("LabelAddPro").GetComponent<UILabel>();
	}

	public void InitData(int pID)
	{
		this.proID = pID;
		this.InitData();
	}

	public int GetSerID1()
	{
		return this.psID1;
	}

	public int GetSerID2()
	{
		return this.psID2;
	}

	public void InitData()
	{
		this.InitComponent();
		// If proID is 0 or less or has no table entry, the ids and flags cached by an earlier call
		// stay, and SetData still redraws with them.
		if (this.proID > 0)
		{
			GameBasePropertyInfo gameBaseProInfo = UnitySingleton<DataManager>.Instance.GetGameBaseProInfo(this.proID);
			if (gameBaseProInfo != null)
			{
				if (!this.isShortName)
				{
					this.labName.text = UnitySingleton<DataManager>.Instance.GetString(gameBaseProInfo.NameIndex);
				}
				else
				{
					this.labName.text = UnitySingleton<DataManager>.Instance.GetString(gameBaseProInfo.ShortNameIndex);
				}
				this.psID1 = (int)gameBaseProInfo.ServerAddID;
				this.psID2 = (int)gameBaseProInfo.ServerAddID2;
				this.floatScale = gameBaseProInfo.FloatScale;
				this.isPercent = gameBaseProInfo.ShowPercent;
				this.isFloat = gameBaseProInfo.isFloat;
			}
		}
		this.SetData();
		// The addition column starts empty on every InitData.
		this.SetAddProValue(string.Empty);
	}

	public void SetData()
	{
		this.InitComponent();
		// Formats like the property info row: one decimal for floats, FloatScale times the value
		// as a one-decimal percent, and a dash-joined range when a second id exists.
		if (this.psID1 > 0)
		{
			if (this.isFloat == 1)
			{
				float playerFightPropertyF = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightPropertyF((uint)this.psID1);
				this.labProInfo.text = ((this.isPercent != 1) ? playerFightPropertyF.ToString("#0.0") : (this.floatScale * playerFightPropertyF).ToString("P1"));
			}
			else
			{
				this.labProInfo.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightProperty((uint)this.psID1).ToString();
			}
		}
		if (this.psID2 > 0)
		{
			this.labProInfo.text += "-";
			if (this.isFloat == 1)
			{
				float playerFightPropertyF2 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightPropertyF((uint)this.psID2);
				this.labProInfo.text += ((this.isPercent != 1) ? playerFightPropertyF2.ToString("#0.0") : (this.floatScale * playerFightPropertyF2).ToString("P1"));
			}
			else
			{
				this.labProInfo.text += UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightProperty((uint)this.psID2).ToString();
			}
		}
	}

	public void SetAddProValue(string proValueStr)
	{
		this.labAdd.text = proValueStr;
	}
}
