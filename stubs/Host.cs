// Not engine API: the part that the Unity engine plays as host, for the program that stands in for
// it. It keeps the objects, builds scenes by the builders registered by index, runs frames and
// delivers contacts in place of physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float Step = 0.02f;
        public static Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<AsyncOperation> loading = new List<AsyncOperation>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static double now;
        static int frame;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public bool invoke;
            public double until;
            public int frame;
            public AsyncOperation wait;
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Frame();
            }
        }

        // One frame of Step seconds times Time.timeScale. Only enabled behaviours on active objects
        // take part; Start runs once before their first Update.
        public static void Frame()
        {
            frame++;
            Time.deltaTime = Step * Time.timeScale;
            now += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                if (Live(b))
                {
                    b.started = true;
                    IEnumerator start = Call(b, "Start") as IEnumerator;
                    if (start != null)
                    {
                        Run(b, start, false);
                    }
                }
            }
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
            }
            Each("Update");
            foreach (Routine r in routines.ToArray())
            {
                if (r.owner.destroyed)
                {
                    routines.Remove(r);
                }
                else if (routines.Contains(r) && r.frame < frame && now >= r.until - 1e-4 && (r.wait == null || r.wait.isDone))
                {
                    Advance(r);
                }
            }
            Each("LateUpdate");
            foreach (AsyncOperation operation in loading.ToArray())
            {
                if (operation.progress < 0.9f)
                {
                    operation.progress = Math.Min(0.9f, operation.progress + 0.3f);
                }
                else
                {
                    loading.Remove(operation);
                    Application.LoadLevel(operation.scene);
                    operation.isDone = true;
                }
            }
        }

        // Delivers OnCollisionEnter to the behaviours of both objects.
        public static void Touch(GameObject a, GameObject b)
        {
            Contact(a, b);
            Contact(b, a);
        }

        // The active object of that name.
        public static GameObject Find(string name)
        {
            return objects.FirstOrDefault(o => o.active && o.name == name);
        }

        // Drops every object and puts the engine's static state back as at launch.
        public static void Reset()
        {
            objects.ToList().ForEach(Object.Destroy);
            routines.Clear();
            loading.Clear();
            PlayerPrefs.ints.Clear();
            Input.held.Clear();
            Time.timeScale = 1;
            AudioListener.pause = false;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.internetReachability = NetworkReachability.NotReachable;
            Application.loadedLevel = 0;
            Application.hasQuit = false;
            Social.Active = null;
        }

        static void Contact(GameObject self, GameObject other)
        {
            foreach (MonoBehaviour b in self.components.OfType<MonoBehaviour>().ToArray())
            {
                if (Live(b))
                {
                    Call(b, "OnCollisionEnter", new Collision { gameObject = other });
                }
            }
        }

        static MonoBehaviour[] Behaviours()
        {
            return objects.Where(o => o.active).SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
        }

        static bool Live(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.active;
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && Live(b))
                {
                    Call(b, method);
                }
            }
        }

        internal static object Call(Component target, string method, params object[] args)
        {
            string key = target.GetType().FullName + "." + method;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                m = methods[key] = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            return m == null ? null : m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // Runs the routine to its first yield at once; it resumes in a later frame, after null, once
        // WaitForSeconds has passed on scaled time, or once an AsyncOperation is done.
        internal static void Run(MonoBehaviour owner, IEnumerator body, bool invoke)
        {
            Routine r = new Routine { owner = owner, body = body, invoke = invoke };
            routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            r.frame = frame;
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            WaitForSeconds seconds = r.body.Current as WaitForSeconds;
            r.until = now + (seconds == null ? 0 : seconds.seconds);
            r.wait = r.body.Current as AsyncOperation;
        }
    }
}
