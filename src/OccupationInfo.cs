using System;
using System.Xml.Serialization;

/// <summary>
/// One occupation (Config/OccupationInfo.xml): its attack type (1 physical, 2 magic) and the
/// texture of its portrait.
/// </summary>
[Serializable]
public class OccupationInfo
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("Type")]
    public int Type;
    [XmlAttribute("Texture")]
    public string Texture;
}
