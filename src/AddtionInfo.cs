using System;
using System.Xml.Serialization;

/// <summary>
/// Name of a bonus type.
/// </summary>
[Serializable]
public class AddtionInfo
{
    [XmlAttribute("Type")]
    public int Type;
    [XmlAttribute("NameIndex")]
    public int NameIndex;
}
