using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One dan goal row of the season window: the dan (its icon is "Dan_" + dan id) and the goods for
/// ending the season in it.
/// </summary>
public class Item_MBGlory : MonoBehaviour
{
    private UISprite sprDan;
    private List<Item_Good> listGoods = new List<Item_Good>();

    private bool bInit = false;

    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        sprDan = transform.FindChild("Sprite_Dan").GetComponent<UISprite>();
        // Reward slots are the Item_Goods children, in child order.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name.StartsWith("Item_Goods"))
            {
                listGoods.Add(transform.GetChild(i).GetComponent<Item_Good>());
            }
        }
    }

    public void SetData(KFSeaDanTarget t)
    {
        Init();
        sprDan.spriteName = "Dan_" + t.DanID;
        for (int i = 0; i < listGoods.Count; i++)
        {
            if (i < t.goods.Count)
            {
                listGoods[i].gameObject.SetActive(true);
                listGoods[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(t.goods[i].Index), t.goods[i].Count, false);
            }
            else
            {
                listGoods[i].gameObject.SetActive(false);
            }
        }
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
