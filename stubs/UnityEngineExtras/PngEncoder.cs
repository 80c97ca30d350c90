// Helper for the Texture2D stand-in (engine image encoding): writes an 8-bit RGB or RGBA PNG file.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    internal static class PngEncoder
    {
        private static readonly uint[] CrcTable = MakeCrcTable();

        // pixels: RGBA, bottom row first; the file lists rows top first.
        public static byte[] Encode(int width, int height, byte[] pixels, bool alpha)
        {
            int channels = alpha ? 4 : 3;
            MemoryStream output = new MemoryStream();
            output.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A });

            byte[] header = new byte[13];
            WriteBigEndian(header, 0, (uint)width);
            WriteBigEndian(header, 4, (uint)height);
            header[8] = 8;                        // bits per channel
            header[9] = (byte)(alpha ? 6 : 2);    // colour type: RGBA or RGB
            WriteChunk(output, "IHDR", header);

            MemoryStream compressed = new MemoryStream();
            using (ZLibStream z = new ZLibStream(compressed, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + width * channels];
                for (int y = height - 1; y >= 0; y--)
                {
                    row[0] = 0; // filter: none
                    for (int x = 0; x < width; x++)
                    {
                        int src = (y * width + x) * 4;
                        int dst = 1 + x * channels;
                        for (int c = 0; c < channels; c++) row[dst + c] = pixels[src + c];
                    }
                    z.Write(row, 0, row.Length);
                }
            }
            WriteChunk(output, "IDAT", compressed.ToArray());
            WriteChunk(output, "IEND", Array.Empty<byte>());
            return output.ToArray();
        }

        private static void WriteChunk(Stream output, string type, byte[] data)
        {
            byte[] length = new byte[4];
            WriteBigEndian(length, 0, (uint)data.Length);
            output.Write(length);
            byte[] typeBytes = Encoding.ASCII.GetBytes(type);
            output.Write(typeBytes);
            output.Write(data);
            uint crc = 0xFFFFFFFFu;
            crc = UpdateCrc(crc, typeBytes);
            crc = UpdateCrc(crc, data);
            byte[] crcBytes = new byte[4];
            WriteBigEndian(crcBytes, 0, crc ^ 0xFFFFFFFFu);
            output.Write(crcBytes);
        }

        private static void WriteBigEndian(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        private static uint UpdateCrc(uint crc, byte[] data)
        {
            foreach (byte b in data) crc = CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc;
        }

        // CRC-32 with the reflected polynomial 0xEDB88320, as PNG specifies.
        private static uint[] MakeCrcTable()
        {
            uint[] table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                table[n] = c;
            }
            return table;
        }
    }
}
