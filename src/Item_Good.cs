using UnityEngine;

/// <summary>
/// One goods slot: icon, quality frame and count.
/// </summary>
public class Item_Good : MonoBehaviour
{
    /// <summary>
    /// Where the slot sits (Init): the kind of list and its 1-based position in it.
    /// </summary>
    public GoodsPosType posType;
    public int pos;

    private UISprite sprIcon;
    private UISprite sprQuality;
    private UILabel labNum;

    private bool bInit = false;

    private void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        sprIcon = transform.FindChild("Sprite_Icon").GetComponent<UISprite>();
        sprQuality = transform.FindChild("Sprite_Quality").GetComponent<UISprite>();
        labNum = transform.FindChild("Label_Num").GetComponent<UILabel>();
    }

    public void Init(GoodsPosType type, int pos)
    {
        posType = type;
        this.pos = pos;
    }

    /// <summary>
    /// Shows the goods with num as its count, or with the goods' own count when num is 0. An unknown
    /// goods (null) leaves the slot empty.
    /// </summary>
    public void SetData(Goods goods, int num = 0, bool bShowOne = false)
    {
        InitComponent();
        if (goods == null)
        {
            ShowEmpty();
            return;
        }
        sprIcon.enabled = true;
        sprIcon.spriteName = goods.iconName;
        sprQuality.enabled = true;
        Helper.SetGoodQualityName(sprQuality, goods.quality);
        SetNumShow(num > 0 ? num : goods.count, bShowOne);
    }

    /// <summary>
    /// A count of 1 or less is left blank unless bShowOne is set.
    /// </summary>
    public void SetNumShow(int num, bool bShowOne)
    {
        InitComponent();
        labNum.text = (num > 1 || bShowOne) ? num.ToString() : string.Empty;
    }

    public void ShowEmpty()
    {
        InitComponent();
        sprIcon.enabled = false;
        sprQuality.enabled = false;
        labNum.text = string.Empty;
    }
}
