// Stand-in for what Unity draws, plays and sounds, recorded rather than drawn: renderers and
// materials, textures (LoadImage reads a PNG's or JPEG's size), text meshes, GUI elements, the
// immediate-mode GUI (kept in Host.Labels and Host.Drawn), legacy Animation and AudioSource.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24,
        ARGB32
    }

    public enum ScaleMode
    {
        StretchToFill
    }

    public enum TextAnchor
    {
        UpperCenter,
        MiddleCenter,
        LowerCenter
    }

    public enum EventType
    {
        Layout,
        Repaint
    }

    public enum WrapMode
    {
        Default,
        Once,
        Loop
    }

    public sealed class Shader : Object
    {
        /// <summary>
        /// Always gives a new shader carrying the requested name, even for a name no shader has;
        /// Unity returns null when the shader is not found.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Shader shader;
        public Color color = Color.white;

        public Material(Shader shader) => this.shader = shader;

        public Material(Material source)
        {
            shader = source.shader;
            color = source.color;
            name = source.name;
            textures = new Dictionary<string, Texture>(source.textures);
            floats = new Dictionary<string, float>(source.floats);
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public void SetTexture(string property, Texture texture) => textures[property] = texture;
        public Texture GetTexture(string property) => textures.TryGetValue(property, out var t) ? t : null;
        public void SetFloat(string property, float value) => floats[property] = value;
        public float GetFloat(string property) => floats.TryGetValue(property, out var f) ? f : 0;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial = new Material(Shader.Find("Diffuse"));
        [NonSerialized]
        bool ownMaterial;

        /// <summary>This renderer's own copy of its material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (!ownMaterial)
                {
                    sharedMaterial = new Material(sharedMaterial);
                    ownMaterial = true;
                }
                return sharedMaterial;
            }
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// The format and mipmap arguments are ignored in this stub; Unity uses them to choose the
        /// pixel layout and whether mip levels are made.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
        {
        }

        /// <summary>
        /// This stub never stores pixels, so SetPixel and Apply have no effect; Unity keeps the
        /// written pixel and uploads the changes when Apply is called.
        /// </summary>
        public void SetPixel(int x, int y, Color color)
        {
        }

        public void Apply()
        {
        }

        /// <summary>Takes the size of a PNG or JPEG image; false for other data.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = BigEndian(data, 16);
                height = BigEndian(data, 20);
                return true;
            }
            for (int i = 2; data.Length > 1 && data[0] == 0xFF && data[1] == 0xD8 && i + 9 < data.Length; i += 2 + (data[i + 2] << 8 | data[i + 3]))
            {
                if (data[i] != 0xFF)
                    break;
                if (data[i + 1] >= 0xC0 && data[i + 1] <= 0xC3)
                {
                    height = data[i + 5] << 8 | data[i + 6];
                    width = data[i + 7] << 8 | data[i + 8];
                    return true;
                }
            }
            return false;
        }

        static int BigEndian(byte[] d, int i) => d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3];

        internal static void WriteBlankPng(string path, int width, int height)
        {
            var raw = new byte[(width * 4 + 1) * height];
            var compressed = new MemoryStream();
            using (var z = new ZLibStream(compressed, CompressionLevel.Fastest, true))
                z.Write(raw, 0, raw.Length);
            var header = new MemoryStream();
            WriteUInt(header, (uint)width);
            WriteUInt(header, (uint)height);
            header.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            using (var file = File.Create(path))
            {
                file.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }, 0, 8);
                Chunk(file, "IHDR", header.ToArray());
                Chunk(file, "IDAT", compressed.ToArray());
                Chunk(file, "IEND", new byte[0]);
            }
        }

        static void WriteUInt(Stream s, uint v) => s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }, 0, 4);

        static void Chunk(Stream s, string type, byte[] data)
        {
            var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (var b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            WriteUInt(s, (uint)data.Length);
            s.Write(body, 0, body.Length);
            WriteUInt(s, crc ^ 0xFFFFFFFF);
        }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class GUIElement : Behaviour
    {
    }

    public sealed class GUIText : GUIElement
    {
        public string text = string.Empty;
    }

    public sealed class GUITexture : GUIElement
    {
        public Texture texture;
        public Rect pixelInset;
    }

    public sealed class Event
    {
        public static readonly Event current = new Event();
        public EventType type;
    }

    public sealed class GUILayoutOption
    {
    }

    public static class GUI
    {
        static Vector2 group;
        public static Color color = Color.white;
        public static Matrix4x4 matrix;

        internal static void BeginPass()
        {
            group = Vector2.zero;
            color = Color.white;
            // Resets the matrix to all zeros, which DrawTexture reads as no scaling; Unity's GUI
            // matrix is the identity by default.
            matrix = default;
        }

        internal static void Record(string label)
        {
            if (Event.current.type == EventType.Repaint)
                Host.Labels.Add(label);
        }

        public static void DrawTexture(Rect position, Texture image) => DrawTexture(position, image, ScaleMode.StretchToFill);

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
        {
            // Recorded where it lands on the screen: a matrix that was set scales and moves it.
            var s = matrix.scale == Vector3.zero ? Vector3.one : matrix.scale;
            if (Event.current.type == EventType.Repaint)
                Host.Drawn.Add((image, new Rect((position.x + group.x) * s.x + matrix.position.x, (position.y + group.y) * s.y + matrix.position.y,
                                                position.width * s.x, position.height * s.y), color));
        }

        public static void Label(Rect position, string text) => Record(text);

        public static void BeginGroup(Rect position) => group = new Vector2(group.x + position.x, group.y + position.y);

        /// <summary>
        /// Drops every group offset at once instead of returning to the enclosing group; in Unity,
        /// groups nest and EndGroup closes only the innermost one.
        /// </summary>
        public static void EndGroup() => group = Vector2.zero;
    }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) => GUI.Record(text);

        public static string TextField(string text, params GUILayoutOption[] options)
        {
            GUI.Record(text);
            return text;
        }

        /// <summary>True once, in the frame after the host clicked a button with this label.</summary>
        public static bool Button(string text, params GUILayoutOption[] options)
        {
            GUI.Record(text);
            if (Host.pendingClick != text)
                return false;
            Host.pendingClick = null;
            return true;
        }

        /// <summary>
        /// The width is ignored, and BeginVertical and EndVertical below do nothing: this stub
        /// computes no layout, unlike Unity's GUILayout.
        /// </summary>
        public static GUILayoutOption MinWidth(float width) => new GUILayoutOption();

        public static void BeginVertical(params GUILayoutOption[] options)
        {
        }

        public static void EndVertical()
        {
        }
    }

    public sealed class AnimationState
    {
        public string name;
        public bool enabled;
        public float time, speed = 1, length;
        public WrapMode wrapMode;
    }

    public sealed class Animation : Behaviour
    {
        internal Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : null;

        /// <summary>Stops the other clips; a clip that is already playing goes on without rewinding.</summary>
        public bool Play(string name)
        {
            var state = this[name];
            if (state == null)
            {
                Debug.Log("The animation state " + name + " could not be played because it couldn't be found!");
                return false;
            }
            bool playing = state.enabled;
            foreach (var other in states.Values)
                other.enabled = false;
            state.enabled = true;
            if (!playing)
                state.time = 0;
            return true;
        }

        /// <summary>Fades in instantly: a clip that is already playing goes on, another starts from its beginning.</summary>
        public void CrossFade(string name) => Play(name);

        public bool IsPlaying(string name) => this[name]?.enabled == true;

        internal void Advance(float dt)
        {
            foreach (var s in states.Values.Where(s => s.enabled))
            {
                s.time += dt * s.speed;
                if (s.time < s.length)
                    continue;
                if (s.wrapMode == WrapMode.Loop && s.length > 0)
                    s.time %= s.length;
                else
                {
                    s.enabled = false;
                    s.time = 0;
                }
            }
        }

        internal override void CopyTo(Component copy, Func<object, object> remap) =>
            ((Animation)copy).states = states.ToDictionary(p => p.Key, p => new AnimationState { name = p.Value.name, length = p.Value.length, speed = p.Value.speed, wrapMode = p.Value.wrapMode });
    }

    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        /// <summary>Recorded in Host.Sounds by the clip's name.</summary>
        public void PlayOneShot(AudioClip clip) => Host.Sounds.Add(clip ? clip.name : "(no clip)");

        /// <summary>Recorded in Host.Sounds as "Stop" when something was played since the last stop.</summary>
        public void Stop()
        {
            if (Host.Sounds.Count > 0 && Host.Sounds[Host.Sounds.Count - 1] != "Stop")
                Host.Sounds.Add("Stop");
        }
    }
}
