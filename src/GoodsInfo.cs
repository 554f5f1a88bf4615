using System;
using System.Xml.Serialization;

/// <summary>
/// One row of the goods table (Config/GoodsInfo.xml); NameIndex is a string id.
/// </summary>
[Serializable]
public class GoodsInfo
{
    [XmlAttribute("Index")]
    public int Index;
    [XmlAttribute("NameIndex")]
    public int NameIndex;
    [XmlAttribute("IconName")]
    public string IconName;
    [XmlAttribute("Quality")]
    public int Quality;
}
