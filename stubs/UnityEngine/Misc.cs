/*
 * Stand-ins for the smaller Unity types the game touches: Debug, Application, Screen, Random,
 * Resources/TextAsset, TextMesh, SpriteRenderer, Sprite, ParticleSystem, Material, Animation,
 * the SerializeField and AddComponentMenu attributes and UnityException.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string productName = "Match3";

        // Host-facing: the URLs OpenURL was given, and whether Quit was called.
        public static readonly List<string> openedUrls = new List<string>();
        public static bool isQuitting;

        /// <summary>
        /// Unlike Unity, which asks the system to open the URL in the default browser, this stub
        /// only prints the URL and records it in openedUrls.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
            openedUrls.Add(url);
        }

        /// <summary>
        /// Unity closes the running player here, but this stub only sets isQuitting and the program
        /// keeps running.
        /// </summary>
        public static void Quit()
        {
            isQuitting = true;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 480;
        public static int height { get; private set; } = 800;

        /// <summary>
        /// The fullscreen argument is ignored here, whereas Unity switches the display mode with
        /// it. Only width and height change.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return minInclusive < maxExclusive ? rng.Next(minInclusive, maxExclusive) : minInclusive;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }

        public override string ToString()
        {
            return text;
        }
    }

    public static class Resources
    {
        // Reads AppContext.BaseDirectory/Resources/<path>.txt; null when there is none.
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (!File.Exists(file))
                return null;
            return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Sprite : Object
    {
        // Host-facing: a named sprite (there is no art).
        public static Sprite Create(string name)
        {
            return new Sprite { name = name };
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class ParticleSystem : Component
    {
        // There are no particles: Emit does nothing.
        public void Emit(int count) { }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material(string name)
        {
            this.name = name;
        }

        public Vector2 mainTextureOffset
        {
            get { return GetTextureOffset("_MainTex"); }
            set { SetTextureOffset("_MainTex", value); }
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            offsets[name] = value;
        }

        public Vector2 GetTextureOffset(string name)
        {
            Vector2 v;
            return offsets.TryGetValue(name, out v) ? v : Vector2.zero;
        }
    }

    // Plays its one clip for `length` seconds.
    public class Animation : Behaviour
    {
        public string clip;
        public float length = 0.5f;
        double endTime = -1;

        public bool isPlaying
        {
            get { return Engine.Now < endTime; }
        }

        public bool Play()
        {
            endTime = Engine.Now + length;
            return true;
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}
