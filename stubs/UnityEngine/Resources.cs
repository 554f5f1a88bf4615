// Stand-in for UnityEngine.Resources (Unity engine): loads a view (prefab) from <dataPath>/Resources/<path>.xml.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;

namespace UnityEngine
{
    /// <summary>
    /// A view file is a GameObject element holding components (elements named after their class,
    /// attributes setting public fields) and child GameObject elements (name, active,
    /// x/y/z local position, prefab = another view copied in). The loaded view is a prefab: it is
    /// not in the scene and is never updated; Object.Instantiate puts a copy in the scene.
    /// </summary>
    public static class Resources
    {
        internal static Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();

        public static Object Load(string path)
        {
            GameObject go;
            if (!cache.TryGetValue(path, out go))
            {
                string file = Path.Combine(Application.dataPath, "Resources", path + ".xml");
                if (!File.Exists(file))
                {
                    return null;
                }
                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                go = Build(doc.DocumentElement, null, path);
                cache[path] = go;
            }
            return go;
        }

        private static GameObject Build(XmlElement e, Transform parent, string path)
        {
            GameObject go;
            string prefab = e.GetAttribute("prefab");
            if (prefab != "")
            {
                GameObject nested = (GameObject)Load(prefab);
                if (nested == null)
                {
                    throw new FileNotFoundException("view " + path + ": no view " + prefab);
                }
                go = Object.Copy(nested, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance));
            }
            else
            {
                go = new GameObject("", false);
            }
            if (e.HasAttribute("name"))
            {
                go.name = e.GetAttribute("name");
            }
            go.transform.Attach(parent);
            Vector3 p = go.transform.localPosition;
            if (e.HasAttribute("x"))
            {
                p.x = float.Parse(e.GetAttribute("x"), CultureInfo.InvariantCulture);
            }
            if (e.HasAttribute("y"))
            {
                p.y = float.Parse(e.GetAttribute("y"), CultureInfo.InvariantCulture);
            }
            if (e.HasAttribute("z"))
            {
                p.z = float.Parse(e.GetAttribute("z"), CultureInfo.InvariantCulture);
            }
            go.transform.localPosition = p;
            if (e.HasAttribute("active"))
            {
                go.m_Active = bool.Parse(e.GetAttribute("active"));
            }
            foreach (XmlNode node in e.ChildNodes)
            {
                XmlElement child = node as XmlElement;
                if (child == null)
                {
                    continue;
                }
                if (child.Name == "GameObject")
                {
                    Build(child, go.transform, path);
                }
                else
                {
                    AddComponent(go, child, path);
                }
            }
            return go;
        }

        private static void AddComponent(GameObject go, XmlElement e, string path)
        {
            // A class by its full name; Unity's own (BoxCollider, ParticleSystem) by their short name.
            Type type = typeof(Component).Assembly.GetType("UnityEngine." + e.Name);
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = type ?? a.GetType(e.Name);
            }
            if (type == null)
            {
                throw new TypeLoadException("view " + path + ": no class " + e.Name);
            }
            Component c = go.AddComponent(type);
            foreach (XmlAttribute a in e.Attributes)
            {
                FieldInfo f = type.GetField(a.Name, BindingFlags.Public | BindingFlags.Instance);
                if (f == null)
                {
                    throw new MissingMemberException("view " + path + ": " + e.Name + " has no public field " + a.Name);
                }
                f.SetValue(c, GameLoop.ToType(a.Value, f.FieldType));
            }
        }
    }
}
