/*
 * Quiz settings read from XML, one attribute per field, with no logic of their own.
 */
using System;
using System.Xml.Serialization;

namespace table
{
    /// <summary>
    /// Cross-server quiz settings: times, colours, the activity id and the lengths of the two rank lists.
    /// </summary>
    [Serializable]
    public class KFQY_Active_Config
    {
        [XmlAttribute("id")]
        public int id;
        [XmlAttribute("activeID")]
        public int activeID;
        [XmlAttribute("totalQuestionCount")]
        public int totalQuestionCount;
        [XmlAttribute("ackTime")]
        public int ackTime;
        [XmlAttribute("statTime")]
        public int statTime;
        [XmlAttribute("selectColor")]
        public int selectColor;
        [XmlAttribute("ackColor")]
        public int ackColor;
        [XmlAttribute("statColor")]
        public int statColor;
        [XmlAttribute("tipInterval")]
        public int tipInterval;
        /// <summary>
        /// durationTime and oneAnswerTime are unsigned, unlike the other times, so their XML values
        /// must not be negative.
        /// </summary>
        [XmlAttribute("durationTime")]
        public uint durationTime;
        [XmlAttribute("oneAnswerTime")]
        public uint oneAnswerTime;
        /// <summary>
        /// The side rank list and the full rank list take their lengths from separate attributes.
        /// </summary>
        [XmlAttribute("leftRankLength")]
        public int leftRankLength;
        [XmlAttribute("rankLength")]
        public int rankLength;
    }
}
