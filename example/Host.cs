/*
 * Drives the game from text commands. Start hooks the engine log into Log, registers the scenes
 * and loads the front end for one frame. Execute splits each line into words and dispatches on the
 * first one. The commands find objects by name and components by type, then reach their methods,
 * fields and properties by reflection, with Convert turning each text argument into the
 * parameter's type. Log and FlushRepeats share lastLine and repeats, and a flush ends Start and
 * every Execute, so a repeat count never runs into the next command's output.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The engine host's part: starts the game on its front end and turns each typed command into what
// the player's click, key or menu action would do. Every Debug.Log line goes to the output.
public static class Host
{
    /// <summary>
    /// Every printed line goes through this delegate, including engine logs, results and error
    /// messages, so replacing it redirects all output.
    /// </summary>
    public static Action<string> output = Console.WriteLine;

    /// <summary>
    /// Thrown for usage and lookup failures; Execute prints only its message.
    /// </summary>
    class CommandError : Exception
    {
        public CommandError(string message) : base(message) { }
    }

    // A line logged again straight after itself is counted, not printed again, as an engine
    // console collapses repeats.
    static string lastLine;
    static int repeats;

    /// <summary>
    /// For example, logging "a", "a", "a", "b" prints "a", then "(repeated 2 more times)", then
    /// "b".
    /// </summary>
    static void Log(string line)
    {
        if (line == lastLine)
        {
            repeats++;
            return;
        }
        FlushRepeats();
        output(line);
        lastLine = line;
    }

    static void FlushRepeats()
    {
        if (repeats > 0) output("(repeated " + repeats + " more times)");
        repeats = 0;
        // Clearing lastLine means the first line of the next command prints even if it equals the
        // last one.
        lastLine = null;
    }

    public static void Start()
    {
        Engine.log = Log;
        Scenes.Register();
        Engine.LoadScene(Scenes.FrontEnd);
        // One frame runs so the front end's objects have started before the first command arrives.
        Engine.Frame();
        FlushRepeats();
    }

    public static void Execute(string line)
    {
        // Words are split at spaces; "double quotes" keep a name with spaces together.
        string[] words = System.Text.RegularExpressions.Regex.Matches(line, "\"([^\"]*)\"|(\\S+)")
            .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
        // A blank or all-space line gives no words and is ignored; a quoted argument such as "Main
        // Camera" stays as one word without its quotes.
        if (words.Length == 0) return;
        try
        {
            switch (words[0])
            {
                case "scene": Need(words, 2); Engine.LoadScene(words[1]); Engine.Frame(); break;
                // A non-numeric count makes int.Parse throw a FormatException, which is reported
                // below as a bad value.
                case "frames": Need(words, 2); Engine.RunFrames(int.Parse(words[1])); break;
                case "call": Call(words); break;
                case "set": Set(words); break;
                case "show": Show(words); break;
                case "click":
                    Need(words, 3);
                    Engine.pointer.Enqueue((Point(words, 1), true, true));
                    break;
                case "drag":
                    Need(words, 5);
                    Engine.pointer.Enqueue((Point(words, 1), true, true));
                    Engine.pointer.Enqueue((Point(words, 3), false, true));
                    break;
                case "key": Need(words, 2); Engine.keysDown.Add(words[1]); break;
                // The enum branch of Convert ignores case and turns an unknown name into a
                // CommandError.
                case "platform": Need(words, 2); Engine.platform = (RuntimePlatform)Convert(words[1], typeof(RuntimePlatform)); break;
                default: throw new CommandError("unknown command: " + words[0]);
            }
        }
        catch (CommandError e) { output(e.Message); }
        catch (FormatException e) { output("bad value: " + e.Message); }
        catch (TargetInvocationException e) { output("error: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
        // Flushing here prints any repeat count that the command's frames produced before control
        // returns to the input loop.
        FlushRepeats();
    }

    /// <summary>
    /// The count includes the command word, so "click 10 20" meets Need(words, 3).
    /// </summary>
    static void Need(string[] words, int count)
    {
        if (words.Length < count) throw new CommandError("usage: scene NAME | frames N | call OBJECT COMPONENT METHOD [ARGS...] | set OBJECT COMPONENT MEMBER VALUE | show OBJECT [COMPONENT [MEMBER]] | click X Y | drag X1 Y1 X2 Y2 | key NAME | platform NAME");
    }

    /// <summary>
    /// The invariant culture makes "1.5" parse the same on every locale; z is always 0.
    /// </summary>
    static Vector3 Point(string[] words, int at) =>
        new Vector3(float.Parse(words[at], CultureInfo.InvariantCulture), float.Parse(words[at + 1], CultureInfo.InvariantCulture), 0);

    // Active objects first, as a player sees them; a hidden one is still found by name.
    static GameObject Find(string name) =>
        GameObject.Find(name) ?? Engine.Objects.FirstOrDefault(o => o.name == name) ?? throw new CommandError("no object named " + name);

    // A component is named by its type or one of its base types (a RectTransform is a Transform);
    // GameObject names the object itself, as a button that shows or hides it does.
    static object FindComponent(string objectName, string type) =>
        type == "GameObject" ? Find(objectName)
        : (object)Find(objectName).transform.GetComponents(typeof(Component)).FirstOrDefault(c => IsA(c.GetType(), type))
        ?? throw new CommandError(objectName + " has no component " + type);

    /// <summary>
    /// Walks the base-type chain until it reaches null and compares short names only, so
    /// "Transform" matches a RectTransform and "Component" matches any component.
    /// </summary>
    static bool IsA(Type type, string name) => type != null && (type.Name == name || IsA(type.BaseType, name));

    /// <summary>
    /// The checks run in order, and only a GameObject parameter accepts the text "null".
    /// </summary>
    static object Convert(string text, Type type)
    {
        if (type == typeof(string)) return text;
        if (type == typeof(bool)) return bool.Parse(text);
        if (type.IsEnum)
            return Enum.TryParse(type, text, true, out var value) ? value : throw new CommandError(text + " is not a " + type.Name);
        if (type == typeof(GameObject)) return text == "null" ? null : Find(text);
        // A point or a pose is given as an object's name, or as x,y,z (for a rotation, its angles).
        if (type == typeof(Vector3) || type == typeof(Quaternion))
        {
            // Text without a comma names an object, whose world position or rotation is used.
            if (!text.Contains(',')) return type == typeof(Vector3) ? Find(text).transform.position : Find(text).transform.rotation;
            float[] xyz = text.Split(',').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
            return type == typeof(Vector3) ? new Vector3(xyz[0], xyz[1], xyz[2]) : Quaternion.Euler(xyz[0], xyz[1], xyz[2]);
        }
        if (type == typeof(Transform)) return Find(text).transform;
        // Everything else, such as numbers, goes through ChangeType, so "2.5" becomes a float
        // under the invariant culture.
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static void Call(string[] words)
    {
        Need(words, 4);
        var target = FindComponent(words[1], words[2]);
        string[] args = words.Skip(4).ToArray();
        // Picks the public instance method with that name whose parameter count is closest to the
        // number of arguments; on a tie, the first one reflection returns wins.
        var method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .Where(m => m.Name == words[3]).OrderBy(m => Math.Abs(m.GetParameters().Length - args.Length))
            .FirstOrDefault() ?? throw new CommandError(words[2] + " has no method " + words[3]);
        var parameters = method.GetParameters();
        // Surplus words are joined into a final string parameter: with two string parameters, the
        // arguments x y z become "x" and "y z".
        if (args.Length > parameters.Length && parameters.Length > 0 && parameters[^1].ParameterType == typeof(string))
            args = args.Take(parameters.Length - 1).Append(string.Join(" ", args.Skip(parameters.Length - 1))).ToArray();
        if (args.Length != parameters.Length)
            throw new CommandError(words[3] + " takes " + parameters.Length + " argument(s)");
        // Exceptions thrown inside the method arrive wrapped in a TargetInvocationException, which
        // Execute reports by its inner type and message.
        object result = method.Invoke(target, parameters.Select((p, i) => Convert(args[i], p.ParameterType)).ToArray());
        if (method.ReturnType != typeof(void)) output(words[3] + " = " + Format(result));
    }

    // A member name may carry an index, as in PshipOwned[3].
    static (MemberInfo member, int index) Member(object target, string name)
    {
        // "PshipOwned[3]" splits into the name PshipOwned and index 3; a name that starts with '['
        // is left whole because open must be above 0.
        int index = -1;
        int open = name.IndexOf('[');
        if (open > 0 && name.EndsWith("]"))
        {
            index = int.Parse(name.Substring(open + 1, name.Length - open - 2));
            name = name.Substring(0, open);
        }
        // Fields are tried before properties, with the default public lookup.
        var member = (MemberInfo)target.GetType().GetField(name) ?? target.GetType().GetProperty(name);
        return (member ?? throw new CommandError(target.GetType().Name + " has no member " + name), index);
    }

    static object Get(object target, MemberInfo member) =>
        member is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)member).GetValue(target);

    static Type TypeOf(MemberInfo member) => member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType;

    static void Set(string[] words)
    {
        Need(words, 5);
        var target = FindComponent(words[1], words[2]);
        var (member, index) = Member(target, words[3]);
        // The value is the rest of the line joined with single spaces, so a text value with spaces
        // needs no quotes.
        string text = string.Join(" ", words.Skip(4));
        if (index >= 0)
        {
            // The indexed form writes into the existing array in place, converting the text to the
            // element type.
            var array = (Array)Get(target, member);
            array.SetValue(Convert(text, array.GetType().GetElementType()), index);
        }
        else if (member is FieldInfo f) f.SetValue(target, Convert(text, f.FieldType));
        else ((PropertyInfo)member).SetValue(target, Convert(text, TypeOf(member)));
    }

    static void Show(string[] words)
    {
        Need(words, 2);
        // "show OBJECT" lists texts, "show OBJECT COMPONENT" lists public fields, and adding a
        // member shows that one value.
        if (words.Length == 2)
        {
            ShowTexts(Find(words[1]).transform);
            return;
        }
        var target = FindComponent(words[1], words[2]);
        if (words.Length == 3)
        {
            foreach (var f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                output(f.Name + " = " + (f.GetValue(target) is Array a ? "[" + a.Length + " elements]" : Format(f.GetValue(target))));
            return;
        }
        var (member, index) = Member(target, words[3]);
        object value = Get(target, member);
        string name = words[3].Split('[')[0];
        if (index >= 0) output(name + "[" + index + "] = " + Format(((Array)value).GetValue(index)));
        else if (value is Array array)
            for (int i = 0; i < array.Length; i++) output(name + "[" + i + "] = " + Format(array.GetValue(i)));
        else output(name + " = " + Format(value));
    }

    static void ShowTexts(Transform t)
    {
        // An object inactive on its own skips its whole subtree, so only texts the player could
        // see are printed.
        if (!t.gameObject.activeSelf) return;
        foreach (var c in t.GetComponents(typeof(Component)))
        {
            string text = c is UnityEngine.UI.Text ui ? ui.text : c is TextMesh mesh ? mesh.text : null;
            if (!string.IsNullOrEmpty(text)) output(t.gameObject.name + ": " + text);
        }
        foreach (var child in Engine.Children(t)) ShowTexts(child);
    }

    /// <summary>
    /// The UnityEngine.Object == null test catches destroyed objects that are not C# null, so they
    /// print "null" rather than throwing when their name is read.
    /// </summary>
    static string Format(object value) =>
        value == null || (value is UnityEngine.Object o && o == null) ? "null"
        : value is Material material ? (material.name + " " + material.color).Trim()
        : value is GameObject go ? go.name + (go.activeSelf ? "" : " (inactive)")
        : value is UnityEngine.Object obj ? obj.name
        : value is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture)
        : value.ToString();
}
