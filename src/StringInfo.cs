using System;
using System.Xml.Serialization;

/// <summary>
/// One row of the strings table; placeholders {0}, {1} are filled by DataManager.Format.
/// </summary>
[Serializable]
public class StringInfo
{
    [XmlAttribute("id")]
    public int id;
    [XmlAttribute("text")]
    public string text;
}
