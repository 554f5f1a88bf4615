/*
 * A pet talent from XML: its id, name string index, icon, and levels.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// A pet talent and its levels.
/// </summary>
[Serializable]
public class PetTalentInfo
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("NameIndex")]
    public int NameIndex;
    [XmlAttribute("IconName")]
    public string IconName;
    /// <summary>
    /// Holds one entry per Level element, in document order.
    /// </summary>
    [XmlElement("Level")]
    public List<PetTalentLevel> petTLevel = new List<PetTalentLevel>();
}
