using UnityEngine;

namespace java.io
{
    /// <summary>
    /// Reads numbers big-endian and strings in Java's modified UTF-8, as Java's DataInputStream
    /// does. Reading past the end throws System.IO.EndOfStreamException.
    /// </summary>
    public class DataInputStream
    {
        private readonly ByteArrayInputStream input;

        public DataInputStream(ByteArrayInputStream input)
        {
            this.input = input;
        }

        /// <summary>
        /// Opens a bundled file through Resources.Load&lt;TextAsset&gt;(path) (the path without its
        /// extension). Null when there is no such resource.
        /// </summary>
        public static DataInputStream getResourceAsStream(string path)
        {
            TextAsset asset = Resources.Load<TextAsset>(path);
            if (asset == null)
            {
                return null;
            }
            byte[] bytes = asset.bytes;
            sbyte[] data = new sbyte[bytes.Length];
            System.Buffer.BlockCopy(bytes, 0, data, 0, bytes.Length);
            return new DataInputStream(new ByteArrayInputStream(data));
        }

        /// <summary>
        /// The next byte as 0..255, or -1 at the end.
        /// </summary>
        public int read()
        {
            return this.input.read();
        }

        /// <summary>
        /// Fills as much of b as the stream still holds and returns the count, or -1 at the end.
        /// </summary>
        public int read(ref sbyte[] b)
        {
            return this.input.read(b, 0, b.Length);
        }

        public int available()
        {
            return this.input.available();
        }

        public void close()
        {
            this.input.close();
        }

        public sbyte readByte()
        {
            return (sbyte)this.next();
        }

        public int readUnsignedByte()
        {
            return this.next();
        }

        public bool readBoolean()
        {
            return this.next() != 0;
        }

        public short readShort()
        {
            int hi = this.next();
            return (short)((hi << 8) | this.next());
        }

        public int readInt()
        {
            int v = 0;
            for (int i = 0; i < 4; i++)
            {
                v = (v << 8) | this.next();
            }
            return v;
        }

        public long readLong()
        {
            long v = 0L;
            for (int i = 0; i < 8; i++)
            {
                v = (v << 8) | (long)this.next();
            }
            return v;
        }

        /// <summary>
        /// Reads a 2-byte length, then that many bytes of modified UTF-8 (see
        /// DataOutputStream.writeUTF). Throws System.FormatException on a malformed sequence.
        /// </summary>
        public string readUTF()
        {
            int hi = this.next();
            int len = (hi << 8) | this.next();
            System.Text.StringBuilder sb = new System.Text.StringBuilder(len);
            int i = 0;
            while (i < len)
            {
                int a = this.next();
                i++;
                if (a < 0x80)
                {
                    sb.Append((char)a);
                }
                else if ((a & 0xE0) == 0xC0 && i + 1 <= len)
                {
                    int b = this.nextContinuation();
                    i++;
                    sb.Append((char)(((a & 0x1F) << 6) | b));
                }
                else if ((a & 0xF0) == 0xE0 && i + 2 <= len)
                {
                    int b = this.nextContinuation();
                    int c = this.nextContinuation();
                    i += 2;
                    sb.Append((char)(((a & 0x0F) << 12) | (b << 6) | c));
                }
                else
                {
                    throw new System.FormatException("malformed input around byte " + (i - 1));
                }
            }
            return sb.ToString();
        }

        private int next()
        {
            int b = this.input.read();
            if (b < 0)
            {
                throw new System.IO.EndOfStreamException();
            }
            return b;
        }

        /// <summary>
        /// The low 6 bits of a 10xxxxxx byte.
        /// </summary>
        private int nextContinuation()
        {
            int b = this.next();
            if ((b & 0xC0) != 0x80)
            {
                throw new System.FormatException("malformed input: bad continuation byte");
            }
            return b & 0x3F;
        }
    }
}
