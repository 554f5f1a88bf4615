using System;
using System.Xml.Serialization;

namespace Snake.Unity.Service
{
    /// <summary>
    /// A reward goods and its count.
    /// </summary>
    [Serializable]
    public class KFSeaTGoods
    {
        [XmlAttribute("Index")]
        public int Index;
        [XmlAttribute("Count")]
        public int Count;
    }
}
