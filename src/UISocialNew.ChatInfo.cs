/*
 * Shows a chat partner header. Show binds the child widgets once, keeps the given role info,
 * writes its name and level, and lights only the one relation marker for types 1 to 4; any other
 * type shows none. Hide only deactivates the object.
 */
using UnityEngine;

public class UIChatInfo : MonoBehaviour
{
	UILabel lab;
	UILabel labLV;
	GameObject objHY;
	GameObject objLXR;
	GameObject objHMD;
	GameObject objCR;
	UISprite IconLv;

	bool binit = false;

	/// <summary>
	/// Show replaces this with the passed object itself, so later changes to that object show
	/// through info.
	/// </summary>
	public UIChatRoleInfo info = new UIChatRoleInfo();

	private void Init()
	{
		if (binit)
			return;

		binit = true;

		lab = transform.FindChild("pName").GetComponent<UILabel>();
		labLV = transform.FindChild("pLevel").GetComponent<UILabel>();
		objHY = transform.FindChild("HY").gameObject;
		objLXR = transform.FindChild("LXR").gameObject;
		objCR = transform.FindChild("CR").gameObject;
		objHMD = transform.FindChild("HMD").gameObject;
		IconLv = transform.FindChild("IconLv").GetComponent<UISprite>();
	}
	private void HideAll()
	{
		objHY.SetActive(false);
		objLXR.SetActive(false);
		objCR.SetActive(false);
		objHMD.SetActive(false);
	}
	public void Show(int type,UIChatRoleInfo pinfo)
	{
		Init();

		info = pinfo;

		lab.text = info.pname;
	
		Helper.ShowSupremeLvIconPos(info.lv, labLV, IconLv, "Lv.");

		HideAll();
		switch (type)
		{
			case 1:
				objHY.SetActive(true);
				break;
			case 2:
				objLXR.SetActive(true);
				break;
			case 3:
				objCR.SetActive(true);
				break;
			case 4:
				objHMD.SetActive(true);
				break;
		}

		this.gameObject.SetActive(true);
	}
	public void Hide()
	{
		this.gameObject.SetActive(false);
	}
}
