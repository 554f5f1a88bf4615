using System;
using System.Xml.Serialization;

/// <summary>
/// The bloody battle settings.
/// </summary>
[Serializable]
public class BloodyBattleInfo
{
    [XmlAttribute("MapID")]
    public long MapID;
}
