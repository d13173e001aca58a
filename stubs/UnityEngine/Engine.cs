// Stand-in for the Unity engine (UnityEngine): values, assets, components and services that the game's
// scripts call, with only those members.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    /// <summary>
    /// A rotation kept as Euler angles in degrees, each in [0, 360).
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles { get; private set; }

        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion { eulerAngles = new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z)) };
        }

        static float Wrap(float angle)
        {
            return (angle % 360 + 360) % 360;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("Log: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        /// <summary>
        /// A whole number from min up to, not including, max.
        /// </summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }
    }

    /// <summary>
    /// Yielded by a coroutine: Host resumes it on the first frame that the predicate holds.
    /// </summary>
    public class WaitUntil
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }

    /// <summary>
    /// The player's preferences, kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public static bool HasKey(string key)
        {
            return floats.ContainsKey(key);
        }

        public static float GetFloat(string key)
        {
            return floats.GetValueOrDefault(key);
        }

        public static void SetFloat(string key, float value)
        {
            floats[key] = value;
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
    }

    public class MeshRenderer : Component
    {
        public Material material { get; set; }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class Collision
    {
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>
        /// A TextAsset reads the file of that path (any extension) under Resources/ in the program's
        /// folder; any other asset is a blank placeholder named after the path.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            if (typeof(T) != typeof(TextAsset))
            {
                return new T { name = path };
            }
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
            {
                return new TextAsset { name = path, text = File.ReadAllText(file) } as T;
            }
            return null;
        }
    }

    /// <summary>
    /// Reads the input state that Host.SetInput sets.
    /// </summary>
    public static class Input
    {
        public static bool GetMouseButton(int button)
        {
            return button == 0 && Host.mouseButton0;
        }

        public static float GetAxis(string axisName)
        {
            return axisName == "Mouse X" ? Host.mouseX : 0;
        }
    }
}

namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
        public float horizontalNormalizedPosition { get; set; }
        public float verticalNormalizedPosition { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public class PointerEventData
    {
    }
}
