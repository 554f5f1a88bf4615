using System;
using System.Xml.Serialization;

/// <summary>
/// One level of a skill.
/// </summary>
[Serializable]
public class Skill_Lv
{
    [XmlAttribute("Level")]
    public int Level;
    [XmlAttribute("Quality")]
    public int Quality;
}
