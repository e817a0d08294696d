// Stand-in for Unity: the player loop. Not a Unity class; the host (the example) drives the game
// through it, one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 1f / 60f;

        /// <summary>The objects of the loaded scene.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>A builder for each scene name, as the build settings list the scenes.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static Action<string> Log = Console.WriteLine;
        public static bool quit;

        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<Collider> colliders;
        static string pendingScene;
        static long frame;
        static double time;

        /// <summary>Clears everything the engine keeps, as a new start of the program does.</summary>
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            contacts.Clear();
            destroyed.Clear();
            PlayerPrefs.DeleteAll();
            Input.Clear();
            Time.timeScale = 1;
            AudioListener.pause = false;
            AudioListener.volume = 1;
            Cursor.lockState = CursorLockMode.None;
            quit = false;
            pendingScene = null;
        }

        public static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Log("error: Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            objects.Clear();
            coroutines.Clear();
            contacts.Clear();
            Changed();
            Log("scene: " + name);
            scenes[name]();
        }

        internal static void RequestScene(string name) => pendingScene = name;

        /// <summary>Start, Update, coroutines, LateUpdate, trigger contacts, then a requested load.</summary>
        public static void Frame()
        {
            frame++;
            time += Time.deltaTime;
            List<MonoBehaviour> scripts = Scripts();
            foreach (MonoBehaviour script in scripts)
            {
                if (script.started || !Running(script)) continue;
                script.started = true;
                if (Call(script, "Start") is IEnumerator routine) StartCoroutine(script, routine);
            }
            foreach (MonoBehaviour script in scripts) if (Running(script)) Call(script, "Update");
            foreach (NavMeshAgent agent in objects.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents().OfType<NavMeshAgent>())) agent.Step();
            foreach (Coroutine routine in coroutines.ToList())
            {
                // The 1e-6 slack keeps a wait whose float frame times add up a hair short from
                // running a frame late.
                if (!routine.done && routine.resumeFrame <= frame && time + 1e-6 >= routine.resumeTime) Resume(routine);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (MonoBehaviour script in scripts) if (Running(script)) Call(script, "LateUpdate");
            // Trigger contacts are handled here after LateUpdate, whereas Unity delivers them in
            // the physics step, before Update.
            Triggers();
            foreach (GameObject gone in destroyed) Remove(gone);
            destroyed.Clear();
            Input.Clear();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        /// <summary>Every collider of the scene, found again after objects or components come or go.</summary>
        internal static List<Collider> Colliders() => colliders ??= objects.SelectMany(o => o.GetComponents().OfType<Collider>()).ToList();

        internal static void Changed() => colliders = null;

        static List<MonoBehaviour> Scripts() => objects.ToList().SelectMany(o => o.GetComponents().OfType<MonoBehaviour>()).ToList();

        static bool Running(MonoBehaviour script) => script.enabled && script.gameObject.activeInHierarchy;

        static object Call(MonoBehaviour script, string name, params object[] args)
        {
            Type type = script.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(type, name)] = method;
            }
            if (method == null) return null;
            try
            {
                return method.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Error(e.InnerException, type.Name + "." + name);
                return null;
            }
        }

        static void Error(Exception e, string where) => Log("error: " + e.GetType().Name + ": " + e.Message + " (" + where + ")");

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Resume(coroutine);
            return coroutine;
        }

        static void Resume(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    coroutine.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                coroutine.done = true;
                Error(e, coroutine.owner.GetType().Name + " coroutine");
                return;
            }
            coroutine.resumeFrame = frame + 1;
            // Anything yielded other than WaitForSeconds resumes on the next frame. That includes
            // a nested Coroutine, which Unity waits on until it finishes.
            coroutine.resumeTime = coroutine.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        /// <summary>A script's coroutines stop when its object goes inactive.</summary>
        internal static void StopInactiveCoroutines()
        {
            foreach (Coroutine c in coroutines) if (!c.owner.gameObject.activeInHierarchy) c.done = true;
        }

        static void Triggers()
        {
            List<Collider> live = Colliders().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
            Vector3[] at = live.Select(c => c.transform.position).ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    // Any two overlapping, enabled colliders on different objects count, with no
                    // Rigidbody or isTrigger needed as Unity requires. Only OnTriggerEnter is
                    // sent, once when a contact begins; Unity also sends OnTriggerStay and
                    // OnTriggerExit.
                    if (live[i].gameObject != live[j].gameObject && Collider.Overlap(at[i] - at[j], live[i].size + live[j].size)) now.Add((live[i], live[j]));
                }
            }
            foreach ((Collider a, Collider b) in now.Where(pair => !contacts.Contains(pair)).ToList())
            {
                foreach (MonoBehaviour script in a.gameObject.GetComponents().OfType<MonoBehaviour>().ToList()) Call(script, "OnTriggerEnter", b);
                foreach (MonoBehaviour script in b.gameObject.GetComponents().OfType<MonoBehaviour>().ToList()) Call(script, "OnTriggerEnter", a);
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Remove(GameObject gone)
        {
            gone.transform.parent = null;
            foreach (Transform child in gone.transform) Remove(child.gameObject);
            objects.Remove(gone);
            Changed();
            gone.SetActive(false);
        }
    }
}
