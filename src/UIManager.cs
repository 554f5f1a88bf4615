/*
 * Takes window opens as a queue and carries them out in Update. Each view loads from Resources
 * once, goes under a root made on first use, and is cached by id. A new window gets its id and
 * InitUI before Show, and a view without a UIWindow is only activated. Handlers registered for an
 * id run after its next showing and are then dropped. Closing goes through the window's Hide, or
 * through deactivation plus OnWindowHide, which reopens a window recorded by SetUIReOpenData.
 * Popups are found by name under the root and reused.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens windows by UI_ID_NAME from their views (Resources/UI/NAME) under UIRoot. A window loads on the
/// frame after Open, then gets InitUI (once), Show and the one-shot open events registered for its id.
/// </summary>
public class UIManager : UnitySingleton<UIManager>
{
    public static float TimeForNPG = 0f;
    public object SelectObject;

    private GameObject uiRoot;
    private Dictionary<UI_ID_NAME, GameObject> uiList = new Dictionary<UI_ID_NAME, GameObject>();
    private List<UI_ID_NAME> pendingOpen = new List<UI_ID_NAME>();
    private Dictionary<int, List<OnUIOpenEventHandler>> openEvents = new Dictionary<int, List<OnUIOpenEventHandler>>();
    /// <summary>
    /// Static, with one entry per closing window: a second SetUIReOpenData for the same "to"
    /// replaces the earlier "from".
    /// </summary>
    private static Dictionary<UI_ID_NAME, UI_ID_NAME> reOpenList = new Dictionary<UI_ID_NAME, UI_ID_NAME>();

    private GameObject UIRoot
    {
        get
        {
            // Unity's null check also covers a destroyed root, so a new one is made then.
            if (uiRoot == null)
            {
                uiRoot = new GameObject("UIRoot");
            }
            return uiRoot;
        }
    }

    /// <summary>
    /// Closing "to" reopens "from".
    /// </summary>
    public static void SetUIReOpenData(UI_ID_NAME from, UI_ID_NAME to, object param = null)
    {
        reOpenList[to] = from;
    }

    public void AddOpenEvent(int uiId, OnUIOpenEventHandler handler)
    {
        if (!openEvents.ContainsKey(uiId))
        {
            openEvents[uiId] = new List<OnUIOpenEventHandler>();
        }
        openEvents[uiId].Add(handler);
    }

    public void Open(UI_ID_NAME id)
    {
        // Duplicates are ignored, so a window opened twice in one frame loads and shows once.
        if (!pendingOpen.Contains(id))
        {
            pendingOpen.Add(id);
        }
    }

    void Update()
    {
        // The new-player gift's time left runs down with game time.
        if (TimeForNPG > 0f)
        {
            // Can end slightly below zero, e.g. 0.01 left and a 0.016 frame gives -0.006, after
            // which it stops changing.
            TimeForNPG -= Time.deltaTime;
        }
        // Drains the whole queue in request order; an Open made during LoadAndShow, for instance
        // by an open handler, is appended and handled in this same loop.
        while (pendingOpen.Count > 0)
        {
            UI_ID_NAME id = pendingOpen[0];
            pendingOpen.RemoveAt(0);
            LoadAndShow(id);
        }
    }

    private void LoadAndShow(UI_ID_NAME id)
    {
        GameObject go = GetUIByID(id);
        bool bNew = go == null;
        if (bNew)
        {
            GameObject prefab = Resources.Load("UI/" + id) as GameObject;
            // Returning here skips the handlers, so they stay registered for a later open of this
            // id.
            if (prefab == null)
            {
                Debug.Log("UIManager: " + id + " belongs to the rest of the game and has no view here");
                return;
            }
            go = (GameObject)Object.Instantiate(prefab);
            go.name = id.ToString();
            go.transform.parent = UIRoot.transform;
            uiList[id] = go;
        }
        UIWindow window = go.GetComponent<UIWindow>();
        if (window == null)
        {
            go.SetActive(true);
        }
        else
        {
            // InitUI runs only when the view was just instantiated; a cached window only gets Show
            // again.
            if (bNew)
            {
                window.windowID = id;
                window.InitUI();
            }
            window.Show();
        }
        List<OnUIOpenEventHandler> handlers;
        if (openEvents.TryGetValue((int)id, out handlers))
        {
            // The list is removed before the calls, so a handler that registers again for this id
            // waits for the next opening.
            openEvents.Remove((int)id);
            foreach (OnUIOpenEventHandler handler in handlers)
            {
                handler((int)id);
            }
        }
    }

    public GameObject GetUIByID(UI_ID_NAME id)
    {
        GameObject go;
        // Unity's overloaded != treats a destroyed object as null, so its stale entry is reported
        // as absent and the next open loads it anew.
        if (uiList.TryGetValue(id, out go) && go != null)
        {
            return go;
        }
        return null;
    }

    /// <summary>
    /// Open and shown.
    /// </summary>
    public bool HasThisUI(UI_ID_NAME id)
    {
        GameObject go = GetUIByID(id);
        return go != null && go.activeSelf;
    }

    public void ShowUIByID(UI_ID_NAME id)
    {
        Open(id);
    }

    public void HideUIByID(UI_ID_NAME id)
    {
        GameObject go = GetUIByID(id);
        if (go != null)
        {
            go.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the window through its own Hide, or drops an open still pending.
    /// </summary>
    public void CloseUIByID(UI_ID_NAME id)
    {
        // A queued open and its waiting handlers are cancelled even when nothing is on screen.
        pendingOpen.Remove(id);
        openEvents.Remove((int)id);
        GameObject go = GetUIByID(id);
        // A window that is hidden or was never loaded gets neither Hide nor a reopen.
        if (go == null || !go.activeSelf)
        {
            return;
        }
        UIWindow window = go.GetComponent<UIWindow>();
        if (window != null)
        {
            window.Hide();
        }
        else
        {
            go.SetActive(false);
            // Without a UIWindow, this call does the reopen that Hide would otherwise trigger.
            OnWindowHide(id);
        }
    }

    public void CloseUIByID(int id)
    {
        CloseUIByID((UI_ID_NAME)id);
    }

    public void CloseWindowByID(UI_ID_NAME id, bool b)
    {
        CloseUIByID(id);
    }

    /// <summary>
    /// Called by UIWindow.Hide: a window set to come back after this one is reopened.
    /// </summary>
    public void OnWindowHide(UI_ID_NAME id)
    {
        UI_ID_NAME from;
        if (reOpenList.TryGetValue(id, out from))
        {
            // The entry is removed first, so each pair reopens once: after SetUIReOpenData(A, B),
            // closing B queues A, and closing B later does nothing more.
            reOpenList.Remove(id);
            Open(from);
        }
    }

    public void OpenRecharge()
    {
        Open(UI_ID_NAME.UIRechargeSystem);
    }

    public void OpenRank(ERANKLIST type)
    {
        Open(UI_ID_NAME.UIRank);
    }

    public void ShowTip(TIPS_TYPE type, string text)
    {
        // There is one UITip popup, so a new tip overwrites the previous text.
        GetPopup("UITip").transform.FindChild("Label_Text").GetComponent<UILabel>().text = text;
    }

    public void ShowHelp(int textId, int titleId, NGUIText.Alignment align = NGUIText.Alignment.Automatic)
    {
        ShowHelp(UnitySingleton<DataManager>.Instance.GetString(textId), titleId, align);
    }

    public void ShowHelp(string text, int titleId, NGUIText.Alignment align)
    {
        GameObject go = GetPopup("UIHelp");
        go.transform.FindChild("Label_Title").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(titleId);
        go.transform.FindChild("Label_Text").GetComponent<UILabel>().text = text;
    }

    /// <summary>
    /// Tells which goods the player lacks.
    /// </summary>
    public void ShowNoGoodTip(int goodsIndex, int num, object extra = null)
    {
        Goods goods = UnitySingleton<GoodsManager>.Instance.GetGoods(goodsIndex);
        // String 100001 gets the goods name, or the bare index when GoodsManager returns no goods,
        // e.g. "7".
        ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100001, goods != null ? goods.name : goodsIndex.ToString()));
    }

    public void ShowMyMessageTip(MessageTipType tipType, int textId, MessageDisposType dispose, MessageTipCallback cb)
    {
        ShowMyMessageTip(tipType, UnitySingleton<DataManager>.Instance.GetString(textId), dispose, cb);
    }

    /// <summary>
    /// A box with the text, OK and Cancel; TipCanel adds the "do not ask again" check box.
    /// </summary>
    public void ShowMyMessageTip(MessageTipType tipType, string text, MessageDisposType dispose, MessageTipCallback cb)
    {
        // The same UIMessageBox object serves every call.
        GetPopup("UIMessageBox").GetComponent<UIMessageBox>().Show(tipType == MessageTipType.TipCanel, text, dispose, cb);
    }

    // The item price popup, the currency bar, the equipment and activity windows and the NPC head
    // belong to the rest of the game.
    public void HideItemPrice()
    {
        Debug.Log("UIManager: the item price popup belongs to the rest of the game");
    }

    public void SetDefaultCurrency()
    {
        Debug.Log("UIManager: the currency bar belongs to the rest of the game");
    }

    public void ShowEquipmentUI(EquipUIType type)
    {
        Debug.Log("UIManager: the equipment window (" + type + ") belongs to the rest of the game");
    }

    public void ShowGameActive(UIGACITVE_TYPE type)
    {
        Debug.Log("UIManager: the activity window (" + type + ") belongs to the rest of the game");
    }

    public void ShowNPCHead()
    {
        Debug.Log("UIManager: the NPC head belongs to the rest of the game");
    }

    private GameObject GetPopup(string name)
    {
        // Looks only at direct children of the root with that exact name.
        Transform popup = UIRoot.transform.FindChild(name);
        if (popup == null)
        {
            GameObject go = (GameObject)Object.Instantiate(Resources.Load("UI/" + name));
            go.name = name;
            go.transform.parent = UIRoot.transform;
            popup = go.transform;
        }
        // Activated on every call, so a popup hidden by its own close button, as UIHelp does,
        // shows again.
        popup.gameObject.SetActive(true);
        return popup.gameObject;
    }
}
