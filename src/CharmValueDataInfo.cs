using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Goods offered for one side of the charm window (ID 1 lowers charm, others raise it).
/// </summary>
[Serializable]
public class CharmValueDataInfo
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlElement("Goods")]
    public List<CharmGoodsInfo> GoodsDataInfo = new List<CharmGoodsInfo>();
}
