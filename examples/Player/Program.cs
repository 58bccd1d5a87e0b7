// Example host: it does the engine host's part for the game and no more. It creates the Main
// object, runs frames, and reads commands, one a line, from a file or standard input:
//   show UITownStore 0 0 true          opens a screen as the game does (IBaseUI<T>.simpleShow)
//   call UITownStore onChooseVipItem   runs a method of a screen or of an object made with new,
//                                      or a static method of a type
//   set UISelectRole.m_inputName Bob   sets a member; an input is typed into, a toggle or slider
//                                      gets its value set
//   new hero SOLVATOR.Unit             makes an object (a component gets an object of its own)
//   sdk {"callbackType":"Pay","code":0}  an SDK callback arriving (one with "unity_key" goes to
//                                      the generic OnCallbackSDK)
//   wait 2                             runs frames for 2 seconds of game time
//   dump                               prints every shown screen
// With --editor, the game runs as in the editor (Application.isEditor).
// Values: numbers, true/false, null, "quoted strings", Enum.Value, (x,y,z) for a Vector3, $name
// for an object made with new, and $path for what a path names (UITownSystem.m_photos[3]). One
// frame runs after each command.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using SOLVATOR;
using UnityEngine;

public static class Program
{
    private static readonly Dictionary<string, object> s_objects = new Dictionary<string, object>();
    private static bool s_quit;

    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        Application.isEditor = args.Contains("--editor");
        string file = args.FirstOrDefault(a => a != "--editor");
        TextReader input = file != null ? new StreamReader(file) : Console.In;
        Application.quitting += () => s_quit = true;
        new GameObject("Main").AddComponent<SOLVATOR.Main>();
        EngineLoop.RunFrame();
        string line;
        while (!s_quit && (line = input.ReadLine()) != null)
        {
            List<string> words = Split(line);
            if (words.Count == 0)
            {
                continue;
            }
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
            EngineLoop.RunFrame();
        }
        return 0;
    }

    private static void Run(List<string> words)
    {
        string[] args = words.Skip(words[0] == "new" || words[0] == "call" ? 3 : 2).ToArray();
        switch (words[0])
        {
            case "show":
                Type screen = FindType(words[1]);
                MethodInfo show = screen.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)
                    .First(m => m.Name == "simpleShow" && m.GetParameters()[0].ParameterType == typeof(object));
                show.Invoke(null, Convert(args.Concat(new[] { "null", "null", "null" }).Take(3).ToArray(), show.GetParameters()));
                break;
            case "call":
                // A method of an object made with new, of a screen or manager, of what a path names,
                // or a static method of a type.
                string name = words[1].TrimStart('$');
                Type owner = AllTypes().FirstOrDefault(t => !t.IsGenericTypeDefinition && IsNamed(t, name));
                object target = s_objects.TryGetValue(name, out object made) || owner != null ? made : Resolve(name, out owner);
                owner = target?.GetType() ?? owner;
                MethodInfo method = owner.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy)
                    .First(m => m.Name == words[2] && m.GetParameters().Length == args.Length);
                method.Invoke(method.IsStatic ? null : target ?? Target(name), Convert(args, method.GetParameters()));
                break;
            case "set":
                // A member of an object made with new or of a screen, or a static member of a type;
                // an element of a list ([i]) is an input or toggle.
                int last = words[1].LastIndexOf('.');
                if (words[1].EndsWith("]"))
                {
                    Use(Resolve(words[1], out Type _), args[0]);
                }
                else
                {
                    object member = Resolve(words[1].Substring(0, last), out Type memberType);
                    Set(member, memberType, words[1].Substring(last + 1), args[0]);
                }
                break;
            case "new":
                Type type = FindType(words[2]);
                if (typeof(Component).IsAssignableFrom(type))
                {
                    GameObject go = new GameObject(words[1]);
                    s_objects[words[1]] = type == typeof(Transform) ? go.transform : go.AddComponent(type);
                }
                else
                {
                    ConstructorInfo ctor = type.GetConstructors().First(c => c.GetParameters().Length == args.Length);
                    s_objects[words[1]] = ctor.Invoke(Convert(args, ctor.GetParameters()));
                }
                break;
            case "sdk":
                // As the channel's Java side sends it, to the object its init named.
                string json = string.Join(" ", words.Skip(1));
                PlatformMng.Instance.gameObject.SendMessage(json.Contains("\"unity_key\"") ? "OnCallbackSDK" : "OnUCGameSdkCallback", json);
                break;
            case "wait":
                // Frames run in step with real time, so that the network has time to answer.
                for (float end = Time.time + float.Parse(words[1]) - EngineLoop.FrameTime / 2f; Time.time < end;)
                {
                    EngineLoop.RunFrame();
                    Thread.Sleep(TimeSpan.FromSeconds(EngineLoop.FrameTime));
                }
                break;
            case "dump":
                Dump();
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
    }

    /// <summary>An object made with new, or the instance of a screen or manager; null for a type with neither.</summary>
    private static object Target(string name)
    {
        if (s_objects.TryGetValue(name.TrimStart('$'), out object obj))
        {
            return obj;
        }
        return FindType(name).GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)?.GetValue(null);
    }

    /// <summary>
    /// What a path such as hero.FinalAttrSet or UITownMerge.m_toggleTabs[2] names: an object made
    /// with new, a screen, a manager or a type (for its static members), then its members, [i]
    /// taking an element of a list. type is the object's type (the type itself for a type).
    /// </summary>
    private static object Resolve(string path, out Type type)
    {
        string[] parts = path.Split('.');
        object cur = Target(parts[0]);
        type = cur?.GetType() ?? FindType(parts[0]);
        foreach (string part in parts.Skip(1))
        {
            int bracket = part.IndexOf('[');
            cur = Get(cur, Member(type, bracket < 0 ? part : part.Substring(0, bracket)));
            if (bracket >= 0)
            {
                cur = ((System.Collections.IList)cur)[int.Parse(part.Substring(bracket + 1).TrimEnd(']'))];
            }
            type = cur.GetType();
        }
        return cur;
    }

    private static MemberInfo Member(Type type, string name)
    {
        return type.GetMember(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy)
            .First(m => m is FieldInfo || m is PropertyInfo);
    }

    private static object Get(object owner, MemberInfo member)
    {
        return member is FieldInfo f ? f.GetValue(owner) : ((PropertyInfo)member).GetValue(owner);
    }

    private static void Set(object owner, Type type, string name, string word)
    {
        MemberInfo member = Member(type, name);
        object current = Get(owner, member);
        if (current is UIInput || current is UIToggle || current is UISlider)
        {
            Use(current, word);
            return;
        }
        if (member is FieldInfo f)
        {
            f.SetValue(owner, Convert(Value(word), f.FieldType));
        }
        else
        {
            PropertyInfo p = (PropertyInfo)member;
            p.SetValue(owner, Convert(Value(word), p.PropertyType));
        }
    }

    /// <summary>Typing into an input (its text cleared first), tapping a toggle or dragging a slider to the value.</summary>
    private static void Use(object widget, string word)
    {
        if (widget is UIInput input)
        {
            input.value = string.Empty;
            input.Insert(Value(word).ToString());
        }
        else
        {
            Set(widget, widget.GetType(), "value", word);
        }
    }

    private static object[] Convert(string[] words, ParameterInfo[] parameters)
    {
        return words.Select((w, i) => Convert(Value(w), parameters[i].ParameterType)).ToArray();
    }

    private static object Convert(object value, Type type)
    {
        if (value == null || type.IsInstanceOfType(value))
        {
            return value;
        }
        return type.IsEnum ? Enum.ToObject(type, value) : System.Convert.ChangeType(value, type);
    }

    private static object Value(string word)
    {
        if (word == "null")
        {
            return null;
        }
        if (word == "true" || word == "false")
        {
            return word == "true";
        }
        if (word.StartsWith("\""))
        {
            return word.Substring(1, word.Length - 2);
        }
        if (word.StartsWith("("))
        {
            float[] xyz = word.Trim('(', ')').Split(',').Select(n => float.Parse(n, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            return new Vector3(xyz[0], xyz[1], xyz[2]);
        }
        if (word.StartsWith("$"))
        {
            return s_objects.TryGetValue(word.Substring(1), out object made) ? made : Resolve(word.Substring(1), out Type _);
        }
        if (int.TryParse(word, out int i))
        {
            return i;
        }
        if (float.TryParse(word, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f))
        {
            return f;
        }
        int dot = word.LastIndexOf('.');
        if (dot > 0)
        {
            Type enumType = AllTypes().FirstOrDefault(t => t.IsEnum && IsNamed(t, word.Substring(0, dot)));
            if (enumType != null)
            {
                return Enum.Parse(enumType, word.Substring(dot + 1));
            }
        }
        return word;
    }

    private static IEnumerable<Type> AllTypes()
    {
        return new[] { typeof(SOLVATOR.Main), typeof(GameObject), typeof(UIWidget), typeof(UCGameSdk) }.SelectMany(t => t.Assembly.GetTypes());
    }

    private static bool IsNamed(Type type, string name)
    {
        string full = type.FullName.Replace('+', '.');
        return full == name || full.EndsWith("." + name);
    }

    private static Type FindType(string name)
    {
        return AllTypes().FirstOrDefault(t => !t.IsGenericTypeDefinition && IsNamed(t, name)) ?? throw new ArgumentException("no type " + name);
    }

    /// <summary>
    /// The scene, then every shown screen: its active objects with their labels, sprites, sliders, toggles,
    /// buttons and inputs; then where each object made with new stands.
    /// </summary>
    private static void Dump()
    {
        Console.WriteLine("scene {0}", Application.loadedLevelName);
        foreach (GameObject go in EngineLoop.Objects.ToArray())
        {
            MonoBehaviour screen = go.transform.parent == null && go.activeSelf ? go.GetComponent<MonoBehaviour>() : null;
            if (screen != null && IsScreen(screen.GetType()))
            {
                Console.WriteLine("== {0} (alpha {1})", screen.GetType().Name, go.GetComponent<UIWidget>().alpha);
                Dump(go.transform, 1);
            }
        }
        foreach (KeyValuePair<string, object> pair in s_objects)
        {
            if (pair.Value is Component c && c != null)
            {
                Console.WriteLine("${0} at {1}", pair.Key, c.transform.position);
            }
        }
    }

    private static bool IsScreen(Type type)
    {
        for (; type != null; type = type.BaseType)
        {
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IBaseUI<>))
            {
                return true;
            }
        }
        return false;
    }

    private static void Dump(Transform parent, int depth)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            StringBuilder text = new StringBuilder(new string(' ', depth * 2) + child.name);
            UILabel label = child.GetComponent<UILabel>();
            UISprite sprite = child.GetComponent<UISprite>();
            UISlider slider = child.GetComponent<UISlider>();
            UIToggle toggle = child.GetComponent<UIToggle>();
            UIButton button = child.GetComponent<UIButton>();
            UIInput input = child.GetComponent<UIInput>();
            if (label != null) text.AppendFormat(" label \"{0}\"", label.text);
            if (sprite != null) text.AppendFormat(" sprite \"{0}\"", sprite.spriteName);
            if (slider != null) text.AppendFormat(" slider {0:0.00}", slider.value);
            if (toggle != null) text.Append(toggle.value ? " toggle on" : " toggle off");
            if (button != null) text.Append(button.isEnabled ? " button" : " button disabled");
            if (input != null) text.AppendFormat(" input \"{0}\"", input.value);
            Console.WriteLine(text);
            Dump(child, depth + 1);
        }
    }

    private static List<string> Split(string line)
    {
        List<string> words = new List<string>();
        StringBuilder word = null;
        bool quoted = false;
        foreach (char c in line)
        {
            if (!quoted && c == '#')
            {
                break;
            }
            if (!quoted && char.IsWhiteSpace(c))
            {
                if (word != null) words.Add(word.ToString());
                word = null;
                continue;
            }
            word = word ?? new StringBuilder();
            word.Append(c);
            quoted ^= c == '"';
        }
        if (word != null) words.Add(word.ToString());
        return words;
    }
}
