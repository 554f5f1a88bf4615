using System;
using System.Xml.Serialization;

/// <summary>
/// A goods that raises or lowers charm.
/// </summary>
[Serializable]
public class CharmGoodsInfo
{
    [XmlAttribute("GoodsID")]
    public int GoodsID;
}
