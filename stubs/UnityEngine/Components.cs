// Stand-in for the Unity engine's built-in components and services (the engine, its renderer,
// physics, audio and the phone are not rebuilt here). Nothing is drawn: a camera renders black.
// What the game hands to the phone prints one line.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public float aspect = (float)Screen.width / Screen.height;
        public float orthographicSize = 5;
        public RenderTexture targetTexture;

        // The active camera tagged MainCamera.
        public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }

        public void Render() { }

        // An orthographic camera looking along z.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float unitsPerPixel = 2 * orthographicSize / Screen.height;
            return new Ray(transform.position + new Vector3(pos.x - Screen.width / 2f, pos.y - Screen.height / 2f, 0) * unitsPerPixel, new Vector3(0, 0, 1));
        }
    }

    public enum TextureFormat { RGB24, ARGB32 }

    public class RenderTexture : Object
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) { }
    }

    public class Texture2D : Object
    {
        public int width, height;
        Color[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        // Copies from the screen or the active render texture, where nothing is rendered: black.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            for (int y = destY; y < Math.Min(height, destY + (int)source.height); y++)
                for (int x = destX; x < Math.Min(width, destX + (int)source.width); x++)
                    pixels[y * width + x] = new Color(0, 0, 0, 1);
        }

        public void Apply() { }

        // A PNG of the pixels, 8-bit RGBA; PNG rows run top down, the texture's bottom up.
        public byte[] EncodeToPNG()
        {
            var raw = new byte[height * (1 + width * 4)];
            int i = 0;
            for (int y = height - 1; y >= 0; y--)
            {
                raw[i++] = 0;
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    foreach (float f in new[] { c.r, c.g, c.b, c.a }) raw[i++] = (byte)Math.Round(Mathf.Clamp01(f) * 255);
                }
            }
            var compressed = new MemoryStream();
            using (var z = new ZLibStream(compressed, CompressionLevel.Fastest, true)) z.Write(raw, 0, raw.Length);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 6, 0, 0, 0 }).ToArray());
            Chunk(png, "IDAT", compressed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            s.Write(BigEndian(data.Length));
            s.Write(body);
            s.Write(BigEndian((int)~crc));
        }

        static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
    }

    public class Material
    {
        public Color color;
    }

    public class Renderer : Behaviour
    {
        Material ownMaterial;
        public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color;
    }

    // No physics runs: the host's bounce command stands in for the landings.
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;

        // A force over one 0.02 s physics step on a mass of 1.
        public void AddForce(Vector3 force) { velocity = velocity + force * 0.02f; }
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collision(GameObject other) { gameObject = other; }
    }

    public class ParticleSystem : Component
    {
        public struct MinMaxGradient
        {
            public Color colorMin, colorMax;
            public MinMaxGradient(Color min, Color max) { colorMin = min; colorMax = max; }
        }

        public struct MainModule
        {
            internal ParticleSystem system;
            public MinMaxGradient startColor { get { return system.startColor; } set { system.startColor = value; } }
        }

        MinMaxGradient startColor;
        public MainModule main { get { return new MainModule { system = this }; } }
    }

    // A copy of a sound starts playing when it becomes active: it prints its name.
    public class AudioSource : Behaviour
    {
        public float volume = 1, pitch = 1;

        void Awake() { Console.WriteLine("sound: " + name); }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Animator : Behaviour
    {
        public void Play(string stateName) { Console.WriteLine("animation: " + name + " " + stateName); }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    // No app answers a scheme here, and there is no network: every request ends at once with an error.
    public class WWW
    {
        public string error;
        public WWW(string url) { error = "no app answers " + url; }
    }

    // The leaderboard service: the local user signs in through the sign-in platform stand-in.
    public static class Social
    {
        internal static Func<bool> signIn;
        static readonly Dictionary<string, long> boards = new Dictionary<string, long>();
        public static readonly LocalUser localUser = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!boards.ContainsKey(board) || boards[board] < score) boards[board] = score;
            Console.WriteLine("leaderboard " + board + ": best " + boards[board]);
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("leaderboards: " + string.Join(", ", boards.Select(b => b.Key + " " + b.Value)));
        }
    }

    public class LocalUser
    {
        public bool authenticated;

        public void Authenticate(Action<bool> callback)
        {
            authenticated = Social.signIn != null && Social.signIn();
            callback(authenticated);
        }
    }
}
