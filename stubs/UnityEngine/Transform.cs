// Stand-in for UnityEngine.Transform (Unity engine): the hierarchy, '/' path lookup and positions (translation only).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal List<Transform> children = new List<Transform>();
        private Transform m_Parent;

        internal Transform()
        {
        }

        /// <summary>
        /// World position: the parents' local positions added up (rotation and scale are not applied).
        /// </summary>
        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
            set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        /// <summary>
        /// Setting it moves this object under another one (null: to the scene roots), keeping its world position.
        /// </summary>
        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                Vector3 world = position;
                Attach(value);
                position = world;
                GameLoop.Refresh(gameObject);
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        internal void Attach(Transform p)
        {
            if (m_Parent != null)
            {
                m_Parent.children.Remove(this);
            }
            else
            {
                GameLoop.Roots.Remove(gameObject);
            }
            m_Parent = p;
            if (p != null)
            {
                p.children.Add(this);
            }
            else if (gameObject.inScene)
            {
                GameLoop.Roots.Add(gameObject);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Finds a descendant by a path of child names separated by '/'; inactive children count.
        /// </summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                t = next;
            }
            return t;
        }

        public Transform FindChild(string path)
        {
            return Find(path);
        }
    }
}
