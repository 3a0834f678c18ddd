namespace java.io
{
    /// <summary>
    /// Writes numbers big-endian and strings in Java's modified UTF-8, as Java's DataOutputStream
    /// does.
    /// </summary>
    public class DataOutputStream
    {
        private ByteArrayOutputStream output;

        public DataOutputStream(ByteArrayOutputStream output)
        {
            this.output = output;
        }

        /// <summary>
        /// Writes the low 8 bits of v.
        /// </summary>
        public void writeByte(int v)
        {
            this.output.write(v);
        }

        public void writeBoolean(bool v)
        {
            this.output.write(v ? 1 : 0);
        }

        /// <summary>
        /// Writes the low 16 bits of v, high byte first.
        /// </summary>
        public void writeShort(int v)
        {
            this.output.write(v >> 8);
            this.output.write(v);
        }

        public void writeInt(int v)
        {
            this.output.write(v >> 24);
            this.output.write(v >> 16);
            this.output.write(v >> 8);
            this.output.write(v);
        }

        /// <summary>
        /// Writes the encoded length as 2 bytes, then the string in modified UTF-8: U+0001..U+007F
        /// take one byte, U+0000 and U+0080..U+07FF two, the rest three (each UTF-16 unit on its
        /// own). Throws System.FormatException when the encoding is longer than 65535 bytes.
        /// </summary>
        public void writeUTF(string str)
        {
            int len = 0;
            foreach (char c in str)
            {
                len += (c >= 0x0001 && c <= 0x007F) ? 1 : (c <= 0x07FF ? 2 : 3);
            }
            if (len > 65535)
            {
                throw new System.FormatException("encoded string too long: " + len + " bytes");
            }
            this.writeShort(len);
            foreach (char c in str)
            {
                if (c >= 0x0001 && c <= 0x007F)
                {
                    this.output.write(c);
                }
                else if (c <= 0x07FF)
                {
                    this.output.write(0xC0 | (c >> 6));
                    this.output.write(0x80 | (c & 0x3F));
                }
                else
                {
                    this.output.write(0xE0 | (c >> 12));
                    this.output.write(0x80 | ((c >> 6) & 0x3F));
                    this.output.write(0x80 | (c & 0x3F));
                }
            }
        }

        /// <summary>
        /// Lets go of the underlying stream; what it holds stays readable through it.
        /// </summary>
        public void close()
        {
            this.output = null;
        }
    }
}
