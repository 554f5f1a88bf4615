using System;
using System.Xml.Serialization;

/// <summary>
/// A blood-room button: the region script it watches and the price of using it.
/// </summary>
[Serializable]
public class BloodBtnScriptInfo
{
    [XmlAttribute("Index")]
    public int Index;
    [XmlAttribute("BuyType")]
    public int BuyType;
    [XmlAttribute("BuyValue")]
    public int BuyValue;
    [XmlAttribute("RegionScript")]
    public string RegionScript;
}
