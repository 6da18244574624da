// Stands in for the Unity engine's own part, which the scripts never call and the start and the tests
// drive: loading scenes, the frame loop and keys.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Engine
    {
        // A builder for each scene name makes its objects with their fields wired, as a scene file would.
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static bool Quitted;
        public const double FixedStep = 0.02;
        internal static readonly List<(MonoBehaviour target, string method, double due)> Invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        internal static double Clock;
        internal static string SceneName, Pending;
        static double fixedTime;
        static bool loading;

        // The current scene's objects go; static fields live on.
        public static void Load(string scene)
        {
            Objects.Clear();
            Invokes.Clear();
            Pending = null;
            fixedTime = 0;
            SceneName = scene;
            loading = true;
            Scenes[scene]();
            loading = false;
            Console.WriteLine("scene: " + scene);
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>()) Send(b, "OnEnable");
            Starts();
        }

        // The key goes down for the next frame.
        public static void Press(KeyCode key) => Keys.Add(key);

        // A frame of that many seconds: FixedUpdate once for each whole fixed step of scaled time that has
        // gone by, so none or several, then Update and LateUpdate once.
        public static void Frame(double seconds = FixedStep)
        {
            double dt = seconds * Time.timeScale;
            for (fixedTime += dt; fixedTime > FixedStep - 1e-9; fixedTime -= FixedStep)
                Step("FixedUpdate");
            Step("Update");
            Step("LateUpdate");
            Clock += dt;
            for (var due = Due(); due.target != null; due = Due())
            {
                Invokes.Remove(due);
                Send(due.target, due.method);
            }
            foreach (var agent in Object.FindObjectsOfType<NavMeshAgent>())
                if (!agent.isStopped && agent.destination is Vector3 to)
                {
                    var at = agent.transform.position;
                    float left = Vector3.Distance(to, at), step = (float)Math.Min(agent.speed * dt, left);
                    if (left > 0) agent.transform.position = new Vector3(at.x + (to.x - at.x) * step / left, at.y + (to.y - at.y) * step / left, at.z + (to.z - at.z) * step / left);
                }
            foreach (var anim in Object.FindObjectsOfType<Animator>())
            {
                if (anim.eventMessage == null || !anim.GetBool(anim.eventWhile)) { anim.played = 0; continue; }
                anim.played += dt;
                if (anim.played < anim.eventEvery - 1e-9) continue;
                anim.played -= anim.eventEvery;
                Send(anim.gameObject, anim.eventMessage);
            }
            Keys.Clear();
            if (Pending != null) Load(Pending);
        }

        static void Step(string method)
        {
            Starts();
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>())
                if (!b.gameObject.destroyed && b.gameObject.activeInHierarchy && b.enabled) Send(b, method);
        }

        // Sends the message to each behaviour of the object that has the method.
        public static void Send(GameObject target, string method, params object[] args)
        {
            foreach (var b in target.components.OfType<MonoBehaviour>().ToList()) Send(b, method, args);
        }

        static void Send(MonoBehaviour target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);

        // Start once before the first update, for those activated since too.
        static void Starts()
        {
            for (var b = Unstarted(); b != null; b = Unstarted())
            {
                b.started = true;
                Send(b, "Start");
            }
        }

        static MonoBehaviour Unstarted() => Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => !b.started);

        // A call due within rounding of this frame's end runs in it.
        static (MonoBehaviour target, string method, double due) Due() => Invokes.Where(i => i.due <= Clock + 1e-9).OrderBy(i => i.due).FirstOrDefault();

        // The object, then its children, theirs and so on.
        internal static IEnumerable<GameObject> Tree(GameObject root) =>
            Objects.Where(o => o.transform.parent == root.transform).ToList().SelectMany(Tree).Prepend(root);

        internal static void Enabled(GameObject root)
        {
            if (loading) return;
            foreach (var o in Tree(root).Where(o => o.activeInHierarchy).ToList()) Send(o, "OnEnable");
        }

        // The object and its children leave the scene; their pending Invokes are dropped.
        internal static void Destroy(GameObject root)
        {
            foreach (var o in Tree(root).ToList())
            {
                o.destroyed = true;
                Objects.Remove(o);
            }
            Invokes.RemoveAll(i => i.target.gameObject.destroyed);
        }
    }
}
