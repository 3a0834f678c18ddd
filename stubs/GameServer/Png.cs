// Stands in for the game's server, and is not it: writes the blank placeholder images that it
// sends for the pictures the client asks for, as PNG files of one flat colour.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace GameServer
{
    public static class Png
    {
        private static readonly uint[] crcTable = Png.makeCrcTable();

        /// <summary>
        /// A w x h 8-bit RGBA image filled with rgb (0xRRGGBB), opaque.
        /// </summary>
        public static byte[] blank(int w, int h, int rgb)
        {
            byte[] row = new byte[1 + 4 * w];
            for (int x = 0; x < w; x++)
            {
                row[1 + 4 * x] = (byte)(rgb >> 16);
                row[2 + 4 * x] = (byte)(rgb >> 8);
                row[3 + 4 * x] = (byte)rgb;
                row[4 + 4 * x] = 255;
            }
            return Png.image(row, w, h);
        }

        /// <summary>
        /// A square band of size pixels for each colour (0xRRGGBB), side by side.
        /// </summary>
        public static byte[] bands(int size, List<int> rgbs)
        {
            int w = size * rgbs.Count;
            byte[] row = new byte[1 + 4 * w];
            for (int x = 0; x < w; x++)
            {
                int rgb = rgbs[x / size];
                row[1 + 4 * x] = (byte)(rgb >> 16);
                row[2 + 4 * x] = (byte)(rgb >> 8);
                row[3 + 4 * x] = (byte)rgb;
                row[4 + 4 * x] = 255;
            }
            return Png.image(row, w, size);
        }

        /// <summary>
        /// An RGBA image of h rows alike.
        /// </summary>
        private static byte[] image(byte[] row, int w, int h)
        {
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
            {
                for (int y = 0; y < h; y++)
                {
                    // Each row starts with its filter type, 0: none.
                    z.Write(row, 0, row.Length);
                }
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            byte[] header = new byte[13];
            Png.putInt(header, 0, w);
            Png.putInt(header, 4, h);
            header[8] = 8;
            header[9] = 6;
            Png.chunk(png, "IHDR", header);
            Png.chunk(png, "IDAT", pixels.ToArray());
            Png.chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void chunk(MemoryStream png, string type, byte[] data)
        {
            byte[] body = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++)
            {
                body[i] = (byte)type[i];
            }
            data.CopyTo(body, 4);
            byte[] word = new byte[4];
            Png.putInt(word, 0, data.Length);
            png.Write(word, 0, 4);
            png.Write(body, 0, body.Length);
            Png.putInt(word, 0, (int)Png.crc(body));
            png.Write(word, 0, 4);
        }

        private static void putInt(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        private static uint crc(byte[] data)
        {
            uint c = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                c = Png.crcTable[(c ^ b) & 0xFF] ^ (c >> 8);
            }
            return c ^ 0xFFFFFFFF;
        }

        private static uint[] makeCrcTable()
        {
            uint[] table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                }
                table[n] = c;
            }
            return table;
        }
    }
}
