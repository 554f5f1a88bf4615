using System.Collections.Generic;
using ProtoBuf;

namespace Logic
{
    /// <summary>
    /// The first-recharge reward. nStatus 0: not paid yet, 1: can be claimed, 2: claimed.
    /// </summary>
    [ProtoContract]
    public class FirstRechargeInfo
    {
        [ProtoMember(1)]
        public int nStatus;
        [ProtoMember(2)]
        public List<FirstRechargeGoods> goodsList = new List<FirstRechargeGoods>();
    }

    /// <summary>
    /// orgname is the goods index.
    /// </summary>
    [ProtoContract]
    public class FirstRechargeGoods
    {
        [ProtoMember(1)]
        public int orgname;
        [ProtoMember(2)]
        public int count;
    }

    [ProtoContract]
    public class MSGC2S_MC_FSTCHARGE_REWARD
    {
    }
}
