/*
 * Reads text commands one line at a time and turns each into an action on the running game. The
 * actions are: advancing time, invoking a public method on a live component by reflection, sending
 * a click to an active object, setting a value on an input field, feeding synthetic touches frame
 * by frame, or printing the active hierarchy. Execute dispatches on the first word, and Run feeds
 * it lines until input ends or quit arrives. Targets are found either by type name, in the game
 * assembly and then the engine's, or by a slash path matched against the active objects under
 * Engine.Roots.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The typed commands of the start, one a line: wait S, press Type.Method [args] (or
    /// path/to/object.Method [args]),
    /// click path/to/object, input Type.field text, tap X Y, drag X1 Y1 X2 Y2, screen, quit.
    /// </summary>
    public class Commands
    {
        /// <summary>
        /// Loaded once; IsGame compares each component's assembly with this one, so only components
        /// from this assembly count as game components in press, screen and label scanning.
        /// </summary>
        static readonly Assembly game = Assembly.Load("Assembly-CSharp");
        readonly TextWriter output;

        public Commands(TextWriter output) { this.output = output; }

        /// <summary>Runs one command; false once it was quit.</summary>
        public bool Execute(string line)
        {
            // At most two pieces: the command word and the untouched remainder, so input text may
            // keep its spaces. For example "input Login.name a b" gives "input" and "Login.name a
            // b".
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped and keep the run going.
            if (words.Length == 0 || words[0].StartsWith("#")) return true;
            string rest = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                // Parsed with the invariant culture, so "0.5" reads the same in any locale; a
                // malformed number throws out of Execute and so out of Run.
                case "wait": Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture)); break;
                case "press": Press(rest); break;
                case "click": Click(rest); break;
                case "input": Input(rest); break;
                case "tap": Tap(rest); break;
                case "drag": Drag(rest); break;
                case "screen": Screen(); break;
                case "quit": return false;
                // An unknown word is reported but does not stop the run.
                default: output.WriteLine("unknown command: " + words[0]); break;
            }
            return true;
        }

        public void Run(TextReader input)
        {
            string line;
            // Stops at the end of input or at the first quit.
            while ((line = input.ReadLine()) != null)
                if (!Execute(line)) return;
        }

        static Component Live(string typeName)
        {
            // Type names must be full names, namespace included; the game assembly is searched
            // before the one holding Engine.
            Type type = game.GetType(typeName) ?? typeof(Engine).Assembly.GetType(typeName);
            if (type == null) return null;
            // OfType drops found objects that are not components; when several are live, the first
            // in FindObjectsOfType's order is used.
            return UnityEngine.Object.FindObjectsOfType(type).OfType<Component>().FirstOrDefault();
        }

        void Press(string rest)
        {
            string[] words = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Splitting at the last dot keeps dots inside namespaced type names: "Host.Foo.Bar 1"
            // gives type "Host.Foo", method "Bar" and one argument. Without any dot, Substring(0,
            // -1) throws ArgumentOutOfRangeException.
            int dot = words[0].LastIndexOf('.');
            string name = words[0].Substring(dot + 1);
            string[] args = words.Skip(1).ToArray();
            // A type's first live component, or else the game component of the active object at a
            // path, such as the third of a list: press ListTrans/Main2DComponentUI2.OnPressOpenUIHandler
            Component target = Live(words[0].Substring(0, dot));
            // The prefix is tried as a path only when no live component of that type name exists.
            GameObject at = target == null ? Active(words[0].Substring(0, dot)) : null;
            // On a path, the first game component whose type has a public method of that name
            // becomes the target.
            if (at != null) target = at.GetComponents<Component>().FirstOrDefault(c => IsGame(c) && c.GetType().GetMethod(name) != null);
            // Methods are matched by name and argument count only, so among overloads with the
            // same count the first one returned wins.
            MethodInfo method = target?.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
            if (method == null)
            {
                output.WriteLine("no live " + words[0] + " with " + args.Length + " arguments");
                return;
            }
            // Each word is converted to its parameter's type: for example "2" to an int 2, "true"
            // to a bool, and an enum by its name.
            object[] values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
            // Exceptions thrown inside the invoked method are unwrapped and logged so the run goes
            // on; conversion errors above are not caught here.
            try { method.Invoke(target, values); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        static object Convert(string text, Type type)
        {
            // Enum.Parse is case-sensitive and also accepts the numeric value as text.
            if (type.IsEnum) return Enum.Parse(type, text);
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Builds the full path from the root, for example "UI Root/Panel/Button", the form that
        /// Active matches against.
        /// </summary>
        static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

        /// <summary>
        /// Depth-first, with each node before its children.
        /// </summary>
        static IEnumerable<Transform> All(Transform t)
        {
            yield return t;
            foreach (Transform child in t)
                foreach (Transform d in All(child)) yield return d;
        }

        static GameObject Active(string path)
        {
            // A full path or any trailing part after a slash matches, so "Panel/Button" finds "UI
            // Root/Panel/Button". The first match in root order, then depth-first order, wins, and
            // inactive objects are never matched.
            return Engine.Roots().SelectMany(r => All(r.transform))
                .Where(t => t.gameObject.activeInHierarchy)
                .Select(t => t.gameObject)
                .FirstOrDefault(g => PathOf(g.transform) == path || PathOf(g.transform).EndsWith("/" + path));
        }

        void Click(string path)
        {
            GameObject go = Active(path);
            if (go == null)
            {
                output.WriteLine("no active object " + path);
                return;
            }
            // Calls OnClick on every component of the object that has one; with
            // DontRequireReceiver, an object without one is silently ignored.
            go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        }

        void Input(string rest)
        {
            // Two pieces, so the text after "Type.field" may contain spaces.
            string[] words = rest.Split(new[] { ' ' }, 2);
            int dot = words[0].LastIndexOf('.');
            Component target = Live(words[0].Substring(0, dot));
            // The field may be private or public.
            FieldInfo field = target?.GetType().GetField(words[0].Substring(dot + 1), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            object box = field?.GetValue(target);
            // A "value" property is preferred, then "text"; a field whose object has neither is
            // reported as not an input.
            PropertyInfo value = box?.GetType().GetProperty("value") ?? box?.GetType().GetProperty("text");
            if (value == null)
            {
                output.WriteLine("no live input " + words[0]);
                return;
            }
            // A text box takes the text, a toggle true or false.
            string text = words.Length > 1 ? words[1] : "";
            // Only FormatException is reported; other conversion failures propagate out of
            // Execute.
            try { value.SetValue(box, Convert(text, value.PropertyType)); }
            catch (FormatException) { output.WriteLine("not a value of " + words[0] + ": " + text); }
        }

        /// <summary>A frame in which the finger is at that point of the screen, in that phase.</summary>
        static void Touch(float x, float y, TouchPhase phase)
        {
            // Clearing before and after the frame means that frame sees exactly this one touch and
            // the frames after it see none.
            UnityEngine.Input.touches.Clear();
            UnityEngine.Input.touches.Add(new Touch { fingerId = 0, position = new Vector2(x, y), phase = phase });
            Engine.Frame();
            UnityEngine.Input.touches.Clear();
        }

        float[] Numbers(string rest, int count)
        {
            // Words that are not numbers become NaN, so a single check rejects both a wrong count
            // and a bad word.
            float[] n = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
            if (n.Length == count && !n.Any(float.IsNaN)) return n;
            // Returns null after the message; Tap and Drag then do nothing.
            output.WriteLine("give " + count + " numbers, in screen pixels from the bottom left");
            return null;
        }

        /// <summary>A finger touches the screen at a point and lifts: a frame down, a frame up.</summary>
        void Tap(string rest)
        {
            float[] n = Numbers(rest, 2);
            if (n == null) return;
            Touch(n[0], n[1], TouchPhase.Began);
            Touch(n[0], n[1], TouchPhase.Ended);
        }

        /// <summary>A finger goes down at one point, moves to the other over ten frames and lifts there.</summary>
        void Drag(string rest)
        {
            float[] n = Numbers(rest, 4);
            if (n == null) return;
            Touch(n[0], n[1], TouchPhase.Began);
            // Moves in equal tenths, the last Moved frame landing on the end point. For 0 0 100 50
            // the moves run (10, 5) … (100, 50), so a drag takes twelve frames in all.
            for (int i = 1; i <= 10; i++) Touch(n[0] + (n[2] - n[0]) * i / 10f, n[1] + (n[3] - n[1]) * i / 10f, TouchPhase.Moved);
            Touch(n[2], n[3], TouchPhase.Ended);
        }

        /// <summary>
        /// A null component, such as a missing script, never counts as a game component.
        /// </summary>
        static bool IsGame(Component c) { return c != null && c.GetType().Assembly == game; }

        void Screen()
        {
            foreach (GameObject root in Engine.Roots())
                Print(root.transform);
        }

        void Print(Transform t)
        {
            // An inactive object hides its whole subtree.
            if (!t.gameObject.activeInHierarchy) return;
            // An object without game components is not printed itself, but its children are still
            // visited.
            Component[] mine = t.gameObject.GetComponents<Component>().Where(IsGame).ToArray();
            if (mine.Length > 0)
            {
                output.WriteLine(PathOf(t) + " [" + string.Join(", ", mine.Select(c => c.GetType().Name)) + "]");
                // Label scanning stops at the next object with game components, so each label
                // appears once, under its nearest printed ancestor.
                foreach (string text in Labels(t, true)) output.WriteLine("  \"" + text + "\"");
                TableController table = t.GetComponent<TableController>();
                if (table != null) PrintTable(table);
            }
            foreach (Transform child in t) Print(child);
        }

        static string At(Vector3 p)
        {
            Vector2 s = TableController.ToScreen(p);
            return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0})", s.x, s.y);
        }

        /// <summary>Where the table, each ball on it and the cue lie on the screen, in pixels.</summary>
        void PrintTable(TableController table)
        {
            NewGameManager game = NewGameManager.Instance;
            string turn = DataManager.Instance.IsMyTurn ? "  turn: yours" : "  turn: the opponent's";
            // Only in plain pool (not snooker or side pocket) once TargetBall is nonzero: a
            // negative value means balls 1-7, a positive one balls 9-15.
            if (!table.IsSnooker && !table.IsSide && game.TargetBall != 0) turn += game.TargetBall < 0 ? ", your balls 1-7" : ", your balls 9-15";
            if (table.BallInHand) turn += ", the cue ball in hand";
            // Game over replaces the whole turn line.
            output.WriteLine(game.GameOver ? "  game over" : turn);
            // Two opposite corners of the playing area, converted from physics space to screen
            // pixels.
            output.WriteLine("  table " + At(new Vector3(-PoolPhysics.HalfLength, 0f, -PoolPhysics.HalfWidth)) + " to " + At(new Vector3(PoolPhysics.HalfLength, 0f, PoolPhysics.HalfWidth)));
            // Pocketed balls (ballIsOut) are left out.
            foreach (PoolBall ball in table.AllBallsList.Where(b => !b.ballIsOut))
                output.WriteLine("  ball " + ball.ID + " " + At(ball.PhysicsPosition));
            Vector3 white = table.CueBall.PhysicsPosition;
            // The cue is shown as a segment ending at the cue ball and starting 0.5 times
            // Direction behind it; Angle is printed after conversion from radians to degrees.
            output.WriteLine("  cue from " + At(white - table.CueController.Direction * 0.5f) + " to " + At(white)
                + string.Format(CultureInfo.InvariantCulture, ", aiming at {0:0.0} degrees", table.CueController.Angle * Mathf.Rad2Deg));
        }

        /// <summary>The texts of the active labels under t, down to the next object with a game component.</summary>
        static IEnumerable<string> Labels(Transform t, bool top)
        {
            // The top flag lets the starting object be scanned although it has game components;
            // below it, the descent stops at any object that has them.
            if (!t.gameObject.activeInHierarchy || (!top && t.gameObject.GetComponents<Component>().Any(IsGame))) yield break;
            foreach (Component c in t.gameObject.GetComponents<Component>())
            {
                // The label is matched by the type name "UILabel" rather than by type, so any
                // component with that name and a text property counts.
                PropertyInfo text = c.GetType().Name == "UILabel" ? c.GetType().GetProperty("text") : null;
                // Disabled label behaviours are skipped; components that are not Behaviours are
                // always read.
                if (text != null && (!(c is Behaviour b) || b.enabled)) yield return text.GetValue(c) as string;
            }
            foreach (Transform child in t)
                foreach (string s in Labels(child, false)) yield return s;
        }
    }
}
