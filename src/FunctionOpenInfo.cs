using System;
using System.Xml.Serialization;

/// <summary>
/// Unlock condition of one game function: the main player needs OpenLevel.
/// TipIndex is the string shown when it is still locked ({0} = OpenLevel).
/// </summary>
[Serializable]
public class FunctionOpenInfo
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("OpenLevel")]
    public uint OpenLevel;
    [XmlAttribute("TipIndex")]
    public int TipIndex;
}
