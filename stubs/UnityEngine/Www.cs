// Stands in for Unity's engine: WWW / WWWForm (real http and file:// fetches on a worker thread) and Texture2D with PNG sizes.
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
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, PVRTC_RGB2 = 30, PVRTC_RGBA2 = 31, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33, ETC_RGB4 = 34, ATC_RGB4 = 35, ATC_RGBA8 = 36, BGRA32 = 37 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }

    public partial class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; } = 1;
    }

    public sealed partial class Texture2D : Texture
    {
        Color[] pixels;
        public TextureFormat format { get; private set; }
        public int mipmapCount { get { return 1; } }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width; this.height = height; this.format = format;
        }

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
            width = ok ? w : 8; height = ok ? h : 8;
            pixels = null;
            if (!ok) { pixels = Enumerable.Repeat(new Color(1, 0, 0, 1), 64).ToArray(); }
            return ok;
        }
        public bool LoadImage(byte[] data, bool markNonReadable) { return LoadImage(data); }
        public void Resize(int w, int h) { width = w; height = h; pixels = null; }
        public void Resize(int w, int h, TextureFormat f, bool mipmap) { format = f; Resize(w, h); }
        Color[] Pixels { get { if (pixels == null || pixels.Length != width * height) pixels = new Color[width * height]; return pixels; } }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) Pixels[y * width + x] = c; }
        public Color GetPixel(int x, int y) { return x >= 0 && y >= 0 && x < width && y < height ? Pixels[y * width + x] : Color.clear; }
        public Color GetPixelBilinear(float u, float v) { return GetPixel((int)(u * width), (int)(v * height)); }
        public void SetPixels(Color[] colors) { Array.Copy(colors, Pixels, Math.Min(colors.Length, Pixels.Length)); }
        public Color[] GetPixels() { return (Color[])Pixels.Clone(); }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        public void Compress(bool highQuality) { }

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

    public sealed partial class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents) { AddField(fieldName, Convert.ToBase64String(contents)); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { AddBinaryData(fieldName, contents); }
        public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)))); } }
    }

    public sealed partial class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task task;
        byte[] result;
        string err;
        Texture2D tex;
        public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();

        public WWW(string url) : this(url, (byte[])null, (IDictionary<string, string>)null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, (IDictionary<string, string>)null) { }
        public WWW(string url, byte[] postData, Hashtable headers)
            : this(url, postData, headers == null ? null : headers.Keys.Cast<object>().ToDictionary(k => k.ToString(), k => headers[k].ToString())) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, (IDictionary<string, string>)headers) { }
        WWW(string url, byte[] postData, IDictionary<string, string> headers)
        {
            this.url = url;
            task = Task.Run(() => Fetch(url, postData, headers));
            EngineLoop.Pending(task);
        }

        void Fetch(string url, byte[] postData, IDictionary<string, string> headers)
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
                HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null) req.Content = new ByteArrayContent(postData);
                if (headers != null)
                    foreach (var h in headers)
                        if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
                        { req.Content.Headers.Remove(h.Key); req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value); }
                HttpResponseMessage resp = client.SendAsync(req).GetAwaiter().GetResult();
                byte[] body = resp.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                var hs = new Dictionary<string, string>();
                foreach (var h in resp.Headers.Concat(resp.Content.Headers)) hs[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                hs["STATUS"] = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
                responseHeaders = hs;
                result = body;
                if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
            }
            catch (Exception ex) { err = (ex.InnerException ?? ex).Message; result = null; }
        }

        public string url { get; private set; }
        public bool isDone { get { return task.IsCompleted; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public float uploadProgress { get { return isDone ? 1f : 0f; } }
        public int bytesDownloaded { get { return isDone && result != null ? result.Length : 0; } }
        void Wait() { task.Wait(); }
        public string error { get { Wait(); return err; } }
        public byte[] bytes { get { Wait(); return result ?? new byte[0]; } }
        public string text { get { Wait(); return result == null ? "" : Encoding.UTF8.GetString(result); } }
        public Texture2D texture { get { Wait(); if (tex == null) tex = Texture2D.FromBytes(result, url); return tex; } }
        public Texture2D textureNonReadable { get { return texture; } }
        public void LoadImageIntoTexture(Texture2D t) { Wait(); t.LoadImage(result); }
        public void Dispose() { }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s.Replace("+", " ")); }
    }
}
