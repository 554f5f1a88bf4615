using UnityEngine;

/// <summary>
/// Property help page of the attributes panel: row i (0-based) explains property i + 1 of the
/// property table; rows with no property are hidden.
/// </summary>
public class UIRolePropertyHelp : MonoBehaviour
{
    private Item_RoleProHelp[] items;
    private bool bInit = false;

    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        items = gameObject.GetComponentsInChildren<Item_RoleProHelp>(true);
    }

    public void Show()
    {
        Init();
        for (int i = 0; i < items.Length; i++)
        {
            GameBasePropertyInfo info = UnitySingleton<DataManager>.Instance.GetGameBaseProInfo(i + 1);
            if (info == null)
            {
                items[i].Hide();
            }
            else
            {
                items[i].SetData(info);
            }
        }
        gameObject.SetActive(true);
    }
}
