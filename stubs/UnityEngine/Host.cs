// Stand-in for the game engine's player loop: the host-side entry points (scene registry, frame
// step, key press, GUI labels, quit) and the lifecycle messages, Invoke, coroutines, clip events,
// deferred Destroy and scene loading that the game's scripts rely on. It is not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<(MonoBehaviour owner, MethodInfo method, float due)> invokes = new List<(MonoBehaviour, MethodInfo, float)>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<(GameObject owner, string method)> clipEvents = new List<(GameObject, string)>();
        internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static bool building;
        internal static int activeScene = -1;
        internal static int pendingScene = -1;
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static int frame;
        static float scaledTime;

        /// <summary>What GUI.Label drew in the last frame.</summary>
        public static List<string> Labels = new List<string>();

        /// <summary>The live objects, earliest created first.</summary>
        public static IEnumerable<GameObject> Objects
        {
            get { return objects; }
        }

        /// <summary>Set when the game calls Application.Quit.</summary>
        public static bool QuitRequested;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public bool endOfFrame;
        }

        /// <summary>Registers a scene in build order; build creates its objects.</summary>
        public static void AddScene(string name, Action build)
        {
            scenes.Add((name, build));
        }

        /// <summary>The key is down during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        /// <summary>Runs one frame of the given length in seconds; true when it ended by loading a scene.</summary>
        public static bool Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            scaledTime += Time.deltaTime;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                if (b.live && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                if (b.live && b.started)
                    Send(b, "Update");
            }
            foreach (var due in invokes.Where(i => i.due <= scaledTime + 0.0001f).ToArray())
            {
                invokes.Remove(due);
                if (!due.owner.destroyed)
                    Call(due.owner, due.method);
            }
            foreach (Routine r in routines.Where(r => !r.endOfFrame && r.frame < frame).ToArray())
                Resume(r);
            Labels.Clear();
            // OnGUI runs once per frame here, whereas Unity may call it several times in one
            // frame, once for each GUI event.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                if (b.live)
                    Send(b, "OnGUI");
            }
            foreach (Routine r in routines.Where(r => r.endOfFrame).ToArray())
                Resume(r);
            foreach (var clipEvent in clipEvents.ToArray())
            {
                clipEvents.Remove(clipEvent);
                foreach (Component c in clipEvent.owner.components.ToArray())
                    Send(c, clipEvent.method);
            }
            Flush();
            keysDown.Clear();
            if (pendingScene < 0)
                return false;
            Load(pendingScene);
            Flush();
            return true;
        }

        internal static void Invoke(MonoBehaviour owner, string name, float time)
        {
            MethodInfo m = owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m == null)
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.");
            else
                invokes.Add((owner, m, scaledTime + time));
        }

        /// <summary>Runs a coroutine to its next yield; it waits for the next frame or its end.</summary>
        internal static void Resume(Routine r)
        {
            routines.Remove(r);
            // Only destruction ends a coroutine here; Unity also stops a behaviour's coroutines
            // when its GameObject is deactivated, which this stub does not check.
            if (r.owner.destroyed)
                return;
            try
            {
                if (!r.body.MoveNext())
                    return;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return;
            }
            r.frame = frame;
            // Any yielded value other than WaitForEndOfFrame resumes the coroutine on the next
            // frame, whereas Unity waits for values such as a nested coroutine to finish first.
            r.endOfFrame = r.body.Current is WaitForEndOfFrame;
            routines.Add(r);
        }

        internal static void ActivationChanged()
        {
            if (building)
                return;
            foreach (Component c in components.ToArray())
            {
                if (c.live && !c.gameObject.activeInHierarchy)
                {
                    c.live = false;
                    Send(c, "OnDisable");
                }
            }
            ActivatePending();
        }

        /// <summary>
        /// Each active component not yet enabled gets Awake (once) then OnEnable, in creation order;
        /// one still in its Awake is enabled when that returns.
        /// </summary>
        internal static void ActivatePending()
        {
            if (building)
                return;
            foreach (Component c in components.ToArray())
            {
                if (c.live || c.waking || !c.gameObject.activeInHierarchy)
                    continue;
                if (!c.awoken)
                {
                    c.awoken = c.waking = true;
                    Send(c, "Awake");
                    c.waking = false;
                }
                if (c.live || !c.gameObject.activeInHierarchy)
                    continue;
                c.live = true;
                Send(c, "OnEnable");
            }
        }

        internal static void LoadScene(int index)
        {
            pendingScene = index;
        }

        static void Load(int index)
        {
            pendingScene = -1;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.dontDestroy)
                    DestroyNow(go);
            }
            activeScene = index;
            building = true;
            try
            {
                scenes[index].build();
            }
            finally
            {
                building = false;
            }
            ActivatePending();
        }

        static void Flush()
        {
            foreach (Object o in destroyQueue.ToArray())
                DestroyNow(o);
            destroyQueue.Clear();
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed)
                return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                    DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray())
                    DestroyNow(c);
                go.transform.SetParent(null);
                go.transform.destroyed = true;
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                if (c.live)
                {
                    c.live = false;
                    Send(c, "OnDisable");
                }
                c.gameObject.components.Remove(c);
                components.Remove(c);
            }
            o.destroyed = true;
        }

        /// <summary>Calls a lifecycle message by name, private ones too; an exception is logged.</summary>
        static void Send(Component c, string message)
        {
            if (!(c is MonoBehaviour))
                return;
            MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null)
                Call(c, m);
        }

        /// <summary>Calls a method as the engine would: an exception is logged, not thrown.</summary>
        static void Call(object target, MethodInfo method)
        {
            try
            {
                method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
