using System;
using System.Xml.Serialization;

/// <summary>
/// A VIP level and the VIP exp it needs.
/// </summary>
[Serializable]
public class VipInfo
{
    [XmlAttribute("Level")]
    public int Level;
    [XmlAttribute("NeedExp")]
    public int NeedExp;
}
