// Stand-in for the Unity engine's player loop: scene loading, messages, coroutines, delayed destruction and plain 2D physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string scene;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static bool building;
        internal static string next;
        internal static AsyncOperation loading;
        internal static Dictionary<GameObject, float> doomed = new Dictionary<GameObject, float>();
        static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static int frame;

        public static void Frame()
        {
            if (loading != null && loading.progress == 0.9f && loading.allowSceneActivation)
            {
                loading.isDone = true;
                next = loading.scene;
            }
            else if (loading != null)
            {
                // Progress is invented, rising 0.3 per frame up to 0.9, rather than measured from
                // real loading as in Unity.
                loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
            }
            if (next != null)
            {
                Load();
            }
            // Each Frame advances time by a fixed 0.02 s and runs FixedUpdate once, unlike Unity,
            // which uses real elapsed time and may run FixedUpdate several times or not at all in
            // a frame.
            Time.time = ++frame * 0.02f;
            foreach (var b in Live<MonoBehaviour>().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            Live<MonoBehaviour>().ForEach(b => Send(b, "FixedUpdate"));
            Physics();
            Live<MonoBehaviour>().ForEach(b => Send(b, "Update"));
            foreach (var r in routines.Where(r => r.at <= Time.time + 0.001f).ToList())
            {
                routines.Remove(r);
                if (objects.Contains(r.owner.gameObject))
                {
                    Run(r.owner, r.routine);
                }
            }
            foreach (var o in doomed.Where(d => d.Value <= Time.time + 0.001f).Select(d => d.Key).ToList())
            {
                Remove(o);
            }
        }

        static void Load()
        {
            objects.Clear();
            routines.Clear();
            doomed.Clear();
            touching.Clear();
            loading = null;
            scene = next;
            next = null;
            building = true;
            scenes[scene]();
            building = false;
            Live<MonoBehaviour>().ForEach(b => Send(b, "Awake"));
        }

        static void Physics()
        {
            foreach (var b in Live<Rigidbody2D>())
            {
                b.fall -= 9.81f * b.gravityScale * 0.02f;
                b.transform.position.y += b.fall * 0.02f;
            }
            var cs = Live<Collider2D>();
            for (int i = 0; i < cs.Count; i++)
            {
                for (int j = i + 1; j < cs.Count; j++)
                {
                    // Colliders never push bodies apart, and only enter messages are sent; Unity
                    // also resolves contacts and sends stay and exit messages.
                    if (!cs[i].Overlaps(cs[j]))
                    {
                        touching.Remove((cs[i], cs[j]));
                    }
                    else if (touching.Add((cs[i], cs[j])))
                    {
                        Touch(cs[i], cs[j]);
                        Touch(cs[j], cs[i]);
                    }
                }
            }
        }

        static void Touch(Collider2D self, Collider2D other)
        {
            foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (self.isTrigger || other.isTrigger)
                {
                    Send(b, "OnTriggerEnter2D", other);
                }
                else
                {
                    Send(b, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
                }
            }
        }

        static void Remove(GameObject o)
        {
            doomed.Remove(o);
            objects.Remove(o);
            objects.Where(c => c.transform.parent == o.transform).ToList().ForEach(Remove);
        }

        internal static List<T> Live<T>()
        {
            return objects.Where(o => o.live).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
        }

        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0.01f)));
            }
        }
    }
}
