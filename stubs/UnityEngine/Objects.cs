// A stand-in for the Unity engine: game objects, components and behaviours, with the members the game's
// scripts call. It renders nothing; the messages they get are sent by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class Header : Attribute
    {
        /// <summary>
        /// This stub drops the header text. Unity's HeaderAttribute keeps it in its header field.
        /// </summary>
        public Header(string header)
        {
        }
    }

    public class GameObject
    {
        private static int lastId;

        private readonly int id = ++lastId;

        private readonly List<Component> components = new List<Component>();

        private bool active = true;

        public string name;

        /// <summary>
        /// Any string can be stored here. Unity throws when a tag is set that is not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";

        /// <summary>
        /// Joins the current scene, active, with its Transform.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Scene.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf
        {
            get { return active; }
        }

        internal IEnumerable<T> All<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public int GetInstanceID()
        {
            return id;
        }

        /// <summary>
        /// On an active object a MonoBehaviour gets Awake then OnEnable at once.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (active && component is MonoBehaviour behaviour)
            {
                Engine.Wake(behaviour);
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            Console.WriteLine("[SetActive] " + name + ": " + value);
            foreach (MonoBehaviour behaviour in All<MonoBehaviour>())
            {
                if (value)
                {
                    Engine.Wake(behaviour);
                }
                else if (behaviour.enabled && behaviour.Awoken)
                {
                    Engine.Call(behaviour, "OnDisable");
                }
            }
        }

        /// <summary>
        /// Calls the method on each MonoBehaviour of an active object, with the value if it takes one.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in active ? All<MonoBehaviour>() : new MonoBehaviour[0])
            {
                received |= Engine.Call(behaviour, methodName, value);
            }
            if (!received)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver on " + name + "!");
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;

        /// <summary>
        /// Kept exactly as assigned, with no rotation behind it. Unity derives it from the rotation
        /// and reads it back in the range 0 to 360.
        /// </summary>
        public Vector3 eulerAngles;
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        internal bool Awoken { get; set; }

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                bool changed = isEnabled != value;
                isEnabled = value;
                // Only a MonoBehaviour is ever awoken.
                if (changed && Awoken && gameObject.activeSelf)
                {
                    Engine.Call((MonoBehaviour)this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Started { get; set; }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }

        internal float Seconds { get; private set; }
    }
}
