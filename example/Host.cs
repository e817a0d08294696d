// The example's host: what the Unity player and its inspector do, driven by typed commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
    /// <summary>What the scene's animations do each frame, where the example plays them.</summary>
    public static Action animate;

    public static void Start(string scene)
    {
        // Reset comes first so PlayerPrefs, input and the quit flag of an earlier run don't carry
        // over; Register must come before LoadScene, which logs an error and builds nothing for a
        // name that scenes lacks.
        EngineHost.Reset();
        Scenes.Register();
        EngineHost.LoadScene(scene);
    }

    public static void Run(string line)
    {
        // Splitting only once lets the argument keep its inner spaces: "show oil bottle" gives the
        // command show and the argument "oil bottle".
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "":
                break;
            case "wait":
                // Seconds become whole frames: "wait 0.5" is 0.5 / (1/60) = 30 frames. The loop
                // also stops as soon as the game quits.
                for (int i = (int)Math.Round(Number(arg) / EngineHost.FrameTime); i > 0 && !EngineHost.quit; i--) Step();
                break;
            case "key":
                // The parse ignores case, so "key escape" works; an unknown key name still steps
                // one frame, with no key down.
                if (Enum.TryParse(arg, true, out KeyCode key))
                {
                    // Frame ends with Input.Clear, so the key counts as pressed for this one frame
                    // only.
                    Input.keysDown.Add(key);
                }
                Step();
                break;
            case "click":
                Input.fire1 = true;
                Step();
                break;
            case "look":
                Look(arg);
                break;
            case "walk":
                for (int i = (int)Math.Round(Number(arg) / EngineHost.FrameTime); i > 0 && !EngineHost.quit; i--)
                {
                    // The axis is set again before every step because each frame clears it; "walk
                    // 1" holds forward for 60 frames.
                    Input.axes["Vertical"] = 1;
                    Step();
                }
                break;
            case "scroll":
                Input.axes["Mouse ScrollWheel"] = Number(arg);
                Step();
                break;
            case "set":
                Set(arg);
                break;
            case "show":
                Show(arg);
                break;
            default:
                EngineHost.Log("error: unknown command " + words[0]);
                break;
        }
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same in every locale. A missing or non-numeric
    /// argument makes float.Parse throw.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void Step()
    {
        // The scene's animation moves its objects before the frame's scripts run, so they see this
        // frame's positions.
        animate?.Invoke();
        EngineHost.Frame();
    }

    static GameObject Named(string name)
    {
        GameObject found = EngineHost.objects.FirstOrDefault(o => o.name == name);
        if (found == null) EngineHost.Log("error: no object " + name);
        return found;
    }

    /// <summary>One frame of mouse movement that turns the player, through MouseLook, to face NAME.</summary>
    static void Look(string name)
    {
        GameObject target = GameObject.Find(name);
        GameObject camera = GameObject.Find("Main Camera");
        if (target == null || camera == null)
        {
            EngineHost.Log("error: nothing to look at: " + name);
            return;
        }
        Vector3 to = (target.transform.position - camera.transform.position).normalized;
        Vector3 facing = camera.transform.forward;
        // Yaw is the difference of the two compass headings in the x-z plane. IEEERemainder wraps
        // it into -180..180 degrees, so the turn goes the short way: 350 degrees becomes -10.
        double yaw = Math.Atan2(to.x, to.z) - Math.Atan2(facing.x, facing.z);
        yaw = Math.IEEERemainder(yaw, 2 * Math.PI) * 180 / Math.PI;
        // Positive pitch means the target lies below the current view. The sign is flipped for
        // Mouse Y, so a target above gives a positive axis.
        double pitch = (Math.Asin(facing.y) - Math.Asin(to.y)) * 180 / Math.PI;
        // Each axis is an angle divided by sensitivity times frame time, so a script that
        // multiplies the axis by both turns by exactly that angle. At sensitivity 100 and
        // deltaTime 1/60, 30 degrees gives 18.
        float scale = camera.GetComponent<MouseLook>().mouseSensitivity * Time.deltaTime;
        if (scale != 0)
        {
            Input.axes["Mouse X"] = (float)(yaw / scale);
            Input.axes["Mouse Y"] = (float)(-pitch / scale);
        }
        Step();
    }

    /// <summary>What the inspector or a UI slider does: sets a public field of a component on NAME.</summary>
    static void Set(string arg)
    {
        // The argument reads NAME.FIELD VALUE, split at the first dot and the next space after it.
        // "drillMovement.velocity 2" sets velocity to 2 on drillMovement, so an object name can't
        // contain a dot.
        int dot = arg.IndexOf('.'), space = arg.IndexOf(' ', dot + 1);
        GameObject target = dot > 0 && space > 0 ? Named(arg.Substring(0, dot)) : null;
        // A malformed argument returns here without any message; an unknown object name has
        // already been reported by Named.
        if (target == null) return;
        string fieldName = arg.Substring(dot + 1, space - dot - 1);
        // The first component whose type has a public field of that name receives the value.
        // Convert.ChangeType turns the text into the field's type, which covers numbers, bools and
        // strings but not vectors or references.
        foreach (Component component in target.GetComponents())
        {
            FieldInfo field = component.GetType().GetField(fieldName);
            if (field == null) continue;
            field.SetValue(component, Convert.ChangeType(arg.Substring(space + 1), field.FieldType, CultureInfo.InvariantCulture));
            return;
        }
        EngineHost.Log("error: no field " + fieldName + " on " + target.name);
    }

    /// <summary>NAME's active state and position, and each component's public fields.</summary>
    static void Show(string name)
    {
        GameObject target = Named(name);
        if (target == null) return;
        EngineHost.Log(target.name + ": active " + target.activeInHierarchy + ", position " + target.transform.position);
        foreach (Component component in target.GetComponents().Skip(1))
        {
            IEnumerable<string> fields = component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Select(f => f.Name + " " + Format(f.GetValue(component)));
            EngineHost.Log("  " + component.GetType().Name + ": " + string.Join(", ", fields));
        }
    }

    static string Format(object value)
    {
        switch (value)
        {
            case null:
                return "null";
            // Unity objects print by name, so references between components don't recurse; arrays
            // print only their length.
            case UnityEngine.Object o:
                return o.name;
            case Array a:
                return "[" + a.Length + "]";
            case IDictionary d:
                return "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + " " + Format(d[k]))) + "}";
            case float f:
                // At most three decimals, with no trailing zeros: 0.12345f prints 0.123 and 2f
                // prints 2.
                return f.ToString("0.###", CultureInfo.InvariantCulture);
            default:
                return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Fills each script's still-empty public fields by name: a script type gets the scene's one
    /// instance; a GameObject or Transform the object of the field's name; a Camera the one on
    /// "Main Camera"; another component that component on the object of the field's name; an
    /// AudioClip a clip named after the field. A named object the scene lacks is made empty.
    /// </summary>
    public static void Fill(params GameObject[] prefabs)
    {
        Dictionary<string, GameObject> byName = new Dictionary<string, GameObject>();
        // TryAdd keeps the first object of each name, and scene objects come before the prefabs,
        // so a scene object wins over a prefab with the same name.
        foreach (GameObject o in EngineHost.objects.Concat(prefabs)) byName.TryAdd(o.name, o);
        // A name found nowhere gets a new empty object. It is cached, so every field of that name
        // shares the same object.
        GameObject Object(string name) => byName.TryGetValue(name, out GameObject o) ? o : byName[name] = new GameObject(name);
        // The list of scripts is taken once, so any script that the fill itself adds keeps its own
        // fields empty.
        List<MonoBehaviour> scripts = EngineHost.objects.ToList().SelectMany(o => o.GetComponents().OfType<MonoBehaviour>()).ToList();
        foreach (MonoBehaviour script in scripts)
        {
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type type = field.FieldType;
                // Fields the scene builder already set are left alone. Value types, strings and
                // arrays are skipped too, since the fill never supplies them.
                if (field.GetValue(script) != null || type.IsValueType || type == typeof(string) || type.IsArray) continue;
                object value;
                // A type from the game's own assembly takes the first scene script that is an
                // instance of it, or null if there is none.
                if (type.Assembly == typeof(MouseLook).Assembly) value = scripts.FirstOrDefault(type.IsInstanceOfType);
                else if (type == typeof(GameObject)) value = Object(field.Name);
                else if (type == typeof(Transform)) value = Object(field.Name).transform;
                else if (type == typeof(Camera)) value = GameObject.Find("Main Camera").GetComponent<Camera>();
                else if (type == typeof(AudioClip)) value = new AudioClip(field.Name);
                else
                {
                    GameObject holder = Object(field.Name);
                    value = holder.GetComponent(type) ?? holder.AddComponent(type);
                }
                field.SetValue(script, value);
            }
        }
    }
}
