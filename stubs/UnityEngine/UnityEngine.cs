// A stand-in for the Unity engine, which no registry serves: only the members that the game's
// scripts, the example and the tests call, each in its plainest form. No rendering, no physics
// engine (no gravity, no collision detection: the host tells the contacts), no real audio (a sound
// played is printed).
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

        // The copy is live in the scene and gets its Start in the next frame.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The copy keeps the original's name in this stub, whereas Unity appends "(Clone)" to
            // it.
            var copy = new GameObject(original.name) { tag = original.tag };
            foreach (var c in original.components.Skip(1))
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            copy.transform.position = position;
            return copy;
        }

        // The object leaves the scene at the end of the frame, or once t seconds have passed.
        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add(((GameObject)obj, Engine.now + t));

        public static Object FindObjectOfType(Type type) =>
            Engine.objects.SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
    }

    // new GameObject(...) is live in the scene; a prefab is one that the host takes out of it.
    public class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws for a tag that is not
        /// defined.
        /// </summary>
        public string tag = "Untagged";
        public readonly List<Component> components = new();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public bool CompareTag(string tag) => this.tag == tag;

        public void SendMessage(string methodName, object value = null)
        {
            // A message that no component receives does nothing here, whereas Unity's SendMessage
            // reports an error by default when there is no receiver.
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message) => Console.WriteLine(message);

        // Runs at once up to the first yield.
        public void StartCoroutine(string methodName)
        {
            var c = new Coroutine { owner = this, routine = (IEnumerator)Call(methodName) };
            Engine.coroutines.Add(c);
            c.Step();
        }

        internal object Call(string method, object value = null)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    class Coroutine
    {
        public MonoBehaviour owner;
        public IEnumerator routine;
        public double at;

        public void Step()
        {
            if (routine.MoveNext()) at = Engine.now + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
            else Engine.coroutines.Remove(this);
        }
    }

    public record WaitForSeconds(float seconds);

    // The engine's loop, run by the host: one call of Frame is one frame.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new();
        internal static readonly List<Coroutine> coroutines = new();
        internal static readonly List<(GameObject obj, double at)> destroys = new();
        internal static double now;
        internal static string pendingScene;
        // Builds the named scene: the host's part.
        public static Action<string> load;

        public static void Frame()
        {
            now += Time.deltaTime;
            Starts();
            foreach (var rb in Live<Rigidbody2D>()) rb.transform.position += rb.velocity * Time.deltaTime;
            foreach (var b in Live<MonoBehaviour>()) b.Call("Update");
            foreach (var c in coroutines.ToList())
                if (c.at <= now + 1e-4 && coroutines.Contains(c)) c.Step();
            foreach (var d in destroys.Where(d => d.at <= now + 1e-4).ToList())
            {
                destroys.Remove(d);
                objects.Remove(d.obj);
                coroutines.RemoveAll(c => c.owner.gameObject == d.obj);
            }
            Input.down.Clear();
            if (pendingScene != null) Load(pendingScene);
        }

        // The scene's objects and their coroutines end; the named scene is built and started.
        public static void Load(string scene)
        {
            pendingScene = null;
            objects.Clear();
            coroutines.Clear();
            destroys.Clear();
            load(scene);
            Starts();
        }

        static void Starts()
        {
            foreach (var b in Live<MonoBehaviour>().Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
        }

        static List<T> Live<T>() => objects.SelectMany(o => o.components).OfType<T>().ToList();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localPosition { get => position; set => position = value; }
        public void Translate(Vector3 translation) => position += translation;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        // A force for one physics step of Time.deltaTime, on a mass of 1.
        public void AddForce(Vector2 force) => velocity += force * Time.deltaTime;
    }

    public record struct Vector2(float x, float y)
    {
        public static Vector2 right => new(1, 0);
        public static Vector2 left => new(-1, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
            var distance = MathF.Sqrt(dx * dx + dy * dy + dz * dz);
            if (distance <= maxDistanceDelta) return target;
            var k = maxDistanceDelta / distance;
            return new(current.x + dx * k, current.y + dy * k, current.z + dz * k);
        }

        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Quaternion { }
    public struct Color { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class Collider2D : Component { }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public enum KeyCode { Return }

    // The host sets the state for a frame: held axes stay, buttons and keys are down for one frame.
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new();
        public static readonly HashSet<string> down = new();
        /// <summary>
        /// Gives the raw value that the host set, whereas Unity smooths keyboard axes toward their
        /// target.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
    }

    public static class Time
    {
        /// <summary>
        /// This is fixed in the stub, whereas in Unity it is the measured length of the last frame
        /// and varies.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public static class Random
    {
        public static System.Random source = new();
        public static int Range(int minInclusive, int maxExclusive) => source.Next(minInclusive, maxExclusive);
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public float volume = 1;
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound " + clip.name);
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
        public bool enabled = true;
    }

    public class Animator : Component
    {
        public readonly Dictionary<string, bool> flags = new();
        public void SetBool(string name, bool value) => flags[name] = value;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // At the end of the frame.
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
