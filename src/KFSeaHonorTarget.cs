using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Snake.Unity.Service;

/// <summary>
/// An honor goal of a season. RewardState: 0 not reached, 1 claimable, 2 claimed.
/// </summary>
[Serializable]
public class KFSeaHonorTarget
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("Honor")]
    public int Honor;
    [XmlElement("Goods")]
    public List<KFSeaTGoods> goods = new List<KFSeaTGoods>();

    public int RewardState
    {
        get
        {
            if (MyKFBattleFieldInfo.HonourList.Contains(ID))
                return 2;
            return MyKFBattleFieldInfo.CurrKFHonour >= Honor ? 1 : 0;
        }
    }
}
