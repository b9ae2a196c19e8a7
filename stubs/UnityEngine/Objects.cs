// Stand-in for Unity's object model: game objects, their components and transforms, and the
// scripts' base class. Message methods are found by name, as Unity finds them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        /// <summary>
        /// Only game objects can be passed here, because the cast throws for a component. Unity's
        /// Destroy, given a component, removes that component from its object.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            SceneManager.Schedule(t, () => SceneManager.Remove((GameObject)obj));
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;
        public string tag = "Untagged";

        /// <summary>Adds the object to the loaded scene; RectTransform among the types makes it a UI object.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            SceneManager.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Unity also sends OnEnable or OnDisable to the object's scripts when this changes; this
        /// stub only sets the flag.
        /// </summary>
        public void SetActive(bool value) => active = value;

        private T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component, new() => Attach(new T());
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Sees active objects only; a disabled component is still found.</summary>
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy) return new T[0];
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        /// <summary>
        /// An undefined tag gives an empty array in this stub. Unity throws for a tag that is not
        /// defined in the project.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            SceneManager.Objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

        /// <summary>Calls the named method on each script of this object; an exception is printed, as Unity logs it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A name that no script has is ignored here. By default, Unity's SendMessage logs an
            // error that the message has no receiver.
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
            {
                script.Call(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion rotation;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>Keeps the world position; the child then moves with its parent.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
                position = world;
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.magnitude == 0) return;
            float deg = 180 / MathF.PI;
            rotation.eulerAngles = new Vector3(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * deg, MathF.Atan2(d.x, d.z) * deg, 0);
        }

        public override string ToString() => "rotation " + rotation;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public override string ToString() => "anchored at " + anchoredPosition;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public override string ToString() => enabled ? "enabled" : "disabled";
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        private static string lastMessage;

        /// <summary>Unity's console with Collapse on: a message that repeats the one before is not printed again.</summary>
        public static void print(object message)
        {
            string text = message?.ToString();
            if (text != lastMessage) Console.WriteLine(text);
            lastMessage = text;
        }

        public void Invoke(string methodName, float time)
        {
            SceneManager.Schedule(time, () => { if (!gameObject.destroyed) Call(methodName, null); });
        }

        internal void Call(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + GetType().Name + "." + methodName);
            }
        }

        /// <summary>The script's public fields of plain types, static ones too.</summary>
        public override string ToString() => base.ToString() + string.Concat(GetType()
            .GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly)
            .Where(f => f.FieldType.IsPrimitive || f.FieldType == typeof(string))
            .Select(f => ", " + f.Name + " " + f.GetValue(this)));
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
