using UnityEngine;

namespace GameEvent
{
    /// <summary>
    /// Question button of the HUD.
    /// </summary>
    public class UIQABtn : MonoBehaviour
    {
        public void Show()
        {
            gameObject.SetActive(true);
        }
    }
}
