using System;
using System.Xml.Serialization;

/// <summary>
/// A currency type (Config/CurrencyInfo.xml) and the goods that stands for it.
/// </summary>
[Serializable]
public class CurrencyInfo
{
    [XmlAttribute("Type")]
    public int Type;
    [XmlAttribute("GoodsIndex")]
    public int GoodsIndex;
}
