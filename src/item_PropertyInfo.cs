/*
 * Fills one property row with a name from the base property table and the main player's current
 * value. InitData looks up the row's property id, caches the two server ids and the format flags,
 * then calls ShowData. ShowData can also be called on its own to redraw with the cached settings.
 */
using UnityEngine;

public class Item_PropertyInfo : MonoBehaviour
{
	private UILabel labName;

	private UILabel labProInfo;

	public int ItemProID;

	private bool bInit;

	private int psID1;

	private int psID2;

	private byte isFloat;

	private byte isPercent;

	private float floatScale;

	private void InitComponent()
	{
		if (!this.bInit)
		{
			this.bInit = true;
		}
		this.labName = base.transform.FindChild("LabelName").GetComponent<UILabel>();
		this.labProInfo = base.transform.FindChild("LabelPro").GetComponent<UILabel>();
	}

	/// <summary>
	/// A pID of 0 or less changes nothing; otherwise it replaces ItemProID for later InitData()
	/// calls.
	/// </summary>
	public void InitData(int pID)
	{
		this.InitComponent();
		if (pID > 0)
		{
			this.ItemProID = pID;
			GameBasePropertyInfo gameBaseProInfo = UnitySingleton<DataManager>.Instance.GetGameBaseProInfo(this.ItemProID);
			if (gameBaseProInfo != null)
			{
				this.labName.text = UnitySingleton<DataManager>.Instance.GetString(gameBaseProInfo.NameIndex);
				this.psID1 = (int)gameBaseProInfo.ServerAddID;
				this.psID2 = (int)gameBaseProInfo.ServerAddID2;
				this.floatScale = gameBaseProInfo.FloatScale;
				this.isPercent = gameBaseProInfo.ShowPercent;
				this.isFloat = gameBaseProInfo.isFloat;
				this.ShowData();
			}
		}
	}

	/// <summary>
	/// Uses the ItemProID set in the inspector or by an earlier InitData(pID).
	/// </summary>
	public void InitData()
	{
		this.InitComponent();
		if (this.ItemProID > 0)
		{
			GameBasePropertyInfo gameBaseProInfo = UnitySingleton<DataManager>.Instance.GetGameBaseProInfo(this.ItemProID);
			if (gameBaseProInfo != null)
			{
				this.labName.text = UnitySingleton<DataManager>.Instance.GetString(gameBaseProInfo.NameIndex);
				this.psID1 = (int)gameBaseProInfo.ServerAddID;
				this.psID2 = (int)gameBaseProInfo.ServerAddID2;
				this.floatScale = gameBaseProInfo.FloatScale;
				this.isPercent = gameBaseProInfo.ShowPercent;
				this.isFloat = gameBaseProInfo.isFloat;
				this.ShowData();
			}
		}
	}

	public void ShowData()
	{
		this.InitComponent();
		// A row with no first server id keeps its previous value text, and the second id is not
		// shown either.
		if (this.psID1 <= 0)
		{
			return;
		}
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
		// A second id turns the text into a range, such as 100-150.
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
}
