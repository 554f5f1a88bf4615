using System;
using System.Xml.Serialization;

/// <summary>
/// An elder of the cross-server arena season.
/// </summary>
[Serializable]
public class ElderInfo
{
    [XmlAttribute("EID")]
    public uint EID;
    [XmlAttribute("BIconName")]
    public string BIconName;
}
