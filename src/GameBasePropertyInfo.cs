/*
 * Holds one role property row read through XmlSerializer, with each field taken from the XML
 * attribute of the same name.
 */
using System;
using System.Xml.Serialization;

/// <summary>
/// How one role property is named and shown.
/// </summary>
[Serializable]
public class GameBasePropertyInfo
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("NameIndex")]
    public int NameIndex;
    [XmlAttribute("ShortNameIndex")]
    public int ShortNameIndex;
    [XmlAttribute("DescIndex")]
    public int DescIndex;
    [XmlAttribute("ServerAddID")]
    public uint ServerAddID;
    [XmlAttribute("ServerAddID2")]
    public uint ServerAddID2;
    /// <summary>
    /// isFloat and ShowPercent are bytes, so their XML values must lie between 0 and 255.
    /// </summary>
    [XmlAttribute("isFloat")]
    public byte isFloat;
    [XmlAttribute("ShowPercent")]
    public byte ShowPercent;
    [XmlAttribute("FloatScale")]
    public float FloatScale;
}
