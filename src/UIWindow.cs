using UnityEngine;

/// <summary>
/// Base of every window that UIManager opens. InitUI runs once after the view is loaded, Show on each open.
/// </summary>
public class UIWindow : MonoBehaviour
{
    public UI_ID_NAME windowID;

    public virtual void InitUI()
    {
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
        UnitySingleton<UIManager>.Instance.OnWindowHide(windowID);
    }
}
