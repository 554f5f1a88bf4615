/*
 * Runs the role screen's tab bar and switches between child windows (property, medal, fashion,
 * ride, shenghen, shengwu), closing the previous child as each new one opens. OpenUIByType marks a
 * request pending, registers OnUIOpen as the open callback with UIManager and opens the child.
 * OnUIOpen then closes the old child, records the new type and clears the pending flag. All tab
 * state is static, so SetGoWayInfo can pick the tab and sub id before the window is shown. Update
 * handles the static flags bSetCheck, willCloseThis and bRefreshRedTip once each on the next frame
 * after they are raised.
 */
using UnityEngine;

public class UIRoleMainCtrl : UIWindow
{
	private Transform tranCheck;

	/// <summary>
	/// Raised from outside; Update clears it and hides this window on the next frame.
	/// </summary>
	public static bool willCloseThis;

	/// <summary>
	/// Raised from outside; Update clears it and redraws the tab red dots on the next frame.
	/// </summary>
	public static bool bRefreshRedTip;

	private GameObject objMedalTip;

	private GameObject objPropertyTip;

	private GameObject objRideTip;

	private GameObject objFashionRed;

	private GameObject objSHTip;

	private GameObject objSwTip;

	/// <summary>
	/// Guards InitComponent so the child lookups run once; SetRedTip does nothing until it is true.
	/// </summary>
	private bool bInit;

	/// <summary>
	/// True from the moment OpenUIByType requests a child until OnUIOpen reports it open; while
	/// true, every further tab request is ignored.
	/// </summary>
	private static bool nowHaveUIOpen = false;

	/// <summary>
	/// UI id of the child most recently requested by OpenUIByType, or 0; Hide closes that window
	/// when it is nonzero.
	/// </summary>
	private static int curOpenUIID = 0;

	/// <summary>
	/// Child type currently shown, Unknow meaning none; OpenUIByType ignores a request for this
	/// same type.
	/// </summary>
	private static EMainUIType curShowType = EMainUIType.Unknow;

	/// <summary>
	/// Tab to open on the next Show; Show falls back to the property tab when this is Unknow and
	/// resets it after use.
	/// </summary>
	public static EMainUIType OpenUIOnShow = EMainUIType.Unknow;

	/// <summary>
	/// Sub id handed to the property, medal or ride child by OpenUIByType, which then resets it to
	/// 0.
	/// </summary>
	private static int sub_type_id = 0;

	/// <summary>
	/// Raised by OnUIOpen so Update moves the checkmark on the next frame.
	/// </summary>
	private static bool bSetCheck = false;

	internal static void SetGoWayInfo(GoWayInfo info)
	{
		// Stores the target for the next Show rather than opening anything now; SpecialType is
		// cast straight to EMainUIType.
		UIRoleMainCtrl.OpenUIOnShow = (EMainUIType)info.SpecialType;
		UIRoleMainCtrl.sub_type_id = info.SpecialType2;
	}

	public override void InitUI()
	{
		// Children are looked up before the base initialisation runs.
		this.InitComponent();
		base.InitUI();
	}

	public static void SetGoWayInfo()
	{
	}

	/// <summary>
	/// Does nothing until InitComponent has run, because the dot objects are still null before then.
	/// </summary>
	private void SetRedTip()
	{
		if (this.bInit)
		{
			this.objMedalTip.SetActive(UIMedal.HaveRedTip);
			this.objRideTip.SetActive(UIRideSystem.HaveRedTip);
			this.objPropertyTip.SetActive(UIRoleProperty.HaveRedTip);
			this.objFashionRed.SetActive(UIRoleFashion.HaveRedTip);
			// SetAllCheckRed refreshes shenghen's red state before HaveRedTip is read, and the
			// last two dots also stay hidden unless function 99 or 104 passes FunctionCanUse.
			UIshenghen.SetAllCheckRed();
			this.objSHTip.SetActive(UIshenghen.HaveRedTip && UnitySingleton<DataManager>.Instance.FunctionCanUse(99, false));
			this.objSwTip.SetActive(UIShengwu.HaveRedTip() && UnitySingleton<DataManager>.Instance.FunctionCanUse(104, false));
		}
	}

