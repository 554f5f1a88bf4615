using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Switches of this app build (one row): the functions it offers and its web pages.
/// </summary>
[Serializable]
public class AppConfig
{
    [XmlAttribute("SpecialRecURL")]
    public string SpecialRecURL;
    [XmlAttribute("FBDianZanURL")]
    public string FBDianZanURL;
    [XmlElement("Function")]
    public List<int> functions = new List<int>();

    public bool FunctionCanUse(int id)
    {
        return functions.Contains(id);
    }
}
