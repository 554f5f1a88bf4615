using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// An intimacy tier, from minPoint up to the next tier's minPoint.
/// </summary>
[Serializable]
public class IntimacyInfo
{
    [XmlAttribute("minPoint")]
    public int minPoint;
    [XmlAttribute("quality")]
    public int quality;
    [XmlAttribute("iconName")]
    public string iconName;
    [XmlAttribute("descId")]
    public int descId;
    [XmlElement("Property")]
    public List<IntimacyProperty> propertyList = new List<IntimacyProperty>();
}
