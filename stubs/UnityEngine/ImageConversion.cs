// Stands in for the Unity engine's ImageConversion (not the engine): decodes PNG data into a
// texture. Only 8-bit, non-interlaced greyscale, grey-alpha, RGB, RGBA and palette PNGs are read.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public static class ImageConversion
    {
        /// <summary>
        /// Replaces the texture's size and pixels with the decoded image; false, and the texture
        /// unchanged, when data is not a PNG of the supported kinds.
        /// </summary>
        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            try
            {
                return ImageConversion.decodePng(tex, data);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static bool decodePng(Texture2D tex, byte[] data)
        {
            byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
            for (int i = 0; i < signature.Length; i++)
            {
                if (data[i] != signature[i])
                {
                    return false;
                }
            }
            int width = 0, height = 0, colorType = -1;
            byte[] palette = null;
            byte[] paletteAlpha = null;
            MemoryStream idat = new MemoryStream();
            int pos = 8;
            while (pos + 8 <= data.Length)
            {
                int len = ImageConversion.readInt(data, pos);
                string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
                int start = pos + 8;
                if (type == "IHDR")
                {
                    width = ImageConversion.readInt(data, start);
                    height = ImageConversion.readInt(data, start + 4);
                    int bitDepth = data[start + 8];
                    colorType = data[start + 9];
                    int interlace = data[start + 12];
                    if (bitDepth != 8 || interlace != 0)
                    {
                        return false;
                    }
                }
                else if (type == "PLTE")
                {
                    palette = new byte[len];
                    Array.Copy(data, start, palette, 0, len);
                }
                else if (type == "tRNS")
                {
                    paletteAlpha = new byte[len];
                    Array.Copy(data, start, paletteAlpha, 0, len);
                }
                else if (type == "IDAT")
                {
                    idat.Write(data, start, len);
                }
                else if (type == "IEND")
                {
                    break;
                }
                // Length, type, data and CRC.
                pos = start + len + 4;
            }
            int channels;
            switch (colorType)
            {
                case 0: channels = 1; break;
                case 2: channels = 3; break;
                case 3: channels = 1; break;
                case 4: channels = 2; break;
                case 6: channels = 4; break;
                default: return false;
            }
            if (width <= 0 || height <= 0 || (colorType == 3 && palette == null))
            {
                return false;
            }
            int stride = width * channels;
            byte[] raw = new byte[(stride + 1) * height];
            idat.Position = 0;
            using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress))
            {
                int read = 0;
                while (read < raw.Length)
                {
                    int n = z.Read(raw, read, raw.Length - read);
                    if (n <= 0)
                    {
                        return false;
                    }
                    read += n;
                }
            }
            byte[] prev = new byte[stride];
            byte[] line = new byte[stride];
            Color32[] pixels = new Color32[width * height];
            for (int row = 0; row < height; row++)
            {
                int filter = raw[row * (stride + 1)];
                int off = row * (stride + 1) + 1;
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= channels ? line[i - channels] : 0;
                    int b = prev[i];
                    int c = i >= channels ? prev[i - channels] : 0;
                    int x = raw[off + i];
                    switch (filter)
                    {
                        case 0: break;
                        case 1: x += a; break;
                        case 2: x += b; break;
                        case 3: x += (a + b) >> 1; break;
                        case 4: x += ImageConversion.paeth(a, b, c); break;
                        default: return false;
                    }
                    line[i] = (byte)x;
                }
                // PNG rows run from the top; texture rows from the bottom.
                int dst = (height - 1 - row) * width;
                for (int col = 0; col < width; col++)
                {
                    int p = col * channels;
                    Color32 px;
                    switch (colorType)
                    {
                        case 0:
                            px = new Color32(line[p], line[p], line[p], 255);
                            break;
                        case 2:
                            px = new Color32(line[p], line[p + 1], line[p + 2], 255);
                            break;
                        case 3:
                            int idx = line[p];
                            byte alpha = paletteAlpha != null && idx < paletteAlpha.Length ? paletteAlpha[idx] : (byte)255;
                            px = new Color32(palette[idx * 3], palette[idx * 3 + 1], palette[idx * 3 + 2], alpha);
                            break;
                        case 4:
                            px = new Color32(line[p], line[p], line[p], line[p + 1]);
                            break;
                        default:
                            px = new Color32(line[p], line[p + 1], line[p + 2], line[p + 3]);
                            break;
                    }
                    pixels[dst + col] = px;
                }
                byte[] t = prev;
                prev = line;
                line = t;
            }
            tex.Resize(width, height);
            tex.pixels = pixels;
            return true;
        }

        private static int readInt(byte[] data, int pos)
        {
            return (data[pos] << 24) | (data[pos + 1] << 16) | (data[pos + 2] << 8) | data[pos + 3];
        }

        private static int paeth(int a, int b, int c)
        {
            int p = a + b - c;
            int pa = Math.Abs(p - a);
            int pb = Math.Abs(p - b);
            int pc = Math.Abs(p - c);
            if (pa <= pb && pa <= pc)
            {
                return a;
            }
            return pb <= pc ? b : c;
        }
    }
}
