// Stands in for Unity's engine: WWW (real http and file:// fetches on a worker thread) and Texture2D with PNG sizes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public partial class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public sealed partial class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        internal static Texture2D FromBytes(byte[] data, string name)
        {
            Texture2D t = new Texture2D(8, 8) { name = name ?? "" };
            t.LoadImage(data);
            return t;
        }
        internal static bool PngSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null || d.Length < 24 || d[0] != 0x89 || d[1] != 'P' || d[2] != 'N' || d[3] != 'G') return false;
            w = d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19];
            h = d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23];
            return true;
        }
        // A PNG gives its size; anything else gives Unity's 8x8 error texture.
        public bool LoadImage(byte[] data)
        {
            int w, h;
            bool ok = PngSize(data, out w, out h);
            // Only the size in the PNG header is read, so a valid PNG's pixels are never decoded
            // and read back as zero, and JPG data takes the error path, though Unity's LoadImage
            // decodes both PNG and JPG.
            width = ok ? w : 8; height = ok ? h : 8;
            pixels = null;
            if (!ok) { pixels = Enumerable.Repeat(new Color(1, 0, 0, 1), 64).ToArray(); }
            return ok;
        }
        Color[] Pixels { get { if (pixels == null || pixels.Length != width * height) pixels = new Color[width * height]; return pixels; } }

        public byte[] EncodeToPNG()
        {
            int w = width, h = height;
            byte[] raw = new byte[(w * 4 + 1) * h];
            Color[] px = Pixels;
            for (int y = 0; y < h; y++)
            {
                int row = y * (w * 4 + 1);
                for (int x = 0; x < w; x++)
                {
                    Color c = px[(h - 1 - y) * w + x];
                    int o = row + 1 + x * 4;
                    for (int k = 0; k < 4; k++) raw[o + k] = (byte)Mathf.RoundToInt(Mathf.Clamp01(c[k]) * 255f);
                }
            }
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw, 0, raw.Length);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            byte[] ihdr = new byte[13];
            Be(ihdr, 0, w); Be(ihdr, 4, h);
            ihdr[8] = 8; ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static void Be(byte[] b, int o, int v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            Be(head, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head, 0, 8); s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in head.Skip(4).Concat(data))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            byte[] c = new byte[4];
            Be(c, 0, (int)~crc);
            s.Write(c, 0, 4);
        }
    }

    public sealed partial class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task task;
        readonly string url;
        byte[] result;
        string err;
        Texture2D tex;

        public WWW(string url)
        {
            this.url = url;
            task = Task.Run(() => Fetch(url));
            EngineLoop.Pending(task);
        }

        void Fetch(string url)
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = Uri.UnescapeDataString(url.Substring(7));
                    if (!File.Exists(path)) { err = "Couldn't open file " + path; return; }
                    result = File.ReadAllBytes(path);
                    return;
                }
                HttpResponseMessage resp = client.GetAsync(url).GetAwaiter().GetResult();
                result = resp.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
            }
            catch (Exception ex) { err = (ex.InnerException ?? ex).Message; result = null; }
        }

        public bool isDone { get { return task.IsCompleted; } }
        void Wait() { task.Wait(); }
        public string error { get { Wait(); return err; } }
        /// <summary>
        /// This blocks until the fetch ends, while Unity's WWW complains when data is read before
        /// isDone; it also hands back the same texture on every access, where Unity makes a new one
        /// each time.
        /// </summary>
        public Texture2D texture { get { Wait(); if (tex == null) tex = Texture2D.FromBytes(result, url); return tex; } }
        /// <summary>
        /// Disposing leaves the fetch running, whereas Unity's Dispose aborts the download.
        /// </summary>
        public void Dispose() { }
    }
}
