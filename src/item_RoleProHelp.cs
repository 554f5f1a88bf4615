/*
 * Shows one help entry with a property's name, description and the main player's current value,
 * all taken from the GameBasePropertyInfo passed in; SetData shows the entry and Hide hides it.
 */
using UnityEngine;

public class Item_RoleProHelp : MonoBehaviour
{
	private UILabel labInfo;

	private UILabel LabDesc;

	private UILabel labValue;

	private bool bInit;

	private void InitComponent()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.labInfo = base.transform.FindChild("LabPropertyInfo").GetComponent<UILabel>();
		this.LabDesc = base.transform.FindChild("LabPropertyDesc").GetComponent<UILabel>();
		this.labValue = base.transform.FindChild("LabPropertyValue").GetComponent<UILabel>();
	}

	public void SetData(GameBasePropertyInfo gbpi)
	{
		this.InitComponent();
		this.labInfo.text = UnitySingleton<DataManager>.Instance.GetString(gbpi.NameIndex);
		this.LabDesc.text = UnitySingleton<DataManager>.Instance.GetString(gbpi.DescIndex);
		// Unlike the other property rows, FloatScale applies to every float value here, and
		// non-percent floats use default formatting with no fixed decimals.
		if (gbpi.ServerAddID > 0)
		{
			if (gbpi.isFloat == 1)
			{
				float playerFightPropertyF = gbpi.FloatScale * UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightPropertyF(gbpi.ServerAddID);
				this.labValue.text = ((gbpi.ShowPercent != 1) ? playerFightPropertyF.ToString() : playerFightPropertyF.ToString("P1"));
			}
			else
			{
				this.labValue.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightProperty(gbpi.ServerAddID).ToString();
			}
		}
		if (gbpi.ServerAddID2 > 0)
		{
			// A second server id turns the value into a range joined by a dash.
			this.labValue.text += "-";
			if (gbpi.isFloat == 1)
			{
				float playerFightPropertyF2 = gbpi.FloatScale * UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightPropertyF(gbpi.ServerAddID2);
				this.labValue.text += ((gbpi.ShowPercent != 1) ? playerFightPropertyF2.ToString() : playerFightPropertyF2.ToString("P1"));
			}
			else
			{
				this.labValue.text += UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightProperty(gbpi.ServerAddID2).ToString();
			}
		}
		// SetData also makes the entry visible, so callers need no separate show step.
		base.gameObject.SetActive(true);
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}
}
