using ProtoBuf;

namespace GameEvent
{
    /// <summary>
    /// A quest the player may take.
    /// </summary>
    [ProtoContract]
    public class QuestCanGetInfo
    {
        [ProtoMember(1)]
        public int nQuestID;
        [ProtoMember(2)]
        public EQuestType nQuestType;
    }
}
