using System;
using System.Xml.Serialization;

/// <summary>
/// A role title: its sprite, or else its name in the colour of its quality.
/// </summary>
[Serializable]
public class RoleTitleInfo
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("NameIndex")]
    public int NameIndex;
    [XmlAttribute("Quality")]
    public int Quality;
    [XmlAttribute("SpiritName")]
    public string SpiritName = string.Empty;
}
