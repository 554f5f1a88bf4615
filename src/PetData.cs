using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// One pet of a player: ID is the pet itself, Index its pet table row.
/// </summary>
[ProtoContract]
public class PetData
{
    [ProtoMember(1)]
    public int ID;
    [ProtoMember(2)]
    public uint Index;
    [ProtoMember(3)]
    public List<PetSkillData> PetCurSkill = new List<PetSkillData>();
    [ProtoMember(4)]
    public List<PetTalentAddInfo> talentList = new List<PetTalentAddInfo>();

    /// <summary>
    /// The talent the pet has in slot sid, or null.
    /// </summary>
    public PetTalentAddInfo GetTalentAddInfo(int sid)
    {
        for (int i = 0; i < talentList.Count; i++)
        {
            if (talentList[i].SID == sid)
            {
                return talentList[i];
            }
        }
        return null;
    }
}
