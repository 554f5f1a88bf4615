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

    public override void Show()
    {
        base.Show();
        topRight.Show();
    }
}
