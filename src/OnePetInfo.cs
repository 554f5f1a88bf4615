/*
 * One pet kind read from XML: its index, base model data, and talent groups.
 */
using System;
using System.Xml.Serialization;

/// <summary>
/// A pet kind.
/// </summary>
[Serializable]
public class OnePetInfo
{
    [XmlAttribute("Index")]
    public uint Index;
    [XmlElement("BaseInfo")]
    public PetBaseInfo baseinfo = new PetBaseInfo();
    [XmlElement("Talent")]
    public PetTalentGroup petTalent = new PetTalentGroup();
}
