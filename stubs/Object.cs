// Stand-in for the Unity engine's object model (UnityEngine): objects, game objects, components,
// behaviours, Instantiate's cloning of a hierarchy and the frame loop that the host drives.
// Written for this project from what its scripts call; it is not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenu : Attribute
    {
        public string fileName;
        public string menuName;
    }

    public class Object
    {
        [NonSerialized] private string _name = "";
        [NonSerialized] internal bool Destroyed;

        public virtual string name { get => _name; set => _name = value; }

        public static implicit operator bool(Object o) => !(o is null) && !o.Destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        /// <summary>
        /// The clone's behaviours get Awake and OnEnable only at the next EngineLoop.Frame in this
        /// stub, unlike Unity, which calls them inside Instantiate when the clone is active.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false);

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays = false) where T : Object =>
            (T)Clone(original, parent, worldPositionStays);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var clone = (T)Clone(original, null, false);
            var transform = Root(clone).transform;
            transform.position = position;
            transform.rotation = rotation;
            return clone;
        }

        public static void Destroy(Object obj, float t = 0f) => EngineLoop.QueueDestroy(obj, t);
        public static void DestroyImmediate(Object obj) => EngineLoop.DestroyNow(obj);

        public static T FindObjectOfType<T>() where T : Object =>
            EngineLoop.Components.OfType<T>().FirstOrDefault(c => Root(c).activeInHierarchy);

        public static T[] FindObjectsOfType<T>() where T : Object =>
            EngineLoop.Components.OfType<T>().Where(c => Root(c).activeInHierarchy).ToArray();

        private static GameObject Root(Object o) => o is GameObject g ? g : ((Component)o).gameObject;

        private static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var source = Root(original);
            var root = CloneHierarchy(source, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component component)
                {
                    CopyFields(component, pair.Value, map);
                }
            }

            if (parent) root.transform.SetParent(parent, worldPositionStays);
            return (Object)map[original];
        }

        private static GameObject CloneHierarchy(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, source.transform.GetType());
            copy.ActiveSelf = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var component in source.Components.Skip(1))
            {
                map[component] = copy.AddComponent(component.GetType());
            }

            foreach (var child in source.transform.Children.ToList())
            {
                CloneHierarchy(child.gameObject, map).transform.SetParent(copy.transform, false);
            }

            return copy;
        }

        /// <summary>Copies the serialized fields as Unity does: the public ones not marked
        /// [NonSerialized], and the [SerializeField] ones.</summary>
        private static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            for (var type = source.GetType(); type != null && type != typeof(Object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public |
                                                     BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(field))
                    {
                        field.SetValue(target, CloneValue(field.GetValue(source), map));
                    }
                }
            }
        }

        private static bool IsSerialized(FieldInfo field) =>
            !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute)) &&
            (field.IsPublic || field.IsDefined(typeof(SerializeField))) && IsSerializable(field.FieldType);

        private static bool IsSerializable(Type type)
        {
            if (type.IsArray) return IsSerializable(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(type.GetGenericArguments()[0]);
            }

            return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type) ||
                   type.IsDefined(typeof(SerializableAttribute)) && !typeof(Delegate).IsAssignableFrom(type);
        }

        private static object CloneValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null:
                case string _:
                case ValueType _:
                    return value;
                case Object unityObject:
                    return map.TryGetValue(unityObject, out var copy) ? copy : unityObject;
                case Array array:
                    var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(CloneValue(array.GetValue(i), map), i);
                    return newArray;
                case IList list:
                    var newList = (IList)Activator.CreateInstance(list.GetType());
                    foreach (var item in list) newList.Add(CloneValue(item, map));
                    return newList;
                default:
                    var instance = Activator.CreateInstance(value.GetType(), true);
                    CopyFields(value, instance, map);
                    return instance;
            }
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Returns the new object without calling Awake or OnEnable on it, unlike Unity's
        /// CreateInstance, which calls both.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool ActiveSelf = true;

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            var transformType = components.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform);
            AddComponent(transformType);
            foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(type);
        }

        public Transform transform => (Transform)Components[0];
        public GameObject gameObject => this;
        public bool activeSelf => ActiveSelf;
        public bool activeInHierarchy => ActiveSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Sends only OnEnable and OnDisable, and only to behaviours already awoken, so a behaviour
        /// activated for the first time waits for the next Frame; Unity calls its Awake and
        /// OnEnable during SetActive.
        /// </summary>
        public void SetActive(bool value)
        {
            if (ActiveSelf == value) return;
            var before = transform.GetComponentsInChildren<MonoBehaviour>(true).Where(b => b.gameObject.activeInHierarchy).ToList();
            ActiveSelf = value;
            foreach (var behaviour in transform.GetComponentsInChildren<MonoBehaviour>(true))
            {
                bool now = behaviour.gameObject.activeInHierarchy;
                if (now != before.Contains(behaviour) && behaviour.Awoken && behaviour.enabled)
                {
                    EngineLoop.Send(behaviour, now ? "OnEnable" : "OnDisable");
                }
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Registers the component without waking it, so Awake, OnEnable and Start come from the
        /// next Frame, unlike Unity, which calls Awake and OnEnable during AddComponent on an
        /// active object.
        /// </summary>
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            Components.Add(component);
            EngineLoop.Components.Add(component);
            return component;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => transform.GetComponentsInChildren<T>(includeInactive);
    }

    public class Component : Object
    {
        [NonSerialized] private GameObject _gameObject;

        public GameObject gameObject { get => _gameObject; internal set => _gameObject = value; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            Collect(transform, result, includeInactive);
            return result.ToArray();
        }

        private static void Collect<T>(Transform node, List<T> result, bool includeInactive)
        {
            if (!includeInactive && !node.gameObject.activeInHierarchy) return;
            result.AddRange(node.gameObject.Components.OfType<T>());
            foreach (var child in node.Children) Collect(child, result, includeInactive);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub, so setting it sends no OnEnable or OnDisable, unlike Unity's
        /// enabled property, which does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool Awoken;
        [NonSerialized] internal bool Started;
    }

    /// <summary>The host's side of the engine: the frame loop, the destroy queue and the messages
    /// that Unity sends to behaviours.</summary>
    public static class EngineLoop
    {
        internal static readonly List<Component> Components = new List<Component>();
        internal static readonly List<Func<float, bool>> Tickers = new List<Func<float, bool>>();
        private static readonly List<(Object target, float time)> DestroyQueue = new List<(Object, float)>();

        /// <summary>Forgets every object, tween, timeline and input state (a new scene).</summary>
        public static void Reset()
        {
            Components.Clear();
            Tickers.Clear();
            DG.Tweening.ShortcutExtensions.Tweens.Clear();
            DestroyQueue.Clear();
            Input.Reset();
            PlayerPrefs.DeleteAll();
        }

        /// <summary>
        /// Sends only Awake, OnEnable, Start and Update, then runs the tickers and the due
        /// destroys; Unity also sends FixedUpdate and LateUpdate, which no behaviour receives here.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var behaviours = Components.OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => !b.Awoken && Runs(b)))
            {
                b.Awoken = true;
                Send(b, "Awake");
                Send(b, "OnEnable");
            }

            foreach (var b in behaviours.Where(b => b.Awoken && !b.Started && Runs(b)))
            {
                b.Started = true;
                Send(b, "Start");
            }

            foreach (var b in behaviours.Where(b => b.Started && Runs(b))) Send(b, "Update");

            foreach (var ticker in Tickers.ToList())
            {
                if (!Catch(() => ticker(deltaTime))) Tickers.Remove(ticker);
            }

            for (int i = 0; i < DestroyQueue.Count; i++)
            {
                var (target, time) = DestroyQueue[i];
                DestroyQueue[i] = (target, time - deltaTime);
            }

            var due = DestroyQueue.Where(d => d.time <= 0).ToList();
            DestroyQueue.RemoveAll(d => d.time <= 0);
            foreach (var (target, _) in due) DestroyNow(target);
        }

        /// <summary>Calls OnApplicationPause(paused) on every awoken behaviour.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (var b in Components.OfType<MonoBehaviour>().Where(b => b.Awoken).ToList())
            {
                Send(b, "OnApplicationPause", paused);
            }
        }

        /// <summary>The editor's part: OnValidate on every behaviour under the root.</summary>
        public static void Validate(GameObject root)
        {
            foreach (var b in root.GetComponentsInChildren<MonoBehaviour>(true)) Send(b, "OnValidate");
        }

        private static bool Runs(MonoBehaviour b) => !b.Destroyed && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Send(Component target, string message, params object[] args)
        {
            for (var type = target.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public |
                                                     BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (method != null && method.GetParameters().Length == args.Length)
                {
                    Catch(() => { method.Invoke(target, args); return true; });
                    return;
                }
            }
        }

        internal static bool Catch(Func<bool> action)
        {
            try
            {
                return action();
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e);
                return false;
            }
        }

        internal static void QueueDestroy(Object target, float time)
        {
            if (target) DestroyQueue.Add((target, time));
        }

        /// <summary>
        /// Sends OnDestroy but never OnDisable, unlike Unity, which first calls OnDisable on a
        /// behaviour that is enabled in an active hierarchy.
        /// </summary>
        internal static void DestroyNow(Object target)
        {
            if (!target) return;
            if (target is GameObject gameObject)
            {
                foreach (var component in gameObject.transform.GetComponentsInChildren<Component>(true))
                {
                    if (component is MonoBehaviour b && b.Awoken) Send(b, "OnDestroy");
                }

                foreach (var component in gameObject.transform.GetComponentsInChildren<Component>(true))
                {
                    component.Destroyed = true;
                    component.gameObject.Destroyed = true;
                    Components.Remove(component);
                }

                gameObject.transform.SetParent(null, false);
            }
            else if (target is Component component)
            {
                if (component is MonoBehaviour b && b.Awoken) Send(b, "OnDestroy");
                component.Destroyed = true;
                component.gameObject.Components.Remove(component);
                Components.Remove(component);
            }
            else
            {
                target.Destroyed = true;
            }
        }
    }
}
