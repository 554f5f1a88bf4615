using System;
using System.Xml.Serialization;

/// <summary>
/// Cross-server arena fight counts: the price of one more fight, the most that can be bought,
/// and the player data keys of the fights left and bought.
/// </summary>
[Serializable]
public class KfBattleFMiscInfo
{
    [XmlAttribute("BuyCost")]
    public int BuyCost;
    [XmlAttribute("MaxBuyCount")]
    public int MaxBuyCount;
    [XmlAttribute("shenyuCiSuVar")]
    public string shenyuCiSuVar;
    [XmlAttribute("goumaiCiSuVar")]
    public string goumaiCiSuVar;
}
