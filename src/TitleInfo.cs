using System;
using System.Xml.Serialization;

/// <summary>
/// The title the first recharge gives and the power it adds.
/// </summary>
[Serializable]
public class TitleInfo
{
    [XmlAttribute("medalID")]
    public int medalID;
    [XmlAttribute("Zhandouli")]
    public int Zhandouli;
}
