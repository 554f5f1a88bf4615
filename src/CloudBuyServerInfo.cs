using ProtoBuf;

/// <summary>
/// The cloud-buy activity of this server; activeEndTime is in server seconds.
/// </summary>
[ProtoContract]
public class CloudBuyServerInfo
{
    [ProtoMember(1)]
    public uint activeEndTime;
}
