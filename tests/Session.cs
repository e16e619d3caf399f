using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new run of the game: every static field of the game and of the engine
/// stand-in goes back to the value it had when first read (collections start empty again), and
/// the engine's log is silenced.
/// </summary>
public static class Session
{
    static Dictionary<FieldInfo, object> initial;

    public static void NewRun()
    {
        Console.SetError(TextWriter.Null);
        if (initial == null)
        {
            initial = typeof(Prefs).Assembly.GetTypes()
                .Where(t => !t.Name.Contains('<') && !t.IsGenericTypeDefinition)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly)
                .ToDictionary(f => f, f => f.GetValue(null));
        }
        foreach (KeyValuePair<FieldInfo, object> field in initial)
        {
            object value = field.Value;
            if (value is IEnumerable && !(value is string))
                value = Activator.CreateInstance(value.GetType());
            field.Key.SetValue(null, value);
        }
    }
}
