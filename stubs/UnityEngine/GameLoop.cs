// Stand-in for the Unity player loop (Unity engine): Awake/OnEnable/OnDisable, Start, FixedUpdate, Update, coroutines, destroys.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The frame loop that the host drives. Message methods are found by name, private ones too.
    /// </summary>
    public static class GameLoop
    {
        /// <summary>The root GameObjects of the scene.</summary>
        internal static List<GameObject> Roots = new List<GameObject>();
        internal static List<Object> pendingDestroy = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        private static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static float fixedTime;
        private static int frame;

        /// <summary>
        /// One frame: Start for new behaviours, FixedUpdate for each fixed step of game time that has
        /// passed, Update, coroutines, then the destroys asked for during the frame.
        /// </summary>
        public static void Tick(float deltaTime)
        {
            frame++;
            Time.time += deltaTime;
            Time.deltaTime = deltaTime;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            fixedTime += deltaTime;
            while (fixedTime >= Time.fixedDeltaTime - 0.0001f)
            {
                fixedTime -= Time.fixedDeltaTime;
                // Inside FixedUpdate deltaTime is the fixed step, as in Unity.
                Time.deltaTime = Time.fixedDeltaTime;
                Run("FixedUpdate");
            }
            Time.deltaTime = deltaTime;
            Run("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner == null)
                {
                    c.done = true;
                }
                if (!c.done && c.frame < frame && Time.time >= c.resumeAt)
                {
                    Step(c);
                }
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Object o in pendingDestroy.ToArray())
            {
                DestroyNow(o);
            }
            pendingDestroy.Clear();
        }

        /// <summary>
        /// Destroys every scene object and sets the clock back to zero.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in Roots.ToArray())
            {
                DestroyNow(go);
            }
            Roots.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            Resources.cache.Clear();
            Time.time = 0f;
            Time.deltaTime = 0f;
            fixedTime = 0f;
            frame = 0;
        }

        private static void Run(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && Live(b))
                {
                    Call(b, message);
                }
            }
        }

        private static bool Live(Behaviour b)
        {
            return !b.destroyed && b.enabled && b.m_GameObject.activeState;
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in Roots.ToArray())
            {
                AddBehaviours(go, list);
            }
            return list;
        }

        private static void AddBehaviours(GameObject go, List<MonoBehaviour> list)
        {
            if (!go.activeState)
            {
                return;
            }
            foreach (Component c in go.components)
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.enabled)
                {
                    list.Add(b);
                }
            }
            foreach (Transform child in go.transform.children)
            {
                AddBehaviours(child.gameObject, list);
            }
        }

        /// <summary>
        /// Brings the behaviours of an object and its children in line with whether the object is now
        /// active in the scene: Awake (once) and OnEnable when it becomes so, OnDisable when it stops.
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            Refresh(go, true);
        }

        private static void Refresh(GameObject go, bool allowed)
        {
            bool now = allowed && go.inScene && go.activeInHierarchy;
            if (now != go.activeState)
            {
                go.activeState = now;
                foreach (Component c in go.components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b == null)
                    {
                        continue;
                    }
                    if (now)
                    {
                        Activate(b);
                    }
                    else
                    {
                        Deactivate(b);
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Refresh(child.gameObject, allowed);
            }
        }

        internal static void Activate(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && b.m_GameObject.activeState)
            {
                Call(b, "OnEnable");
            }
        }

        private static void Deactivate(Behaviour b)
        {
            if (b.enabled && b.awoken)
            {
                Call(b, "OnDisable");
            }
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb != null)
            {
                mb.StopAllCoroutines();
            }
        }

        private static void DestroyNow(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            GameObject go = o as GameObject;
            if (go != null)
            {
                Refresh(go, false);
                go.inScene = false;
                go.transform.Attach(null);
                MarkDestroyed(go);
                return;
            }
            Component c = (Component)o;
            c.gameObject.components.Remove(c);
            Behaviour b = c as Behaviour;
            if (b != null && c.gameObject.activeState)
            {
                Deactivate(b);
            }
            c.destroyed = true;
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        /// <summary>
        /// Runs a coroutine to its next yield and notes when it may go on.
        /// </summary>
        internal static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more)
            {
                c.done = true;
                return;
            }
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.frame = frame;
            c.resumeAt = wait != null ? Time.time + wait.seconds : 0f;
        }

        /// <summary>
        /// Calls a parameterless message method; an exception is logged and the loop goes on, as in Unity.
        /// </summary>
        internal static void Call(Component c, string message)
        {
            MethodInfo m = FindMethod(c.GetType(), message, 0);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        /// <summary>
        /// The instance method of that name and parameter count, private or inherited, nearest the type;
        /// only methods of MonoBehaviour subclasses count.
        /// </summary>
        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            (Type, string, int) key = (type, name, parameterCount);
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; typeof(MonoBehaviour).IsAssignableFrom(t) && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == parameterCount)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methods[key] = found;
            return found;
        }

        /// <summary>
        /// Converts a value (a view attribute, a host argument) to a member's type.
        /// </summary>
        internal static object ToType(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type.IsEnum)
            {
                return value is string ? Enum.Parse(type, (string)value) : Enum.ToObject(type, value);
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
