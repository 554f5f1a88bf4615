using ProtoBuf;

/// <summary>
/// An equipment item worn by a pet: the pet (PetID), its slot (EquipPos, 1 to 4), the pet goods
/// index and the upgrade level.
/// </summary>
[ProtoContract]
public class PetEquipSever
{
    [ProtoMember(1)]
    public int PetID;
    [ProtoMember(2)]
    public uint EquipPos;
    [ProtoMember(3)]
    public uint eIndex;
    [ProtoMember(4)]
    public uint upLevel;
}
