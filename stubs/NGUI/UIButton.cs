// Stand-in for NGUI's UIButton and UIButtonScale (NGUI): a click calls the handler named in the view.
using System.Reflection;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    /// <summary>The handler a click calls.</summary>
    public string method = "_OnClick";

    /// <summary>
    /// Calls the handler on the nearest MonoBehaviour that has it, on this object first and then up
    /// its parents: with this object's name when it takes one parameter, without when it takes none.
    /// Nothing happens while the object's collider is switched off.
    /// </summary>
    public void Click()
    {
        Collider collider = GetComponent<Collider>();
        if (collider != null && !collider.enabled)
        {
            return;
        }
        for (Transform t = transform; t != null; t = t.parent)
        {
            foreach (Component c in t.gameObject.components)
            {
                MethodInfo m = GameLoop.FindMethod(c.GetType(), method, 1);
                if (m != null)
                {
                    m.Invoke(c, new object[] { name });
                    return;
                }
                m = GameLoop.FindMethod(c.GetType(), method, 0);
                if (m != null)
                {
                    m.Invoke(c, null);
                    return;
                }
            }
        }
        Debug.LogError("UIButton " + name + ": no " + method + " on it or its parents");
    }
}

public class UIButtonScale : MonoBehaviour
{
}
