// Host example standing in for the Unity player: runs the game loop and reads commands from stdin.
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// Drives the game without a player window. Main creates App and ticks GameLoop until the HUD
/// exists, then runs one stdin command per line, each followed by 0.1 s of game time so that
/// replies and UI changes land before the next command.
/// </summary>
internal static class Program
{
    public static void Main(string[] args)
    {
        // App's Start connects and asks for the main player, and its Update opens UIMainHUD once
        // that player exists; the wait loop below polls for exactly that object.
        new GameObject("App").AddComponent<App>();
        // Up to 5 s of real time for the main player to arrive and the HUD to open.
        for (int i = 0; i < 250 && GameObject.Find("UIRoot/UIMainHUD") == null; i++)
        {
            Run(0.02f);
            Thread.Sleep(20);
        }
        // One more game second (50 ticks) lets the opened HUD settle before the first command is
        // read.
        Run(1f);
        string line;
        // Ends at the end of input or at the quit command.
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "")
                continue;
            // Echoing each command keeps the output matched to the input that caused it.
            Console.WriteLine("> " + line);
            if (line == "quit")
                break;
            try
            {
                // RemoveEmptyEntries drops repeated spaces, and the line is non-empty after Trim,
                // so w[0] always holds the command word.
                Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                Run(0.1f);
            }
            catch (Exception e)
            {
                // Reflection in call and set wraps what the member throws; unwrapping prints the
                // member's own message. Any failure is only printed, and the loop goes on.
                if (e is TargetInvocationException)
                    e = e.InnerException;
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    /// <summary>
    /// Ticks the loop for that much game time, sleeping a little real time each frame so replies arrive.
    /// </summary>
    private static void Run(float seconds)
    {
        // Whole 0.02 s ticks, rounded: 0.1 s gives 5 ticks, 1 s gives 50, and anything under 0.01
        // s gives none. The 1 ms sleep gives the network side real time between ticks.
        for (int i = 0; i < Mathf.RoundToInt(seconds / 0.02f); i++)
        {
            GameLoop.Tick(0.02f);
            Thread.Sleep(1);
        }
    }

    private static void Command(string[] w)
    {
        // Null when the command has only one word; commands that need it then throw, and Main
        // reports the error.
        string arg = w.Length > 1 ? w[1] : null;
        switch (w[0])
        {
            case "open":
                // arg must be a member name of UI_ID_NAME, e.g. open UIMainHUD.
                UnitySingleton<UIManager>.Instance.Open((UI_ID_NAME)Enum.Parse(typeof(UI_ID_NAME), arg));
                break;
            case "click":
                UIButton button = Find(arg).GetComponent<UIButton>();
                if (button == null)
                    throw new Exception("no UIButton on " + arg);
                button.Click();
                break;
            case "drag":
                // drag PATH DX DY. The invariant culture makes a dot the decimal sign whatever the
                // machine's locale; missing numbers throw.
                Vector2 delta = new Vector2(float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture));
                UICamera.Drag(Find(arg), delta);
                break;
            case "send":
                object value = null;
                // send PATH MESSAGE [VALUE]: the value is tried as int, then as float, else kept
                // as a string, so 3 sends int 3, 3.5 a float and abc the string; without a fourth
                // word, null is sent.
                if (w.Length > 3)
                {
                    int i;
                    float f;
                    if (int.TryParse(w[3], NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                        value = i;
                    else if (float.TryParse(w[3], NumberStyles.Float, CultureInfo.InvariantCulture, out f))
                        value = f;
                    else
                        value = w[3];
                }
                Find(arg).SendMessage(w[2], value);
                break;
            case "call":
                string[] name = arg.Split('.');
                MethodInfo method = null;
                // The first public static method with that name is taken; a later one of the same
                // name replaces it only when its parameter count equals the number of words after
                // the name, e.g. two words pick a two-parameter overload if one exists.
                foreach (MethodInfo m in FindType(name[0]).GetMethods(BindingFlags.Public | BindingFlags.Static))
                    if (m.Name == name[1] && (method == null || m.GetParameters().Length == w.Length - 2))
                        method = m;
                if (method == null)
                    throw new Exception("no public static method " + arg);
                ParameterInfo[] ps = method.GetParameters();
                object[] values = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                    values[i] = i + 2 < w.Length ? ToType(w[i + 2], ps[i].ParameterType) : ps[i].DefaultValue;
                object result = method.Invoke(null, values);
                if (method.ReturnType != typeof(void))
                    Console.WriteLine("= " + result);
                break;
            case "set":
                string[] member = arg.Split('.');
                Type type = FindType(member[0]);
                // set Type.Member VALUE; a public static field is tried before a property of the
                // same name.
                FieldInfo field = type.GetField(member[1], BindingFlags.Public | BindingFlags.Static);
                PropertyInfo prop = type.GetProperty(member[1], BindingFlags.Public | BindingFlags.Static);
                if (field != null)
                    field.SetValue(null, ToType(w[2], field.FieldType));
                else if (prop != null)
                    prop.SetValue(null, ToType(w[2], prop.PropertyType));
                else
                    throw new Exception("no public static field " + arg);
                break;
            case "wait":
                // e.g. wait 2 runs 100 ticks.
                Run(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "print":
                Print(arg == null ? Find("UIRoot") : Find(arg), 0);
                break;
            default:
                throw new Exception("unknown command " + w[0]);
        }
    }

    private static GameObject Find(string path)
    {
        // A null path counts as not found, so a command that lacks its path word gets the same "no
        // object" error.
        GameObject go = path == null ? null : GameObject.Find(path);
        if (go == null)
            throw new Exception("no object " + path);
        return go;
    }

    private static Type FindType(string name)
    {
        // The game assembly is searched before UnityEngine's; only the short name is compared, so
        // the first type with that name wins whatever its namespace.
        foreach (Assembly a in new Assembly[] { typeof(App).Assembly, typeof(GameObject).Assembly })
        {
            foreach (Type t in a.GetTypes())
            {
                if (t.Name == name)
                    return t;
            }
        }
        throw new Exception("no type " + name);
    }

    private static object ToType(string s, Type type)
    {
        // Enums are parsed by member name; other types go through Convert with the invariant
        // culture, e.g. "1.5" to float or "true" to bool.
        return type.IsEnum ? Enum.Parse(type, s) : Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
    }

    private static void Print(GameObject go, int depth)
    {
        // An inactive object is skipped together with its whole subtree.
        if (!go.activeInHierarchy)
            return;
        StringBuilder sb = new StringBuilder(new string(' ', depth * 2) + go.name);
        UILabel label = go.GetComponent<UILabel>();
        // Line breaks in the text are written as \n so that each object stays on one output line.
        if (label != null && label.enabled)
            sb.Append(" \"" + label.text.Replace("\n", "\\n") + "\"");
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null && sprite.enabled)
            sb.Append(" sprite=" + sprite.spriteName + (sprite.flip != UIBasicSprite.Flip.Nothing ? " flip=" + sprite.flip : ""));
        UISlider slider = go.GetComponent<UISlider>();
        // The slider value is printed with two decimals, even when the component is disabled.
        if (slider != null)
            sb.Append(" value=" + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
        UITexture tex = go.GetComponent<UITexture>();
        if (tex != null && tex.enabled && tex.mainTexture != null)
            sb.Append(" tex=" + tex.mainTexture.name);
        Console.WriteLine(sb.ToString());
        // Children are visited depth first in transform order, each indented two more spaces.
        for (int i = 0; i < go.transform.childCount; i++)
            Print(go.transform.GetChild(i).gameObject, depth + 1);
    }
}
