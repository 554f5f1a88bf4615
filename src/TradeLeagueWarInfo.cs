using ProtoBuf;

/// <summary>
/// A trade league in the league war and its grade.
/// </summary>
[ProtoContract]
public class TradeLeagueWarInfo
{
    [ProtoMember(1)]
    public int nUnionID;
    [ProtoMember(2)]
    public long nGrade;
}
