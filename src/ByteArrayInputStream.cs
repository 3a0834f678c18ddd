namespace java.io
{
    /// <summary>
    /// Reads the bytes of an sbyte array in order, as Java's ByteArrayInputStream does.
    /// </summary>
    public class ByteArrayInputStream
    {
        private sbyte[] buf;

        private int pos;

        public ByteArrayInputStream(sbyte[] buf)
        {
            this.buf = buf;
            this.pos = 0;
        }

        /// <summary>
        /// The next byte as 0..255, or -1 at the end.
        /// </summary>
        public int read()
        {
            if (this.pos >= this.buf.Length)
            {
                return -1;
            }
            return this.buf[this.pos++] & 0xFF;
        }

        /// <summary>
        /// Copies up to len bytes into b at off and returns how many it copied, or -1 at the end.
        /// </summary>
        public int read(sbyte[] b, int off, int len)
        {
            if (len == 0)
            {
                return 0;
            }
            int n = System.Math.Min(len, this.available());
            if (n <= 0)
            {
                return -1;
            }
            System.Array.Copy(this.buf, this.pos, b, off, n);
            this.pos += n;
            return n;
        }

        public int available()
        {
            return this.buf.Length - this.pos;
        }

        /// <summary>
        /// Drops the buffer; later reads find the end.
        /// </summary>
        public void close()
        {
            this.buf = new sbyte[0];
            this.pos = 0;
        }
    }
}
