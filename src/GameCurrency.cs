/// <summary>
/// The main player's money, as the server sends it. Currency types: 51 gold, 52 gem, 53 coupons;
/// each has a goods (Config/CurrencyInfo.xml) that gives its name.
/// </summary>
public class GameCurrency
{
    private const int GOLD = 51;
    private const int GEM = 52;
    private const int COUPONS = 53;

    public static long Gold;
    public static long Gem;
    public static long Coupons;

    /// <summary>
    /// False for a currency this client does not hold.
    /// </summary>
    public static bool GetCurrencyEnough(EMoneyList type, int value)
    {
        switch ((int)type)
        {
            case GOLD:
                return Gold >= value;
            case GEM:
                return Gem >= value;
            case COUPONS:
                return Coupons >= value;
            default:
                return false;
        }
    }

    /// <summary>
    /// 0 for a type without a row.
    /// </summary>
    public static int GetCurrencyGoodsIndex(int type)
    {
        CurrencyInfo info = UnitySingleton<DataManager>.Instance.GetCurrencyInfo(type);
        return info != null ? info.GoodsIndex : 0;
    }

    /// <summary>
    /// The name of the currency's goods; empty when it has none.
    /// </summary>
    public static string GetCurrencyName(int type)
    {
        Goods goods = UnitySingleton<GoodsManager>.Instance.GetGoods(GetCurrencyGoodsIndex(type));
        return goods != null ? goods.name : string.Empty;
    }
}
