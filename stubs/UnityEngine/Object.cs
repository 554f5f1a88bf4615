// Stand-in for UnityEngine.Object (Unity engine): names, Instantiate (deep copy), deferred Destroy and "destroyed == null".
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string m_Name = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Copies a GameObject's whole hierarchy into the scene as a new root at the original's position.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            // Only a GameObject is accepted here; passing a component throws InvalidCastException,
            // whereas Unity clones that component's GameObject and returns the copied component.
            GameObject src = (GameObject)original;
            GameObject copy = Copy(src, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance));
            copy.name = src.name + "(Clone)";
            copy.transform.localPosition = src.transform.position;
            copy.EnterScene();
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                GameLoop.pendingDestroy.Add(obj);
            }
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return this == (other as Object);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Copies a hierarchy outside the scene: public fields of plain types and references to
        /// objects are copied (references into the copied hierarchy are redirected to the copies);
        /// everything else is as the constructor leaves it, as Unity does with serialized fields.
        /// </summary>
        internal static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = CopyTree(src, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                Component from = pair.Key as Component;
                if (from != null && !(from is Transform))
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            return go;
        }

        private static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, false);
            go.m_Active = src.activeSelf;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            map[src] = go;
            map[src.transform] = go.transform;
            for (int i = 1; i < src.components.Count; i++)
            {
                map[src.components[i]] = go.AddComponent(src.components[i].GetType());
            }
            foreach (Transform child in src.transform.children)
            {
                CopyTree(child.gameObject, map).transform.Attach(go.transform);
            }
            return go;
        }

        private static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            // Only public instance fields are copied, and arrays, lists and serializable classes
            // in them are left as constructed. Unity also copies private SerializeField fields and
            // those serialized collections and classes.
            foreach (FieldInfo f in src.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                System.Type t = f.FieldType;
                if (!t.IsValueType && t != typeof(string) && !typeof(Object).IsAssignableFrom(t))
                {
                    continue;
                }
                object value = f.GetValue(src);
                Object mapped;
                if (value is Object && map.TryGetValue((Object)value, out mapped))
                {
                    value = mapped;
                }
                f.SetValue(dst, value);
            }
        }
    }
}
