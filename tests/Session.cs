using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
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

    /// <summary>A new run at the start, as the example begins: the menu is loaded, not yet started.</summary>
    public static void Boot()
    {
        NewRun();
        Commands.Boot();
    }

    /// <summary>From the menu into level 1, its objective popup closed.</summary>
    public static void PlayLevel1()
    {
        Boot();
        Run("MainMenu Game 1", "MainMenu startGame", "MessageCanvas OKButton");
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Commands.Run(command);
    }

    public static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
