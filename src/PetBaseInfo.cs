using System;
using System.Xml.Serialization;

/// <summary>
/// Model of a pet, its scale and height offset.
/// </summary>
[Serializable]
public class PetBaseInfo
{
    [XmlAttribute("ModelID")]
    public int ModelID;
    [XmlAttribute("PetFcubage")]
    public float PetFcubage;
    [XmlAttribute("PetHighOffset")]
    public float PetHighOffset;
}
