// Stand-in for the Unity engine's object model: Object (with Unity's "destroyed equals null"),
// GameObject, Component, Behaviour, Transform and RectTransform. No renderer, no editor.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a;
            bool bNull = !b;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && !this;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        /// <summary>
        /// Gives the bare name, unlike Unity, whose Object.ToString appends the type in parentheses
        /// after the name.
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                Engine.DestroyObject(go, true);
            }
            else if (obj is Component c && c)
            {
                Engine.DestroyComponent(c);
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public Transform transform { get; internal set; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value || destroyed)
            {
                return;
            }
            active = value;
            Engine.Refresh(this);
        }

        /// <summary>
        /// A tag that is not defined just gives false here, while Unity reports an error for a tag
        /// that is missing from the tag manager.
        /// </summary>
        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            if (c is RectTransform rect)
            {
                rect.TakePlaceOf(transform);
                components[components.IndexOf(transform)] = rect;
                transform = rect;
                return rect;
            }
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                Engine.behaviours.Add(mb);
            }
            Engine.Refresh(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && c)
                {
                    return t;
                }
            }
            return default;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t && c)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform)
            {
                Collect(child.gameObject, includeInactive, found);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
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

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        bool enabledSelf = true;

        public bool enabled
        {
            get { return enabledSelf; }
            set
            {
                if (enabledSelf == value)
                {
                    return;
                }
                enabledSelf = value;
                if (this is MonoBehaviour)
                {
                    Engine.Refresh(gameObject);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledSelf && gameObject.activeInHierarchy; }
        }
    }

    /// <summary>
    /// Positions are translations only: world position is the parent's world position plus the
    /// local position (scale and rotation are kept but not applied to children).
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, whereas Unity
        /// throws a UnityException.
        /// </summary>
        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        /// <summary>
        /// Nothing here stops a transform from being parented to itself or to one of its own
        /// descendants; Unity refuses such a parent.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
            Engine.Refresh(gameObject);
        }

        internal void TakePlaceOf(Transform old)
        {
            localPosition = old.localPosition;
            localScale = old.localScale;
            rotation = old.rotation;
            parentTransform = old.parentTransform;
            if (parentTransform != null)
            {
                parentTransform.children[parentTransform.children.IndexOf(old)] = this;
            }
            children.AddRange(old.children);
            foreach (Transform child in children)
            {
                child.parentTransform = this;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    /// <summary>
    /// Both values are stored independently, unlike Unity, where anchoredPosition and offsetMax are
    /// both tied to sizeDelta, the anchors and the pivot, so setting one of them moves the other.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
        public Vector2 offsetMax { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type argument is ignored and AddComponent here adds nothing for it, whereas Unity
        /// adds the required component when the dependent one is added.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }
}
