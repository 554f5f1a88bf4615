using ProtoBuf;

namespace GameEvent
{
    /// <summary>
    /// A quest the player has taken.
    /// </summary>
    [ProtoContract]
    public class QuestInfo
    {
        [ProtoMember(1)]
        public int m_nQuestID;
        [ProtoMember(2)]
        public EQuestType m_nQuestType;
    }
}
