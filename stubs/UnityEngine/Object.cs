// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Clone(original, map);
            foreach (var c in map.Values.OfType<Component>())
            {
                foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    var value = f.GetValue(c);
                    if (value is Object[] array)
                    {
                        array = (Object[])array.Clone();
                        for (int i = 0; i < array.Length; i++)
                        {
                            if (array[i] != null && map.TryGetValue(array[i], out var m))
                            {
                                array[i] = m;
                            }
                        }
                        f.SetValue(c, array);
                    }
                    else if (value is Object o && map.TryGetValue(o, out var m))
                    {
                        f.SetValue(c, m);
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(true);
            map.Values.OfType<MonoBehaviour>().Where(b => b.gameObject.live).ToList().ForEach(b => Engine.Send(b, "Awake"));
            return copy;
        }

        static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.components.Clear();
            map[original] = copy;
            foreach (var c in original.components)
            {
                // MemberwiseClone copies every field, private ones too, and shares non-Object
                // references such as a UnityEvent between the source object and its copy; Unity's
                // Instantiate gives the copy its own serialized data.
                copy.components.Add((Component)(map[c] = c.Copy()));
            }
            copy.transform = (Transform)map[original.transform];
            Engine.objects.Where(o => o.transform.parent == original.transform).ToList().ForEach(o => Clone(o, map));
            return copy;
        }

        /// <summary>
        /// Accepts only a GameObject here, while Unity's Destroy also takes components and assets.
        /// </summary>
        public static void Destroy(GameObject obj, float t = 0)
        {
            Engine.doomed[obj] = Time.time + t;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.Live<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        internal bool live => activeSelf && (transform.parent == null || transform.parent.gameObject.live);

        public void SetActive(bool value)
        {
            // Only flips the flag; in Unity, activating an object also sends Awake and OnEnable to
            // scripts that become active for the first time.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (!Engine.building && c is MonoBehaviour b && live)
            {
                Engine.Send(b, "Awake");
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.live && o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;
        public Transform parent;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(this, routine);
        }
    }

    public class HideInInspector : Attribute
    {
    }
}
