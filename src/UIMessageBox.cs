/*
 * Shows one prompt and reports the answer: Show stores the dispose type and callback and clears
 * the check state, each Btn_Check click flips it, and OK or Cancel hides the box and passes type,
 * check state and button to the callback.
 */
using UnityEngine;

/// <summary>
/// The message box of UIManager.ShowMyMessageTip: text, an optional check box, OK and Cancel.
/// </summary>
public class UIMessageBox : MonoBehaviour
{
    private MessageDisposType disposType;
    private MessageTipCallback callback;
    private bool bCheck = false;

    public void Show(bool showCheck, string text, MessageDisposType type, MessageTipCallback cb)
    {
        disposType = type;
        callback = cb;
        // Cleared along with its mark, so a tick left from the previous prompt is not reported.
        bCheck = false;
        transform.FindChild("Label_Text").GetComponent<UILabel>().text = text;
        transform.FindChild("Btn_Check").gameObject.SetActive(showCheck);
        transform.FindChild("Btn_Check/CheckMark").gameObject.SetActive(false);
    }

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Check":
                bCheck = !bCheck;
                transform.FindChild("Btn_Check/CheckMark").gameObject.SetActive(bCheck);
                break;
            case "Btn_OK":
                Answer(EBtnType.OK);
                break;
            case "Btn_Cancel":
                Answer(EBtnType.Cancel);
                break;
        }
    }

    private void Answer(EBtnType btn)
    {
        gameObject.SetActive(false);
        if (callback != null)
        {
            // bCheck is true here only after an odd number of Btn_Check clicks since Show.
            callback(disposType, bCheck, btn);
        }
    }
}
