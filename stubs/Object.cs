// Stand-in for the Unity engine (not the engine itself): objects, components, transforms, clones and messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed
            && !(o is Component c && c.gameObject.destroyed);

        public static T Instantiate<T>(T original) where T : Object
        {
            Transform source = original is GameObject go ? go.transform : ((Component)(Object)original).transform;
            return Instantiate(original, source.position, source.rotation);
        }

        /// <summary>Clones the whole object of the original, named name(Clone), into the scene at the given place.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject clone = Clone(source, null);
            clone.name = source.name + "(Clone)";
            clone.transform.localPosition = position;
            clone.transform.rotation = rotation;
            clone.Awake();
            return original is GameObject ? (T)(Object)clone : (T)(Object)clone.GetComponent(original.GetType());
        }

        static GameObject Clone(GameObject source, Transform parent)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.active = source.active;
            copy.transform.parentTransform = parent;
            parent?.children.Add(copy.transform);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.rotation = source.transform.rotation;
            foreach (Component c in source.components.Skip(1))
            {
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                // Every instance field, private ones included, is copied as is, so references to
                // the template's own children still point at the template. Unity copies only
                // serialized fields and remaps such references to the clone's copies.
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(made, f.GetValue(c));
                made.gameObject = copy;
                copy.components.Add(made);
            }
            foreach (Transform child in source.transform.children)
                Clone(child.gameObject, copy.transform);
            return copy;
        }

        public static void Destroy(Object o)
        {
            // Removal is immediate and no OnDestroy is sent; Unity destroys at the end of the
            // frame and calls OnDestroy.
            if (o is GameObject go)
            {
                go.transform.parentTransform?.children.Remove(go.transform);
                go.transform.parentTransform = null;
                go.Remove();
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, inScene;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            inScene = true;
            Engine.scene.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (value && !Engine.loading) Awake();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (!Engine.loading) Awake();
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        /// <summary>This object's first, then up through its parents.</summary>
        public T GetComponentInParent<T>() where T : Component
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found) return found;
            return null;
        }

        public void SendMessage(string methodName, object value = null)
        {
            // With no receiving method nothing happens; Unity logs an error by default when no
            // component has the method.
            foreach (Component c in components.ToList())
                if (!c.destroyed) c.Call(methodName, value);
        }

        public static GameObject Find(string name)
        {
            IEnumerable<GameObject> found = Engine.scene.Where(o => o.activeInHierarchy);
            if (!name.StartsWith("/"))
                return found.FirstOrDefault(o => o.name == name);
            string[] path = name.Substring(1).Split('/');
            GameObject at = found.FirstOrDefault(o => o.transform.parent == null && o.name == path[0]);
            foreach (string part in path.Skip(1))
                at = at?.transform.children.Select(t => t.gameObject).FirstOrDefault(o => o.active && o.name == part);
            return at;
        }

        /// <summary>Awake for each component of this active object and its children not yet awoken.</summary>
        internal void Awake()
        {
            if (!inScene || !activeInHierarchy) return;
            foreach (Component c in components.ToList())
                if (!c.awoken && !c.destroyed)
                {
                    c.awoken = true;
                    c.Call("Awake", null);
                }
            foreach (Transform child in transform.children.ToList())
                child.gameObject.Awake();
        }

        internal void Remove()
        {
            destroyed = true;
            Engine.scene.Remove(this);
            foreach (Transform child in transform.children)
                child.gameObject.Remove();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;

        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() where T : Component => gameObject.GetComponentInParent<T>();

        internal void Call(string methodName, object value)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public class Behaviour : Component { }
    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        /// <summary>
        /// This is a world rotation held per object that does not follow the parent's; in Unity,
        /// rotating a parent also turns its children's rotation.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;

        public Transform parent => parentTransform;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        /// <summary>Keeps the world position, as the engine does by default.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
        }
    }
}
