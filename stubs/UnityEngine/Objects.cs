// Stand-in for the Unity engine (UnityEngine): objects, components, behaviours and transforms.
// Not Unity's code: a plain replacement written from what the game's scripts call.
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
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        // The game destroys and copies whole objects only.
        public static void Destroy(GameObject obj) => obj.DestroyHierarchy();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Clone(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.AwakeIfPlaying(copy.GetComponentsInChildren<Component>());
            return copy;
        }

        internal Object ShallowCopy() => (Object)MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.gameObjects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            // Deactivating an object stops the coroutines of its behaviours and of its children's.
            if (!value) foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>()) b.StopAllCoroutines();
            else Engine.AwakeIfPlaying(GetComponentsInChildren<Component>());
        }

        public T AddComponent<T>() where T : Component, new()
        {
            foreach (RequireComponent r in typeof(T).GetCustomAttributes<RequireComponent>())
                if (!components.Any(c => r.type.IsInstanceOfType(c))) Attach((Component)Activator.CreateInstance(r.type));
            T component = new T();
            Attach(component);
            Engine.AwakeIfPlaying(components);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Searches inactive children too, unlike Unity, whose default call finds only components
        /// on active objects.
        /// </summary>
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        internal IEnumerable<T> GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>()));

        /// <summary>
        /// A '/' in the name is matched as plain text here, where Unity reads it as a hierarchy
        /// path.
        /// </summary>
        public static GameObject Find(string name) => Engine.gameObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// A tag that was never defined gives null here, where Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.gameObjects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            Engine.components.Add(component);
        }

        /// <summary>
        /// Takes effect at once, so the object is gone before Destroy returns, unlike Unity, which
        /// destroys it after the current update loop.
        /// </summary>
        internal void DestroyHierarchy()
        {
            foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyHierarchy();
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>()) b.StopAllCoroutines();
            foreach (Component c in components) { c.destroyed = true; Engine.components.Remove(c); }
            transform.parent?.children.Remove(transform);
            destroyed = true;
            Engine.gameObjects.Remove(this);
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(parent is null ? name + "(Clone)" : name) { tag = tag, active = active };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components.Where(c => c is not Transform))
            {
                // Fields are copied shallowly, so lists and arrays are shared and references into
                // the copied hierarchy still point at the original, where Unity copies serialized
                // lists and remaps such references to the copies.
                Component k = (Component)c.ShallowCopy();
                (k as MonoBehaviour)?.ResetRun();
                copy.Attach(k);
            }
            foreach (Transform child in transform.children.ToList()) child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        // The engine's own work on this component each frame (the navigation of NavMeshAgent).
        internal virtual void EngineStep(float deltaTime) { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal readonly IEnumerator routine;
        internal int resumeFrame;
        internal double resumeTime;
        internal Coroutine(IEnumerator routine) { this.routine = routine; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(routine);
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines() => coroutines.Clear();

        internal void ResetRun() { awoken = started = false; coroutines = new List<Coroutine>(); }

        internal void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
                if (coroutines.Contains(c) && Engine.frameCount >= c.resumeFrame && Engine.time >= c.resumeTime) Step(c);
        }

        // Runs the coroutine to its next yield and notes when it may go on.
        void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.Log(e); more = false; }
            if (!more) { coroutines.Remove(c); return; }
            c.resumeFrame = Engine.frameCount + 1;
            // WaitForSecondsRealtime counts played frame time here, not real time as in Unity; any
            // other value, a nested coroutine included, resumes next frame, where Unity waits for
            // the nested one to finish.
            c.resumeTime = c.routine.Current switch
            {
                WaitForSeconds w => Engine.time + w.seconds,
                WaitForSecondsRealtime w => Engine.time + w.seconds,
                _ => 0
            };
        }

        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // Calls a message (Awake, Start, Update, OnTriggerEnter...) if the script has it; an exception is logged as Unity does.
        internal void Send(string message, params object[] args)
        {
            if (!messages.TryGetValue((GetType(), message), out MethodInfo method))
                messages[(GetType(), message)] = method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { method?.Invoke(this, method.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        // Keeps the world position and rotation, as Unity does.
        public void SetParent(Transform newParent)
        {
            // Only position and rotation are kept; localScale is left alone, so the world scale
            // can change, whereas Unity keeps it too.
            Vector3 p = position;
            Quaternion r = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = p;
            rotation = r;
        }

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent is null ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parent is null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 lossyScale => parent is null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
        public Vector3 forward => rotation * Vector3.forward;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        // Moves in the transform's own space.
        public void Translate(Vector3 translation) => position += rotation * translation;

        public Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(lossyScale, point);

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (point - position), s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}
