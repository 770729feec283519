// Stand-in for the Unity engine's object model (UnityEngine): objects, components, the transform
// hierarchy and Instantiate, with the lifecycle calls that Unity makes (see PlayerLoop.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string _name;

        public virtual string name { get { return _name; } set { _name = value; } }

        // As in Unity, `if (obj)` asks whether the object is there.
        public static implicit operator bool(Object obj)
        {
            // Only a null reference gives false in this stub. Unity's operator also gives false
            // for an object that has been destroyed. Unity overloads == in the same way, while
            // here == compares references.
            return obj != null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Cloner.Clone(original);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool _activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == _activeSelf)
                return;
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            PlayerLoop.HierarchyChanged(this, wasActive);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return default(T);
        }

        public List<T> GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in components)
                if (component is T item)
                    found.Add(item);
            return found;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            if (component is Behaviour behaviour && activeInHierarchy)
                PlayerLoop.Activate(behaviour);
            return component;
        }

        internal void Attach(Component component)
        {
            component._gameObject = this;
            components.Add(component);
            if (component is Behaviour behaviour)
                PlayerLoop.Register(behaviour);
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject.transform; } }

        public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            // This stub also walks up through inactive game objects. In Unity,
            // GetComponentInParent without includeInactive returns only components on active game
            // objects.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return _parent; } set { SetParent(value); } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Vector3 position
        {
            // World position here is the plain sum of local positions up the parent chain. Unity
            // also applies each parent's rotation and scale, so the two differ under a rotated or
            // scaled parent.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == _parent)
                return;
            Vector3 world = position;
            bool wasActive = gameObject.activeInHierarchy;
            if (_parent != null)
                _parent.children.Remove(this);
            _parent = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            if (worldPositionStays)
                position = world;
            PlayerLoop.HierarchyChanged(gameObject, wasActive);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool _enabled = true;
        internal bool awoken, started, enabledCalled;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (value == _enabled)
                    return;
                _enabled = value;
                if (!gameObject.activeInHierarchy)
                    return;
                if (value)
                    PlayerLoop.Activate(this);
                else
                    PlayerLoop.Deactivate(this, false);
            }
        }

        public bool isActiveAndEnabled { get { return _enabled && gameObject != null && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return PlayerLoop.StartCoroutine(this, routine);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public class Sprite : Object
    {
    }

    // Copies an object's hierarchy as Unity's Instantiate does: new components with their field
    // initializers, serialized fields copied deep, references into the copied hierarchy pointed at the copy.
    static class Cloner
    {
        public static T Clone<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, map);
            copy.transform.localPosition = source.transform.position;
            if (copy.activeSelf)
                PlayerLoop.HierarchyChanged(copy, false);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy._activeSelf = source.activeSelf;
            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
            }
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components)
            {
                if (component is Transform)
                    continue;
                Component clone = (Component)Activator.CreateInstance(component.GetType());
                copy.Attach(clone);
                map[component] = clone;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every public field is copied here, including one marked NonSerialized or
                    // readonly. Unity's Instantiate copies neither kind.
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                        field.SetValue(to, CopyValue(field.GetValue(from), map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null)
                return null;
            if (value is Object reference)
                return map.TryGetValue(reference, out Object inCopy) ? inCopy : reference;
            Type type = value.GetType();
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                    copy.Add(CopyValue(item, map));
                return copy;
            }
            if (type.IsClass && type != typeof(string) && !(value is Delegate) && type.IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, map);
                return copy;
            }
            // A struct comes back as a plain copy, so a Component reference inside a serializable
            // struct still points into the original hierarchy. Unity remaps such references like
            // any other serialized field.
            return value;
        }
    }
}
