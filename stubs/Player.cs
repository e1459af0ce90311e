// Engine stand-in, not the engine: the host's part that runs a built scene. It loads the scripts,
// runs frames of 1/50 s of game time (Start, Update, coroutines), turns typed commands into input
// and prints what `show` asks for. See ../shared/stand-in.md for the commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Player
    {
        internal static Player Current;
        internal bool quit;
        /// <summary>What the scripts threw; each is also written to the log.</summary>
        public readonly List<Exception> Exceptions = new();

        readonly GameObject root;
        readonly TextWriter output;
        readonly List<MonoBehaviour> scripts;
        readonly List<(IEnumerator routine, int frame, MonoBehaviour owner)> coroutines = new();
        int frames;

        /// <summary>Loads the scene: Awake/OnEnable for each active script, then the first frame.</summary>
        public Player(GameObject root, TextWriter output)
        {
            this.root = root;
            this.output = output;
            // The script list is fixed here, so a script added by AddComponent later never gets
            // Awake, Start or Update. In Unity, an added script is called from then on.
            scripts = Objects(root).SelectMany(o => o.components).OfType<MonoBehaviour>().OrderBy(s => s.order).ToList();
            Input.keyDown = Input.keyUp = null;
            Input.mouseDown = Input.mouseUp = false;
            Current = this;
            Refresh();
            Frame();
        }

        /// <summary>The objects under root, root first, in creation order.</summary>
        public static IEnumerable<GameObject> Objects(GameObject root) => Tree(root).OrderBy(o => o.id);
        static IEnumerable<GameObject> Tree(GameObject o) => new[] { o }.Concat(o.children.SelectMany(Tree));

        /// <summary>The first object under root, in creation order, whose path ends with this one.</summary>
        public static GameObject Find(GameObject root, string path) =>
            Objects(root).FirstOrDefault(o => ("/" + PathOf(o)).EndsWith("/" + path));
        static string PathOf(GameObject o) => o.parent == null ? o.name : PathOf(o.parent) + "/" + o.name;

        public void Run(TextReader input)
        {
            for (string line; !quit && (line = input.ReadLine()) != null;)
            {
                if (line.Trim() != "" && !line.StartsWith("#")) Do(line);
            }
            output.WriteLine("quit");
        }

        public void Do(string line)
        {
            string[] a = line.Split(' ');
            switch (a[0])
            {
                case "click": Click(a[1]); break;
                case "type":
                    if (Target<TMP_InputField>(a[1]) is { } field)
                    {
                        Call(() => EventSystem.current.Select(field.gameObject));
                        Call(() => field.text = string.Join(" ", a.Skip(2)));
                        Frame();
                    }
                    break;
                case "pick": if (Target<TMP_Dropdown>(a[1]) is { } dropdown) { Call(() => dropdown.value = int.Parse(a[2])); Frame(); } break;
                case "toggle": if (Target<Toggle>(a[1]) is { } toggle) { Call(() => toggle.isOn = a[2] == "on"); Frame(); } break;
                case "slide": if (Target<Slider>(a[1]) is { } slider) { Call(() => slider.value = Number(a[2])); Frame(); } break;
                case "key":
                    Input.keyDown = Enum.Parse<KeyCode>(a[1]);
                    Frame();
                    (Input.keyDown, Input.keyUp) = (null, Input.keyDown);
                    Frame();
                    Input.keyUp = null;
                    break;
                case "swipe":
                    EventSystem.current.pointerOver = false;
                    Press(new Vector3(Number(a[1]), 400, 0));
                    Release(new Vector3(Number(a[2]), 400, 0), null);
                    break;
                case "drag":
                    if (Target<IEndDragHandler>(a[1]) is { } handler)
                    {
                        var data = new PointerEventData { pressPosition = new Vector2(Number(a[2]), 400), position = new Vector2(Number(a[3]), 400) };
                        Call(() => (handler as IDragHandler)?.OnDrag(data));
                        Call(() => handler.OnEndDrag(data));
                    }
                    break;
                case "sprite": if (Target<Image>(a[1]) is { } image) { image.sprite = new Sprite { name = a[2] }; Frame(); } break;
                case "wait": for (int n = (int)Math.Round(Number(a[1]) / Time.deltaTime); n > 0; n--) Frame(); break;
                case "show": output.Write(Show()); break;
                default: output.WriteLine("unknown command: " + line); break;
            }
        }

        static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

        /// <summary>The component at path, or null after saying why there is none to use.</summary>
        T Target<T>(string path) where T : class
        {
            GameObject o = Find(root, path);
            T target = o?.GetComponent<T>();
            string problem = o == null ? "names no object" : target == null ? "has no " + typeof(T).Name
                : !o.activeInHierarchy ? "is off" : target is Selectable { interactable: false } ? "is not interactable" : null;
            if (problem == null) return target;
            output.WriteLine(path + " " + problem);
            return null;
        }

        void Click(string path)
        {
            if (Target<Button>(path) is not { } button) return;
            EventSystem.current.pointerOver = true;
            Call(() => EventSystem.current.Select(button.gameObject));
            Press(Input.mousePosition);
            Release(Input.mousePosition, () =>
            {
                if (button.gameObject.activeInHierarchy && button.interactable) Call(button.onClick.Invoke);
            });
        }

        void Press(Vector3 at)
        {
            Input.mousePosition = at;
            Input.mouseDown = true;
            Frame();
            Input.mouseDown = false;
        }

        void Release(Vector3 at, Action then)
        {
            Input.mousePosition = at;
            Input.mouseUp = true;
            then?.Invoke();
            Frame();
            Input.mouseUp = false;
        }

        /// <summary>OnEnable/OnDisable (Awake before the first OnEnable) for each script whose object has
        /// turned on or off in the hierarchy; turning off also ends the script's coroutines.</summary>
        internal void Refresh()
        {
            foreach (var script in scripts)
            {
                bool on = script.gameObject.activeInHierarchy;
                if (on == script.isEnabled) continue;
                script.isEnabled = on;
                if (!on) coroutines.RemoveAll(c => c.owner == script);
                if (on && !script.awake)
                {
                    script.awake = true;
                    Send(script, "Awake");
                }
                Send(script, on ? "OnEnable" : "OnDisable");
            }
        }

        void Frame()
        {
            foreach (var script in scripts.Where(s => s.isEnabled && !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            foreach (var script in scripts.Where(s => s.isEnabled && s.started)) Send(script, "Update");
            frames++;
            foreach (var due in coroutines.Where(c => c.frame <= frames).ToList())
            {
                coroutines.Remove(due);
                StartCoroutine(due.routine, due.owner);
            }
        }

        /// <summary>Runs the routine to its next yield; it goes on after the frames that it waits for.</summary>
        internal void StartCoroutine(IEnumerator routine, MonoBehaviour owner) => Call(() =>
        {
            if (routine.MoveNext())
                coroutines.Add((routine, frames + Mathf.RoundToInt(((routine.Current as WaitForSeconds)?.seconds ?? 0) / Time.deltaTime), owner));
        });

        void Send(MonoBehaviour script, string message)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) Call(() => method.Invoke(script, null));
        }

        /// <summary>An exception from a script is logged and kept, and the frame goes on.</summary>
        void Call(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception thrown = e is TargetInvocationException { InnerException: { } inner } ? inner : e;
                Exceptions.Add(thrown);
                Console.Error.WriteLine(thrown);
            }
        }

        /// <summary>What is on the screen: a line for each active text, control, image and played animator.</summary>
        public string Show()
        {
            var text = new StringBuilder($"screen {Screen.width} x {Screen.height}, full screen: {(Screen.fullScreen ? "on" : "off")}\n");
            foreach (GameObject o in Objects(root).Where(o => o.activeInHierarchy))
            {
                foreach (Component c in o.components)
                {
                    string line = c switch
                    {
                        TextMeshProUGUI t => Quote(t.text) + " " + Hex(t.color),
                        TMP_InputField field => "input " + Quote(field.text),
                        Button button => "button " + Hex(button.image.color),
                        Toggle toggle => "toggle " + (toggle.isOn ? "on" : "off"),
                        TMP_Dropdown dropdown => "dropdown " + dropdown.value,
                        Slider slider => "slider " + slider.value.ToString(CultureInfo.InvariantCulture),
                        Image image when o.GetComponent<Button>() == null => "image " + Hex(image.color) + (image.sprite == null ? "" : " sprite " + image.sprite.name),
                        Animator animator when animator.state != null => "animator " + animator.state,
                        _ => null,
                    };
                    if (line == null) continue;
                    string name = o.parent == null ? o.name : o.parent.name + "/" + o.name;
                    text.Append(name + " " + line + (c is Selectable { interactable: false } ? " disabled" : "") + "\n");
                }
            }
            return text.ToString();
        }

        static string Quote(string text) => "\"" + text.Replace("\n", "\\n") + "\"";
        static string Hex(Color c) => "#" + string.Concat(new[] { c.r, c.g, c.b }.Select(v => ((int)Math.Round(v * 255)).ToString("X2")));
    }
}
