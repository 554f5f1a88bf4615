using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// A skill and its levels.
/// </summary>
[Serializable]
public class SkillInfo
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("IconName")]
    public string IconName;
    [XmlElement("Level")]
    public List<Skill_Lv> levels = new List<Skill_Lv>();
}
