// A stand-in for the Unity engine: the engine's own part, which the example and the tests drive. It holds the
// current scene, sends the scripts their messages, runs frames and coroutines, and takes the host's keys,
// serialized fields and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public int Frame;
            public double ResumeAt;
        }

        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
        private static int frames;

        public static List<GameObject> Scene { get; private set; } = new List<GameObject>();

        /// <summary>
        /// The host's part of SceneManager.LoadScene: builds the named scene.
        /// </summary>
        public static Action<string> SceneLoader { get; set; }

        /// <summary>
        /// Seconds of scaled time since the last Reset.
        /// </summary>
        public static double GameTime { get; private set; }

        /// <summary>
        /// Sets a field, private ones too, as loading a scene sets [SerializeField] fields.
        /// </summary>
        public static T Set<T>(this T target, string field, object value)
        {
            FieldInfo info = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null)
            {
                throw new MissingFieldException(target.GetType().Name, field);
            }
            info.SetValue(target, value);
            return target;
        }

        public static void Press(KeyCode key)
        {
            Input.Held.Add(key);
            pressed.Add(key);
        }

        public static void Release(KeyCode key)
        {
            Input.Held.Remove(key);
            released.Add(key);
        }

        /// <summary>
        /// Disables the current scene's objects and starts again with no keys held, at time 0 and scale 1.
        /// </summary>
        public static void Reset()
        {
            Unload();
            routines.Clear();
            Input.Held.Clear();
            pressed.Clear();
            released.Clear();
            Time.timeScale = 1;
            GameTime = 0;
        }

        internal static void Load(string sceneName)
        {
            Unload();
            Console.WriteLine("[SceneManager] " + sceneName);
            SceneLoader(sceneName);
        }

        private static void Unload()
        {
            foreach (GameObject item in Scene)
            {
                item.SetActive(false);
            }
            Scene = new List<GameObject>();
        }

        /// <summary>
        /// One frame of 1/60 s scaled: Start where due, FixedUpdate and the bodies' moves while time runs,
        /// Update, waiting coroutines, LateUpdate.
        /// </summary>
        public static void Frame()
        {
            Time.deltaTime = Time.timeScale / 60f;
            GameTime += Time.deltaTime;
            frames++;
            Next(Input.Down, pressed);
            Next(Input.Up, released);
            Broadcast("Start");
            if (Time.timeScale > 0)
            {
                Broadcast("FixedUpdate");
                foreach (Rigidbody2D body in Scene.Where(o => o.activeSelf).SelectMany(o => o.All<Rigidbody2D>()).ToArray())
                {
                    Vector3 p = body.transform.position;
                    body.transform.position = new Vector3(p.x + body.velocity.x * Time.deltaTime, p.y + body.velocity.y * Time.deltaTime, p.z);
                }
            }
            Broadcast("Update");
            foreach (Routine routine in routines.ToArray())
            {
                if (!routine.Owner.gameObject.activeSelf)
                {
                    routines.Remove(routine);
                }
                else if (frames > routine.Frame && GameTime >= routine.ResumeAt - 1e-4)
                {
                    routines.Remove(routine);
                    Advance(routine);
                }
            }
            Broadcast("LateUpdate");
        }

        private static void Next(HashSet<KeyCode> now, HashSet<KeyCode> since)
        {
            now.Clear();
            now.UnionWith(since);
            since.Clear();
        }

        private static void Broadcast(string message)
        {
            foreach (GameObject item in Scene.ToArray())
            {
                foreach (MonoBehaviour behaviour in item.All<MonoBehaviour>())
                {
                    if (!item.activeSelf || !behaviour.enabled)
                    {
                        continue;
                    }
                    if (message != "Start")
                    {
                        Call(behaviour, message);
                    }
                    else if (!behaviour.Started)
                    {
                        behaviour.Started = true;
                        Call(behaviour, message);
                    }
                }
            }
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.Awoken)
            {
                behaviour.Awoken = true;
                Call(behaviour, "Awake");
            }
            if (behaviour.enabled)
            {
                Call(behaviour, "OnEnable");
            }
        }

        /// <summary>
        /// Calls a message by name, private ones too, as Unity does; false when the behaviour has none.
        /// </summary>
        internal static bool Call(MonoBehaviour behaviour, string message, object value = null)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return false;
            }
            ParameterInfo[] parameters = method.GetParameters();
            object[] arguments = parameters.Length == 0 ? null : new[] { value ?? parameters[0].DefaultValue };
            method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            return true;
        }

        /// <summary>
        /// Runs to the next yield: null resumes next frame, WaitForSeconds once that much scaled time has passed.
        /// </summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Advance(new Routine { Owner = owner, Body = body });
        }

        private static void Advance(Routine routine)
        {
            if (!routine.Body.MoveNext())
            {
                return;
            }
            WaitForSeconds wait = routine.Body.Current as WaitForSeconds;
            routine.Frame = frames;
            routine.ResumeAt = GameTime + (wait == null ? 0 : wait.Seconds);
            routines.Add(routine);
        }
    }
}
