// A stand-in for the Unity engine: physics, animation, audio, camera, input, time, application, scenes, debug
// and UI, with the members the game's scripts call. Nothing is drawn or heard: triggers set and clips played
// are recorded and written to the console.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Impulse
    }

    /// <summary>
    /// Engine moves its transform by velocity each physics step: no gravity pull, no collisions.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public float angularVelocity;

        public float gravityScale = 1;

        /// <summary>
        /// An impulse on a body of mass one adds to its velocity.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
    }

    public class Animator : Behaviour
    {
        public List<string> Triggers { get; } = new List<string>();

        public void SetTrigger(string name)
        {
            Triggers.Add(name);
            Console.WriteLine("[Animator] " + gameObject.name + ": " + name);
        }
    }

    public class AudioClip
    {
        public string name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("[AudioSource] " + gameObject.name + ": plays " + clip?.name);
        }

        public void Stop()
        {
            isPlaying = false;
            Console.WriteLine("[AudioSource] " + gameObject.name + ": stops");
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The enabled Camera on an active object tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get
            {
                return Engine.Scene.Where(o => o.activeSelf && o.tag == "MainCamera")
                    .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }
    }

    public enum KeyCode
    {
        UpArrow,
        RightArrow,
        LeftArrow,
        P
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> Down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> Up = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return Held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return Down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return Up.Contains(key);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1;
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            Console.WriteLine("[Application] Quit");
            quitting?.Invoke();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.Load(sceneName);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
    }
}
