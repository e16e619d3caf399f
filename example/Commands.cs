using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The typed taps of the start: one command a line, as README.md lists them.
/// </summary>
public static class Commands
{
    const float FrameSeconds = 0.1f;

    static bool started;

    /// <summary>
    /// Registers the scenes and loads the menu: its objects are awake, and it starts with the
    /// first command that is more than an answer or a look.
    /// </summary>
    public static void Boot()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        Host.Frame(FrameSeconds);
        started = false;
    }

    /// <summary>Runs one command; returns what it prints, or null.</summary>
    public static string Run(string line)
    {
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return null;
        switch (words[0])
        {
            case "sdk":
                AndroidJavaObject.Answers["U3dCallIOSBackString " + words[1]] = words[2];
                return null;
            case "java":
                AndroidJavaObject.Answers[words[1]] = words[2];
                return null;
            case "show":
                return Show();
        }
        if (!started)
        {
            started = true;
            Host.Frame(FrameSeconds);
        }
        if (words[0] == "wait")
        {
            for (float waited = 0f; waited < float.Parse(words[1], CultureInfo.InvariantCulture) - 0.001f; waited += FrameSeconds)
                Step();
            return null;
        }
        if (words[0] == "key")
        {
            Host.PressKey(Enum.Parse<KeyCode>(words[1]));
            Step();
            return null;
        }
        GameObject target = GameObject.Find(words[0]);
        if (target == null)
            return "no active object " + words[0];
        string output = Member(target, words[1], words.Length > 2 ? words[2] : null);
        Step();
        return output;
    }

    // One frame; when it loads a scene, the new scene's first frame too, so it has started.
    static void Step()
    {
        if (Host.Frame(FrameSeconds))
            Host.Frame(FrameSeconds);
    }

    // The first component with a public member of that name: a method is called (several
    // parameters comma-separated), a field or property set or printed, a UnityEvent invoked
    // unless its Button is not interactable. The game's exceptions are logged.
    static string Member(GameObject target, string name, string value)
    {
        foreach (Component c in target.GetComponents<Component>())
        {
            string[] values = value == null ? new string[0] : value.Split(',');
            MethodInfo method = c.GetType().GetMethods().FirstOrDefault(m => m.Name == name && (m.GetParameters().Length == (value == null ? 0 : 1) || m.GetParameters().Length == values.Length));
            FieldInfo field = c.GetType().GetField(name);
            PropertyInfo property = c.GetType().GetProperty(name);
            if (method == null && field == null && property == null)
                continue;
            try
            {
                object current = method != null ? null : field != null ? field.GetValue(c) : property.GetValue(c);
                if (method != null)
                    method.Invoke(c, method.GetParameters().Length == 1 ? new[] { Parse(value, method.GetParameters()[0].ParameterType) } : values.Select((v, i) => Parse(v, method.GetParameters()[i].ParameterType)).ToArray());
                else if (current is UnityEvent && c is Button button && !button.interactable)
                    return target.name + " is not interactable";
                else if (current is UnityEvent click)
                    click.Invoke();
                else if (value == null)
                    return name + " = " + current;
                else if (field != null)
                    field.SetValue(c, Parse(value, field.FieldType));
                else
                    property.SetValue(c, Parse(value, property.PropertyType));
            }
            catch (Exception e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return null;
        }
        return "no member " + name + " on " + target.name;
    }

    static object Parse(string value, Type type)
    {
        if (type == typeof(PointerEventData))
        {
            float[] xy = value.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            return new PointerEventData { position = new Vector2(xy[0], xy[1]) };
        }
        return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    // The active objects as a tree with their components and texts, the GUI labels, cash and
    // time scale.
    static string Show()
    {
        var text = new StringBuilder();
        foreach (GameObject root in Host.Objects.Where(o => o.transform.parent == null && o.activeSelf).ToArray())
            Tree(root, 0, text);
        foreach (string label in Host.Labels)
            text.AppendLine("GUI: " + label);
        text.Append("cash: " + Prefs.Instance.CurrentCash + ", time scale: " + Time.timeScale);
        return text.ToString();
    }

    static void Tree(GameObject go, int depth, StringBuilder text)
    {
        string components = string.Join(", ", go.GetComponents<Component>().Select(c => c is Text t ? "Text \"" + t.text + "\"" : c.GetType().Name));
        text.AppendLine(new string(' ', depth * 2) + go.name + " [" + components + "]");
        foreach (GameObject child in Host.Objects.Where(o => o.transform.parent == go.transform && o.activeSelf).ToArray())
            Tree(child, depth + 1, text);
    }
}
