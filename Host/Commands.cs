/*
 * Runs the game from text commands, one line at a time, with no player at the screen. Run splits a
 * line into words, picks a handler by the first word and, after any command that changes the
 * scene, runs one frame of Step seconds so the game reacts before the next line. Every action must
 * be one a player could take: the target object must exist and be active, Press only fires an
 * interactable Button, and Click refuses the store's credit methods. Click also refuses any method
 * that a scene button's listener already calls and names that button instead. ButtonsOf, Held and
 * Calls find those listeners by reflection, following what lambdas capture and what their bodies
 * call. The read-only commands (text, screen, active, scene) only print and never run a frame.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
    // The player's commands (README.md lists them).
    public static class Commands
    {
        /// <summary>
        /// One frame at 30 frames a second. Each command that changes the scene runs exactly one
        /// such frame, and Wait counts its time in them.
        /// </summary>
        public const float Step = 1f / 30f;

        // The store's credits are the store's to call, not a button's.
        private static readonly string[] storeOnly = { "zhiFuChengGong", "zhiFuShiJieShu", "zhiFuHuangJinShu" };

        // Runs one command; false when the game is to end.
        public static bool Run(string line)
        {
            // Splits on single spaces and drops empty entries, so runs of spaces or an indent
            // never make empty words; w[0] is the command word.
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # do nothing and keep the game running.
            if (w.Length == 0 || w[0].StartsWith("#")) return true;
            try
            {
                // A missing word throws IndexOutOfRangeException and an unparsable number throws
                // FormatException. Both are caught below and reported as a bad command, and the
                // run goes on.
                switch (w[0])
                {
                    case "wait":
                        // Uses the invariant culture so that "0.5" parses the same under any
                        // machine locale.
                        Wait(float.Parse(w[1], CultureInfo.InvariantCulture));
                        break;
                    case "click":
                        // The words after the method name become the method's arguments; Arg
                        // converts each one to its parameter's type.
                        Click(w[1], w[2], w.Skip(3).ToArray());
                        Engine.Frame(Step);
                        break;
                    case "press":
                        Press(w[1]);
                        Engine.Frame(Step);
                        break;
                    case "down":
                    case "up":
                    case "exit":
                        // down, up and exit share one handler, which is keyed on the command word
                        // itself.
                        Pointer(w[0], w[1]);
                        Engine.Frame(Step);
                        break;
                    case "mouse":
                        // The word is passed on with its kind in front, as "mouse X".
                        Input.Press("mouse " + w[1]);
                        Engine.Frame(Step);
                        break;
                    case "key":
                        Input.Press("key " + w[1]);
                        Engine.Frame(Step);
                        break;
                    case "type":
                        // Everything after the object name is joined back with single spaces, so
                        // text of several words survives, but a run of spaces collapses to one.
                        TypeText(w[1], string.Join(" ", w.Skip(2)));
                        Engine.Frame(Step);
                        break;
                    case "text":
                        Console.WriteLine(TextOf(w[1]));
                        break;
                    case "screen":
                        Screen();
                        break;
                    case "active":
                        // Prints none, shown or hidden; unlike the acting commands, a hidden or
                        // missing object is not an error here.
                        GameObject go = Engine.Lookup(w[1], false);
                        Console.WriteLine(w[1] + ": " + (go == null ? "none" : go.activeInHierarchy ? "shown" : "hidden"));
                        break;
                    case "scene":
                        Console.WriteLine("scene: " + Engine.SceneName);
                        break;
                    case "quit":
                        // quit ends the run at once, without running a frame.
                        return false;
                    default:
                        Console.WriteLine("unknown command: " + w[0]);
                        break;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
            {
                Console.WriteLine("bad command: " + line);
            }
            // After any command, a quit the game asked for during that command's frame also ends
            // the run.
            return !Engine.QuitRequested;
        }

        public static void Wait(float seconds)
        {
            // The half-step margin absorbs float drift. For "wait 1", frames run while t < 0.9833:
            // t goes 0, 1/30, … 29/30 (0.9667), which is 30 frames, then t = 1.0 stops the loop. A
            // wait shorter than half a step runs no frame. The loop also stops early once the game
            // asks to quit.
            for (float t = 0f; t < seconds - Step / 2 && !Engine.QuitRequested; t += Step) Engine.Frame(Step);
        }

        /// <summary>
        /// Returns the object only when it exists and is active in the hierarchy. Otherwise it
        /// prints the reason and returns null, so callers just return on null.
        /// </summary>
        private static GameObject Shown(string name)
        {
            GameObject go = Engine.Lookup(name, false);
            if (go == null) Console.WriteLine("no object " + name);
            else if (!go.activeInHierarchy) Console.WriteLine(name + " is hidden");
            else return go;
            return null;
        }

        public static void Click(string name, string method, string[] args)
        {
            // Checked by name prefix before any lookup, so a method whose name starts with a
            // store-credit name is refused whatever object is given.
            if (storeOnly.Any(method.StartsWith))
            {
                Console.WriteLine(method + " is the store's to call");
                return;
            }
            GameObject go = Shown(name);
            if (go == null) return;
            // Tries each MonoBehaviour in component order. The first one with a public instance
            // method of that name and argument count, declared in the game's assembly, is used,
            // and the command ends there.
            foreach (Component c in go.GetComponents<MonoBehaviour>())
            {
                // Only the game's own methods: a button's listener is wired to the game's scripts.
                MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length && x.DeclaringType.Assembly == typeof(GameManager).Assembly);
                // A component without a matching method is skipped and the next one is tried.
                if (m == null) continue;
                // A word that cannot be parsed for its parameter throws FormatException, which
                // reaches Run's catch.
                object[] values = m.GetParameters().Select((p, i) => Arg(args[i], p.ParameterType)).ToArray();
                // The map's buttons open its panels, the objects tagged "Panel".
                if (c is XuanZeGuanKa && method == "OpenCloseUI" && (values[0] as GameObject)?.tag != "Panel")
                {
                    // A name that finds no object gives a null argument, and that is refused here
                    // as well.
                    Console.WriteLine(args[0] + " is not a panel of the map");
                    return;
                }
                // Distinct lists a button wired twice only once; the printed paths are the names
                // to give to press.
                string[] buttons = ButtonsOf(c, m, values).Distinct().Select(b => Engine.PathOf(b.gameObject)).ToArray();
                if (buttons.Length > 0)
                {
                    Console.WriteLine(method + " is a button's: press " + string.Join(" or ", buttons));
                    return;
                }
                try
                {
                    // The method's own exceptions arrive wrapped in TargetInvocationException. The
                    // inner one is logged like a game error, and Run still runs its frame.
                    m.Invoke(c, values);
                }
                catch (TargetInvocationException e)
                {
                    Engine.LogException(e.InnerException);
                }
                return;
            }
            // Reached only when no component on the object had a matching method.
            Console.WriteLine(name + " has no " + method + " for " + args.Length + " argument(s)");
        }

        // The buttons in the scene whose listeners call this method of c (for this object, where
        // the method takes one, as a button opens its own panel): a button's method runs only when
        // the button is pressed, in the state the game has it in.
        private static System.Collections.Generic.IEnumerable<Button> ButtonsOf(Component c, MethodInfo m, object[] values)
        {
            // Looks at every Button on every object that Engine.AllObjects returns.
            foreach (Button b in Engine.AllObjects().SelectMany(g => g.GetComponents<Button>()))
            {
                // Reads the listener delegates out of onClick by reflection, through Kit's Get and
                // the member named "listeners".
                foreach (Delegate d in Get<System.Collections.IEnumerable>(b.onClick, "listeners"))
                {
                    object[] held = Held(d.Target).ToArray();
                    // A listener counts only when it holds this component or its GameObject,
                    // either directly or among a lambda's captures.
                    if (!held.Contains(c) && !held.Contains(c.gameObject)) continue;
                    // Every GameObject argument must also be held by the listener. So a button
                    // wired to OpenCloseUI(panelA) blocks "click … OpenCloseUI panelA" but not the
                    // same call with panelB.
                    if (Calls(d.Method).Any(x => x.Name == m.Name && x.DeclaringType == m.DeclaringType)
                        && values.OfType<GameObject>().All(held.Contains)) yield return b;
                }
            }
        }

        // What a listener holds: its object, and what a lambda captured.
        private static System.Collections.Generic.IEnumerable<object> Held(object target)
        {
            if (target == null) yield break;
            yield return target;
            // Only types whose names start with "<", as lambda closure types do, are searched
            // further. Their fields, the captured values, are walked recursively, so nested
            // closures are followed too.
            if (!target.GetType().Name.StartsWith("<")) yield break;
            foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                foreach (object o in Held(f.GetValue(target))) yield return o;
            }
        }

        // The methods a listener calls: the method itself, or for a lambda those its body calls
        // (the call and callvirt instructions of its IL).
        private static System.Collections.Generic.IEnumerable<MethodBase> Calls(MethodInfo listener)
        {
            // A listener whose name does not start with "<" is a named method and is itself the
            // call.
            if (!listener.Name.StartsWith("<"))
            {
                yield return listener;
                yield break;
            }
            byte[] il = listener.GetMethodBody().GetILAsByteArray();
            // Checks every byte for the two opcodes and reads the next 4 bytes as a metadata
            // token; the condition i + 4 < Length keeps those 4 bytes inside the array.
            for (int i = 0; i + 4 < il.Length; i++)
            {
                if (il[i] != 0x28 && il[i] != 0x6F) continue;
                MethodBase called = null;
                try
                {
                    // A token that does not name a method, including bytes matched inside another
                    // instruction's operand, makes ResolveMethod throw ArgumentException and is
                    // skipped.
                    called = listener.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1));
                }
                catch (ArgumentException)
                {
                }
                if (called != null) yield return called;
            }
        }

        private static object Arg(string s, Type t)
        {
            // Numbers parse with the invariant culture; a bad number throws FormatException, which
            // Run reports as a bad command.
            if (t == typeof(int)) return int.Parse(s, CultureInfo.InvariantCulture);
            if (t == typeof(float)) return float.Parse(s, CultureInfo.InvariantCulture);
            if (t == typeof(long)) return long.Parse(s, CultureInfo.InvariantCulture);
            if (t == typeof(bool)) return bool.Parse(s);
            if (t == typeof(string)) return s;
            // An enum takes either its number ("2") or a member name.
            if (t.IsEnum) return int.TryParse(s, out int n) ? Enum.ToObject(t, n) : Enum.Parse(t, s);
            // An object that is not found gives null here rather than an exception.
            if (t == typeof(GameObject)) return Engine.Lookup(s, false);
            // Gives the first component on the named object that fits the parameter type, or null
            // when the object or the component is missing.
            if (typeof(Component).IsAssignableFrom(t)) return Engine.Lookup(s, false)?.GetComponents<Component>().FirstOrDefault(t.IsInstanceOfType);
            // Any other parameter type throws FormatException, so Run reports the line as a bad
            // command.
            throw new FormatException();
        }

        public static void Press(string name)
        {
            GameObject go = Shown(name);
            if (go == null) return;
            // Only the first Button on the object is considered.
            Button b = go.GetComponents<Button>().FirstOrDefault();
            if (b == null) Console.WriteLine(name + " is not a button");
            else if (!b.interactable) Console.WriteLine(name + " is not interactable");
            else
            {
                // An exception in a listener is logged and the frame goes on, as in Unity.
                try
                {
                    b.onClick.Invoke();
                }
                catch (Exception e)
                {
                    Engine.LogException(e);
                }
            }
        }

        // Types TEXT into OBJECT's InputField.
        private static void TypeText(string name, string text)
        {
            GameObject go = Shown(name);
            if (go == null) return;
            InputField field = go.GetComponents<InputField>().FirstOrDefault();
            // Uses only the first InputField on the object; the typed text replaces whatever was
            // there.
            if (field == null) Console.WriteLine(name + " has no text entry");
            else field.text = text;
        }

        private static void Pointer(string kind, string name)
        {
            GameObject go = Shown(name);
            if (go == null) return;
            // One fresh, empty event object is shared by all the handlers.
            PointerEventData data = new PointerEventData();
            // Every component that implements the matching handler interface receives the event,
            // in component order.
            foreach (Component c in go.GetComponents<Component>())
            {
                if (kind == "down" && c is IPointerDownHandler d) d.OnPointerDown(data);
                if (kind == "up" && c is IPointerUpHandler u) u.OnPointerUp(data);
                if (kind == "exit" && c is IPointerExitHandler x) x.OnPointerExit(data);
            }
        }

        public static string TextOf(string name)
        {
            GameObject go = Engine.Lookup(name, false);
            if (go == null) return "no object " + name;
            // Takes the object's own Text first; otherwise the first Text found depth-first under
            // it, with children in order.
            Text t = go.GetComponents<Text>().FirstOrDefault() ?? TextsUnder(go).FirstOrDefault();
            return t == null ? name + " has no text" : name + ": " + t.text;
        }

        private static System.Collections.Generic.IEnumerable<Text> TextsUnder(GameObject go)
        {
            foreach (Transform child in go.transform)
            {
                foreach (Text t in child.gameObject.GetComponents<Text>()) yield return t;
                // Pre-order walk: a child's Text comes before the Texts of that child's
                // descendants.
                foreach (Text t in TextsUnder(child.gameObject)) yield return t;
            }
        }

        private static void Screen()
        {
            Console.WriteLine("scene: " + Engine.SceneName);
            // Prints the TimeGetter time, or none when the scene has no TimeGetter.
            Console.WriteLine("clock: " + (TimeGetter.Instance == null ? "none" : TimeGetter.Instance.Time.ToString()));
            // Starts from the active root objects only; a Text is printed when it is active,
            // enabled and not empty, with its newlines turned into " / " so each entry stays on
            // one line.
            foreach (GameObject go in Engine.AllObjects().Where(g => g.transform.parent == null && g.activeInHierarchy))
            {
                foreach (Text t in go.GetComponents<Text>().Concat(TextsUnder(go)))
                {
                    if (t.gameObject.activeInHierarchy && t.enabled && t.text != "") Console.WriteLine(Engine.PathOf(t.gameObject) + ": " + t.text.Replace("\n", " / "));
                }
            }
        }
    }
}
