/*
 * Drives the scene from text commands. The constructor resets the engine and registers scene 0. It
 * queues the scene and runs the first frame, and that frame is what builds the scene. Do splits a
 * line into words and changes input or a UI value, or calls a script method through Event. Faults
 * in reading the line become one "cannot read" line, and no frame runs for it. Screen and Print
 * walk the object tree in creation order and write one line per enabled behaviour they recognise.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: loads scene 0, runs its frames and passes typed commands to it. Each
/// command but show and wait is followed by one frame.
/// </summary>
public sealed class Host
{
    public Host()
    {
        // int.Parse, Enum.Parse and the "0.###" formats in Print use the current culture, so
        // fixing it here keeps decimal points as dots on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        SceneManager.Register(0, Scene0.Build);
        // LoadScene only marks the scene pending; the Frame below builds it, so Find returns null
        // for every name until that frame has run.
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    /// <summary>
    /// With duplicate names the earliest made object wins; an unknown name gives null.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

    public void Wait(float seconds)
    {
        // Seconds are rounded to whole fixed steps: "wait 0.5" runs 25 frames, and a negative time
        // runs none.
        for (int i = (int)Math.Round(seconds / Engine.FixedStep); i > 0; i--) Engine.Frame();
    }

    // Carries out one command line and returns what it prints.
    public string Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are comments and run no frame.
        if (words.Length == 0 || words[0].StartsWith("#")) return "";
        try
        {
            switch (words[0])
            {
                // A named object prints only its own subtree; an unknown name throws and so prints
                // "cannot read".
                case "show": return Screen(words.Length > 1 ? Find(string.Join(' ', words[1..])) ?? throw new ArgumentException() : null);
                case "wait": Wait(Number(words[1])); return "";
                case "type": Find(words[1]).GetComponent<TMP_InputField>().text = string.Join(' ', words[2..]); break;
                case "choose": Find(words[1]).GetComponent<TMP_Dropdown>().value = int.Parse(words[2]); break;
                case "slider": Find(words[1]).GetComponent<Slider>().value = Number(words[2]); break;
                case "key": Input.SetKey(Enum.Parse<KeyCode>(words[1]), Down(words[2])); break;
                case "mouse": Input.SetMouseButton(int.Parse(words[1]), Down(words[2])); break;
                // The axis name may contain spaces and the last word is the value, so "axis Mouse
                // X 0.5" sets "Mouse X" to 0.5.
                case "axis": Input.SetAxis(string.Join(' ', words[1..^1]), Number(words[^1])); break;
                // Any other first word is taken as "object method [argument]".
                default: if (!Event(words)) throw new ArgumentException(); break;
            }
        }
        catch (Exception e) when (e is ArgumentException or FormatException or NullReferenceException or IndexOutOfRangeException)
        {
            return "cannot read: " + line + "\n";
        }
        Engine.Frame();
        return "";
    }

    // An event that the scene binds: object, public method of one of its scripts, optional argument
    // (a number or the name of an object).
    private static bool Event(string[] words)
    {
        var target = Find(words[0]);
        string argument = words.Length > 2 ? string.Join(' ', words[2..]) : null;
        foreach (var script in target.GetComponents<MonoBehaviour>())
            foreach (var method in script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                var parameters = method.GetParameters();
                // A method matches on name and on arity: none without an argument, exactly one
                // with it. The first match in component order is called.
                if (method.Name != words[1] || parameters.Length != (argument == null ? 0 : 1)) continue;
                var type = argument == null ? null : parameters[0].ParameterType;
                // Only int and GameObject parameters are supported. Any other type, a bad number
                // or an unknown object name ends as "cannot read".
                object value = type == null ? null : type == typeof(int) ? int.Parse(argument)
                    : type == typeof(GameObject) ? Find(argument) ?? throw new ArgumentException() : throw new ArgumentException();
                try { method.Invoke(script, value == null ? null : new[] { value }); }
                catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
                return true;
            }
        return false;
    }

    private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);
    /// <summary>
    /// "down" gives true and "up" gives false; any other word throws.
    /// </summary>
    private static bool Down(string word) => word == "down" || (word == "up" ? false : throw new ArgumentException());

    // Every active text, field, image, slider, button, sound, animator and camera, by object name.
    public static string Screen(GameObject root = null)
    {
        var screen = new StringBuilder();
        foreach (var o in root != null ? new[] { root } : Engine.objects.Where(o => o.transform.parent == null).ToArray()) Print(o, screen);
        return screen.ToString();
    }

    private static void Print(GameObject o, StringBuilder screen)
    {
        // Returning here also skips every descendant, since the children are printed only below.
        if (!o.activeInHierarchy) return;
        // Sound numbers count per object, so an object with two sources prints "sound 1" and
        // "sound 2".
        int sound = 0;
        foreach (var c in o.GetComponents<Behaviour>().Where(c => c.enabled))
        {
            string value = c switch
            {
                TextMeshProUGUI t => $"\"{t.text?.Replace("\n", "\\n")}\"",
                TMP_InputField f => $"field \"{f.text}\"",
                TMP_Dropdown d => $"dropdown {d.value}",
                Image i => $"image {i.sprite?.name ?? "none"}, {Colour(i.color)}, fill {i.fillAmount:0.###}",
                Slider s => $"slider {s.value:0.###}",
                Button b => b.interactable ? "button" : "button, not interactable",
                AudioSource a => $"sound {++sound}: volume {a.volume:0.###}, {(a.isPlaying ? "playing" : "stopped")}",
                Animator a => "animator " + string.Join(", ", a.values.Select(p => p.Key + "=" + (p.Value is float f ? f.ToString("0.###") : p.Value))
                    .Append(a.lastTrigger == null ? null : "last trigger " + a.lastTrigger).Append("facing " + Yaw(o.transform))
                    .Concat(Enumerable.Range(0, o.transform.childCount).Select(o.transform.GetChild)
                        .Where(t => t.GetComponents<Component>().Length == 0).Select(t => $"{t.name} facing {Yaw(t)}")).Where(p => p != null)),
                Camera k => $"camera at {k.transform.position}, yaw {Yaw(k.transform)}, field of view {k.fieldOfView:0.##}",
                _ => null,
            };
            if (value != null) screen.Append(o.name).Append(": ").AppendLine(value);
        }
        for (int i = 0; i < o.transform.childCount; i++) Print(o.transform.GetChild(i).gameObject, screen);
    }

    /// <summary>
    /// Yaw is rounded to whole degrees, so 179.6 prints "180".
    /// </summary>
    private static string Yaw(Transform t) => t.eulerAngles.y.ToString("0");

    /// <summary>
    /// A non-opaque white shows its alpha on a 0 to 255 scale: alpha 0.5 gives 127.5, which prints
    /// "white, alpha 128".
    /// </summary>
    private static string Colour(Color c) =>
        c == Color.yellow ? "yellow" : c.r == 1 && c.g == 1 && c.b == 1 ? (c.a == 1 ? "white" : $"white, alpha {c.a * 255:0}") : c.ToString();
}
