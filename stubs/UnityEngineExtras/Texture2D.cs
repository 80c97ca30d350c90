// Stand-in for Unity's UnityEngine.Texture2D (engine asset): a pixel buffer in memory that can read the (blank) screen, take a PNG's or JPEG's size and encode a real PNG.
using System;
using System.Buffers.Binary;

namespace UnityEngine
{
    public class Texture2D : Texture
    {
        private TextureFormat m_Format;
        private bool m_MipChain;
        // RGBA, 4 bytes a pixel, bottom row first (as the engine counts rows).
        private byte[] m_Pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            m_Format = textureFormat;
            m_MipChain = mipChain;
            m_Pixels = new byte[Math.Max(0, width) * Math.Max(0, height) * 4];
        }

        // Copies a block of the screen into the texture at (destX, destY). Nothing is
        // rendered, so the screen reads as opaque black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            int w = (int)source.width, h = (int)source.height;
            for (int y = 0; y < h; y++)
            {
                int ty = destY + y;
                if (ty < 0 || ty >= height) continue;
                for (int x = 0; x < w; x++)
                {
                    int tx = destX + x;
                    if (tx < 0 || tx >= width) continue;
                    int i = (ty * width + tx) * 4;
                    m_Pixels[i] = 0; m_Pixels[i + 1] = 0; m_Pixels[i + 2] = 0; m_Pixels[i + 3] = 255;
                }
            }
        }

        // Uploads to the graphics card in the engine; nothing to do here.
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            bool alpha = m_Format != TextureFormat.RGB24;
            return PngEncoder.Encode(width, height, m_Pixels, alpha);
        }

        // Takes the size of a PNG or JPEG image (its pixels stay blank). Returns false, with
        // an 8x8 texture, for anything else.
        public bool LoadImage(byte[] data)
        {
            int w, h;
            bool ok = ReadImageSize(data, out w, out h);
            if (!ok) { w = 8; h = 8; }
            width = w;
            height = h;
            m_Format = TextureFormat.RGBA32;
            m_Pixels = new byte[w * h * 4];
            return ok;
        }

        private static bool ReadImageSize(byte[] data, out int w, out int h)
        {
            w = h = 0;
            if (data == null) return false;
            // PNG: signature then the IHDR chunk holding width and height.
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                w = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16, 4));
                h = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20, 4));
                return w > 0 && h > 0;
            }
            // JPEG: walk the markers to the first start-of-frame.
            if (data.Length >= 4 && data[0] == 0xFF && data[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < data.Length)
                {
                    if (data[i] != 0xFF) return false;
                    byte marker = data[i + 1];
                    int len = (data[i + 2] << 8) | data[i + 3];
                    bool sof = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                    if (sof)
                    {
                        h = (data[i + 5] << 8) | data[i + 6];
                        w = (data[i + 7] << 8) | data[i + 8];
                        return w > 0 && h > 0;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
    }
}
