/*
 * Holds integer fields that XmlSerializer writes as XML attributes, while Value2 stays out of both
 * XML and binary output.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class PropertyBase
{
    [XmlAttribute("Type")]
    public int Type;
    [XmlAttribute("Value")]
    public int Value;
    [XmlAttribute("MinValue")]
    public int MinValue;
    [XmlAttribute("MaxValue")]
    public int MaxValue;
    [XmlAttribute("AddType")]
    public int AddType;    
    [XmlAttribute("PeiShiTypeValue")]
    public int PeiShiTypeValue;
    /// <summary>
    /// NonSerialized only affects binary serialization; XmlIgnore keeps it out of XML.
    /// </summary>
    [NonSerialized]
    [XmlIgnore]
    public int Value2;

    /// <summary>
    /// XmlSerializer needs a public parameterless constructor to rebuild instances from XML.
    /// </summary>
    public PropertyBase()
    {

    }

    /// <summary>
    /// Sets only Type and Value; every other field stays zero.
    /// </summary>
    public PropertyBase(int pType, int pV)
    {
        Type = pType;
        Value = pV;
    }
}
