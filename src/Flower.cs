using System;
using System.Xml.Serialization;

/// <summary>
/// A gift that raises intimacy by addValue.
/// </summary>
[Serializable]
public class Flower
{
    [XmlAttribute("id")]
    public int id;
    [XmlAttribute("goodsIndex")]
    public int goodsIndex;
    [XmlAttribute("addValue")]
    public int addValue;
    [XmlAttribute("iconName")]
    public string iconName;
}
