using System;
using System.Xml.Serialization;

/// <summary>
/// The two talents a pet may have in one talent group.
/// </summary>
[Serializable]
public class PetTalentIInfo
{
    [XmlAttribute("Group")]
    public int Group;
    [XmlAttribute("SID1")]
    public int SID1;
    [XmlAttribute("SID2")]
    public int SID2;
}
