using UnityEngine;

namespace GameEvent
{
    /// <summary>
    /// Left panel of the HUD. bScSW asks it to switch to the scene list, CurrChoiceSC is the entry
    /// selected there.
    /// </summary>
    public class UILeft_new : MonoBehaviour
    {
        public static bool bScSW = false;
        public static int CurrChoiceSC = 0;
    }
}
