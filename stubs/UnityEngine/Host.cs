// Stand-in for the Unity player itself: keeps the scene and the registered scenes, runs frames in
// Unity's order, calls the scripts' messages by name, takes the host's input and records what a
// player would see or hear. Tests and the example drive the game through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due, rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<string> screenshots = new List<string>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
        static int pendingLevel = -1;
        static AsyncOperation pendingLoad;
        static GameObject mouseTarget;
        internal static string pendingClick;

        /// <summary>Length of one frame in unscaled seconds.</summary>
        public static float FrameTime = 1f / 30f;
        static int FrameCount;
        public static readonly List<string> Log = new List<string>();
        public static readonly List<string> OpenedUrls = new List<string>();
        public static readonly List<string> Sounds = new List<string>();
        public static readonly List<string> JavaCalls = new List<string>();
        /// <summary>What OnGUI labelled (labels, buttons, text fields) in the last frame.</summary>
        public static readonly List<string> Labels = new List<string>();
        /// <summary>What OnGUI drew in the last frame: texture, screen rect and colour.</summary>
        public static readonly List<(Texture texture, Rect rect, Color color)> Drawn = new List<(Texture, Rect, Color)>();
        public static bool QuitRequested;

        internal static IEnumerable<GameObject> Live => objects.Where(g => !g.destroyed && !g.isPrefab).ToList();

        /// <summary>Every object of the scene, active or not, in creation order.</summary>
        public static IEnumerable<GameObject> Objects => Live;

        public static GameObject Find(string name) => Live.FirstOrDefault(g => g.name == name);

        /// <summary>Forgets everything: scene, registered scenes, time, input, records and prefs in memory.</summary>
        public static void Reset()
        {
            foreach (var g in objects)
                MarkDestroyed(g);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            scenes.Clear();
            overlapping.Clear();
            screenshots.Clear();
            pendingLevel = -1;
            pendingLoad = null;
            mouseTarget = null;
            pendingClick = null;
            FrameCount = 0;
            foreach (var list in new[] { Log, OpenedUrls, Sounds, JavaCalls, Labels })
                list.Clear();
            Drawn.Clear();
            QuitRequested = false;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Screen.width = 1280;
            Screen.height = 720;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.loadedLevelName = string.Empty;
            Input.Reset();
            PlayerPrefs.Reload();
            Network.Shutdown();
        }

        /// <summary>Registers a scene under the next build index; build creates its objects.</summary>
        public static void AddScene(string name, Action build) => scenes.Add(new KeyValuePair<string, Action>(name, build));

        /// <summary>Takes an object and its children out of the scene: found by nothing, run by nothing, copied by Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.isPrefab = true;
            foreach (var child in go.transform.children)
                Prefab(child.gameObject);
            return go;
        }

        public static void AddClip(Animation animation, string clip, float length, WrapMode wrapMode = WrapMode.Default) =>
            animation.states[clip] = new AnimationState { name = clip, length = length, wrapMode = wrapMode };

        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.Key == name);

        internal static AsyncOperation RequestLoad(int index)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
                return new AsyncOperation();
            }
            pendingLevel = index;
            return pendingLoad = new AsyncOperation();
        }

        static void LoadPending()
        {
            if (pendingLevel < 0)
                return;
            int index = pendingLevel;
            pendingLevel = -1;
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList())
                DestroyNow(g);
            overlapping.Clear();
            mouseTarget = null;
            Application.loadedLevelName = scenes[index].Key;
            scenes[index].Value();
            pendingLoad.isDone = true;
        }

        public static void Frame()
        {
            LoadPending();
            // Every frame lasts FrameTime of game time scaled by timeScale, however long it took
            // to run, unlike Unity, whose deltaTime measures the real time between frames.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            AwakeNew();
            StartNew();
            // FixedUpdate runs exactly once per frame here, unlike Unity, which runs it zero or
            // more times per frame to keep a fixed timestep (0.02 s by default).
            CallAll("FixedUpdate");
            Network.Dispatch();
            Triggers();
            MouseMessages();
            CallAll("Update");
            RunInvokes();
            RunCoroutines(false);
            CallAll("LateUpdate");
            // Animations advance after LateUpdate, whereas Unity updates them between Update and
            // LateUpdate, so a LateUpdate here sees the pose from the frame before.
            foreach (var a in Running().OfType<Animation>())
                a.Advance(Time.deltaTime);
            Labels.Clear();
            Drawn.Clear();
            // Unity also calls OnGUI once for each input event; here there are just the Layout and
            // Repaint passes, and a GUI click set by Click is seen in both before it is cleared.
            foreach (var type in new[] { EventType.Layout, EventType.Repaint })
            {
                Event.current.type = type;
                GUI.BeginPass();
                CallAll("OnGUI");
            }
            pendingClick = null;
            RunCoroutines(true);
            foreach (var path in screenshots)
                Texture2D.WriteBlankPng(path, Screen.width, Screen.height);
            screenshots.Clear();
            foreach (var d in destroys.Where(d => d.Value <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.Key);
            }
            Input.EndFrame();
            FrameCount++;
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += FrameTime)
                Frame();
        }

        /// <summary>Runs frames until the condition holds or the game time runs out; tells which.</summary>
        public static bool RunUntil(Func<bool> condition, float seconds)
        {
            for (float t = 0; t < seconds; t += FrameTime)
            {
                if (condition())
                    return true;
                Frame();
            }
            return condition();
        }

        // ---- input, as the player gives it ----

        public static void KeyDown(KeyCode key) => Input.Press(key);
        public static void KeyUp(KeyCode key) => Input.Release(key);

        /// <summary>Presses a key for one frame.</summary>
        public static void Key(KeyCode key)
        {
            KeyDown(key);
            Frame();
            KeyUp(key);
            Frame();
        }

        public static void MouseDown(Vector2 position, int button = 0)
        {
            Input.mousePosition = position;
            Input.PressButton(button);
        }

        public static void MouseMove(Vector2 position) => Input.mousePosition = position;
        public static void MouseUp(int button = 0) => Input.ReleaseButton(button);
        public static void Axis(string name, float value) => Input.axes[name] = value;
        public static void TouchBegin(int fingerId, Vector2 position) => Input.SetTouch(fingerId, position, TouchPhase.Began);
        public static void TouchMove(int fingerId, Vector2 position) => Input.SetTouch(fingerId, position, TouchPhase.Moved);
        public static void TouchEnd(int fingerId) => Input.SetTouch(fingerId, null, TouchPhase.Ended);

        /// <summary>Clicks the GUI button with this label in the next frame's OnGUI.</summary>
        public static void Click(string label) => pendingClick = label;

        /// <summary>Presses and releases the mouse over the object, as seen from the camera that shows it.</summary>
        public static bool Tap(GameObject go)
        {
            var point = ScreenPoint(go);
            if (point == null)
                return false;
            MouseDown(point.Value);
            Frame();
            MouseUp();
            Frame();
            return true;
        }

        /// <summary>Presses at one point, moves to the other over a few frames, holds, then lets go.</summary>
        public static void Drag(Vector2 from, Vector2 to, float holdSeconds)
        {
            MouseDown(from);
            Frame();
            for (int i = 1; i <= 10; i++)
            {
                MouseMove(from + (to - from) * (i / 10f));
                Frame();
            }
            Run(holdSeconds);
            MouseUp();
            Frame();
        }

        /// <summary>The screen point at which a camera shows the object on top, or null.</summary>
        public static Vector3? ScreenPoint(GameObject go)
        {
            var collider = go.GetComponent<Collider>();
            var world = collider ? collider.Center : go.transform.position;
            Vector3? inView = null;
            foreach (var cam in Camera.Enabled())
            {
                var p = cam.WorldToScreenPoint(world);
                if (p.z <= 0 || p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height)
                    continue;
                RaycastHit hit;
                if (Physics.Raycast(cam.ScreenPointToRay(p), out hit) && hit.transform.gameObject == go)
                    return p;
                inView = inView ?? p;
            }
            return inView;
        }

        // ---- the frame's parts ----

        static IEnumerable<Behaviour> Running() =>
            behaviours.Where(b => !b.destroyed && b.enabled && b.awakened && b.started && b.go.activeInHierarchy && !b.go.isPrefab).ToList();

        static void CallAll(string method)
        {
            foreach (var b in Running())
                if (!b.destroyed && b.enabled && b.go.activeInHierarchy)
                    Call(b, method);
        }

        static void AwakeNew()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var fresh = behaviours.Where(b => !b.awakened && !b.destroyed && !b.go.isPrefab && b.go.activeInHierarchy).ToList();
                if (fresh.Count == 0)
                    return;
                foreach (var b in fresh)
                    if (!b.awakened)
                        AwakeOne(b);
            }
        }

        static void StartNew()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var fresh = behaviours.Where(b => b.awakened && !b.started && b.enabled && !b.destroyed && b.go.activeInHierarchy).ToList();
                if (fresh.Count == 0)
                    return;
                foreach (var b in fresh)
                {
                    if (b.started || !b.enabled || b.destroyed || !b.go.activeInHierarchy)
                        continue;
                    b.started = true;
                    Call(b, "Start");
                }
                AwakeNew();
            }
        }

        static void AwakeOne(Behaviour b)
        {
            b.awakened = true;
            Call(b, "Awake");
            if (b.enabled && !b.destroyed && b.go.activeInHierarchy)
                Call(b, "OnEnable");
        }

        static IEnumerable<GameObject> Tree(GameObject go) => new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (go.isPrefab)
                return;
            var affected = Tree(go).Where(g => g.activeInHierarchy == nowActive).ToList();
            foreach (var b in affected.SelectMany(g => g.components.OfType<Behaviour>()).ToList())
            {
                if (b.destroyed)
                    continue;
                if (nowActive && !b.awakened)
                    AwakeOne(b);
                else if (b.awakened && b.enabled)
                    Call(b, nowActive ? "OnEnable" : "OnDisable");
            }
            if (!nowActive)
                coroutines.RemoveAll(c => affected.Contains(c.owner.go));
        }

        internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<object, object>();
            var copy = CopyTree(original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position ?? original.transform.position;
            copy.transform.rotation = rotation ?? original.transform.rotation;
            Func<object, object> remap = v => v != null && map.TryGetValue(v, out var m) ? m : v;
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform))
                    c.CopyTo((Component)pair.Value, remap);
            foreach (var b in Tree(copy).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList())
                if (!b.awakened && !b.destroyed)
                    AwakeOne(b);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var g = new GameObject(source.name) { tag = source.tag, activeFlag = source.activeFlag };
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.parent = parent;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            g.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => !(c is Transform) && !c.destroyed).ToList())
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = g;
                g.components.Add(copy);
                if (copy is Behaviour b)
                {
                    b.enabled = ((Behaviour)c).enabled;
                    behaviours.Add(b);
                }
                map[c] = copy;
            }
            foreach (var child in source.transform.children.Where(t => !t.destroyed).ToList())
                CopyTree(child.gameObject, g.transform, map);
            return g;
        }

        /// <summary>
        /// Unity sends trigger messages only when one of the two colliders has a Rigidbody, and
        /// also sends OnTriggerStay and OnTriggerExit; here any pair with a trigger, on different
        /// roots, gets only OnTriggerEnter, in the first frame they overlap.
        /// </summary>
        static void Triggers()
        {
            var colliders = Physics.Enabled();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.transform.root != b.transform.root && a.Overlaps(b))
                        now.Add((a, b));
                }
            foreach (var pair in now.Where(p => !overlapping.Contains(p)).ToList())
            {
                Send(pair.Item1.gameObject, "OnTriggerEnter", pair.Item2, true);
                Send(pair.Item2.gameObject, "OnTriggerEnter", pair.Item1, true);
            }
            overlapping.Clear();
            overlapping.UnionWith(now);
        }

        static GameObject UnderMouse()
        {
            foreach (var cam in Camera.Enabled())
            {
                RaycastHit hit;
                if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit))
                    return hit.collider.gameObject;
            }
            return null;
        }

        /// <summary>
        /// Of the mouse messages only OnMouseDown, OnMouseUp and OnMouseUpAsButton are sent here;
        /// Unity also sends OnMouseEnter, OnMouseOver, OnMouseExit and OnMouseDrag.
        /// </summary>
        static void MouseMessages()
        {
            if (Input.GetMouseButtonDown(0))
            {
                mouseTarget = UnderMouse();
                if (mouseTarget)
                    Send(mouseTarget, "OnMouseDown", null, false);
            }
            if (Input.GetMouseButtonUp(0) && mouseTarget)
            {
                var target = mouseTarget;
                mouseTarget = null;
                Send(target, "OnMouseUp", null, false);
                if (UnderMouse() == target)
                    Send(target, "OnMouseUpAsButton", null, false);
            }
        }

        static void RunInvokes()
        {
            foreach (var inv in invokes.ToList())
            {
                for (int guard = 0; guard < 1000 && invokes.Contains(inv) && inv.due <= Time.time; guard++)
                {
                    if (!inv.owner)
                    {
                        invokes.Remove(inv);
                        break;
                    }
                    if (inv.rate < 0)
                        invokes.Remove(inv);
                    else
                        inv.due += Math.Max(inv.rate, 1e-4f);
                    Call(inv.owner, inv.method);
                }
            }
        }

        internal static void Step(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                more = false;
            }
            if (!more)
            {
                co.done = true;
                coroutines.Remove(co);
                return;
            }
            co.waitFor = co.routine.Current;
            co.yieldFrame = FrameCount;
            if (co.waitFor is WaitForSeconds wait)
                co.wakeTime = Time.time + wait.seconds;
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (co.waitFor is WaitForEndOfFrame)
                return endOfFrame;
            if (endOfFrame || FrameCount <= co.yieldFrame)
                return false;
            switch (co.waitFor)
            {
                case WaitForSeconds _:
                    return Time.time >= co.wakeTime;
                case WWW www:
                    return www.WaitDone();
                case Coroutine inner:
                    return inner.done;
                case AsyncOperation op:
                    return op.isDone;
                default:
                    return true;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToList())
            {
                if (!coroutines.Contains(co))
                    continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy)
                    coroutines.Remove(co);
                else if (Ready(co, endOfFrame))
                    Step(co);
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj)
                destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (var c in g.components)
                c.destroyed = true;
        }

        static void DestroyNow(Object obj)
        {
            if (!obj)
                return;
            if (obj is GameObject g)
            {
                foreach (var child in g.transform.children.ToList())
                    DestroyNow(child.gameObject);
                MarkDestroyed(g);
                g.transform.parent?.children.Remove(g.transform);
                objects.Remove(g);
                behaviours.RemoveAll(b => b.go == g);
                coroutines.RemoveAll(c => c.owner.go == g);
                invokes.RemoveAll(i => i.owner.go == g);
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.destroyed = true;
                c.go.components.Remove(c);
                behaviours.Remove(c as Behaviour);
                coroutines.RemoveAll(co => co.owner == c);
                invokes.RemoveAll(i => i.owner == c);
            }
            else
                obj.destroyed = true;
        }

        // ---- messages by name ----

        static MethodInfo[] Methods(Type type, string name)
        {
            if (!methodCache.TryGetValue((type, name), out var found))
            {
                var list = new List<MethodInfo>();
                for (var t = type; t != null && t != typeof(Component); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && list.All(o => o.GetBaseDefinition() != m.GetBaseDefinition())));
                methodCache[(type, name)] = found = list.ToArray();
            }
            return found;
        }

        /// <summary>Sends a message to every script of the object; tells whether one had the method.</summary>
        internal static bool Send(GameObject go, string method, object value, bool withValue)
        {
            bool received = false;
            foreach (var b in go.components.OfType<Behaviour>().ToList())
                if (!b.destroyed)
                    received |= Call(b, method, value, withValue || value != null);
            return received;
        }

        /// <summary>Network messages go to every behaviour of an active object.</summary>
        internal static void Broadcast(string method, object value)
        {
            foreach (var b in behaviours.Where(b => !b.destroyed && b.go.activeInHierarchy && !b.go.isPrefab).ToList())
                Call(b, method, value, value != null);
        }

        internal static bool Call(Behaviour b, string method, object value = null, bool withValue = false)
        {
            var candidates = Methods(b.GetType(), method);
            if (candidates.Length == 0)
                return false;
            var m = candidates.FirstOrDefault(c => c.GetParameters().Length == (withValue ? 1 : 0)) ?? candidates[0];
            var parameters = m.GetParameters();
            var args = parameters.Length == 0 ? new object[0] : new[] { Convert(value, parameters[0].ParameterType) };
            try
            {
                if (m.Invoke(b, args) is IEnumerator routine && b is MonoBehaviour mb)
                    mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
            catch (ArgumentException e)
            {
                LogException(e);
            }
            return true;
        }

        static object Convert(object value, Type type)
        {
            if (value == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value))
                return value;
            if (value is IConvertible && type.IsPrimitive)
                return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
            return value;
        }

        /// <summary>
        /// Unlike Unity, which logs the whole stack trace, only the exception's type, message and
        /// first stack line are logged; as in Unity, the frame carries on.
        /// </summary>
        internal static void LogException(Exception e) =>
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
    }
}
