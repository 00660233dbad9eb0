// Stand-in for the Unity engine's player loop (not Unity's code): it holds the objects of the
// scene and runs one frame at a time: Start, rigidbodies, triggers, Update, Invoke and
// coroutines, tweens, destroys and a pending scene load. The host builds the scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Set by the host: builds the scene of that name with new GameObjects.
        /// </summary>
        public static Action<string> BuildScene;
        public static string scene;
        public static int frame;

        internal static string pending;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<DG.Tweening.Tween> tweens = new List<DG.Tweening.Tween>();
        static List<GameObject> doomed = new List<GameObject>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> overlaps = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        /// <summary>
        /// Keeps the object out of the scene: it gets no Start, Update or trigger, only its copies do.
        /// </summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        /// <summary>
        /// Drops every object of the scene and has the host build the scene of that name.
        /// </summary>
        public static void Load(string name)
        {
            foreach (var go in objects) go.destroyed = true;
            objects.Clear(); invokes.Clear(); routines.Clear(); tweens.Clear(); overlaps.Clear(); doomed.Clear();
            pending = null;
            scene = name;
            BuildScene(name);
        }

        public static void Step()
        {
            // Objects made by a Start get their own Start in the same frame.
            for (bool started = true; started;)
            {
                started = false;
                foreach (var b in Live<MonoBehaviour>().Where(b => !b.started))
                {
                    if (!b.enabled || !InScene(b.gameObject)) continue;
                    b.started = started = true;
                    Send(b, "Start");
                }
            }
            foreach (var rb in Live<Rigidbody2D>())
                rb.transform.position += (Vector3)rb.velocity * Time.deltaTime;
            Triggers();
            foreach (var b in Live<MonoBehaviour>())
                if (b.started && b.enabled && InScene(b.gameObject)) Send(b, "Update");
            foreach (var call in invokes.Where(i => Due(i.due)).ToList())
            {
                invokes.Remove(call);
                if (call.owner) Send(call.owner, call.method);
            }
            foreach (var r in routines.Where(r => r.last != frame && Due(r.wake)).ToList())
                if (r.owner) r.Run();
            foreach (var t in tweens.ToList())
                if (!t.Step()) tweens.Remove(t);
            foreach (var go in doomed) Destroyed(go.transform);
            doomed.Clear();
            Input.before = new Dictionary<string, float>(Input.now);
            frame++;
            if (pending != null) Load(pending);
        }

        static bool Due(float time) => time <= Time.time + 0.001f;

        static void Destroyed(Transform t)
        {
            t.gameObject.destroyed = true;
            objects.Remove(t.gameObject);
            foreach (var child in t.children) Destroyed(child);
        }

        internal static void Destroy(GameObject go) => doomed.Add(go);

        internal static bool InScene(GameObject go)
        {
            var root = go.transform;
            while (root.parent != null) root = root.parent;
            return !go.destroyed && !root.gameObject.prefab && go.activeInHierarchy;
        }

        internal static List<T> Live<T>() =>
            objects.Where(InScene).SelectMany(go => go.components.OfType<T>()).ToList();

        /// <summary>
        /// Compares which active colliders overlap with the frame before; exits go first.
        /// </summary>
        static void Triggers()
        {
            var colliders = Live<BoxCollider2D>();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (Overlap(colliders[i], colliders[j])) now.Add((colliders[i], colliders[j]));
            var before = overlaps;
            overlaps = now;
            foreach (var pair in before.Where(p => !now.Contains(p)).ToList()) Tell(pair, "OnTriggerExit2D");
            foreach (var pair in now.Where(p => !before.Contains(p)).ToList()) Tell(pair, "OnTriggerEnter2D");
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            return Math.Abs(d.x) < (a.size.x + b.size.x) / 2 && Math.Abs(d.y) < (a.size.y + b.size.y) / 2;
        }

        static void Tell((BoxCollider2D a, BoxCollider2D b) pair, string message)
        {
            if (InScene(pair.a.gameObject)) SendAll(pair.a.gameObject, message, pair.b);
            if (InScene(pair.b.gameObject)) SendAll(pair.b.gameObject, message, pair.a);
        }

        internal static void SendAll(GameObject go, string message, params object[] args)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) Send(b, message, args);
        }

        /// <summary>
        /// Calls the method of that name, private too, if the behaviour has one. As in Unity, an
        /// exception is printed and the frame goes on.
        /// </summary>
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public float wake;
            public int last;

            /// <summary>
            /// Runs to the next yield: null waits a frame, WaitForSeconds its time, and an
            /// IEnumerator (a CustomYieldInstruction too) runs nested until it ends.
            /// </summary>
            public void Run()
            {
                last = frame;
                while (stack.Count > 0)
                {
                    var e = stack.Peek();
                    if (!e.MoveNext()) { stack.Pop(); continue; }
                    if (e.Current is WaitForSeconds w) wake = Time.time + w.seconds;
                    else if (e.Current is IEnumerator nested) { stack.Push(nested); continue; }
                    return;
                }
                routines.Remove(this);
            }
        }
    }
}
