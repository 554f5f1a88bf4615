using System;
using System.Xml.Serialization;

/// <summary>
/// One level of a pet talent: LabDesc is the description format, LabDPro its values split by '，'.
/// </summary>
[Serializable]
public class PetTalentLevel
{
    [XmlAttribute("Level")]
    public int Level;
    [XmlAttribute("Quality")]
    public int Quality;
    [XmlAttribute("LabDesc")]
    public int LabDesc;
    [XmlAttribute("LabDPro")]
    public string LabDPro;
}
