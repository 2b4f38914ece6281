// A plain stand-in for Unity's engine, written for this project's scripts: the frame loop, physics, input and scenes.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new();
        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<(float at, MonoBehaviour owner, IEnumerator routine)> timers = new();
        internal static readonly List<(float at, Object target)> destroys = new();
        static List<(CircleCollider2D, CircleCollider2D)> touching = new();

        public static void Frame()
        {
            // Each frame advances a fixed 1/60 s times timeScale, unlike Unity, where frame time
            // varies.
            float dt = Time.timeScale / 60;
            Time.time += dt;
            // No Awake is sent here, unlike Unity, so Start is the first message a script gets.
            foreach (var b in Behaviours().Where(b => b.enabled && !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var rb in Live().Select(o => o.GetComponent<Rigidbody2D>()).Where(rb => rb != null && !rb.isKinematic && rb.constraints != RigidbodyConstraints2D.FreezeAll))
            {
                // Only gravity moves bodies. There is no collision response and angularVelocity is
                // never applied, unlike Unity's 2D physics, so overlapping bodies pass through
                // each other.
                rb.velocity += new Vector2(0, -9.81f * dt);
                rb.transform.position += (Vector3)(rb.velocity * dt);
            }
            Contacts();
            foreach (var timer in timers.Where(t => t.at <= Time.time).ToList())
            {
                timers.Remove(timer);
                if (!timer.owner.destroyed)
                    Step(timer.owner, timer.routine);
            }
            foreach (var b in Behaviours())
                Call(b, "Update");
            foreach (var b in Behaviours())
                Call(b, "OnGUI");
            foreach (var destroy in destroys.Where(d => d.at <= Time.time).ToList())
            {
                destroys.Remove(destroy);
                destroy.target.Remove();
            }
            Input.pressed.Clear();
        }

        /// <summary>
        /// Only circle colliders are checked, and no Exit or OnCollisionStay2D messages are sent,
        /// unlike Unity, which sends them.
        /// </summary>
        static void Contacts()
        {
            var colliders = Live().SelectMany(o => o.components.OfType<CircleCollider2D>()).ToList();
            var now = new List<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if ((a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null)
                        && Vector3.Magnitude(a.transform.position - b.transform.position) < a.radius + b.radius)
                        now.Add((a, b));
                }
            foreach (var (a, b) in now)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                if (!touching.Contains((a, b)))
                    Both(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", a, b, trigger);
                if (trigger)
                    Both("OnTriggerStay2D", a, b, trigger);
            }
            touching = now;
        }

        static void Both(string message, Collider2D a, Collider2D b, bool trigger)
        {
            Send(a.gameObject, message, trigger ? b : new Collision2D { gameObject = b.gameObject });
            Send(b.gameObject, message, trigger ? a : new Collision2D { gameObject = a.gameObject });
        }

        static void Send(GameObject target, string message, object arg)
        {
            foreach (var b in target.components.OfType<MonoBehaviour>().ToList())
                Call(b, message, arg);
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(o => o.activeInHierarchy);
        static List<MonoBehaviour> Behaviours() => Live().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        internal static void Call(MonoBehaviour b, string message, params object[] args)
        {
            if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
                b.GetType().GetMethod(message, Any)?.Invoke(b, args);
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                timers.Add((Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), owner, routine));
        }
    }

    public static class Time
    {
        public static float time;
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape = 27, Mouse0 = 323 }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static readonly HashSet<KeyCode> pressed = new();

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static bool GetMouseButtonDown(int button) => pressed.Contains(KeyCode.Mouse0 + button);
    }

    public static class Screen
    {
        public const int width = 1024, height = 768;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            transform.position + new Vector3((p.x - Screen.width / 2f) * 10 / Screen.height, (p.y - Screen.height / 2f) * 10 / Screen.height, p.z);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var d = p - transform.position;
            return new Vector3(d.x * Screen.height / 10 + Screen.width / 2f, d.y * Screen.height / 10 + Screen.height / 2f, d.z);
        }
    }

    public enum RigidbodyConstraints2D { None = 0, FreezeAll = 7 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public bool isKinematic;
        public RigidbodyConstraints2D constraints;
        public float mass = 1;

        public void AddForce(Vector2 force) => velocity += force * (0.02f / mass);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    /// <summary>
    /// The effector exerts no force in this stub, unlike Unity's, which pushes or pulls bodies.
    /// </summary>
    public class PointEffector2D : Behaviour
    {
        public float forceMagnitude;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        /// <summary>
        /// The delay is ignored and the sound starts at once. isPlaying also never goes back to
        /// false, unlike Unity, which resets it when the clip ends.
        /// </summary>
        public void PlayDelayed(float delay) => Play();

        public void Play()
        {
            isPlaying = true;
            System.Console.WriteLine("sound: " + clip.name);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static (string name, System.Action build)[] scenes;
        static Scene active;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// The scene loads at once, unlike Unity, where the load completes in a later frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            int index = System.Array.FindIndex(scenes, s => s.name == sceneName);
            if (index < 0)
                System.Console.WriteLine($"Scene '{sceneName}' couldn't be loaded: it is not in the build.");
            else
                LoadScene(index);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (var o in Engine.objects.ToList())
                o.Remove();
            active = new Scene { name = scenes[sceneBuildIndex].name, buildIndex = sceneBuildIndex };
            scenes[sceneBuildIndex].build();
        }
    }
}
