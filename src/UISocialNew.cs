using UnityEngine;

/// <summary>
/// Social window. SelectType is the list shown: 1 friends, 2 recent contacts, 3 foes, 4 blocked.
/// </summary>
public class UISocialNew : MonoBehaviour
{
    public static int SelectType = 1;

    /// <summary>
    /// A click on a row opens the contact popup for that row's person, typed by the list shown.
    /// </summary>
    public void _OnClick(string name)
    {
        UIChat1To1 row = transform.FindChild(name).GetComponent<UIChat1To1>();
        transform.FindChild("ChatInfo").GetComponent<UIChatInfo>().Show(SelectType, row.info);
    }
}
