// Stand-in for the game engine's object model (UnityEngine.Object, GameObject, Component,
// Transform, MonoBehaviour, ScriptableObject). It is not the engine: it holds only what the
// game's scripts call, behaving as ../shared/DESIGN.md's "Engine stand-in" says.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as the engine's objects do.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj)
        {
            Host.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.dontDestroy = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            return Host.components.FirstOrDefault(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.components.OfType<T>().Where(c => (c as Component).gameObject.activeInHierarchy).ToArray();
        }

        /// <summary>
        /// Copies the tree with its components' field values; references into the copied tree
        /// point at the copies. Awake and OnEnable run once the copy is whole.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copies = new Dictionary<Object, Object>();
            bool building = Host.building;
            Host.building = true;
            GameObject copy = Copy(original, null, copies);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (!(pair.Key is Component))
                    continue;
                // Every instance field down to Component is copied, private and non-serialized
                // ones too, where Unity clones only serialized data; a UnityEvent becomes a new
                // empty one, so even the listeners Unity would keep from the inspector are
                // dropped.
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(pair.Key);
                        if (value is Object o && copies.TryGetValue(o, out Object mapped))
                            value = mapped;
                        else if (value is Events.UnityEvent)
                            value = Activator.CreateInstance(value.GetType());
                        f.SetValue(pair.Value, value);
                    }
                }
            }
            Host.building = building;
            Host.ActivatePending();
            return copy;
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            var go = new GameObject(source.name);
            go.SetActive(source.activeSelf);
            go.transform.SetParent(parent);
            copies[source] = go;
            foreach (Component c in source.components)
                copies[c] = go.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, go.transform, copies);
            return go;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool dontDestroy;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform, where Unity gives a plain Transform to objects
            // that are not UI.
            transform = new RectTransform { gameObject = this };
            Host.objects.Add(this);
        }

        public Transform transform { get; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            Host.ActivationChanged();
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Host.components.Add(c);
            Host.ActivatePending();
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            // The transform is not in components, so GetComponents<Component> leaves it out,
            // unlike Unity, which lists the Transform first.
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            // Inactive children are searched too, unlike Unity's default, which finds components
            // only on active objects.
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found != null)
                    break;
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        /// <summary>
        /// A name or an "a/b/c" path; sees active, live objects, earliest created first.
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split(new[] { '/' }, 2);
            foreach (GameObject go in Host.objects)
            {
                if (go.name != parts[0])
                    continue;
                GameObject found = parts.Length == 1 ? go : go.transform.Find(parts[1])?.gameObject;
                if (found != null && found.activeInHierarchy)
                    return found;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal bool awoken, waking, started, live;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Transform root
        {
            get { return parent == null ? this : parent.root; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// A child's name or an "a/b" path below this transform; sees inactive children too.
        /// </summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null)
                    return null;
            }
            return t;
        }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time)
        {
            Host.Invoke(this, methodName, time);
        }

        public void CancelInvoke()
        {
            Host.invokes.RemoveAll(i => i.owner == this);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            // Returns nothing, where Unity's StartCoroutine returns a Coroutine.
            Host.Resume(new Host.Routine { owner = this, body = routine });
        }
    }

    public class ScriptableObject : Object
    {
    }
}
