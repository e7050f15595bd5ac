// Stand-in for the Unity engine: its object model (Object, GameObject, Component, MonoBehaviour,
// ScriptableObject). The lifecycle messages and coroutines are run by Engine.cs, frames by Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        static bool alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        // A destroyed object equals null, as in the engine.
        public static bool operator ==(Object a, Object b) => alive(a) ? ReferenceEquals(a, b) : !alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => alive(o);
        /// <summary>
        /// Unlike Unity, whose Equals uses the same comparison as ==, so that a destroyed object
        /// Equals null, this stub's Equals is plain reference identity.
        /// </summary>
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object o) => Engine.destroy(o);

        /// <summary>
        /// This stub keeps the whole tree under the object's root, even when given a child; Unity
        /// works only on root GameObjects and warns for any other.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            go.root.sceneName = Engine.keptScene;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        // Components of objects that are active in the hierarchy, in creation order.
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.roots.ToList().SelectMany(r => Engine.tree(r, true)).SelectMany(g => g.components).OfType<T>().ToArray();

        // Copies the whole object tree; references inside it point at the copies.
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            // worldPositionStays is never read here; in Unity, true keeps the copy's world
            // position under the new parent.
            var copies = new Dictionary<Object, Object>();
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = Engine.copy(source, copies);
            copy.name = source.name + "(Clone)";
            Engine.place(copy, parent);
            return (T)copies[original];
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool inScene;
        internal string sceneName = Engine.activeScene;

        public GameObject(string name) : this(name, typeof(Transform), true) { }

        internal GameObject(string name, Type transformType, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            components.Add(Engine.create(transformType, this));
            if (inScene)
                Engine.roots.Add(this);
        }

        public Transform transform => (Transform)components[0];
        internal GameObject root => transform.parent == null ? this : transform.parent.gameObject.root;
        public Scene scene => new Scene(root.sceneName);
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => !destroyed && activeSelfValue && (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : inScene);

        public void SetActive(bool value) => Engine.setActive(this, value);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (!type.IsInstanceOfType(transform))
                    Engine.replaceTransform(this, (Transform)Engine.create(type, this));
                return transform;
            }
            Component component = Engine.create(type, this);
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
                Engine.enable(behaviour);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => Engine.tree(this, false).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        /// <summary>
        /// Unlike Unity, whose GetComponentInParent returns only components on active GameObjects
        /// by default, this stub does not check whether an object is active.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found)
                    return found;
            return default;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.startCoroutine(this, routine);
    }

    public class ScriptableObject : Object { }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
        public int order;
    }

    // Static methods with this attribute run once when the game starts, before the first frame.
    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
}
