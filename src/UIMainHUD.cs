using UnityEngine;

/// <summary>
/// The main HUD window that App opens; it holds the top-right bar.
/// </summary>
public class UIMainHUD : UIWindow
{
    private UITopRight_Btn topRight;

    public override void InitUI()
    {
        topRight = transform.FindChild("UITopRight_Btn").GetComponent<UITopRight_Btn>();
        topRight.InitUI();
        base.InitUI();
    }

    /// <summary>
    /// The top-right bar of the HUD; null until the HUD has opened.
    /// </summary>
    public static UITopRight_Btn GetTopRight()
    {
        GameObject hud = UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIMainHUD);
        return hud == null ? null : hud.GetComponent<UIMainHUD>().topRight;
    }

    public override void Show()
    {
        base.Show();
        topRight.Show();
    }
}
