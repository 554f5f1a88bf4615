using ProtoBuf;

/// <summary>
/// A skill a pet has learnt.
/// </summary>
[ProtoContract]
public class PetSkillData
{
    [ProtoMember(1)]
    public uint skillID;
    [ProtoMember(2)]
    public uint skillLv;
}
