/// <summary>
/// Makes goods from the goods table.
/// </summary>
public class GoodsManager : UnitySingleton<GoodsManager>
{
    /// <summary>
    /// A new Goods of that index with its name, icon and quality; null when the table has no row.
    /// </summary>
    public Goods GetGoods(int index)
    {
        GoodsInfo info = UnitySingleton<DataManager>.Instance.GetGoodsInfo(index);
        if (info == null)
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
