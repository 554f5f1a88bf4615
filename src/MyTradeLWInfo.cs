using ProtoBuf;

/// <summary>
/// The player's own place in the trade league war: their grade and their union.
/// </summary>
[ProtoContract]
public class MyTradeLWInfo
{
    [ProtoMember(1)]
    public long nGrade;
    [ProtoMember(2)]
    public int nUnionID;
}
