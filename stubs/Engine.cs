// Stand-in for the Unity engine's player loop, not Unity itself: runs frames over the objects in the
// scene (Start, triggers, Update, coroutines, LateUpdate, OnGUI, destroys) and gives the host its handles:
// Frame, Clear, Reset, Prefab, the log and what the screen shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float at;
            public int frame;
        }

        internal static List<GameObject> all = new List<GameObject>();
        internal static List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static List<Routine> routines = new List<Routine>();
        static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // What happened (sounds, animations, objects made and destroyed, levels, URLs, prefs), each with the game time.
        public static List<string> log = new List<string>();
        // What OnGUI drew in the last frame, and the GUITextures shown.
        public static List<string> screen = new List<string>();

        public static void Log(string text) => log.Add($"{Time.time:0.00} {text}");

        internal static IEnumerable<GameObject> Scene() => all.Where(g => g.activeInHierarchy).ToList();

        internal static List<T> Live<T>() =>
            Scene().SelectMany(g => g.components.OfType<T>()).Where(c => !(c is Behaviour b) || b.enabled).ToList();

        // Keeps an object out of the scene, as a prefab that Instantiate copies.
        public static void Prefab(GameObject prefab) => prefab.inScene = false;

        // Drops the whole scene, as loading a level does.
        public static void Clear()
        {
            foreach (GameObject g in all)
                g.MarkDestroyed();
            all.Clear();
            destroys.Clear();
            routines.Clear();
            touching.Clear();
            screen.Clear();
        }

        // Clears the scene and every static the engine keeps: time, input, prefs, the log.
        public static void Reset()
        {
            Clear();
            log.Clear();
            PlayerPrefs.ints.Clear();
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Time.frameCount = 0;
            Input.touches = new Touch[0];
            Input.keys.Clear();
            Application.levelToLoad = null;
        }

        /// <summary>
        /// Time moves by a fixed step per frame instead of real time, and FixedUpdate is never
        /// called, unlike in Unity.
        /// </summary>
        public static void Frame(float seconds = 0.05f)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            Each("Start");
            Triggers();
            Each("Update");
            foreach (Routine r in routines.ToList())
                if (!r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.at <= Time.time && r.frame != Time.frameCount) Step(r);
            foreach (Rigidbody body in Live<Rigidbody>())
                body.transform.position += body.velocity * Time.deltaTime;
            Each("LateUpdate");
            screen.Clear();
            // OnGUI runs once per frame here, reading touches; Unity calls it several times a
            // frame, once for each GUI event, such as layout and repaint.
            Each("OnGUI");
            screen.AddRange(Live<GUITexture>().Select(t => "[" + t.name + "]"));
            foreach (var due in destroys.Where(d => d.at <= Time.time).ToList())
            {
                destroys.Remove(due);
                DestroyNow(due.obj);
            }
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
                if (b.enabled && b.gameObject.activeInHierarchy && b.started != (method == "Start"))
                {
                    b.started = true;
                    Call(b, method, null);
                }
        }

        /// <summary>
        /// Only sphere colliders are tested, by center distance against the summed radii, and
        /// neither side needs a Rigidbody, while Unity raises trigger events only when one of the
        /// pair has one. The message goes only to the trigger's own object; Unity also sends it to
        /// the other object's scripts.
        /// </summary>
        static void Triggers()
        {
            List<SphereCollider> colliders = Live<SphereCollider>();
            var now = new HashSet<(SphereCollider, SphereCollider)>();
            foreach (SphereCollider a in colliders)
                foreach (SphereCollider b in colliders)
                    if (a.isTrigger && a.gameObject != b.gameObject
                        && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                        now.Add((a, b));
            foreach (var (trigger, other) in touching.Except(now))
                trigger.SendMessage("OnTriggerExit", other, SendMessageOptions.DontRequireReceiver);
            foreach (var (trigger, other) in now.Except(touching))
                trigger.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
            touching = now;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps) =>
            Step(new Routine { owner = owner, steps = steps });

        static void Step(Routine r)
        {
            bool more;
            try { more = r.steps.MoveNext(); }
            catch (Exception e) { Error(r.owner, e); more = false; }
            routines.Remove(r);
            if (!more) return;
            r.at = Time.time + (r.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
            r.frame = Time.frameCount;
            routines.Add(r);
        }

        // Calls a method by name on every behaviour of the objects that are active; one that takes no
        // parameter is called without the value, and the value is passed with no conversion.
        internal static void Send(IEnumerable<GameObject> targets, string method, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject g in targets.Where(g => g.activeInHierarchy).ToList())
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                    received |= Call(b, method, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Log($"error: {method} has no receiver");
        }

        static bool Call(MonoBehaviour b, string method, object value)
        {
            if (!methods.TryGetValue((b.GetType(), method), out MethodInfo m))
                methods[(b.GetType(), method)] = m = b.GetType()
                    .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
            if (m == null) return false;
            try
            {
                if (m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null) is IEnumerator steps)
                    StartCoroutine(b, steps);
            }
            catch (Exception e) { Error(b, e); }
            return true;
        }

        static void Error(MonoBehaviour b, Exception e) =>
            Log($"error in {b.GetType().Name} on {b.name}: {(e as TargetInvocationException)?.InnerException?.Message ?? e.Message}");

        internal static Object Copy(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            var copies = new Dictionary<Object, Object>();
            GameObject root = Copy(source, null, copies);
            root.name = source.name + "(Clone)";
            root.inScene = true;
            root.transform.position = position;
            root.transform.rotation = rotation;
            // References inside the copy point into the copy.
            foreach (Component copy in copies.Values.OfType<Component>())
                foreach (FieldInfo f in copy.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (f.GetValue(copy) is Object v && copies.TryGetValue(v, out Object mapped)) f.SetValue(copy, mapped);
            Log($"made {root.name} at {position}");
            return copies[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject g = new GameObject(source.name) { tag = source.tag, active = source.active };
            g.components.Clear();
            copies[source] = g;
            foreach (Component c in source.components)
            {
                Component copy = c.Copy();
                copy.gameObject = g;
                if (copy is MonoBehaviour b) b.started = false;
                g.components.Add(copy);
                copies[c] = copy;
            }
            g.transform = (Transform)copies[source.transform];
            g.transform.parent = parent;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            foreach (Transform child in source.transform)
                Copy(child.gameObject, g.transform, copies);
            return g;
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject g)
            {
                foreach (GameObject x in g.Tree().ToList())
                    x.MarkDestroyed();
                g.transform.parent = null;
                all.RemoveAll(x => x.destroyed);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            Log("destroyed " + obj.name);
        }
    }
}
