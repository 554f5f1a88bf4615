using ProtoBuf;

namespace Protocol
{
    [ProtoContract]
    public class MSGC2S_MC_FSTCHARGE_QUERY
    {
    }

    [ProtoContract]
    public class MSGC2S_LEAVECOPYROOM
    {
    }

    /// <summary>
    /// Runs a blood-room script button; type is the button's index.
    /// </summary>
    [ProtoContract]
    public class MSGC2S_COPYROOM_RUN_BLOODWAR_SCRIPT
    {
        [ProtoMember(1)]
        public int type;
    }

    [ProtoContract]
    public class MSGC2S_MISC_DEVILLACEY_MOVE
    {
        [ProtoMember(1)]
        public uint nNpcID;
    }
}
