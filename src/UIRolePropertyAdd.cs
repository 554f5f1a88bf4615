using UnityEngine;

/// <summary>
/// Add-point page of the attributes panel: the points left to spend and one Item_RPA row per
/// property.
/// </summary>
public class UIRolePropertyAdd : MonoBehaviour
{
    private UILabel labPoint;
    private Item_RPA[] items;
    private bool bInit = false;

    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labPoint = transform.FindChild("Label_Point").GetComponent<UILabel>();
        items = gameObject.GetComponentsInChildren<Item_RPA>(true);
    }

    public void Show()
    {
        Init();
        labPoint.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.SurplusPropPoint.ToString();
        for (int i = 0; i < items.Length; i++)
        {
            items[i].InitData();
        }
        gameObject.SetActive(true);
    }
}
