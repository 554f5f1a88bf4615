using System;
using System.Xml.Serialization;

/// <summary>
/// Cross-server arena settings (one row).
/// </summary>
[Serializable]
public class KfBattleFieldConfig
{
    [XmlElement("MiscInfo")]
    public KfBattleFMiscInfo kfBattleFMiscInfo = new KfBattleFMiscInfo();
}
