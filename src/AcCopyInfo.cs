using System;
using System.Xml.Serialization;

/// <summary>
/// Activity room of one map: which room buttons it offers (1 = shown).
/// </summary>
[Serializable]
public class AcCopyInfo
{
    [XmlAttribute("MapID")]
    public uint MapID;
    [XmlAttribute("bPower")]
    public int bPower;
    [XmlAttribute("bBlessing")]
    public int bBlessing;
    [XmlAttribute("bGuwu")]
    public int bGuwu;
}
