// Stand-in for the Unity player's loop and scene loading: messages found by name (Awake, Start,
// Update, LateUpdate, FixedUpdate, OnDestroy, OnApplicationPause), coroutines, Instantiate's
// clone, and the wiring that a scene file gives [SerializeField] fields. Not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        private const BindingFlags MEMBER_FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        /// Element count the wiring gives an unset array field.
        private const int WIRED_ARRAY_LENGTH = 3;

        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> _messageCache = new Dictionary<(Type, string), MethodInfo>();
        private static bool _isLoading = false;

        #region Objects
        internal static void Register(GameObject inObject) { _objects.Add(inObject); }
        /// There is one scene and it is not reloaded, so every object already lives until the end.
        internal static void DontDestroyOnLoad(Object inObject) { }

        internal static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject tempObject in _objects.ToArray())
            {
                if (!tempObject.activeInHierarchy) continue;
                foreach (Component tempComponent in tempObject._components)
                {
                    if (tempComponent is T tempFound && !tempComponent._isDestroyed) return tempFound;
                }
            }
            return null;
        }

        /// Every live component of type T, active or not, in creation order.
        public static List<T> FindAll<T>() where T : Component
        {
            List<T> tempList = new List<T>();
            foreach (GameObject tempObject in _objects.ToArray())
            {
                foreach (Component tempComponent in tempObject._components)
                {
                    if (tempComponent is T tempFound && !tempComponent._isDestroyed) tempList.Add(tempFound);
                }
            }
            return tempList;
        }

        /// <summary>
        /// Unity destroys at the end of the current frame, but this runs at once: children go
        /// first, then the components (OnDestroy only for awoken ones), then the object leaves its
        /// parent and the registry.
        /// </summary>
        internal static void Destroy(Object inObject)
        {
            if (inObject is GameObject tempObject)
            {
                for (int i = tempObject.transform.childCount - 1; i >= 0; i--) Destroy(tempObject.transform.GetChild(i).gameObject);
                foreach (Component tempComponent in tempObject._components.ToArray()) Destroy(tempComponent);
                tempObject.transform.parent?._children.Remove(tempObject.transform);
                _objects.Remove(tempObject);
            }
            else if (inObject is Component tempComponent)
            {
                if (tempComponent._isAwoken) SendMessage(tempComponent, "OnDestroy");
                tempComponent.gameObject._components.Remove(tempComponent);
            }
            inObject._isDestroyed = true;
        }

        /// Every object is destroyed, as when the application ends.
        public static void UnloadAll()
        {
            foreach (GameObject tempObject in _objects.ToArray())
            {
                if (tempObject != null && tempObject.transform.parent == null) Destroy(tempObject);
            }
            _coroutines.Clear();
        }
        #endregion

        #region Loading and Awake
        /// While a scene loads, Awake waits until EndLoad, as Unity awakes a scene once it is read.
        public static void BeginLoad() { _isLoading = true; }

        public static void EndLoad()
        {
            _isLoading = false;
            foreach (GameObject tempObject in _objects.ToArray())
            {
                if (tempObject.transform.parent == null && tempObject.activeInHierarchy) AwakeTree(tempObject);
            }
        }

        internal static void Awake(Component inComponent)
        {
            if (_isLoading || inComponent._isAwoken || inComponent._isDestroyed) return;
            inComponent._isAwoken = true;
            SendMessage(inComponent, "Awake");
        }

        /// Children are awoken before their parents.
        internal static void AwakeTree(GameObject inObject)
        {
            if (!inObject.activeInHierarchy) return;
            foreach (Transform tempChild in inObject.transform._children.ToArray()) AwakeTree(tempChild.gameObject);
            foreach (Component tempComponent in inObject._components.ToArray()) Awake(tempComponent);
        }
        #endregion

        #region Frame
        public static void RunFrame(float inDeltaTime)
        {
            Time.deltaTime = inDeltaTime;
            Time.frameCount++;

            foreach (MonoBehaviour tempBehaviour in Running())
            {
                if (tempBehaviour._isStarted) continue;
                tempBehaviour._isStarted = true;
                SendMessage(tempBehaviour, "Start");
            }
            // Unity runs FixedUpdate on its own fixed step, zero or more times per frame; here it
            // runs exactly once per frame, whatever inDeltaTime is.
            SendToRunning("FixedUpdate");
            SendToRunning("Update");
            RunCoroutines(false);
            SendToRunning("LateUpdate");
            RunCoroutines(true);
        }

        private static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> tempList = new List<MonoBehaviour>();
            foreach (MonoBehaviour tempBehaviour in FindAll<MonoBehaviour>())
            {
                if (IsRunning(tempBehaviour)) tempList.Add(tempBehaviour);
            }
            return tempList;
        }

        private static bool IsRunning(MonoBehaviour inBehaviour)
        {
            return !inBehaviour._isDestroyed && inBehaviour._isAwoken && inBehaviour.enabled && inBehaviour.gameObject.activeInHierarchy;
        }

        private static void SendToRunning(string inMessage)
        {
            foreach (MonoBehaviour tempBehaviour in Running())
            {
                if (tempBehaviour._isStarted && IsRunning(tempBehaviour)) SendMessage(tempBehaviour, inMessage);
            }
        }

        /// Sends a message to every running behaviour, e.g. OnApplicationPause(bool).
        public static void SendMessageToAll(string inMessage, object inArgument)
        {
            foreach (MonoBehaviour tempBehaviour in Running()) SendMessage(tempBehaviour, inMessage, inArgument);
        }

        private static void SendMessage(Component inComponent, string inMessage, params object[] inArguments)
        {
            MethodInfo tempMethod = FindMessage(inComponent.GetType(), inMessage, inArguments.Length);
            if (tempMethod == null) return;
            try
            {
                tempMethod.Invoke(inComponent, inArguments);
            }
            catch (TargetInvocationException tempException)
            {
                // Unity logs an exception from a message and goes on with the next script; here it
                // is rethrown with its original stack, which ends the whole frame.
                ExceptionDispatchInfo.Capture(tempException.InnerException).Throw();
            }
        }

        private static MethodInfo FindMessage(Type inType, string inMessage, int inArgumentCount)
        {
            if (_messageCache.TryGetValue((inType, inMessage), out MethodInfo tempCached)) return tempCached;
            MethodInfo tempFound = null;
            for (Type tempType = inType; tempType != null && tempFound == null; tempType = tempType.BaseType)
            {
                foreach (MethodInfo tempMethod in tempType.GetMethods(MEMBER_FLAGS))
                {
                    if (tempMethod.Name == inMessage && tempMethod.GetParameters().Length == inArgumentCount) tempFound = tempMethod;
                }
            }
            _messageCache[(inType, inMessage)] = tempFound;
            return tempFound;
        }
        #endregion

        #region Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour inOwner, IEnumerator inRoutine)
        {
            Coroutine tempCoroutine = new Coroutine { _owner = inOwner, _routine = inRoutine, _lastFrame = Time.frameCount };
            if (inRoutine.MoveNext()) _coroutines.Add(tempCoroutine);
            return tempCoroutine;
        }

        /// yield null and a finished AsyncOperation resume after Update on a later frame,
        /// WaitForEndOfFrame after LateUpdate.
        private static void RunCoroutines(bool inIsEndOfFrame)
        {
            foreach (Coroutine tempCoroutine in _coroutines.ToArray())
            {
                // Only a destroyed owner stops a coroutine here. Unity also stops an object's
                // coroutines when its GameObject is deactivated, which this loop does not check.
                if (tempCoroutine._owner == null)
                {
                    _coroutines.Remove(tempCoroutine);
                    continue;
                }

                object tempCurrent = tempCoroutine._routine.Current;
                // A yielded Coroutine or any other instruction never counts as ready here, so that
                // routine never resumes, whereas Unity waits for a nested coroutine to finish.
                bool tempIsReady = inIsEndOfFrame
                    ? tempCurrent is WaitForEndOfFrame
                    : tempCoroutine._lastFrame < Time.frameCount && (tempCurrent == null || (tempCurrent is AsyncOperation tempOperation && tempOperation.isDone));
                if (!tempIsReady) continue;

                tempCoroutine._lastFrame = Time.frameCount;
                if (!tempCoroutine._routine.MoveNext()) _coroutines.Remove(tempCoroutine);
            }
        }
        #endregion

        #region Instantiate
        internal static Object Clone(Object inOriginal)
        {
            GameObject tempOriginal = inOriginal as GameObject;
            // Unity's Instantiate of a component copies its whole GameObject and returns the
            // matching component; here only the object itself is copied member by member, with no
            // new GameObject.
            if (tempOriginal == null) return inOriginal.CloneMembers();

            Dictionary<Object, Object> tempMap = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject tempClone = CloneTree(tempOriginal, null, tempMap);
            foreach (Object tempObject in tempMap.Values)
            {
                if (tempObject is Component tempComponent && !(tempComponent is Transform)) RemapFields(tempComponent, tempMap);
            }
            if (tempClone.activeInHierarchy) AwakeTree(tempClone);
            return tempClone;
        }

        private static GameObject CloneTree(GameObject inOriginal, Transform inParent, Dictionary<Object, Object> inMap)
        {
            // Unity appends "(Clone)" to the root clone's name; here every clone keeps the
            // original's name.
            GameObject tempClone = new GameObject(inOriginal.name) { layer = inOriginal.layer };
            tempClone.SetActive(inOriginal.activeSelf);
            tempClone.transform.localPosition = inOriginal.transform.localPosition;
            tempClone.transform.localScale = inOriginal.transform.localScale;
            inMap[inOriginal] = tempClone;
            inMap[inOriginal.transform] = tempClone.transform;
            if (inParent != null) tempClone.transform.parent = inParent;

            foreach (Component tempComponent in inOriginal._components)
            {
                if (tempComponent is Transform) continue;
                // Unity copies only serialized fields on Instantiate. This memberwise copy also
                // carries private unserialized fields, and reference values other than remapped
                // Object references and Object arrays stay shared with the original.
                Component tempCopy = (Component)tempComponent.CloneMembers();
                tempCopy.gameObject = tempClone;
                tempCopy._isAwoken = false;
                tempCopy._isStarted = false;
                tempClone._components.Add(tempCopy);
                inMap[tempComponent] = tempCopy;
            }
            foreach (Transform tempChild in inOriginal.transform._children) CloneTree(tempChild.gameObject, tempClone.transform, inMap);
            return tempClone;
        }

        private static void RemapFields(Component inComponent, Dictionary<Object, Object> inMap)
        {
            for (Type tempType = inComponent.GetType(); tempType != typeof(Component); tempType = tempType.BaseType)
            {
                foreach (FieldInfo tempField in tempType.GetFields(MEMBER_FLAGS))
                {
                    object tempValue = tempField.GetValue(inComponent);
                    if (tempValue is Object tempReference && inMap.TryGetValue(tempReference, out Object tempMapped))
                    {
                        tempField.SetValue(inComponent, tempMapped);
                    }
                    else if (tempValue is Object[] tempArray)
                    {
                        Array tempCopy = (Array)tempArray.Clone();
                        for (int i = 0; i < tempArray.Length; i++)
                        {
                            if (tempArray[i] != null && inMap.TryGetValue(tempArray[i], out Object tempElement)) tempCopy.SetValue(tempElement, i);
                        }
                        tempField.SetValue(inComponent, tempCopy);
                    }
                }
            }
        }
        #endregion

        #region Scene wiring
        /// Fills each unset [SerializeField] field of a Component, GameObject or array type, as a
        /// scene file does: an ancestor-or-self component of the field's type, else a new child
        /// named after the field (a Transform field always gets a new child).
        public static void Wire(GameObject inRoot)
        {
            foreach (Component tempComponent in inRoot._components.ToArray()) Wire(tempComponent);
            foreach (Transform tempChild in inRoot.transform._children.ToArray()) Wire(tempChild.gameObject);
        }

        private static void Wire(Component inComponent)
        {
            for (Type tempType = inComponent.GetType(); tempType != null && tempType != typeof(MonoBehaviour); tempType = tempType.BaseType)
            {
                foreach (FieldInfo tempField in tempType.GetFields(MEMBER_FLAGS))
                {
                    if (tempField.GetCustomAttribute<SerializeField>() == null || tempField.GetValue(inComponent) != null) continue;
                    Type tempFieldType = tempField.FieldType;
                    if (tempFieldType.IsArray && typeof(Object).IsAssignableFrom(tempFieldType.GetElementType()))
                    {
                        Array tempArray = Array.CreateInstance(tempFieldType.GetElementType(), WIRED_ARRAY_LENGTH);
                        for (int i = 0; i < WIRED_ARRAY_LENGTH; i++) tempArray.SetValue(NewChild(inComponent, tempField.Name + i, tempFieldType.GetElementType()), i);
                        tempField.SetValue(inComponent, tempArray);
                    }
                    else if (typeof(Object).IsAssignableFrom(tempFieldType))
                    {
                        tempField.SetValue(inComponent, FindInAncestors(inComponent.transform, tempFieldType) ?? NewChild(inComponent, tempField.Name, tempFieldType));
                    }
                }
            }
        }

        private static Component FindInAncestors(Transform inTransform, Type inType)
        {
            if (inType == typeof(Transform) || !typeof(Component).IsAssignableFrom(inType)) return null;
            for (Transform tempTransform = inTransform; tempTransform != null; tempTransform = tempTransform.parent)
            {
                Component tempFound = tempTransform.gameObject.GetComponent(inType);
                if (tempFound != null) return tempFound;
            }
            return null;
        }

        private static Object NewChild(Component inOwner, string inName, Type inType)
        {
            GameObject tempChild = new GameObject(inName);
            tempChild.transform.parent = inOwner.transform;
            if (inType == typeof(GameObject)) return tempChild;
            if (inType == typeof(Transform)) return tempChild.transform;
            Component tempComponent = tempChild.AddComponent(inType);
            Wire(tempComponent);
            return tempComponent;
        }
        #endregion
    }
}
