// A plain stand-in for the Unity engine, written from the scripts' calls: objects, components
// and their messages. It is not Unity; Host.cs runs it.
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

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Equality here is by reference only, so a destroyed object's Equals(null) gives false.
        /// This differs from Unity, whose Equals treats a destroyed object as equal to null, the
        /// way == does.
        /// </summary>
        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Copies the object with its children and components; Awake runs on the copy before it
        /// returns.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var copies = new Dictionary<Object, Object>();
            var copy = Clone(original, parent, copies);
            foreach (var pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                // Public fields are copied; private ones keep their initial values.
                foreach (var field in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    object value = field.GetValue(pair.Key);
                    if (value is IList list)
                    {
                        var newList = (IList)Activator.CreateInstance(field.FieldType);
                        foreach (var item in list)
                        {
                            newList.Add(CopyOf(item, copies));
                        }
                        value = newList;
                    }
                    field.SetValue(pair.Value, CopyOf(value, copies));
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Awake(copy.Tree());
            return copy;
        }

        static object CopyOf(object value, Dictionary<Object, Object> copies)
        {
            return value is Object original && copies.TryGetValue(original, out var copy) ? copy : value;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                copies[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            }
            foreach (var child in original.transform.children)
            {
                Clone(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        /// <summary>
        /// Takes effect at the end of the frame, children included.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            Host.toDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.persistent = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Joins the active scene, as in Unity.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        /// <summary>
        /// Awake runs on the components that become active for the first time.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
            {
                Host.Awake(Tree());
            }
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            // This search includes inactive objects as well. Unity's GetComponentInChildren,
            // called without includeInactive, returns only components on active GameObjects.
            return Tree().Select(o => o.GetComponent<T>()).FirstOrDefault(c => !(c is null));
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        /// <summary>
        /// As Unity's serializer leaves them, public strings are "" and public lists empty.
        /// </summary>
        internal Component Attach(Component component)
        {
            component.gameObject = this;
            foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (field.GetValue(component) is null && field.FieldType == typeof(string))
                {
                    field.SetValue(component, "");
                }
                else if (field.GetValue(component) is null && typeof(IList).IsAssignableFrom(field.FieldType))
                {
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
                }
            }
            components.Add(component);
            return component;
        }

        // The object, then its children, depth first.
        internal IEnumerable<GameObject> Tree()
        {
            return transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);
        }

        internal void Kill()
        {
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            transform.children.ForEach(c => c.gameObject.Kill());
            Host.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    /// <summary>
    /// Positions are offsets from the parent's position; scale and rotation are the object's own.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 position
        {
            get { return parent is null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent is null ? value : value - parent.position; }
        }

        public void SetParent(Transform newParent)
        {
            // The local position is kept, so the world position moves with the new parent. Unity's
            // one-argument SetParent keeps the world position instead.
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Host.StartCoroutine(this, routine);
        }

        /// <summary>
        /// Stops only the coroutine that was started with this same enumerator.
        /// </summary>
        public void StopCoroutine(IEnumerator routine)
        {
            Host.routines.Where(r => r.body == routine).ToList().ForEach(r => r.done = true);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
