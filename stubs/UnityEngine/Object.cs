// Stand-in of the Unity engine (not Unity's code): objects, components, behaviours and coroutines,
// enough for the game's scripts to run in a console. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal int id = ++lastId;
        internal bool destroyed;

        public string name { get; set; }

        internal virtual bool alive => !destroyed;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || !o.alive;

        // A destroyed object equals null and tests false, as in Unity.
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => id;

        /// <summary>
        /// The rotation argument is ignored here; Unity applies it to the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            RootOf(copy).transform.position = position;
            return copy;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            T copy = Instantiate(original);
            Transform root = RootOf(copy).transform;
            Vector3 local = root.position;
            root.SetParent(parent);
            root.localPosition = local;
            return copy;
        }

        /// <summary>
        /// Copies the object's tree into the scene. A copied field that points inside the tree
        /// points at the copy; Awake then runs on every copied behaviour.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            Copy(RootOf(original), null, map);
            foreach (Object copy in map.Values)
                for (Type type = copy.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(copy) is Object target && map.TryGetValue(target, out Object inCopy))
                            field.SetValue(copy, inCopy);
            // Awake goes to every copied behaviour here, even on an inactive object; Unity sends
            // Awake only once the object is active, and it also sends OnEnable, which this stub
            // never sends.
            foreach (MonoBehaviour behaviour in map.Values.OfType<MonoBehaviour>().ToList())
                Engine.Send(behaviour, "Awake");
            return (T)map[original];
        }

        Object Clone()
        {
            // MemberwiseClone copies every field as it stands, private ones included, and a list
            // or array is shared with the original. Unity instead gives a copy its own serialized
            // lists and arrays and resets fields it does not serialize.
            var copy = (Object)MemberwiseClone();
            copy.id = ++lastId;
            return copy;
        }

        static GameObject RootOf(Object o) => o as GameObject ?? ((Component)o).gameObject;

        static void Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var go = (GameObject)original.Clone();
            go.components = new List<Component>();
            go.inScene = false;
            go.kept = false;
            map[original] = go;
            foreach (Component component in original.components)
            {
                var copy = (Component)component.Clone();
                copy.gameObject = go;
                go.components.Add(copy);
                map[component] = copy;
            }
            go.transform.children = new List<Transform>();
            go.transform.parent = parent;
            parent?.children.Add(go.transform);
            go.SetScene(true);
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, go.transform, map);
        }

        /// <summary>Destroys the object at the end of the frame, or t seconds later.</summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (obj) Engine.destroyQueue.Add((obj, Engine.time + t));
        }

        /// <summary>
        /// No OnDestroy is sent here, for a component or a whole object; Unity sends OnDestroy to
        /// the behaviours it destroys.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            var go = (GameObject)obj;
            foreach (Transform child in go.transform.children.ToList())
                DestroyNow(child.gameObject);
            go.transform.parent?.children.Remove(go.transform);
            go.SetScene(false);
            go.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            RootOf(target).kept = true;
        }

        /// <summary>Components on active scene objects, disabled behaviours included.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool inScene;
        internal bool kept;

        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform => (Transform)components[0];

        /// <summary>A Transform type among components (RectTransform) replaces the Transform.</summary>
        public GameObject(string name, params Type[] components) : this(name, true, components) { }

        GameObject(string name, bool inScene, Type[] components)
        {
            this.name = name;
            Type transformType = components.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform);
            this.components.Add((Component)Activator.CreateInstance(transformType));
            transform.gameObject = this;
            SetScene(inScene);
            foreach (Type type in components.Where(t => t != transformType))
                AddComponent(type);
        }

        /// <summary>Stand-in: an object kept out of the scene, to be instantiated.</summary>
        public static GameObject Prefab(string name, params Type[] components) => new GameObject(name, false, components);

        internal void SetScene(bool value)
        {
            if (inScene != value)
            {
                inScene = value;
                if (value) Engine.objects.Add(this);
                else Engine.objects.Remove(this);
            }
            foreach (Transform child in transform.children)
                child.gameObject.SetScene(value);
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity also sends OnEnable or OnDisable, and Awake on a
            // first activation.
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes<RequireComponent>(true))
                if (!components.Any(require.m_Type0.IsInstanceOfType))
                    AddComponent(require.m_Type0);
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            // Prefabs get no messages.
            if (inScene && component is MonoBehaviour behaviour) Engine.Send(behaviour, "Awake");
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        internal override bool alive => !destroyed && !gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Inactive children are searched here, and so is this object even when it is inactive;
        /// Unity's GetComponentInChildren skips inactive objects unless asked to include them.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (found == null) found = child.GetComponentInChildren<T>();
            return found;
        }
    }

    /// <summary>Position only: no rotation or scale. eulerAngles are kept and read back in 0..360.</summary>
    public class Transform : Component
    {
        public Transform parent { get; internal set; }
        internal List<Transform> children = new List<Transform>();
        Vector3 local;
        Vector3 euler;

        public Vector3 localPosition { get => local; set => local = value; }
        public Vector3 position
        {
            get => parent == null ? local : parent.position + local;
            set => local = parent == null ? value : value - parent.position;
        }
        public Vector3 eulerAngles
        {
            get => new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z));
            set => euler = value;
        }

        static float Wrap(float angle) => (angle % 360 + 360) % 360;

        public Transform GetChild(int index) => children[index];

        public void Translate(Vector3 translation) => position += translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));

        /// <summary>Keeps the world position.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
            if (newParent != null) gameObject.SetScene(newParent.gameObject.inScene);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs up to the first yield at once; the rest runs in the frames' coroutine phase.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            coroutine.Advance();
            if (!coroutine.done) Engine.coroutines.Add(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine != null) coroutine.done = true;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine coroutine in Engine.coroutines.Where(c => c.routine == routine))
                coroutine.done = true;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Repeat { owner = this, method = methodName, due = Engine.time + time, rate = repeatRate });
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        int frame;
        double resumeAt;

        internal bool Due => Engine.frame > frame && Engine.time >= resumeAt - 1e-6;

        internal void Advance()
        {
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            frame = Engine.frame;
            // Any yielded value other than WaitForSeconds, another Coroutine included, resumes on
            // the next frame here; Unity waits for a yielded Coroutine to finish.
            resumeAt = routine.Current is WaitForSeconds wait ? Engine.time + wait.seconds : 0;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
