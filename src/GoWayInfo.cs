using System;
using System.Xml.Serialization;

/// <summary>
/// A way to get something: the window (SpecialType) and its tab (SpecialType2) it leads to.
/// </summary>
[Serializable]
public class GoWayInfo
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("SpecialType")]
    public int SpecialType;
    [XmlAttribute("SpecialType2")]
    public int SpecialType2;
}
