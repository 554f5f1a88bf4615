using System;
using System.Xml.Serialization;

/// <summary>
/// A knight rank (junxian) and its name.
/// </summary>
[Serializable]
public class KnightInfo
{
    [XmlAttribute("KnightID")]
    public int KnightID;
    [XmlAttribute("NameIndex")]
    public int NameIndex;
}
