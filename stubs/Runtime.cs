// Stand-in for Unity's runtime services and built-in components (UnityEngine): input, application,
// log, PlayerPrefs, audio, rendering, particles and 2D physics bodies. There is no renderer or sound
// device: what would be heard is printed ("sound: CLIP", "music: CLIP", "music: stop", "quit").
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Escape,
    }

    public static class Input
    {
        internal static KeyCode keyDown;

        public static bool GetKeyDown(KeyCode key)
        {
            return key == keyDown;
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public static class Application
    {
        public static event Action quitting;

        public static NetworkReachability internetReachability
        {
            // ReachableViaCarrierDataNetwork is never given here: any available network counts as
            // local, whereas Unity tells mobile data apart.
            get { return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        /// <summary>
        /// Prints quit and raises quitting but leaves the process running, unlike a Unity player,
        /// which closes.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("quit");
            quitting?.Invoke();
        }
    }

    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    /// <summary>
    /// Keys are kept as key=value lines in the file that PLAYER_PREFS names, else PlayerPrefs.txt in the
    /// working directory, written at each change.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly string path = Environment.GetEnvironmentVariable("PLAYER_PREFS") ?? "PlayerPrefs.txt";
        private static readonly Dictionary<string, string> values = !File.Exists(path) ? new Dictionary<string, string>()
            : File.ReadAllLines(path).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]);

        public static int GetInt(string key, int defaultValue)
        {
            // A stored string that parses counts as an int here; Unity keeps ints and strings
            // apart and gives the default.
            return values.TryGetValue(key, out string value) && int.TryParse(value, out int number) ? number : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static string GetString(string key, string defaultValue)
        {
            return values.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        private static void Save()
        {
            File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Component
    {
        private bool playing;

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1;

        public bool loop { get; set; }

        public void Play()
        {
            if (clip != null)
            {
                playing = true;
                Console.WriteLine("music: " + clip.name);
            }
        }

        public void Stop()
        {
            if (playing)
            {
                playing = false;
                Console.WriteLine("music: stop");
            }
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Console.WriteLine("sound: " + clip.name);
        }
    }

    public class Camera : Component
    {
        public static Camera main
        {
            // Takes any camera, tagged or not; Unity's main is the first enabled camera tagged
            // MainCamera.
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(); }
        }
    }

    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[0];

        public void SetVertexCount(int count)
        {
            Array.Resize(ref positions, count);
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop, whereas Unity's turns false when a non-looping system
        /// finishes.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
    }

    /// <summary>
    /// A box of the given size around its object's position.
    /// </summary>
    public class Collider2D : Component
    {
        public Vector2 size { get; set; }
    }
}
