// The host's part of the game: it builds what the first scene holds, runs the engine stand-in's frame
// loop on a steady clock and reads typed commands from standard input (the host's screen, touch and clock).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Start
{
    public static class Program
    {
        const float FrameSeconds = 1f / 30f;
        const int DragFrames = 6;

        static readonly ConcurrentQueue<string> s_Lines = new ConcurrentQueue<string>();
        static volatile bool s_InputClosed;
        static bool s_Quit;

        #region Scene

        // What a scene holds: objects by path from the root, their scripts by full type name (as a
        // scene file names them), tag and layer.
        class SceneObject
        {
            public string Path;
            public string[] Scripts;
            public string Tag;
            public string Layer;
            public float CameraSize;
            public Vector3 Position;
        }

        static readonly SceneObject[] FirstScene =
        {
            new SceneObject { Path = "UI Root", Scripts = new[] { "UIRoot", "UIPanel", "UIRootDontDestroyOnLoad" }, Layer = "NGUI" },
            new SceneObject { Path = "UI Root/Camera", Scripts = new[] { "UnityEngine.Camera", "UICamera" }, Layer = "NGUI", CameraSize = 1f },
            // The drag root carries a kinematic body, so that what a dragged item carries touches the field's triggers.
            new SceneObject { Path = "UI Root/UIDragDropRoot", Scripts = new[] { "UIDragDropRoot", "UnityEngine.Rigidbody2D" }, Layer = "NGUI" },
            // The field's camera stands in front of the field, as a scene's does.
            new SceneObject { Path = "Main Camera", Scripts = new[] { "UnityEngine.Camera", "Assets.Common.CameraScripts.CameraMovementController" }, Tag = "MainCamera", CameraSize = 5f, Position = new Vector3(0, 0, -10f) },
            new SceneObject { Path = "TimerDispatcher", Scripts = new[] { "Assets.Arch.Interop.Timers.TimerDispatcher" } },
            new SceneObject { Path = "Toolbox", Scripts = new[] { "Assets.Entities.Toolbox" } },
            // The closed zones' clouds (ZoneItems looks them up by the zone type's CloudsParentName), each
            // over the middle of its zone's cells.
            new SceneObject { Path = "ZonesParent", Scripts = new string[0] },
            new SceneObject { Path = "ZonesParent/Zone2", Scripts = new string[0] },
            new SceneObject { Path = "ZonesParent/Zone2/BlockingZoneObjects", Scripts = new string[0] },
            new SceneObject { Path = "ZonesParent/Zone2/Clouds", Scripts = new[] { "UnityEngine.SpriteRenderer", "UnityEngine.BoxCollider2D" }, Position = new Vector3(12.8f, -7.2f, 0) },
            new SceneObject { Path = "ZonesParent/Zone3", Scripts = new string[0] },
            new SceneObject { Path = "ZonesParent/Zone3/BlockingZoneObjects", Scripts = new string[0] },
            new SceneObject { Path = "ZonesParent/Zone3/Clouds", Scripts = new[] { "UnityEngine.SpriteRenderer", "UnityEngine.BoxCollider2D" }, Position = new Vector3(12.8f, 5.6f, 0) }
        };

        // Builds the scene's objects that are not there yet (objects kept by DontDestroyOnLoad stay).
        public static void BuildScene(string sceneName, LoadSceneMode mode)
        {
            foreach (var spec in FirstScene)
            {
                if (HostLoop.FindByPath(spec.Path) != null) continue;
                var slash = spec.Path.LastIndexOf('/');
                var go = new GameObject(slash < 0 ? spec.Path : spec.Path.Substring(slash + 1));
                if (slash >= 0) go.transform.SetParent(HostLoop.FindByPath(spec.Path.Substring(0, slash)).transform, false);
                go.transform.localPosition = spec.Position;
                if (spec.Tag != null) go.tag = spec.Tag;
                if (spec.Layer != null) go.layer = LayerMask.NameToLayer(spec.Layer);
                foreach (var script in spec.Scripts)
                {
                    var type = FindType(script);
                    if (type == null)
                    {
                        Console.WriteLine("host: no script " + script + " for " + spec.Path);
                        continue;
                    }
                    var c = go.AddComponent(type);
                    var body = c as Rigidbody2D;
                    if (body != null) body.bodyType = RigidbodyType2D.Kinematic;
                    var cam = c as Camera;
                    if (cam == null) continue;
                    cam.orthographicSize = spec.CameraSize;
                    if (spec.Layer != null) cam.cullingMask = 1 << go.layer;
                }
            }
        }

        static Type FindType(string fullName)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                var t = asm.GetType(fullName, false);
                if (t != null) return t;
            }
            return null;
        }

        #endregion

        public static int Main(string[] args)
        {
            // Load the game's assemblies so that the scene's scripts are found by name.
            foreach (var name in new[] { "Game", "Plugins" })
            {
                try
                {
                    AppDomain.CurrentDomain.Load(name);
                }
                catch (Exception e)
                {
                    Console.WriteLine("host: can't load " + name + ": " + e.Message);
                }
            }
            SceneManager.HostSceneBuilder = BuildScene;
            BuildScene(SceneManager.GetActiveScene().name, LoadSceneMode.Single);

            var reader = new Thread(ReadInput) { IsBackground = true };
            reader.Start();

            IEnumerator command = null;
            var clock = Stopwatch.StartNew();
            var next = 0.0;
            while (!s_Quit && !Application.HostQuitRequested)
            {
                if (command == null) command = NextCommand();
                if (command != null && !Step(command)) command = null;
                if (s_Quit) break;
                HostLoop.RunFrame(FrameSeconds);
                next += FrameSeconds;
                var wait = next - clock.Elapsed.TotalSeconds;
                if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
                if (command == null && s_InputClosed && s_Lines.IsEmpty) break;
            }
            return 0;
        }

        static void ReadInput()
        {
            string line;
            while ((line = Console.ReadLine()) != null) s_Lines.Enqueue(line);
            s_InputClosed = true;
        }

        static bool Step(IEnumerator command)
        {
            try
            {
                return command.MoveNext();
            }
            catch (Exception e)
            {
                Console.WriteLine("host: " + e);
                return false;
            }
        }

        #region Commands

        // Each command runs one step a frame, before the frame.
        static IEnumerator NextCommand()
        {
            string line;
            while (s_Lines.TryDequeue(out line))
            {
                var words = Split(line);
                if (words.Count == 0) continue;
                var rest = line.Trim().Substring(words[0].Length).Trim().Trim('"');
                switch (words[0])
                {
                    case "tree":
                        return Tree(rest);
                    case "click":
                        return Click(rest);
                    case "tap":
                        float held;
                        if (words.Count == 3 && float.TryParse(words[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out held)) return Tap(words[1], held);
                        return Tap(rest);
                    case "type":
                        if (words.Count < 3) break;
                        return Type(words[1], string.Join(" ", words.GetRange(2, words.Count - 2).ToArray()));
                    case "drag":
                        if (words.Count != 3) break;
                        return Drag(words[1], words[2]);
                    case "wait":
                        float seconds;
                        if (words.Count != 2 || !float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) break;
                        return Wait(seconds);
                    case "quit":
                        s_Quit = true;
                        return null;
                }
                Console.WriteLine("host: commands are: tree [path] | click <path> | tap <path> [seconds] | type <path> <text> | drag <from> <to> | wait <seconds> | quit");
            }
            return null;
        }

        // Words split at spaces; a quoted part is one word.
        static List<string> Split(string line)
        {
            var words = new List<string>();
            var current = new StringBuilder();
            var quoted = false;
            foreach (var ch in line.Trim())
            {
                if (ch == '"') quoted = !quoted;
                else if (ch == ' ' && !quoted)
                {
                    if (current.Length > 0) words.Add(current.ToString());
                    current.Length = 0;
                }
                else current.Append(ch);
            }
            if (current.Length > 0) words.Add(current.ToString());
            return words;
        }

        static GameObject Find(string path)
        {
            var go = HostLoop.FindByPath(path);
            if (go == null) Console.WriteLine("host: no object " + path);
            return go;
        }

        static IEnumerator Tree(string path)
        {
            GameObject go = null;
            if (path.Length > 0)
            {
                go = Find(path);
                if (go == null) yield break;
            }
            Console.Write(HostLoop.DescribeTree(go));
        }

        // An NGUI control's click (its OnClick message) and a uGUI control's pointer click.
        public static IEnumerator Click(string path)
        {
            var go = Find(path);
            if (go == null) yield break;
            if (!go.activeInHierarchy)
            {
                Console.WriteLine("host: " + path + " is inactive");
                yield break;
            }
            var handlers = go.GetComponents<IPointerClickHandler>();
            go.SendMessage("OnClick", handlers.Length > 0 ? SendMessageOptions.DontRequireReceiver : SendMessageOptions.RequireReceiver);
            var data = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, position = ScreenPoint(go), pointerPress = go, clickCount = 1 };
            foreach (var handler in handlers) handler.OnPointerClick(data);
        }

        // The object's place on the screen (the middle of its collider where it holds one), seen by the
        // camera under the same root (the UI camera for the UI), else the main camera.
        static Vector2 ScreenPoint(GameObject go)
        {
            Camera cam = null;
            foreach (var c in Camera.allCameras)
            {
                if (c.transform.root == go.transform.root) cam = c;
            }
            if (cam == null) cam = Camera.main;
            var at = go.transform.position;
            Collider2D collider;
            if (go.TryGetComponent(out collider)) at = collider.bounds.center;
            return cam == null ? (Vector2)at : (Vector2)cam.WorldToScreenPoint(at);
        }

        // A touch, held there for the seconds given (a long press).
        public static IEnumerator Tap(string path, float seconds = 0)
        {
            var go = Find(path);
            if (go == null) yield break;
            var point = ScreenPoint(go);
            HostLoop.SetPointer(point, true);
            yield return null;
            for (var until = Time.unscaledTime + seconds; Time.unscaledTime < until; ) yield return null;
            HostLoop.SetPointer(point, false);
            yield return null;
        }

        // Typing into a text field as the keyboard does: the touch selects it, its text becomes the text
        // typed (its change), and the keyboard's done submits it.
        public static IEnumerator Type(string path, string text)
        {
            var go = Find(path);
            if (go == null) yield break;
            if (!go.activeInHierarchy)
            {
                Console.WriteLine("host: " + path + " is inactive");
                yield break;
            }
            UIInput input;
            UnityEngine.UI.InputField field;
            if (go.TryGetComponent(out input))
            {
                input.isSelected = true;
                TouchScreenKeyboard.HostType(text);
            }
            else if (go.TryGetComponent(out field))
            {
                var data = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, position = ScreenPoint(go), pointerPress = go, clickCount = 1 };
                field.OnSelect(data);
                field.OnPointerClick(data);
                field.text = string.Empty;
                field.HostType(text);
                field.OnSubmit(data);
            }
            else
            {
                Console.WriteLine("host: " + path + " takes no text");
                yield break;
            }
            yield return null;
        }

        public static IEnumerator Drag(string fromPath, string toPath)
        {
            var from = Find(fromPath);
            var to = Find(toPath);
            return from == null || to == null ? Wait(0) : Drag(from, to);
        }

        public static IEnumerator Drag(GameObject from, GameObject to)
        {
            var start = ScreenPoint(from);
            var end = ScreenPoint(to);
            // NGUI's drag and drop: the item is taken on the press and follows the pointer a frame at a
            // time (so that what it carries touches the field's triggers on the way), then drops there.
            // A blank one gets the drag item of its art first.
            if (UIDragDropItem.HostTakeUp(from)) yield return null;
            HostLoop.SetPointer(start, true);
            var dragged = UICamera.HostDragStart(from);
            yield return null;
            Vector3 d = to.transform.position - dragged.transform.position;
            for (var i = 1; i <= DragFrames + 1; i++)
            {
                HostLoop.SetPointer(Vector2.Lerp(start, end, (float)i / DragFrames), true);
                UICamera.HostDrag(new Vector2(d.x, d.y) / (DragFrames + 1));
                yield return null;
            }
            UICamera.HostDrop(to);
            yield return null;
            HostLoop.SetPointer(end, false);
            yield return null;
        }

        static IEnumerator Wait(float seconds)
        {
            var until = Time.unscaledTime + seconds;
            while (Time.unscaledTime < until) yield return null;
        }

        #endregion
    }
}
