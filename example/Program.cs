// The example host: it plays the engine's part for the scripts in src/ (loads scenes, runs frames,
// passes input), reading one command a line from standard input.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? string.Join(" ", args) : "MainMenu");
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Command(line);
        }
    }

    /// <summary>Registers the scenes in build order, loads one and shows its first frame.</summary>
    public static void Start(string scene)
    {
        Engine.Reset();
        Engine.RegisterScene("MainMenu", Scenes.Menu);
        Engine.RegisterScene("Lvl2 1", Scenes.Level);
        SceneManager.LoadScene(scene);
        Engine.Step();
        Engine.Step();
    }

    public static void Command(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return;
        }
        switch (w[0])
        {
            case "click":
            case "rclick":
                Engine.mouse = new Vector3(Number(w[1]), Number(w[2]));
                Press(w[0] == "click" ? 0 : 1);
                break;
            case "mouse":
                Engine.mouse = new Vector3(Number(w[1]), Number(w[2]));
                Engine.Step();
                break;
            case "key":
            case "hold":
                KeyCode key = Enum.Parse<KeyCode>(w[1], true);
                Engine.SetKey(key, true);
                Run(w[0] == "key" ? Engine.frameLength : Number(w[2]));
                Engine.SetKey(key, false);
                break;
            case "pan":
                Engine.SetButton(2, true);
                Engine.Step();
                Engine.mouse += new Vector3(Number(w[1]), Number(w[2]));
                Press(2);
                break;
            case "scroll":
                Engine.scroll = new Vector2(0, Number(w[1]));
                Engine.Step();
                break;
            case "wait":
                Run(Number(w[1]));
                Console.WriteLine("time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + ", time scale " + Time.timeScale);
                break;
            case "button":
                Button(w[1], w[2], string.Join(" ", w.Skip(3)));
                Engine.Step();
                break;
            case "show":
                Show(string.Join(" ", w.Skip(1)));
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void Run(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Engine.frameLength); i > 0; i--)
        {
            Engine.Step();
        }
    }

    /// <summary>Holds the button through one frame, then lets it go.</summary>
    static void Press(int button)
    {
        Engine.SetButton(button, true);
        Engine.Step();
        Engine.SetButton(button, false);
    }

    /// <summary>What a wired UI control does: calls the public method or property setter of that
    /// name on the object's component that has it, with the argument as number, bool or text.</summary>
    static void Button(string objectName, string method, string argument)
    {
        foreach (Component c in Engine.Objects.Where(g => g.name == objectName).SelectMany(g => g.GetComponents<Component>()))
        {
            foreach (MethodInfo m in c.GetType().GetMethods().Where(m => m.Name == method || m.Name == "set_" + method)
                .OrderBy(m => m.GetParameters().Any(p => p.ParameterType == typeof(string))))
            {
                ParameterInfo[] parameters = m.GetParameters();
                if (parameters.Length != (argument == "" ? 0 : 1))
                {
                    continue;
                }
                object[] values = null;
                try
                {
                    values = parameters.Select(p => Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                }
                catch (FormatException)
                {
                    continue;
                }
                try
                {
                    m.Invoke(c, values);
                }
                catch (TargetInvocationException e)
                {
                    Console.WriteLine("error: " + e.InnerException.Message);
                }
                return;
            }
        }
        Console.WriteLine("no " + method + " on " + objectName);
    }

    /// <summary>Each object of that name: active, position, and the public fields and properties
    /// of its components, as the engine's inspector shows them.</summary>
    static void Show(string objectName)
    {
        foreach (GameObject g in Engine.Objects.Where(o => o.name == objectName))
        {
            Console.WriteLine(g.name + ": active " + g.activeSelf + ", position " + g.transform.position);
            foreach (Component c in g.GetComponents<Component>().Skip(1))
            {
                Console.WriteLine("  " + c.GetType().Name + ": " + Members(c));
            }
        }
    }

    static string Members(object target)
    {
        var members = target.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
            .Where(m => m.DeclaringType != typeof(UnityEngine.Object) && m.DeclaringType != typeof(Component)
                && (m is FieldInfo || m is PropertyInfo p && p.CanRead && p.GetIndexParameters().Length == 0));
        return string.Join(", ", members.Select(m => m.Name + " " + Format(m is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)m).GetValue(target))));
    }

    static string Format(object value)
    {
        if (value == null || value is string)
        {
            return (string)value ?? "null";
        }
        if (value is UnityEngine.Object o)
        {
            return o == null ? "null" : o.name;
        }
        if (value is IEnumerable list)
        {
            return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
        }
        if (value.GetType().IsDefined(typeof(SerializableAttribute), false) && value.GetType().IsClass)
        {
            return "{" + Members(value) + "}";
        }
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
