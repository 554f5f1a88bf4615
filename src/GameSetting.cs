using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Settings of this client: where the game server is, its name and which role to play. Read from Config/Setting.xml.
/// </summary>
[XmlRoot("Setting")]
public class GameSetting
{
    [XmlAttribute("ServerHost")]
    public string ServerHost;
    [XmlAttribute("ServerPort")]
    public int ServerPort;
    [XmlAttribute("ServerName")]
    public string ServerName;
    [XmlAttribute("RoleID")]
    public uint RoleID;

    public static GameSetting Load()
    {
        using (FileStream fs = File.OpenRead(Path.Combine(Application.dataPath, "Config", "Setting.xml")))
        {
            return (GameSetting)new XmlSerializer(typeof(GameSetting)).Deserialize(fs);
        }
    }
}
