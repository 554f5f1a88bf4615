using System;
using System.Xml.Serialization;

/// <summary>
/// A cross-server arena dan covering the scores MinScore to MaxScore.
/// </summary>
[Serializable]
public class KfScoreDan
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("Desc")]
    public int Desc;
    [XmlAttribute("MinScore")]
    public int MinScore;
    [XmlAttribute("MaxScore")]
    public int MaxScore;
}
