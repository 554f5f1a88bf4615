using UnityEngine;

namespace GameEvent
{
    /// <summary>
    /// Rank title page; RedTip (a rank title can be claimed) is set by the network handler.
    /// </summary>
    public class UIRankTitle : MonoBehaviour
    {
        public static bool RedTip = false;
    }
}
