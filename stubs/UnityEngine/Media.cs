// Stand-in for the Unity engine's media and GUI types (UnityEngine): WWW downloads for real
// (file:// and http://), textures know their size from the PNG header, and the rest are plain
// holders. No renderer and no sound: nothing is drawn or played.
using System;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>A file:// address is read at once; an http:// one downloads in the background.</summary>
    public sealed class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<byte[]> download;

        public WWW(string url)
        {
            download = url.StartsWith("file://") ? ReadFile(new Uri(url).LocalPath) : client.GetByteArrayAsync(url);
        }

        static Task<byte[]> ReadFile(string path)
        {
            try { return Task.FromResult(File.ReadAllBytes(path)); }
            catch (Exception e) { return Task.FromException<byte[]>(e); }
        }

        public bool isDone => download.IsCompleted;
        public byte[] bytes => download.IsCompletedSuccessfully ? download.Result : new byte[0];
        public string error => download.IsFaulted ? download.Exception.InnerException.Message : null;
        public Texture2D texture => Texture2D.FromImage(bytes);
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>The size comes from a PNG's header; other data gives the engine's 8 by 8 error image.</summary>
        internal static Texture2D FromImage(byte[] data)
        {
            bool png = data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
            return png ? new Texture2D(BigEndian(data, 16), BigEndian(data, 20)) : new Texture2D(8, 8);
        }

        static int BigEndian(byte[] d, int at) => d[at] << 24 | d[at + 1] << 16 | d[at + 2] << 8 | d[at + 3];

        public void Apply() { }

        /// <summary>A blank (transparent) PNG of the texture's size.</summary>
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int row = 0; row < height; row++) { raw.WriteByte(0); raw.Write(new byte[width * 4]); }
            var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true)) raw.WriteTo(z);
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 });
            byte[] header = new byte[13];
            Put(header, 0, width); Put(header, 4, height);
            header[8] = 8; header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Put(byte[] d, int at, int v) { d[at] = (byte)(v >> 24); d[at + 1] = (byte)(v >> 16); d[at + 2] = (byte)(v >> 8); d[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            Put(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head);
            s.Write(data);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in new ArraySegment<byte>(head, 4, 4))
                crc = Crc(crc, b);
            foreach (byte b in data) crc = Crc(crc, b);
            byte[] tail = new byte[4];
            Put(tail, 0, (int)~crc);
            s.Write(tail);
        }

        static uint Crc(uint crc, byte b)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            return crc;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { texture = texture, rect = rect };
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public class Renderer : Component
    {
        Material current;
        public Material material { get => current ??= new Material(); set => current = value; }
    }

    public class AudioClip : Object
    {
        /// <summary>Seconds of sound; the scene's clips carry no sound data.</summary>
        public float length { get; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public void Play() { }
    }

    public class Animator : Behaviour { }

    public class GUITexture : Behaviour { }

    public class RectTransform : Component
    {
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
    }

    public static class GUI
    {
        public static Color backgroundColor { get; set; }

        /// <summary>True in the OnGUI pass of the frame whose host click falls in the rect.</summary>
        public static bool Button(Rect position, Texture image) =>
            EngineHost.inGUI && EngineHost.click.HasValue && position.Contains(EngineHost.click.Value);
    }
}
