// Stand-in for Unity's Texture, Texture2D, RenderTexture, TextureFormat and ImageConversion: a Texture2D really
// holds its pixels (rows from the bottom, as in Unity) and EncodeToPNG writes a real PNG of them. Cameras draw
// nothing, so reading pixels from a render texture or the screen gives opaque black. A placeholder is 1x1 white.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public enum TextureFormat { RGB24, RGBA32 }

    public class Texture : Object
    {
        protected Texture() { }

        public virtual int width { get { return 0; } }
        public virtual int height { get { return 0; } }
    }

    public sealed class Texture2D : Texture
    {
        int m_Width;
        int m_Height;
        TextureFormat m_Format;
        Color[] m_Pixels;

        Texture2D() : this(1, 1, TextureFormat.RGBA32, false)
        {
            for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = Color.white;
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_Width = width;
            m_Height = height;
            m_Format = textureFormat;
            m_Pixels = new Color[Math.Max(0, width) * Math.Max(0, height)];
        }

        public override int width { get { return m_Width; } }
        public override int height { get { return m_Height; } }

        /// <summary>
        /// miplevel is ignored and the full-size pixels always come back, as mipChain is ignored
        /// too; Unity returns the pixels of the asked mip level.
        /// </summary>
        public Color[] GetPixels(int miplevel) { return (Color[])m_Pixels.Clone(); }

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != m_Pixels.Length) throw new ArgumentException("SetPixels: the number of colours does not match the texture's size.");
            // Values are clamped but kept as floats, unlike Unity, which stores RGB24 and RGBA32
            // at 8 bits a channel and rounds to steps of 1/255.
            for (int i = 0; i < colors.Length; i++) m_Pixels[i] = Fit(colors[i]);
        }

        /// <summary>Copies the source rectangle of the active render texture (or the screen) to (destX, destY).</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int tx = destX + x, ty = destY + y;
                    if (tx >= 0 && tx < m_Width && ty >= 0 && ty < m_Height) m_Pixels[ty * m_Width + tx] = Color.black;
                }
        }

        /// <summary>
        /// An empty body, unlike Unity, which uploads the pixels to the GPU here; nothing in this
        /// stub needs that.
        /// </summary>
        public void Apply() { }

        Color Fit(Color c)
        {
            c = new Color(Mathf.Clamp01(c.r), Mathf.Clamp01(c.g), Mathf.Clamp01(c.b), Mathf.Clamp01(c.a));
            if (m_Format == TextureFormat.RGB24) c.a = 1f;
            return c;
        }

        internal Color GetPixelRaw(int x, int y) { return m_Pixels[y * m_Width + x]; }

        internal void Reinitialize(int width, int height, Color[] pixels)
        {
            m_Width = width;
            m_Height = height;
            m_Pixels = pixels;
        }
    }

    public class RenderTexture : Texture
    {
        int m_Width;
        int m_Height;

        RenderTexture() : this(1, 1, 0) { }

        internal RenderTexture(int width, int height, int depth) { m_Width = width; m_Height = height; }

        public override int width { get { return m_Width; } }
        public override int height { get { return m_Height; } }

        public static RenderTexture active { get; set; }

        /// <summary>
        /// Always makes a new texture and drops the depth, where Unity may reuse one from its pool
        /// of temporaries.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture(width, height, depthBuffer); }
        public static void ReleaseTemporary(RenderTexture temp) { if (active == temp) active = null; }
    }

    public static class ImageConversion
    {
        /// <summary>An 8-bit RGBA PNG of the texture's pixels, top row first.</summary>
        public static byte[] EncodeToPNG(Texture2D tex)
        {
            int w = tex.width, h = tex.height;
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                for (int y = h - 1; y >= 0; y--)
                {
                    z.WriteByte(0);
                    for (int x = 0; x < w; x++)
                    {
                        Color c = tex.GetPixelRaw(x, y);
                        z.WriteByte(ToByte(c.r)); z.WriteByte(ToByte(c.g)); z.WriteByte(ToByte(c.b)); z.WriteByte(ToByte(c.a));
                    }
                }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new byte[13];
            WriteInt(header, 0, w);
            WriteInt(header, 4, h);
            header[8] = 8;
            // Colour type 6 is RGBA, so an RGB24 texture is also written with an alpha channel,
            // all opaque after Fit; Unity writes RGB24 textures without alpha.
            header[9] = 6;
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", raw.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>Reads an 8-bit RGB or RGBA PNG (as EncodeToPNG writes) into the texture, resizing it; false if the
        /// data is not such a PNG.</summary>
        public static bool LoadImage(Texture2D tex, byte[] data)
        {
            if (data == null || data.Length < 8 || data[0] != 137 || data[1] != 80) return false;
            int w = 0, h = 0, channels = 0;
            var idat = new MemoryStream();
            for (int at = 8; at + 8 <= data.Length;)
            {
                int len = ReadInt(data, at);
                string type = Encoding.ASCII.GetString(data, at + 4, 4);
                if (type == "IHDR")
                {
                    w = ReadInt(data, at + 8);
                    h = ReadInt(data, at + 12);
                    // Other bit depths, interlaced images and other colour types are refused, and
                    // CRCs go unchecked; Unity's LoadImage also reads JPG and the other PNG kinds.
                    if (data[at + 16] != 8 || data[at + 20] != 0) return false;
                    channels = data[at + 17] == 6 ? 4 : data[at + 17] == 2 ? 3 : 0;
                }
                else if (type == "IDAT") idat.Write(data, at + 8, len);
                at += 12 + len;
            }
            if (channels == 0 || w <= 0 || h <= 0) return false;
            var rows = new MemoryStream();
            idat.Position = 0;
            using (var z = new ZLibStream(idat, CompressionMode.Decompress)) z.CopyTo(rows);
            byte[] raw = rows.ToArray();
            int stride = w * channels;
            if (raw.Length < h * (stride + 1)) return false;
            var prev = new byte[stride];
            var pixels = new Color[w * h];
            for (int y = 0; y < h; y++)
            {
                int filter = raw[y * (stride + 1)];
                var row = new byte[stride];
                Array.Copy(raw, y * (stride + 1) + 1, row, 0, stride);
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= channels ? row[i - channels] : 0, b = prev[i], c = i >= channels ? prev[i - channels] : 0;
                    int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
                    int add = filter == 1 ? a : filter == 2 ? b : filter == 3 ? (a + b) / 2
                        : filter == 4 ? (pa <= pb && pa <= pc ? a : pb <= pc ? b : c) : 0;
                    row[i] = (byte)(row[i] + add);
                }
                for (int x = 0; x < w; x++)
                {
                    int o = x * channels;
                    pixels[(h - 1 - y) * w + x] = new Color(row[o] / 255f, row[o + 1] / 255f, row[o + 2] / 255f, channels == 4 ? row[o + 3] / 255f : 1f);
                }
                prev = row;
            }
            tex.Reinitialize(w, h, pixels);
            return true;
        }

        static int ReadInt(byte[] b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }

        static byte ToByte(float f) { return (byte)Mathf.RoundToInt(Mathf.Clamp01(f) * 255f); }

        static void WriteInt(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            var len = new byte[4];
            WriteInt(len, 0, data.Length);
            s.Write(len, 0, 4);
            byte[] typeAndData = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type).CopyTo(typeAndData, 0);
            data.CopyTo(typeAndData, 4);
            s.Write(typeAndData, 0, typeAndData.Length);
            var crc = new byte[4];
            WriteInt(crc, 0, (int)Crc32(typeAndData));
            s.Write(crc, 0, 4);
        }

        static uint Crc32(byte[] data)
        {
            uint c = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                c ^= b;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return c ^ 0xFFFFFFFF;
        }
    }
}
