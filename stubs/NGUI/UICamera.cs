// Stand-in for NGUI's UICamera (NGUI): the press and drag events it sends to the object under a touch.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static void Notify(GameObject go, string funcName, object obj)
    {
        go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// A touch that presses the object, drags it by delta and lets go, with the events in UICamera's order.
    /// </summary>
    public static void Drag(GameObject go, Vector2 delta)
    {
        Notify(go, "OnPress", true);
        Notify(go, "OnDragStart", null);
        Notify(go, "OnDrag", delta);
        Notify(go, "OnDragEnd", null);
        Notify(go, "OnPress", false);
    }
}