	private void InitComponent()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		// Each path must exist in the prefab, because .gameObject is read directly on the lookup
		// result.
		this.tranCheck = base.transform.FindChild("Checkmark");
		this.objMedalTip = base.transform.FindChild("Toggles/ToggleMedal/sprRedTip").gameObject;
		this.objPropertyTip = base.transform.FindChild("Toggles/ToggleProperty/sprRedTip").gameObject;
		this.objRideTip = base.transform.FindChild("Toggles/ToggleRide/sprRedTip").gameObject;
		this.objFashionRed = base.transform.FindChild("Toggles/ToggleWardrobe/sprRedTip").gameObject;
		this.objSHTip = base.transform.FindChild("Toggles/Toggleshenghen/sprRedTip").gameObject;
		this.objSwTip = base.transform.FindChild("Toggles/Toggleshengwu/sprRedTip").gameObject;
	}

	private void ShowLockState()
	{
		// A lock icon shows wherever FunctionCanUse fails; ids 24, 34, 59, 99 and 104 are the same
		// ones _OnClick checks for these toggles.
		base.transform.FindChild("Toggles/ToggleRide/Lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(24, false));
		base.transform.FindChild("Toggles/ToggleMedal/Lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(34, false));
		base.transform.FindChild("Toggles/ToggleWardrobe/Lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(59, false));
		base.transform.FindChild("Toggles/Toggleshenghen/Lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(99, false));
		base.transform.FindChild("Toggles/Toggleshengwu/Lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(104, false));
	}

	public override void Hide()
	{
		// Order matters: hide the item price tip, close the shown child together with the package
		// window, close curOpenUIID's window if nonzero, then clear the static state so the next
		// Show starts from no tab.
		UnitySingleton<UIManager>.Instance.HideItemPrice();
		UIRoleMainCtrl.CloseCurUI(true);
		if (UIRoleMainCtrl.curOpenUIID != 0)
		{
			UnitySingleton<UIManager>.Instance.CloseUIByID(UIRoleMainCtrl.curOpenUIID);
		}
		UIRoleMainCtrl.curShowType = EMainUIType.Unknow;
		UIRoleMainCtrl.nowHaveUIOpen = false;
		base.Hide();
	}

	public override void Show()
	{
		base.Show();
		this.ShowLockState();
		// Example: after SetGoWayInfo with the medal type, Show opens the medal tab once; the
		// reset below makes a later plain Show open the property tab.
		if (UIRoleMainCtrl.OpenUIOnShow == EMainUIType.Unknow)
		{
			UIRoleMainCtrl.OpenUIOnShow = EMainUIType.UIRoleProperty;
		}
		UIRoleMainCtrl.OpenUIByType(UIRoleMainCtrl.OpenUIOnShow);
		UIRoleMainCtrl.OpenUIOnShow = EMainUIType.Unknow;
		this.SetRedTip();
	}

	/// <summary>
	/// Called through the open event that OpenUIByType registers for UIID. It closes the previously
	/// shown child without the package window, marks the new type as shown (which also ends the
	/// pending state) and restores the default currency display.
	/// </summary>
	private static void OnUIOpen(int UIID)
	{
		if (UIRoleMainCtrl.curShowType != EMainUIType.Unknow)
		{
			UIRoleMainCtrl.CloseCurUI(false);
		}
		UIRoleMainCtrl.curOpenUIID = 0;
		switch ((UI_ID_NAME)UIID)
		{
		case UI_ID_NAME.UIRoleProperty:
			UIRoleMainCtrl.TypeUIIsOpen(EMainUIType.UIRoleProperty);
			UnitySingleton<UIManager>.Instance.SetDefaultCurrency();
			break;
		case UI_ID_NAME.UIFashion:
			UIRoleMainCtrl.TypeUIIsOpen(EMainUIType.UIFashion);
			UnitySingleton<UIManager>.Instance.SetDefaultCurrency();
			break;
		case UI_ID_NAME.UIRideSystem:
			UIRoleMainCtrl.TypeUIIsOpen(EMainUIType.UIRide);
			UnitySingleton<UIManager>.Instance.SetDefaultCurrency();
			break;
		case UI_ID_NAME.UIMedal:
			UIRoleMainCtrl.TypeUIIsOpen(EMainUIType.UIMedel);
			UnitySingleton<UIManager>.Instance.SetDefaultCurrency();
			break;
		case UI_ID_NAME.UIShenghen:
			UIRoleMainCtrl.TypeUIIsOpen(EMainUIType.UIShengHen);
			UnitySingleton<UIManager>.Instance.SetDefaultCurrency();
			break;
		case UI_ID_NAME.UIShengWu:
			UIRoleMainCtrl.TypeUIIsOpen(EMainUIType.UIShengwu);
			UnitySingleton<UIManager>.Instance.SetDefaultCurrency();
			break;
		}
		// The checkmark is an instance object, so this static callback only raises a flag and
		// Update calls SetCheck.
		UIRoleMainCtrl.bSetCheck = true;
	}

	/// <summary>
	/// Closes the child named by curShowType but leaves curShowType unchanged; callers set it
	/// afterward. The ride child goes through CloseWindowByID with false, the others through
	/// CloseUIByID.
	/// </summary>
	private static void CloseCurUI(bool closePackage = false)
	{
		switch (UIRoleMainCtrl.curShowType)
		{
		case EMainUIType.UIRoleProperty:
			UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIRoleProperty);
			break;
		case EMainUIType.UIMedel:
			UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIMedal);
			break;
		case EMainUIType.UIFashion:
			UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIFashion);
			break;
		case EMainUIType.UIRide:
			UnitySingleton<UIManager>.Instance.CloseWindowByID(UI_ID_NAME.UIRideSystem, false);
			break;
		case EMainUIType.UIShengHen:
			UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIShenghen);
			break;
		case EMainUIType.UIShengwu:
			UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIShengWu);
			break;
		}
		// Only Hide passes true, so switching tabs keeps the package window open.
		if (closePackage)
		{
			UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIPackage);
		}
	}

    /// <summary>
    /// Locked tabs are rejected by FunctionCanUse called with true; the property tab has no check.
    /// </summary>
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_CloseUI":
                this.Hide();
                return;

            case "ToggleProperty":
            	UIRoleMainCtrl.OpenUIByType(EMainUIType.UIRoleProperty);
            	break;
            	
            case "ToggleMedal":
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse(34, true))
                {
                	UIRoleMainCtrl.OpenUIByType(EMainUIType.UIMedel);
                }
                break;
            
            case "ToggleWardrobe":
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse(59, true))
                {
                	UIRoleMainCtrl.OpenUIByType(EMainUIType.UIFashion);
                }
                break;
            
            case "ToggleRide":
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse(24, true))
                {
                	UIRoleMainCtrl.OpenUIByType(EMainUIType.UIRide);
                }
                break;
            
            case "Toggleshenghen":
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse(99, true))
                {
                	UIRoleMainCtrl.OpenUIByType(EMainUIType.UIShengHen);
                }
                break;
            
            case "Toggleshengwu":
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse(104, true))
                {
                    UIRoleMainCtrl.OpenUIByType(EMainUIType.UIShengwu);
                }
                break;
        }
    }

    /// <summary>
    /// Returns at once when the type is already shown or another request is pending, so repeated
    /// clicks cannot stack two opens. Otherwise it marks the request pending, registers OnUIOpen
    /// for the child's UI id, opens the child and records that id.
    /// </summary>
    public static void OpenUIByType(EMainUIType type)
	{
		if (type == UIRoleMainCtrl.curShowType || UIRoleMainCtrl.nowHaveUIOpen)
		{
			return;
		}
		UIRoleMainCtrl.nowHaveUIOpen = true;
		switch (type)
		{
		case EMainUIType.UIRoleProperty:
			UnitySingleton<UIManager>.Instance.AddOpenEvent((int)UI_ID_NAME.UIRoleProperty, new OnUIOpenEventHandler(UIRoleMainCtrl.OnUIOpen));
			// Property, medal and ride receive sub_type_id before Open and then reset it to 0;
			// fashion, shenghen and shengwu leave it as it is.
			UIRoleProperty.sub_type_id = UIRoleMainCtrl.sub_type_id;
			UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRoleProperty);
			UIRoleMainCtrl.curOpenUIID = (int)UI_ID_NAME.UIRoleProperty;
			UIRoleMainCtrl.sub_type_id = 0;
			break;
		case EMainUIType.UIMedel:
			UnitySingleton<UIManager>.Instance.AddOpenEvent((int)UI_ID_NAME.UIMedal, new OnUIOpenEventHandler(UIRoleMainCtrl.OnUIOpen));
			// For the medal child the sub id becomes NowMedalID, cast to uint.
			UIMedal.NowMedalID = (uint)UIRoleMainCtrl.sub_type_id;
			UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIMedal);
			UIRoleMainCtrl.curOpenUIID = (int)UI_ID_NAME.UIMedal;
			UIRoleMainCtrl.sub_type_id = 0;
			break;
		case EMainUIType.UIRide:
			UIRideSystem.sub_type_id = UIRoleMainCtrl.sub_type_id;
			UnitySingleton<UIManager>.Instance.AddOpenEvent((int)UI_ID_NAME.UIRideSystem, new OnUIOpenEventHandler(UIRoleMainCtrl.OnUIOpen));
			UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRideSystem);
			UIRoleMainCtrl.curOpenUIID = (int)UI_ID_NAME.UIRideSystem;
			UIRoleMainCtrl.sub_type_id = 0;
			break;
		case EMainUIType.UIFashion:
			UnitySingleton<UIManager>.Instance.AddOpenEvent((int)UI_ID_NAME.UIFashion, new OnUIOpenEventHandler(UIRoleMainCtrl.OnUIOpen));
			UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIFashion);
			UIRoleMainCtrl.curOpenUIID = (int)UI_ID_NAME.UIFashion;
			break;
		case EMainUIType.UIShengHen:
			UnitySingleton<UIManager>.Instance.AddOpenEvent((int)UI_ID_NAME.UIShenghen, new OnUIOpenEventHandler(UIRoleMainCtrl.OnUIOpen));
			UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIShenghen);
			UIRoleMainCtrl.curOpenUIID = (int)UI_ID_NAME.UIShenghen;
			break;
		case EMainUIType.UIShengwu:
			UnitySingleton<UIManager>.Instance.AddOpenEvent((int)UI_ID_NAME.UIShengWu, new OnUIOpenEventHandler(UIRoleMainCtrl.OnUIOpen));
			UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIShengWu);
			UIRoleMainCtrl.curOpenUIID = (int)UI_ID_NAME.UIShengWu;
			break;
		}
	}

	/// <summary>
	/// Only OnUIOpen calls this, ending the pending state that OpenUIByType began.
	/// </summary>
	private static void TypeUIIsOpen(EMainUIType type)
	{
		UIRoleMainCtrl.nowHaveUIOpen = false;
		UIRoleMainCtrl.curShowType = type;
	}

	/// <summary>
	/// Places the checkmark beside the active toggle at x -550, with y equal to 230 minus a row
	/// index times 90. The row index is the enum's integer value plus a per-type offset; for
	/// example, a value of 3 with offset -1 gives 230 - 2*90 = 50. When curShowType is not above
	/// Unknow in integer order, the checkmark is hidden.
	/// </summary>
	private void SetCheck()
	{
		if (UIRoleMainCtrl.curShowType > EMainUIType.Unknow)
		{
			this.tranCheck.gameObject.SetActive(true);
			switch (UIRoleMainCtrl.curShowType)
			{
			case EMainUIType.UIRoleProperty:
				this.tranCheck.localPosition = new Vector3(-550f, 230 - ((int)UIRoleMainCtrl.curShowType - 1) * 90, 0f);
				break;
			case EMainUIType.UIFashion:
				this.tranCheck.localPosition = new Vector3(-550f, 230 - ((int)UIRoleMainCtrl.curShowType + 1) * 90, 0f);
				break;
			case EMainUIType.UIRide:
				this.tranCheck.localPosition = new Vector3(-550f, 230 - ((int)UIRoleMainCtrl.curShowType - 2) * 90, 0f);
				break;
			case EMainUIType.UIMedel:
				this.tranCheck.localPosition = new Vector3(-550f, 230 - ((int)UIRoleMainCtrl.curShowType - 2) * 90, 0f);
				break;
			case EMainUIType.UIShengHen:
				this.tranCheck.localPosition = new Vector3(-550f, 230 - ((int)UIRoleMainCtrl.curShowType - 1) * 90, 0f);
				break;
			case EMainUIType.UIShengwu:
				this.tranCheck.localPosition = new Vector3(-550f, 230 - ((int)UIRoleMainCtrl.curShowType - 1) * 90, 0f);
				break;
			}
		}
		else
		{
			this.tranCheck.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Each flag is cleared before its action runs, so every raise is handled exactly once.
	/// </summary>
	private void Update()
	{
		if (UIRoleMainCtrl.bSetCheck)
		{
			UIRoleMainCtrl.bSetCheck = false;
			this.SetCheck();
		}
		if (UIRoleMainCtrl.willCloseThis)
		{
			UIRoleMainCtrl.willCloseThis = false;
			this.Hide();
		}
		if (UIRoleMainCtrl.bRefreshRedTip)
		{
			UIRoleMainCtrl.bRefreshRedTip = false;
			this.SetRedTip();
		}
	}
}
