using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Snake.Unity.Service;

/// <summary>
/// Season-end reward for a world rank from MinRank to MaxRank.
/// </summary>
[Serializable]
public class KFSeaRankTarget
{
    [XmlAttribute("MinRank")]
    public int MinRank;
    [XmlAttribute("MaxRank")]
    public int MaxRank;
    [XmlElement("Goods")]
    public List<KFSeaTGoods> goods = new List<KFSeaTGoods>();
}
