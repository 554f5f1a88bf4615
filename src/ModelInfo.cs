using System;
using System.Xml.Serialization;

/// <summary>
/// Asset name of a model.
/// </summary>
[Serializable]
public class ModelInfo
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("ModelName")]
    public string ModelName;
}
