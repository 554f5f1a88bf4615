using ProtoBuf;

/// <summary>
/// HP of one guarded NPC of the ScSw room (nIndex 1 to 3).
/// </summary>
[ProtoContract]
public class ServerScSwNpcState
{
    [ProtoMember(1)]
    public int nIndex;
    [ProtoMember(2)]
    public ulong ulHP;
    [ProtoMember(3)]
    public ulong ulMaxHP;
}
