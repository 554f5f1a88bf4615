using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The honor goals of a season.
/// </summary>
[Serializable]
public class KFSeaHonorReward
{
    [XmlElement("HonorTarget")]
    public List<KFSeaHonorTarget> kfSeaHonorTarget = new List<KFSeaHonorTarget>();
}
