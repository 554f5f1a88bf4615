using UnityEngine;

namespace GameEvent
{
    /// <summary>
    /// Rank title page; RedTip (a rank title can be claimed) is set by the rest of the game (the host's `set` stands in for it).
    /// </summary>
    public class UIRankTitle : MonoBehaviour
    {
        public static bool RedTip = false;
    }
}
