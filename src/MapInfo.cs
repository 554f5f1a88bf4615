using System;
using System.Xml.Serialization;

/// <summary>
/// One map (Config/MapInfo.xml); RoomOutTipDes is the string id of the tip shown before leaving
/// its room, 0 for none.
/// </summary>
[Serializable]
public class MapInfo
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("RoomOutTipDes")]
    public int RoomOutTipDes;
}
