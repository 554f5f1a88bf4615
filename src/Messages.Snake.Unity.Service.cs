using ProtoBuf;

namespace Snake.Unity.Service
{
    /// <summary>
    /// Claims a past season's top-100 reward.
    /// </summary>
    [ProtoContract]
    public class MSGC2S_MSERVERARENA_WORLDTOP100_REWARD
    {
        [ProtoMember(1)]
        public int seasonid;
    }
}
