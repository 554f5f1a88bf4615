using ProtoBuf;

namespace Games.GlobeDefine
{
    /// <summary>
    /// Asks for the cumulative recharge progress (nType 1: today, 0: in total).
    /// </summary>
    [ProtoContract]
    public class MSGC2S_PRE_QUESTCUMURECHARGEINFO
    {
        [ProtoMember(1)]
        public int nType;
    }

    /// <summary>
    /// Asks for the cumulative spending progress (nType 1: today, 0: in total).
    /// </summary>
    [ProtoContract]
    public class MSGC2S_PRE_QUESTCUMUCOSTINFO
    {
        [ProtoMember(1)]
        public int nType;
    }
}
