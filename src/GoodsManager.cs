using System.Collections.Generic;

/// <summary>
/// Makes goods from the goods table (Config/GoodsInfo.xml, read on first use).
/// </summary>
public class GoodsManager : UnitySingleton<GoodsManager>
{
    private Dictionary<int, GoodsInfo> goodsDict;

    /// <summary>
    /// A new Goods of that index with its name, icon and quality; null when the table has no row.
    /// </summary>
    public Goods GetGoods(int index)
    {
        if (goodsDict == null)
        {
            goodsDict = new Dictionary<int, GoodsInfo>();
            foreach (GoodsInfo row in DataManager.LoadTable<GoodsInfo>())
            {
                goodsDict[row.Index] = row;
            }
        }
        GoodsInfo info;
        if (!goodsDict.TryGetValue(index, out info))
        {
            return null;
        }
        Goods goods = new Goods();
        goods.index = index;
        goods.name = UnitySingleton<DataManager>.Instance.GetString(info.NameIndex);
        goods.iconName = info.IconName;
        goods.quality = info.Quality;
        return goods;
    }
}
