using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Snake.Unity.Service;

/// <summary>
/// Season-end reward for ending the season in a dan (KfScoreDan.ID).
/// </summary>
[Serializable]
public class KFSeaDanTarget
{
    [XmlAttribute("DanID")]
    public int DanID;
    [XmlElement("Goods")]
    public List<KFSeaTGoods> goods = new List<KFSeaTGoods>();
}
