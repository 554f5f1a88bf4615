/*
 * Chooses the season-end goods for a player. GetGoods first tries the world rank brackets and only
 * falls back to the dan reached with the score when no bracket holds the rank.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Snake.Unity.Service;

/// <summary>
/// Season-end rewards, given after NeedParamCount matches: by world rank first, else by dan.
/// </summary>
[Serializable]
public class KFSeaSeasonTarget
{
    [XmlAttribute("NeedParamCount")]
    public int NeedParamCount;
    [XmlElement("RankTarget")]
    public List<KFSeaRankTarget> kfSeaRankTarget = new List<KFSeaRankTarget>();
    [XmlElement("DanTarget")]
    public List<KFSeaDanTarget> kfSeaDanTarget = new List<KFSeaDanTarget>();

    public List<KFSeaTGoods> GetGoods(int selfRank, int score)
    {
        for (int i = 0; i < kfSeaRankTarget.Count; i++)
        {
            // Bounds are inclusive and the first matching bracket wins. With brackets 1-3 and
            // 4-10, a selfRank of 5 gets the second bracket's goods.
            if (selfRank >= kfSeaRankTarget[i].MinRank && selfRank <= kfSeaRankTarget[i].MaxRank)
                return kfSeaRankTarget[i].goods;
        }
        // A selfRank outside every bracket, such as 0 for not ranked, reaches this dan lookup.
        KfScoreDan dan = UnitySingleton<DataManager>.Instance.GetKfScoreDanInfo(score);
        if (dan != null)
        {
            for (int i = 0; i < kfSeaDanTarget.Count; i++)
            {
                if (kfSeaDanTarget[i].DanID == dan.ID)
                    return kfSeaDanTarget[i].goods;
            }
        }
        // When no dan matches, the result is a new empty list rather than null; otherwise it is
        // the target's own list.
        return new List<KFSeaTGoods>();
    }
}
