using UnityEngine;

/// <summary>
/// The help text popup of UIManager.ShowHelp.
/// </summary>
public class UIHelp : MonoBehaviour
{
    public void _OnClick(string btnName)
    {
        if (btnName == "Btn_Close")
        {
            gameObject.SetActive(false);
        }
    }
}
