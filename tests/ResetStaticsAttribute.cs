using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xunit;
using Xunit.Sdk;

// The tests share one process and the game's statics, so they run one at a time, each from the
// statics' start values.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: ResetStatics]

/// <summary>
/// Before each test, sets the game's static fields back to the values a new process has. Fields
/// that start holding a collection or message keep it: a test clears those it uses.
/// </summary>
public class ResetStaticsAttribute : BeforeAfterTestAttribute
{
    private static List<KeyValuePair<FieldInfo, object>> starts;

    public override void Before(MethodInfo methodUnderTest)
    {
        if (starts == null)
        {
            starts = new List<KeyValuePair<FieldInfo, object>>();
            foreach (Type t in typeof(App).Assembly.GetTypes())
            {
                if (t.ContainsGenericParameters)
                {
                    continue;
                }
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.IsLiteral || f.IsInitOnly ? null : f.GetValue(null);
                    if (!f.IsLiteral && !f.IsInitOnly && (value == null || value is string || f.FieldType.IsValueType))
                    {
                        starts.Add(new KeyValuePair<FieldInfo, object>(f, value));
                    }
                }
            }
        }
        foreach (KeyValuePair<FieldInfo, object> start in starts)
        {
            start.Key.SetValue(null, start.Value);
        }
    }
}
