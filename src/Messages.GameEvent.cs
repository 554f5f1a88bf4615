/*
 * Two requests with no fields, sent only for their message type.
 */
using ProtoBuf;

namespace GameEvent
{
    [ProtoContract]
    public class MSGC2S_MSERVERISLAND_GETRANKLIST
    {
    }

    [ProtoContract]
    public class MSGC2S_MSERVERISLAND_GETEXPBUFF
    {
    }
}
