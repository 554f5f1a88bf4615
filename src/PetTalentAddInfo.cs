using ProtoBuf;

/// <summary>
/// A talent a pet has: SID is the talent slot (PetTalentIInfo.SID1/SID2), TalentID and TalentLv what fills it.
/// </summary>
[ProtoContract]
public class PetTalentAddInfo
{
    [ProtoMember(1)]
    public uint SID;
    [ProtoMember(2)]
    public uint TalentID;
    [ProtoMember(3)]
    public uint TalentLv;
}
