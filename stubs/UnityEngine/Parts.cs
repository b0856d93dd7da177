// Stand-in for the Unity engine's parts that only show or sound (Animator, audio, particles, renderers, camera,
// light, sprites and textures, gizmos), written for this project: nothing is drawn or heard; each keeps its state
// so it can be read.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum TextureFormat { RGB24, RGBA32, ARGB32 }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// The triggers set so far, in order.
        public readonly List<string> triggers = new List<string>();
        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        [NonSerialized] bool playing, paused;
        [NonSerialized] float startTime;

        public bool isPlaying { get { return playing && !paused && (loop || Time.time - startTime < clip.length); } }
        public void Play()
        {
            if (clip == null) return;
            playing = true; paused = false; startTime = Time.time;
        }
        public void Stop() { playing = false; }
        public void Pause() { if (playing) paused = true; }
        public void UnPause() { paused = false; }
        internal override void OnActivated() { if (playOnAwake) Play(); }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public bool enableEmission = true;
        [NonSerialized] bool playing;
        [NonSerialized] float startTime;

        public bool isPlaying { get { return playing && (loop || Time.time - startTime < duration); } }
        public void Play() { playing = true; startTime = Time.time; }
        public void Stop() { playing = false; }
        public bool IsAlive(bool withChildren)
        {
            if (isPlaying) return true;
            if (withChildren)
                foreach (Transform child in transform)
                {
                    ParticleSystem p = child.GetComponent<ParticleSystem>();
                    if (p != null && child.gameObject.activeInHierarchy && p.IsAlive(true)) return true;
                }
            return false;
        }
        internal override void OnActivated() { if (playOnAwake) Play(); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Light : Behaviour { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect { get { return Screen.width / (float)Screen.height; } }

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }

        /// The camera drawing now; the host draws gizmos with the main camera.
        public static Camera current { get { return main; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 at = transform.position;
            return new Vector3(at.x + (p.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect,
                at.y + (p.y / Screen.height - 0.5f) * 2f * orthographicSize, at.z + p.z);
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
        public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
        /// Nothing is drawn, so the screen reads as blank pixels.
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    foreach (float v in new[] { c.r, c.g, c.b, c.a }) raw.WriteByte((byte)Mathf.RoundToInt(Mathf.Clamp01(v) * 255f));
                }
            }
            MemoryStream packed = new MemoryStream();
            using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Fastest, true)) raw.WriteTo(z);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            byte[] header = new byte[13];
            BigEndian(header, 0, (uint)width); BigEndian(header, 4, (uint)height);
            header[8] = 8; header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] b = new byte[12 + data.Length];
            BigEndian(b, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
            data.CopyTo(b, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BigEndian(b, 8 + data.Length, ~crc);
            s.Write(b);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect textureRect { get; private set; }
        public Vector4 border { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, textureRect = rect }; }
    }

    public static class Gizmos
    {
        /// The lines drawn so far.
        public static readonly List<(Vector3 from, Vector3 to)> Lines = new List<(Vector3, Vector3)>();
        public static void DrawLine(Vector3 from, Vector3 to) { Lines.Add((from, to)); }
    }

    public static class Resources
    {
        public static void UnloadUnusedAssets() { }
    }
}
