using System;
using System.Xml.Serialization;

/// <summary>
/// Settings that have no table of their own (one row).
/// </summary>
[Serializable]
public class MiscConfig
{
    [XmlElement("BloodyBattle")]
    public BloodyBattleInfo bloodyBattleInfo = new BloodyBattleInfo();
}
