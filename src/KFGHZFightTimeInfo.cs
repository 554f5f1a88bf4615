using System;
using System.Xml.Serialization;

/// <summary>
/// Fight time of the cross-server guild war for the grade ID: seconds of the server day, end excluded.
/// </summary>
[Serializable]
public class KFGHZFightTimeInfo
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("StartTime")]
    public int StartTime;
    [XmlAttribute("EndTime")]
    public int EndTime;

    public bool CheckCanJoin()
    {
        int now = (int)Helper.GetServerUTCTime().TimeOfDay.TotalSeconds;
        return now >= StartTime && now < EndTime;
    }
}
