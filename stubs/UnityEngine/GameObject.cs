// Stand-in for UnityEngine.GameObject (Unity engine): components, activation, SendMessage and Find.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        // In the scene (a prefab loaded by Resources is not), and active as the behaviours last saw it.
        internal bool inScene;
        internal bool activeState;
        internal bool m_Active = true;
        private Transform m_Transform;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            components.Add(m_Transform);
            if (inScene)
            {
                GameLoop.Roots.Add(this);
                activeState = true;
            }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_Active; }
        }

        public bool activeInHierarchy
        {
            get { return m_Active && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_Active != value)
            {
                m_Active = value;
                GameLoop.Refresh(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            components.Add(c);
            Behaviour b = c as Behaviour;
            if (b != null && activeState)
            {
                GameLoop.Activate(b);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            AddComponentsInChildren(this, includeInactive, list);
            return list.ToArray();
        }

        private static void AddComponentsInChildren<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components)
            {
                if (c is T)
                {
                    list.Add((T)(object)c);
                }
            }
            foreach (Transform child in go.transform.children)
            {
                AddComponentsInChildren(child.gameObject, includeInactive, list);
            }
        }

        /// <summary>
        /// Calls the method of that name (private too) on every MonoBehaviour of this active object:
        /// with the value when the method takes one parameter, without it when it takes none.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                int count = value != null ? 1 : 0;
                MethodInfo m = GameLoop.FindMethod(c.GetType(), methodName, count) ?? GameLoop.FindMethod(c.GetType(), methodName, 1 - count);
                if (m == null)
                {
                    continue;
                }
                ParameterInfo[] ps = m.GetParameters();
                m.Invoke(c, ps.Length == 0 ? null : new object[] { GameLoop.ToType(value, ps[0].ParameterType) });
                received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
            }
        }

        /// <summary>
        /// Finds an active object by its '/' path from a scene root.
        /// </summary>
        public static GameObject Find(string path)
        {
            // In this stub a name with no '/' only ever matches a scene root, unlike Unity, whose
            // Find then returns an active object of that name from anywhere in the hierarchy.
            string[] parts = path.Split(new char[] { '/' }, 2);
            foreach (GameObject root in GameLoop.Roots)
            {
                if (root.name != parts[0] || !root.activeSelf)
                {
                    continue;
                }
                Transform t = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
                if (t != null && t.gameObject.activeInHierarchy)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        /// <summary>
        /// Puts a copied hierarchy into the scene as a root, waking its active behaviours.
        /// </summary>
        internal void EnterScene()
        {
            SetInScene(this);
            GameLoop.Roots.Add(this);
            GameLoop.Refresh(this);
        }

        private static void SetInScene(GameObject go)
        {
            go.inScene = true;
            foreach (Transform child in go.transform.children)
            {
                SetInScene(child.gameObject);
            }
        }
    }
}
