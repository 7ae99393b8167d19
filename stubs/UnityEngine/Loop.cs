// Stand-in for Unity's engine (UnityEngine.dll): the frame loop, physics and the player's settings,
// with only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime
        {
            // Fixed at one frame of the target rate, 60 a second when none is set; Unity instead
            // measures how long the last frame really took.
            get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60); }
        }

        /// <summary>
        /// Host-side, not Unity's: runs the frames that fill the given seconds.
        /// </summary>
        public static void Advance(float seconds)
        {
            for (int frame = (int)Math.Round(seconds / deltaTime); frame > 0; frame--)
            {
                RunFrame();
            }
        }

        // Unity's order: Start, physics, Update, coroutines, OnGUI.
        private static void RunFrame()
        {
            List<MonoBehaviour> behaviours = Live<MonoBehaviour>();
            behaviours.ForEach(b => IsRunning(b));
            Rigidbody.Simulate(Live<Rigidbody>());
            behaviours.Where(IsRunning).ToList().ForEach(b => b.Call("Update"));
            behaviours.Where(b => b.gameObject.activeInHierarchy).ToList().ForEach(b => b.StepCoroutines());
            GUILayout.BeginPass();
            behaviours.Where(IsRunning).ToList().ForEach(b => b.Call("OnGUI"));
        }

        // Calls Start before a behaviour's first frame.
        private static bool IsRunning(MonoBehaviour behaviour)
        {
            if (!behaviour.enabled || !behaviour.gameObject.activeInHierarchy)
            {
                return false;
            }
            if (!behaviour.started)
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            return true;
        }

        private static List<T> Live<T>() where T : Component
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity = true;
        private readonly List<Rigidbody> touching = new List<Rigidbody>();

        /// <summary>
        /// Moves each body by its velocity; bodies closer than 3.5 units touch, and each hears
        /// OnCollisionEnter once when the contact begins.
        /// </summary>
        internal static void Simulate(List<Rigidbody> bodies)
        {
            foreach (Rigidbody body in bodies)
            {
                if (body.useGravity)
                {
                    body.velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
                }
                body.transform.position += body.velocity * Time.deltaTime;
            }
            foreach (Rigidbody body in bodies)
            {
                foreach (Rigidbody other in bodies.Where(o => o != body))
                {
                    bool touches = Vector3.Distance(body.transform.position, other.transform.position) < 3.5f;
                    if (touches && !body.touching.Contains(other))
                    {
                        body.touching.Add(other);
                        body.gameObject.SendMessage("OnCollisionEnter", new Collision());
                    }
                    else if (!touches)
                    {
                        body.touching.Remove(other);
                    }
                }
            }
        }
    }

    public class Collision
    {
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static float value
        {
            // Can be 0 but never 1 here, while Unity's Random.value can also return 1.
            get { return (float)random.NextDouble(); }
        }

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 960;
        public static int height { get; private set; } = 640;

        /// <summary>
        /// The fullscreen argument is ignored here; Unity also switches the fullscreen mode.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        public static string temporaryCachePath
        {
            // The machine's temporary folder here, where Unity gives a cache folder of the app's
            // own.
            get { return Path.GetTempPath().TrimEnd('/'); }
        }

        /// <summary>
        /// Prints the URL here instead of opening it in the system's browser as Unity does.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        // Draws in the editor's Scene view, which is not here.
        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }
    }

    // Editor gizmos: there is no editor here, so nothing is drawn.
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static Matrix4x4 matrix { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
