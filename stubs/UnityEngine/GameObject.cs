// Stand-in for UnityEngine's GameObject, Component and Transform: a plain object tree, no rendering.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();

        public string tag { get; set; }
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal IEnumerable<Component> Components => components;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found)
                    return found;
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws; as in
            // Unity, inactive objects are skipped.
            return Host.objects.Find(o => o.tag == tag && o.activeInHierarchy);
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.localPosition = transform.localPosition;
            foreach (Component c in components)
                if (!(c is Transform))
                    copy.components.Add(c.CopyTo(copy));
            foreach (Transform child in transform.children)
                child.gameObject.Copy().transform.parent = copy.transform;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition { get; set; }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
            }
        }

        public Transform Find(string n)
        {
            // Only direct children are matched by exact name here, while Unity's Transform.Find
            // also follows a slash-separated path to deeper descendants.
            return children.Find(c => c.gameObject.name == n);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }
}
