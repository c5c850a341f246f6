// Stand-in for the Unity engine's parts and the two Standard Assets the game's scripts use, not
// the real ones: they keep state and render, play and simulate nothing. Physics is data only:
// the host sends the collisions with SendMessage.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1f;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        // Degrees about z.
        public float rotation
        {
            get => 2f * (float)Math.Atan2(transform.rotation.z, transform.rotation.w) * Mathf.Rad2Deg;
            set => transform.rotation = Quaternion.Euler(0f, 0f, value);
        }

        public void AddRelativeForce(Vector2 force) => velocity += (Vector2)(transform.rotation * force) * (Host.frameTime / mass);

        internal void Move()
        {
            // Bodies move by their velocity alone here, with no gravity, drag, joints or
            // collisions, unlike Unity's 2D physics.
            position += velocity * Host.frameTime;
            rotation += angularVelocity * Host.frameTime;
        }
    }

    public class DistanceJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public Vector2 anchor, connectedAnchor;
        public float distance = 1f;
    }

    public class Collider2D : Behaviour { }
    public class CircleCollider2D : Collider2D { public float radius = 0.5f; }
    public class AreaEffector2D : Behaviour { }

    public class Collision2D
    {
        public GameObject gameObject;
        public Collision2D(GameObject other) { gameObject = other; }
        public Transform transform => gameObject.transform;
    }

    /// <summary>
    /// Each clip lasts one second here, so a non-looping source counts as playing for one second
    /// after Play.
    /// </summary>
    public class AudioClip : Object { public float length = 1f; }
    public class Sprite : Object { }
    public class Texture : Object { }

    public class TextAsset : Object
    {
        public string text;
        public TextAsset(string text) { this.text = text; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public float pitch = 1f;
        bool playing;
        double playedAt;

        /// <summary>
        /// Play starts even on a disabled source here; Unity refuses to play a disabled one.
        /// </summary>
        public void Play()
        {
            playing = true;
            playedAt = Host.time;
        }

        public bool isPlaying => playing && clip && (loop || Host.time - playedAt < clip.length);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour { }

    public class SpriteRenderer : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
        public Sprite sprite;
    }

    public class LineRenderer : Behaviour
    {
        Vector3[] positions = new Vector3[0];
        public void SetVertexCount(int count) => Array.Resize(ref positions, count);
        public void SetPosition(int index, Vector3 p) => positions[index] = p;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class RectTransform : Transform { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // An orthographic view centred on the camera.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            float k = Screen.height / (2f * orthographicSize);
            return new Vector3(Screen.width / 2f + d.x * k, Screen.height / 2f + d.y * k, d.z);
        }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public static class GUI
    {
        public static void Label(Rect position, string text) => Host.labels.Add((position, text));
        public static bool Button(Rect position, Texture image) => Host.click is Vector2 p && position.Contains(p);
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 s here; Unity's deltaTime is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => Host.frameTime;
        public static float time => (float)Host.time;
    }

    public static class Input
    {
        /// <summary>
        /// An unknown axis gives 0 here, unlike Unity, which throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => Host.axes.GetValueOrDefault(axisName);
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
    }

    public static class Handheld
    {
        public static void Vibrate() => Host.vibrations++;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept only in memory here, while Unity writes its prefs to disk.
        /// </summary>
        internal static Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static string GetString(string key) => prefs.GetValueOrDefault(key) as string ?? "";
        public static void SetString(string key, string value) => prefs[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => prefs.GetValueOrDefault(key) as int? ?? defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
    }

    // Reads Resources/<path>.txt from the build output.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) as T : null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text; }
    public class Image : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public int buildIndex; }

    public static class SceneManager
    {
        internal static int active;
        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        // Destroys every object not kept by DontDestroyOnLoad.
        public static void LoadScene(int sceneBuildIndex)
        {
            // The old objects go and the index changes at once here, while Unity completes the
            // load in the next frame.
            foreach (var g in Host.objects.Where(g => !g.kept && g.transform.parent == null).ToArray()) Host.Kill(g);
            active = sceneBuildIndex;
        }
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    // The on-screen sticks: the host sets their axes in Host.touchAxes.
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) => UnityEngine.Host.touchAxes.GetValueOrDefault(name);
    }
}

namespace UnityStandardAssets._2D
{
    // An empty script: only its enabled flag is used.
    public class Camera2DFollow : UnityEngine.MonoBehaviour { }
}
