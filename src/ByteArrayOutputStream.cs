using System.Collections.Generic;

namespace java.io
{
    /// <summary>
    /// Collects written bytes in memory, as Java's ByteArrayOutputStream does.
    /// </summary>
    public class ByteArrayOutputStream
    {
        private readonly List<sbyte> buf = new List<sbyte>();

        /// <summary>
        /// Appends the low 8 bits of b.
        /// </summary>
        public void write(int b)
        {
            this.buf.Add((sbyte)b);
        }

        /// <summary>
        /// A copy of everything written so far.
        /// </summary>
        public sbyte[] toByteArray()
        {
            return this.buf.ToArray();
        }
    }
}
