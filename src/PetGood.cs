using System;
using System.Xml.Serialization;

/// <summary>
/// A pet equipment goods.
/// </summary>
[Serializable]
public class PetGood
{
    [XmlAttribute("Index")]
    public int Index;
    [XmlAttribute("IconName")]
    public string IconName;
    [XmlAttribute("quality")]
    public int quality;
}
