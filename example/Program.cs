// The host's part, which Unity plays in the real game: it loads the build from index 0 (or a named
// scene), reads commands on standard input, one a line, for the player's touches, and prints what
// the game logs and a text screen. PlayerPrefs are kept in playerprefs.txt in the working folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
    /// <summary>
    /// Each line of this file holds a key, the type tag "int" or "string" and the value, separated
    /// by tabs. LoadPrefs reads this format and SavePrefs writes it.
    /// </summary>
    const string PrefsFile = "playerprefs.txt";
    /// <summary>
    /// Numbers are parsed and printed with the invariant culture, so "0.5" always means one half
    /// and output always uses a dot, whatever the machine's locale.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static int Main(string[] args)
    {
        // With no argument the run starts at the splash scene "Menu"; any other registered name,
        // such as "level3", starts there directly.
        string scene = args.Length > 0 ? args[0] : "Menu";
        // LoadPrefs goes in as beforeLoad so it runs after the reset and scene registration but
        // before Host.Load, and the first scene already sees the saved values. A false result
        // means the name was not in the build, and the process exits with code 1.
        if (!Start(scene, LoadPrefs)) return 1;
        // The loop ends at end of input or when Execute returns false for quit. It saves after
        // every other command, so the prefs file stays current even if the process is killed
        // mid-run.
        string line;
        while ((line = Console.ReadLine()) != null && Execute(line)) SavePrefs();
        // This save covers the quit command and end of input, because the loop's own save is
        // skipped on the command that ends it.
        SavePrefs();
        return 0;
    }

    /// <summary>Clears the engine, registers the build's scene list and loads a scene by name.</summary>
    public static bool Start(string scene, Action beforeLoad = null)
    {
        Host.Reset();
        Scenes.Register();
        beforeLoad?.Invoke();
        // The scene list is checked before loading, so a mistyped name prints the whole list
        // instead of failing inside Host.Load.
        if (!Host.SceneNames.Contains(scene))
        {
            Console.WriteLine("No scene " + scene + " in the build: " + string.Join(", ", Host.SceneNames));
            return false;
        }
        Host.Load(scene);
        return true;
    }

    static void LoadPrefs()
    {
        // With no file, the run starts with whatever Host.Prefs holds after the reset.
        if (!File.Exists(PrefsFile)) return;
        // Lines that do not split into exactly three tab-separated parts are skipped. For
        // "coins\tint\t40", Prefs["coins"] becomes the int 40; any tag other than "int" keeps the
        // text as a string.
        foreach (var parts in File.ReadAllLines(PrefsFile).Select(l => l.Split('\t')).Where(p => p.Length == 3))
            Host.Prefs[parts[0]] = parts[1] == "int" ? int.Parse(parts[2], Inv) : parts[2];
    }

    /// <summary>
    /// The whole dictionary is rewritten each time. int values get the "int" tag and every other
    /// value is written as "string" with its ToString text.
    /// </summary>
    static void SavePrefs() =>
        File.WriteAllLines(PrefsFile, Host.Prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));

    /// <summary>Runs one command; false for quit.</summary>
    public static bool Execute(string line)
    {
        // Quoted words may contain spaces, so object names such as "Car Btn" can be given as one
        // word.
        var a = Split(line);
        // Blank lines are neither echoed nor run.
        if (a.Count == 0) return true;
        Console.WriteLine("> " + line);
        // A command with too few words fails on a[n] with ArgumentOutOfRangeException. That type
        // derives from ArgumentException, so the filter below reports it as a bad command rather
        // than ending the run.
        try
        {
            switch (a[0])
            {
                case "quit": return false;
                case "wait": Host.Run(Num(a[1])); break;
                case "call": Call(Find(a[1]), a[2], a.Skip(3).ToArray()); break;
                case "move": Find(a[1]).transform.position = new Vector3(Num(a[2]), Num(a[3]), Num(a[4])); break;
                // Any word other than "down" counts as the key being released.
                case "key": Host.Key(a[1], a[2] == "down"); break;
                case "axis": CrossPlatformInputManager.SetAxis(a[1], Num(a[2])); break;
                case "click": Host.Click(Num(a[1]), Num(a[2])); break;
                case "get": Get(Find(a[1]), a.Count > 2 ? a[2] : null); break;
                case "show": Show(); break;
                // Unknown commands, including a typo, print the command list and the loop goes on.
                default: Console.WriteLine("Commands: wait, call, move, key, axis, click, get, show, quit"); break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidOperationException)
        {
            // Only these three exception kinds are reported here; any other exception leaves
            // Execute and ends the program.
            Console.WriteLine("?? " + e.Message);
        }
        return true;
    }

    /// <summary>
    /// Words are split on spaces and tabs. A word that starts with a double quote runs to the next
    /// quote, and both quotes are dropped. For example, get "Car Camera" Camera.depth gives three
    /// words. An unclosed quote takes the rest of the line.
    /// </summary>
    static List<string> Split(string line)
    {
        var words = new List<string>();
        for (int i = 0; i < line.Length;)
        {
            if (char.IsWhiteSpace(line[i])) { i++; continue; }
            bool quoted = line[i] == '"';
            int start = quoted ? i + 1 : i;
            int end = quoted ? line.IndexOf('"', start) : line.IndexOfAny(new[] { ' ', '\t' }, start);
            // With no further separator or closing quote, the word runs to the end of the line.
            if (end < 0) end = line.Length;
            words.Add(line.Substring(start, end - start));
            // Moving one past end skips the closing quote or the separator.
            i = end + 1;
        }
        return words;
    }

    static float Num(string s) => float.Parse(s, Inv);

    /// <summary>An object by its names from a root joined by '/', inactive ones too.</summary>
    public static GameObject Find(string path)
    {
        // The first segment is matched against root objects; the rest, such as "WinPanel/Next" in
        // "UIElementsCanvas/WinPanel/Next", is searched below that root with Transform.Find.
        var parts = path.Split('/');
        // If several roots share a name, the first one Host.Roots returns wins.
        var root = Host.Roots().FirstOrDefault(g => g.name == parts[0]);
        var t = root == null || parts.Length == 1 ? root?.transform : root.transform.Find(string.Join("/", parts.Skip(1)));
        // The ArgumentException is caught by Execute and printed, so a wrong path costs only that
        // command.
        return t != null ? t.gameObject : throw new ArgumentException("No object " + path);
    }

    static bool IsA(Type t, string name)
    {
        // This walks up the base types, so "MonoBehaviour" or "Behaviour" matches any script on
        // the object, and "UnityEngine.UI.Button" matches by full name.
        for (; t != null; t = t.BaseType) if (t.Name == name || t.FullName == name) return true;
        return false;
    }

    /// <summary>
    /// The word "GameObject" selects the object itself. Otherwise the first matching component in
    /// component order is used, even if later ones also match.
    /// </summary>
    static object Part(GameObject go, string type) =>
        type == "GameObject" ? go : (object)go.GetComponents(typeof(Component)).FirstOrDefault(c => IsA(c.GetType(), type))
            ?? throw new ArgumentException(go.name + " has no " + type);

    /// <summary>A UI button, an animation event or an asset calling a method of a component.</summary>
    static void Call(GameObject go, string member, string[] args)
    {
        // Splitting at the last dot lets the type part contain namespaces.
        // "UnityEngine.UI.Button.Press" gives type "UnityEngine.UI.Button" and method "Press". A
        // member with no dot makes Substring throw, which Execute reports.
        int dot = member.LastIndexOf('.');
        object target = Part(go, member.Substring(0, dot));
        string name = member.Substring(dot + 1);
        // Parameters of type PointerEventData are not counted, because they are filled in below.
        // So OnPointerDown(PointerEventData) is called with zero words. Among overloads with the
        // same count, the first one reflection returns is used.
        var method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == name && m.GetParameters().Count(p => p.ParameterType != typeof(PointerEventData)) == args.Length)
            ?? throw new ArgumentException("No method " + member + " taking " + args.Length + " arguments");
        // i advances only for parameters that take a word, so the words map in order onto the
        // remaining parameters.
        int i = 0;
        var values = method.GetParameters()
            .Select(p => p.ParameterType == typeof(PointerEventData) ? new PointerEventData() : Value(args[i++], p.ParameterType)).ToArray();
        try
        {
            // Exceptions thrown inside the method arrive wrapped in TargetInvocationException.
            // They are logged as game errors, and the session continues.
            object result = method.Invoke(target, values);
            if (method.ReturnType != typeof(void)) Console.WriteLine("= " + Describe(result));
        }
        catch (TargetInvocationException e)
        {
            Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
        }
    }

    /// <summary>
    /// Each word is converted to the parameter type. A Vector3 is written "x,y,z", such as
    /// "1,0,2.5", and a Transform[] gets a one-element array from a single path. Unlisted types get
    /// the raw string, so Invoke rejects them with an ArgumentException that Execute prints.
    /// </summary>
    static object Value(string s, Type t)
    {
        if (t == typeof(int)) return int.Parse(s, Inv);
        if (t == typeof(float)) return Num(s);
        if (t == typeof(bool)) return bool.Parse(s);
        if (t == typeof(Vector3)) { var v = s.Split(',').Select(Num).ToArray(); return new Vector3(v[0], v[1], v[2]); }
        if (t == typeof(GameObject)) return Find(s);
        if (t == typeof(Transform)) return Find(s).transform;
        if (t == typeof(Transform[])) return new[] { Find(s).transform };
        return s;
    }

    static void Get(GameObject go, string member)
    {
        if (member == null)
        {
            // The first component is skipped; in Unity's order that is the Transform, whose
            // position and angles are printed separately.
            var parts = go.GetComponents(typeof(Component)).Skip(1)
                .Select(c => c.GetType().Name + (c is Behaviour b && !b.enabled ? " (off)" : ""));
            Console.WriteLine($"{go.name}: {(go.activeInHierarchy ? "active" : "inactive")}, tag {go.tag}, at {go.transform.position}, facing {go.transform.eulerAngles}; {string.Join(", ", parts)}");
            return;
        }
        int dot = member.LastIndexOf('.');
        object target = Part(go, member.Substring(0, dot));
        string name = member.Substring(dot + 1);
        const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        // The loop walks base classes one by one with DeclaredOnly, because a plain lookup does
        // not return private fields declared in a base class. At each level a field is tried
        // before a property.
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            if (t.GetField(name, all | BindingFlags.DeclaredOnly) is FieldInfo f) { Console.WriteLine(member + " = " + Describe(f.GetValue(target))); return; }
            if (t.GetProperty(name, all | BindingFlags.DeclaredOnly) is PropertyInfo p) { Console.WriteLine(member + " = " + Describe(p.GetValue(target))); return; }
        }
        throw new ArgumentException(member + " not found");
    }

    /// <summary>
    /// For Unity objects the null check uses the engine's own truth test, so a destroyed object
    /// prints "null". Strings are checked before IEnumerable so they print quoted, not as a list of
    /// characters. Collections are described recursively, item by item.
    /// </summary>
    static string Describe(object v) =>
        v is UnityEngine.Object o ? (o ? o.name : "null") :
        v is string s ? "\"" + s + "\"" :
        v is IEnumerable e ? "[" + string.Join(", ", e.Cast<object>().Select(Describe)) + "]" :
        v is IFormattable f ? f.ToString(null, Inv) : v?.ToString() ?? "null";

    /// <summary>The text screen: the scene and timeScale, then the active objects with the texts, images and buttons on them.</summary>
    static void Show()
    {
        Console.WriteLine($"== {SceneManager.GetActiveScene().name} (timeScale {Time.timeScale.ToString(Inv)}) ==");
        foreach (var root in Host.Roots()) Screen(root, root.name);
    }

    /// <summary>
    /// The walk is depth-first. An inactive object ends its whole branch, since its children are
    /// inactive in hierarchy too. An active object without UI parts prints nothing, but its
    /// children are still visited.
    /// </summary>
    static void Screen(GameObject g, string path)
    {
        if (!g.activeInHierarchy) return;
        var ui = new List<string>();
        foreach (var c in g.GetComponents(typeof(Component)))
        {
            // A partly filled image shows its fill, so fillAmount 0.5 prints "image 0.5". Fading's
            // private alpha is read by reflection.
            if (c is Text t) ui.Add(Describe(t.text));
            else if (c is Image i) ui.Add(!i.enabled ? "image off" : i.fillAmount < 1 ? "image " + i.fillAmount.ToString("0.##", Inv) : "image");
            else if (c is Button b) ui.Add(b.interactable ? "[button]" : "[locked]");
            else if (c is Slider s) ui.Add("slider " + s.value.ToString(Inv));
            else if (c is GUITexture gt) ui.Add("texture " + gt.pixelInset);
            else if (c is Fading) ui.Add("fade " + ((float)typeof(Fading).GetField("alpha", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c)).ToString("0.##", Inv));
        }
        if (ui.Count > 0) Console.WriteLine(path + (ui.Count > 0 ? ": " + string.Join(" ", ui) : ""));
        // Each printed path, such as "UIElementsCanvas/ResumeMenu/Resume", is the same path Find
        // accepts in commands.
        foreach (Transform child in g.transform) Screen(child.gameObject, path + "/" + child.name);
    }
}
