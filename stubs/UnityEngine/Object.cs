// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform). Plain C#: only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool _isDestroyed = false;

        public string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object inA, Object inB)
        {
            bool tempIsANull = ReferenceEquals(inA, null) || inA._isDestroyed;
            bool tempIsBNull = ReferenceEquals(inB, null) || inB._isDestroyed;
            if (tempIsANull || tempIsBNull) return tempIsANull && tempIsBNull;
            return ReferenceEquals(inA, inB);
        }

        public static bool operator !=(Object inA, Object inB) { return !(inA == inB); }
        public override bool Equals(object inOther) { return this == (inOther as Object); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Unity's ToString adds the type in parentheses after the name; this gives the name alone.
        /// </summary>
        public override string ToString() { return name; }

        internal Object CloneMembers() { return (Object)MemberwiseClone(); }

        public static T Instantiate<T>(T inOriginal) where T : Object { return (T)Engine.Clone(inOriginal); }
        public static void Destroy(Object inObject) { if (inObject != null) Engine.Destroy(inObject); }
        public static void DestroyObject(Object inObject) { Destroy(inObject); }
        public static void DontDestroyOnLoad(Object inObject) { Engine.DontDestroyOnLoad(inObject); }
        public static T FindObjectOfType<T>() where T : Object { return Engine.FindObjectOfType<T>(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        private bool _activeSelf = true;

        public Transform transform { get; }
        public int layer { get; set; }

        public GameObject(string inName)
        {
            name = inName;
            transform = new Transform { gameObject = this, name = inName };
            _components.Add(transform);
            Engine.Register(this);
        }

        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy { get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Unity sends OnEnable and OnDisable here, but this sends neither; activating only awakes
        /// what has not been awoken.
        /// </summary>
        public void SetActive(bool inValue)
        {
            if (_activeSelf == inValue) return;
            _activeSelf = inValue;
            if (inValue) Engine.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type inType)
        {
            Component tempComponent = (Component)Activator.CreateInstance(inType);
            tempComponent.gameObject = this;
            // In Unity a component's name is its GameObject's name, and renaming either renames
            // both; here the component keeps its own copy.
            tempComponent.name = name;
            _components.Add(tempComponent);
            if (activeInHierarchy) Engine.Awake(tempComponent);
            return tempComponent;
        }

        public T GetComponent<T>()
        {
            foreach (Component tempComponent in _components)
            {
                if (tempComponent is T tempFound && !tempComponent._isDestroyed) return tempFound;
            }
            return default(T);
        }

        public Component GetComponent(Type inType)
        {
            foreach (Component tempComponent in _components)
            {
                if (inType.IsInstanceOfType(tempComponent) && !tempComponent._isDestroyed) return tempComponent;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal bool _isAwoken = false;
        internal bool _isStarted = false;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public bool useGUILayout { get; set; } = true;
        public Coroutine StartCoroutine(IEnumerator inRoutine) { return Engine.StartCoroutine(this, inRoutine); }
    }

    public class Transform : Component
    {
        private Transform _parent = null;
        internal readonly List<Transform> _children = new List<Transform>();

        public Vector3 localPosition { get; set; } = Vector3.zero;
        public Vector3 localScale { get; set; } = Vector3.one;
        /// <summary>
        /// Unity applies the parents' rotation and scale; here the world position is just the sum
        /// of local positions up the chain.
        /// </summary>
        public Vector3 position { get { return _parent == null ? localPosition : _parent.position + localPosition; } }
        public int childCount { get { return _children.Count; } }
        public Transform GetChild(int inIndex) { return _children[inIndex]; }

        public Transform parent
        {
            get { return _parent; }
            // Unity keeps the world position when the parent changes; here localPosition is kept,
            // so the world position moves with the new parent.
            set
            {
                if (_parent != null) _parent._children.Remove(this);
                _parent = value;
                if (value != null) value._children.Add(this);
                if (gameObject.activeInHierarchy) Engine.AwakeTree(gameObject);
            }
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour _owner;
        internal IEnumerator _routine;
        internal int _lastFrame;
    }

    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get { return true; } }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float inHeight) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string inHeader) { } }
}
