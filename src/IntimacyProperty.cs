using System;
using System.Xml.Serialization;

/// <summary>
/// A bonus granted by an intimacy tier.
/// </summary>
[Serializable]
public class IntimacyProperty
{
    [XmlAttribute("name")]
    public string name;
    [XmlAttribute("type")]
    public int type;
    [XmlAttribute("value")]
    public int value;
}
