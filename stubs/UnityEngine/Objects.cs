// Stand-in for the Unity engine: objects, components and the transform hierarchy, as far as the game
// scripts and the host use them. It draws nothing.
using System.Collections;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Clones a GameObject with its components' fields and its children.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only GameObjects are handled and the rotation is ignored; Unity's Instantiate also
            // clones a component along with its object and applies the rotation.
            var copy = (original as GameObject).Clone(null);
            copy.transform.position = position;
            return copy as T;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);

        internal object Copy() => MemberwiseClone();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>() where T : Component
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<T>() is T found)
                    return found;
            return null;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs to the first yield at once; the rest runs in later frames.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new();

        /// <summary>A new object is in the scene; Engine.Prefab takes one out.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only flips the flag; Unity also calls OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => Attach(new T());

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                behaviour.started = false;
                // Awake waits for the next Engine.Step here, while Unity calls it during
                // AddComponent or Instantiate on an active object.
                Engine.fresh.Add(behaviour);
            }
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            var t = copy.transform;
            t.parent = parent;
            t.localPosition = transform.localPosition;
            t.localScale = transform.localScale;
            t.localEulerAngles = transform.localEulerAngles;
            foreach (var component in components.Where(c => c is not Transform))
                copy.Attach((Component)component.Copy());
            foreach (var child in transform.children)
                child.gameObject.Clone(t);
            return copy;
        }
    }

    /// <summary>Position, scale and angles with no rotation applied to children.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles;
        Transform parentTransform;
        internal readonly List<Transform> children = new();

        /// <summary>Setting it keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public int childCount => children.Count;

        public Vector3 lossyScale => parent == null ? localScale : Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 offset = value - parent.position, scale = parent.lossyScale;
                localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
            }
        }

        static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    }
}
