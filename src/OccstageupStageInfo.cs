using System;
using System.Xml.Serialization;

/// <summary>
/// An awakening stage and the level it needs.
/// </summary>
[Serializable]
public class OccstageupStageInfo
{
    [XmlAttribute("Stage")]
    public int Stage;
    [XmlAttribute("LevelLimit")]
    public uint LevelLimit;
}
