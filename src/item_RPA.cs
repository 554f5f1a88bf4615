/*
 * Shows one add-point row: a property's name, its current value, and an added-points label that
 * starts at 0 and changes through SetAddPoint.
 */
using UnityEngine;

public class Item_RPA : MonoBehaviour
{
	public int proIndex;

	private UILabel labName;

	private UILabel labPoint;

	private UILabel labProValue;

	public int ServerID;

	private bool bInit;

	private void InitComponent()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.labName = base.transform.FindChild("LabelName").GetComponent<UILabel>();
		this.labPoint = base.transform.FindChild("LabelAdd").GetComponent<UILabel>();
		this.labProValue = base.transform.FindChild("LabelPro").GetComponent<UILabel>();
	}

	public void InitData()
	{
		this.InitComponent();
		if (this.proIndex > 0)
		{
			// proIndex comes from the inspector; when it has no table entry, the labels and
			// ServerID keep their earlier values.
			GameBasePropertyInfo gameBaseProInfo = UnitySingleton<DataManager>.Instance.GetGameBaseProInfo(this.proIndex);
			if (gameBaseProInfo == null)
			{
				return;
			}
			this.ServerID = (int)gameBaseProInfo.ServerAddID;
			this.labName.text = UnitySingleton<DataManager>.Instance.GetString(gameBaseProInfo.NameIndex);
			this.labProValue.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightProperty(gameBaseProInfo.ServerAddID).ToString();
			this.labPoint.text = "0";
		}
	}

	public void SetAddPoint(int num)
	{
		this.InitComponent();
		this.labPoint.text = num.ToString();
	}
}
