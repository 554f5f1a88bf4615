namespace GameDefine
{
    /// <summary>
    /// Tabs of the recharge activity window, in the order they stack; also a GoWayInfo.SpecialType.
    /// </summary>
    public enum UIRecAcitve_Type
    {
        NULL = 0,
        DayCumulative = 1,
        CumulativeRecharge = 2,
        DayCost = 3,
        TotalCost = 4,
        RechargeRankA = 5,
        CostRankActive = 6,
        RevelryActive = 7,
        OurTreasure = 8,
    }
}
