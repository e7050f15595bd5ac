// Stand-in for the Unity engine: the part the engine plays around the game's scripts. It keeps the scene's
// objects and sends the lifecycle messages (Awake and OnEnable once an object is active in the hierarchy,
// Start before its first Update, OnDisable, OnDestroy once awoken; private methods and those a base class
// declares count), runs coroutines, destroys, copies objects and loads scenes. Host.cs drives its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    static class Engine
    {
        internal const string keptScene = "DontDestroyOnLoad";
        internal const string firstScene = "Main";
        internal static string activeScene = firstScene;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool inFrame, endOfFrame;
        internal static double time;

        internal static IEnumerable<GameObject> tree(GameObject go, bool activeOnly)
        {
            if (activeOnly && !go.activeInHierarchy)
                yield break;
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject g in tree(child.gameObject, activeOnly))
                    yield return g;
        }

        // A new component, its UnityEvent fields made as the engine's serializer makes them.
        internal static Component create(Type type, GameObject go)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = go;
            foreach (FieldInfo field in serialized(type))
                if (field.GetValue(component) == null && typeof(UnityEventBase).IsAssignableFrom(field.FieldType))
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
            return component;
        }

        static IEnumerable<FieldInfo> serialized(Type type) =>
            type.GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => !f.IsDefined(typeof(NonSerializedAttribute)));

        internal static void replaceTransform(GameObject go, Transform transform)
        {
            Transform old = go.transform;
            transform.localPosition = old.localPosition;
            transform.parentValue = old.parentValue;
            if (old.parentValue != null)
                old.parentValue.children[old.parentValue.children.IndexOf(old)] = transform;
            foreach (Transform child in old.children)
            {
                child.parentValue = transform;
                transform.children.Add(child);
            }
            go.components[0] = transform;
            old.destroyed = true;
        }

        internal static void send(MonoBehaviour behaviour, string message)
        {
            var key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type type = key.Item1; method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[key] = method;
            }
            try
            {
                method?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void enable(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                send(behaviour, "Awake");
            }
            if (behaviour && behaviour.gameObject.activeInHierarchy)
                send(behaviour, "OnEnable");
        }

        static void disable(MonoBehaviour behaviour)
        {
            stop(behaviour);
            send(behaviour, "OnDisable");
        }

        static IEnumerable<GameObject> switched(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToList().Where(c => c.gameObject.activeSelfValue).SelectMany(c => switched(c.gameObject)));

        // Sends the messages of the objects whose state in the hierarchy has changed with go's.
        static void changed(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was == now)
                return;
            foreach (GameObject g in switched(go).ToList())
                foreach (MonoBehaviour behaviour in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (behaviour.destroyed)
                        continue;
                    if (now && g.activeInHierarchy)
                        enable(behaviour);
                    else if (!now)
                        disable(behaviour);
                }
        }

        internal static void setActive(GameObject go, bool value)
        {
            bool was = go.activeInHierarchy;
            go.activeSelfValue = value;
            changed(go, was);
        }

        internal static void setParent(Transform transform, Transform parent)
        {
            GameObject go = transform.gameObject;
            bool was = go.activeInHierarchy;
            if (transform.parentValue != null)
                transform.parentValue.children.Remove(transform);
            else
                roots.Remove(go);
            transform.parentValue = parent;
            if (parent != null)
                parent.children.Add(transform);
            else
            {
                go.inScene = true;
                roots.Add(go);
            }
            changed(go, was);
        }

        /// <summary>
        /// Destruction happens during the call here: messages are sent and the object is gone at
        /// once, whereas Unity delays destruction to the end of the current frame.
        /// </summary>
        internal static void destroy(Object o)
        {
            if (!o)
                return;
            if (o is GameObject go)
            {
                bool was = go.activeInHierarchy;
                go.destroyed = true;
                changed(go, was);
                if (go.transform.parentValue != null)
                    go.transform.parentValue.children.Remove(go.transform);
                else
                    roots.Remove(go);
                foreach (GameObject g in tree(go, false))
                    foreach (Component c in g.components.ToList())
                    {
                        if (c is MonoBehaviour behaviour && behaviour.awoken)
                            send(behaviour, "OnDestroy");
                        g.destroyed = c.destroyed = true;
                    }
            }
            else if (o is Component component)
            {
                // A Transform is removed here like any other component, whereas Unity refuses to
                // destroy a Transform and logs an error.
                if (component is MonoBehaviour behaviour)
                {
                    if (behaviour.gameObject.activeInHierarchy)
                        disable(behaviour);
                    if (behaviour.awoken)
                        send(behaviour, "OnDestroy");
                }
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
            else
                o.destroyed = true;
        }

        /// <summary>
        /// The copy keeps the source's name and copies only public fields, sharing arrays and other
        /// non-Object references with the source. Unity's Instantiate appends "(Clone)" to the
        /// root's name, also copies [SerializeField] private fields, and gives the copy its own
        /// arrays and serializable objects.
        /// </summary>
        internal static GameObject copy(GameObject source, Dictionary<Object, Object> copies)
        {
            GameObject go = build(source, copies);
            foreach (KeyValuePair<Object, Object> pair in copies)
                if (pair.Key is Component)
                    foreach (FieldInfo field in serialized(pair.Key.GetType()))
                        field.SetValue(pair.Value, remap(field.GetValue(pair.Key), copies));
            return go;
        }

        static GameObject build(GameObject source, Dictionary<Object, Object> copies)
        {
            var go = new GameObject(source.name, source.transform.GetType(), false) { activeSelfValue = source.activeSelfValue };
            copies[source] = go;
            copies[source.transform] = go.transform;
            foreach (Component component in source.components.Skip(1))
            {
                Component copy = create(component.GetType(), go);
                go.components.Add(copy);
                copies[component] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform childCopy = build(child.gameObject, copies).transform;
                childCopy.parentValue = go.transform;
                go.transform.children.Add(childCopy);
            }
            return go;
        }

        // References inside the copied tree point at the copies; an event gets none of the runtime listeners.
        static object remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object o)
                return copies.TryGetValue(o, out Object copy) ? copy : o;
            if (value is UnityEventBase)
                return Activator.CreateInstance(value.GetType());
            return value;
        }

        internal static void place(GameObject go, Transform parent)
        {
            if (parent != null)
            {
                go.transform.parentValue = parent;
                parent.children.Add(go.transform);
            }
            else
                roots.Add(go);
            go.inScene = true;
            changed(go, false);
        }

        /// <summary>
        /// Objects outside the kept scene are destroyed at once and no scene content is built, so
        /// the new scene starts empty. Unity finishes LoadScene in the next frame and builds the
        /// loaded scene's objects.
        /// </summary>
        internal static void loadScene(string sceneName)
        {
            foreach (GameObject go in roots.Where(r => r.sceneName != keptScene).ToList())
                destroy(go);
            activeScene = sceneName;
        }

        internal static void reset()
        {
            foreach (GameObject go in roots.ToList())
                destroy(go);
            coroutines.Clear();
            activeScene = firstScene;
            time = 0;
            Time.timeScale = 1;
        }

        internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.gameObject.name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(owner, routine);
            coroutines.Add(coroutine);
            step(coroutine);
            return coroutine;
        }

        // Runs a coroutine to its next yield and notes when it resumes.
        static void step(Coroutine coroutine)
        {
            bool running;
            try
            {
                running = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                running = false;
            }
            if (!running || coroutine.stopped)
            {
                coroutine.stopped = true;
                coroutines.Remove(coroutine);
                return;
            }
            object wait = coroutine.routine.Current;
            coroutine.atEndOfFrame = wait is WaitForEndOfFrame;
            coroutine.frame = coroutine.atEndOfFrame && inFrame && !endOfFrame ? Time.frameCount : Time.frameCount + 1;
            coroutine.until = wait is WaitForSeconds seconds ? time + seconds.seconds : 0;
        }

        static void stop(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in coroutines.Where(c => ReferenceEquals(c.owner, owner)).ToList())
            {
                coroutine.stopped = true;
                coroutines.Remove(coroutine);
            }
        }

        static bool live(MonoBehaviour behaviour) => !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;

        internal static void frame(float deltaTime)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime * Time.timeScale;
            time += Time.deltaTime;
            inFrame = true;
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
                if (!behaviour.started && live(behaviour))
                {
                    behaviour.started = true;
                    send(behaviour, "Start");
                }
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
                if (behaviour.started && live(behaviour))
                    send(behaviour, "Update");
            // A small margin keeps a wait of whole frames from slipping a frame on rounding.
            foreach (Coroutine coroutine in coroutines.ToList())
                if (!coroutine.stopped && !coroutine.atEndOfFrame && coroutine.frame <= Time.frameCount && time + 1e-4 >= coroutine.until)
                    step(coroutine);
            endOfFrame = true;
            foreach (Coroutine coroutine in coroutines.ToList())
                if (!coroutine.stopped && coroutine.atEndOfFrame && coroutine.frame <= Time.frameCount)
                    step(coroutine);
            inFrame = endOfFrame = false;
            Input.endFrame();
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool stopped, atEndOfFrame;
        internal int frame;
        internal double until;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    // Waits for game time, scaled by Time.timeScale.
    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float time => (float)Engine.time;
    }
}
