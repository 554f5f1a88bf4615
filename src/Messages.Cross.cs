using ProtoBuf;

// Requests to the logic server about another player (their replies are MSGLOGIC2C_*).
namespace Cross
{
    [ProtoContract]
    public class MSGC2LOGIC_CHARM_THUMB_UP
    {
        [ProtoMember(1)]
        public uint id;
    }

    [ProtoContract]
    public class MSGC2LOGIC_THROW_EGG
    {
        [ProtoMember(1)]
        public uint id;
        [ProtoMember(2)]
        public int goodsid;
    }

    [ProtoContract]
    public class MSGC2LOGIC_PLACE_FLOWERS
    {
        [ProtoMember(1)]
        public uint id;
        [ProtoMember(2)]
        public int goodsid;
    }
}
