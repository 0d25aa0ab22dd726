// Stand-in for the Unity engine's value types, components and helpers that the scripts call:
// plain data, with no rendering, physics or audio behind them.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    }

    // Keeps the angles it was made from.
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
    }

    public static class Mathf
    {
        public static float Round(float value) { return (float)System.Math.Round(value); }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        // The upper bound is excluded.
        public static int Range(int min, int max) { return generator.Next(min, max); }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output, which the tests capture, rather than to Unity's console and
        /// log.
        /// </summary>
        public static void Log(object message) { System.Console.WriteLine(message); }
    }

    public class HideInInspector : System.Attribute { }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public float characterSize = 1;
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Collision
    {
        public GameObject gameObject;
        public Vector3 relativeVelocity;

        public Collision(GameObject gameObject, Vector3 relativeVelocity)
        {
            this.gameObject = gameObject;
            this.relativeVelocity = relativeVelocity;
        }
    }

    public class AudioClip : Object { }

    // Plays nothing: Play and Stop log the clip's name.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, isPlaying;
        public float volume = 1;

        public void Play()
        {
            isPlaying = true;
            Debug.Log("Sound plays: " + clip.name);
        }

        public void Stop()
        {
            isPlaying = false;
            Debug.Log("Sound stops: " + clip.name);
        }
    }

    public struct Ray { }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Returns an empty ray whatever the position, unlike Unity, which casts a ray from the
        /// camera through that screen point.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(); }
    }
}
