using System;
using System.Xml.Serialization;

/// <summary>
/// A cross-server arena season; Month is its year * 100 + month.
/// </summary>
[Serializable]
public class KFSeasonList
{
    [XmlAttribute("SeasonID")]
    public int SeasonID;
    [XmlAttribute("Month")]
    public int Month;
    [XmlAttribute("elderID")]
    public int elderID;
    [XmlElement("HonorReward")]
    public KFSeaHonorReward kfSeaHonorReward = new KFSeaHonorReward();
    [XmlElement("SeasonTarget")]
    public KFSeaSeasonTarget kfSeaSeasonTarget = new KFSeaSeasonTarget();
}
