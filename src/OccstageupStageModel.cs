using System;
using System.Xml.Serialization;

namespace Logic
{
    /// <summary>
    /// A model shown for an occupation: Type 1 the role, Type 2 its weapon.
    /// </summary>
    [Serializable]
    public class OccstageupStageModel
    {
        [XmlAttribute("Occupation")]
        public byte Occupation;
        [XmlAttribute("Type")]
        public int Type;
        [XmlAttribute("mID")]
        public int mID;
        [XmlAttribute("PosY")]
        public float PosY;
        [XmlAttribute("fScale")]
        public float fScale;
    }
}
