using UnityEngine;

/// <summary>
/// Add-point page of the attributes panel: the points left to spend, one Item_RPA row per
/// property, and Item_RolePropertyAdd rows for the properties the points raise.
/// </summary>
public class UIRolePropertyAdd : MonoBehaviour
{
    private UILabel labPoint;
    private Item_RPA[] items;
    private Item_RolePropertyAdd[] proItems;
    private bool bInit = false;

    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labPoint = transform.FindChild("Label_Point").GetComponent<UILabel>();
        items = gameObject.GetComponentsInChildren<Item_RPA>(true);
        proItems = gameObject.GetComponentsInChildren<Item_RolePropertyAdd>(true);
    }

    public void Show()
    {
        Init();
        labPoint.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.SurplusPropPoint.ToString();
        for (int i = 0; i < items.Length; i++)
        {
            items[i].InitData();
        }
        for (int i = 0; i < proItems.Length; i++)
        {
            proItems[i].InitData();
        }
        gameObject.SetActive(true);
    }
}
