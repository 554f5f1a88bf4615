/*
 * Displays one mail row. SetData binds the child widgets on first use and fills the send time,
 * title, read-state icon and attachment marker from a MailInfo. SetEmpty hides the row's content.
 * Vertical drag distance, summed between drag start and release, pages the mail list through
 * UIMailPanel.UpdatePage.
 */
using UnityEngine;

public class UIMailItem : MonoBehaviour
{
	const string read_icon = "mail_open";
	const string unread_icon = "mail_close";

	UISprite ui_state;
	UISprite ui_fujian;
	UILabel labName;
	UILabel labTime;
	GameObject go;
	MailInfo info;

	public uint MailID;

	float DragY;
	bool IsDrag;

	bool bInit = false;

	bool canMove = true;

	public void OnDragStart()
	{
		IsDrag = true;
		canMove = true;
	}

	public void OnDrag(Vector2 detail)
	{
		if (canMove)
		{
			DragY += detail.y;
		}
	}

	void OnPress(bool isPressed)
	{
		if (!isPressed && IsDrag)
		{
			IsDrag = false;
			// On release after a drag, a DragY of 15 calls UpdatePage(1) and -15 calls
			// UpdatePage(-1); anything within ±10 does nothing. DragY is then zeroed for the next
			// drag.
			if (DragY > 10f)
			{
				UIMailPanel.UpdatePage(1);
			}
			if (DragY < -10f)
			{
				UIMailPanel.UpdatePage( -1);
			}
			DragY = 0;
		}
	}

	private void Init()
	{
		if (bInit)
			return;
		bInit = true;
		go = transform.FindChild("go").gameObject;
		labTime = go.transform.FindChild("lab1").GetComponent<UILabel>();
		labName = go.transform.FindChild("labName").GetComponent<UILabel>();
		ui_fujian = go.transform.FindChild("bg_fujian").GetComponent<UISprite>();
		ui_state = go.transform.FindChild("bg_state").GetComponent<UISprite>();
	}

	public void SetEmpty()
	{
		Init();
		go.SetActive(false);
		info = null;
		MailID = 0;
	}
	public void SetData(MailInfo info)
	{
		Init();
		this.info = info;
		if (info != null)
		{
			MailID = info.mailid;
			go.SetActive(true);
			labTime.text = info.szsendtime;
			// A nonzero titlestrid looks up a localized title, passing sztitle along with it; zero
			// uses sztitle directly.
			if (info.titlestrid != 0)
			{
				labName.text = UnitySingleton<DataManager>.Instance.GetString((int)info.titlestrid, info.sztitle);
			}
			else
			{
				labName.text = info.sztitle;
			}
			if (info.nState == 1)
			{
				ui_state.spriteName = unread_icon;
			}
			else
			{
				ui_state.spriteName = read_icon;
			}
			ui_state.MakePixelPerfect();
			SetFujianState(info.accessory);
		}
	}

	public void SetFujianState(uint state)
	{
		ui_fujian.enabled = (state == 1);
	}

	public void SetRead(Transform tr)
	{
		if (tr != null)
		{
			// Reparents the given transform under the row content at a fixed offset and shows it,
			// then switches the icon to read.
			tr.parent = go.transform;
			tr.localScale = Vector3.one;
			tr.localPosition = new Vector3(-145, 36, 0);
			tr.gameObject.SetActive(true);
		}
		ui_state.spriteName = read_icon;
		ui_state.MakePixelPerfect();
	}

	public void SetGetState()
	{
	}
}
