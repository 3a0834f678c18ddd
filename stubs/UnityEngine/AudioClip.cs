// Stands in for the Unity engine's AudioClip (not the engine): a sound from the resources folder.
// Nothing is decoded; the length is read from a WAV header and is 0 for other files.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>
        /// Length in seconds.
        /// </summary>
        public float length { get; private set; }

        internal AudioClip(string name, byte[] data)
        {
            this.name = name;
            this.length = AudioClip.wavLength(data);
        }

        private static float wavLength(byte[] d)
        {
            if (d.Length < 12 || System.Text.Encoding.ASCII.GetString(d, 0, 4) != "RIFF" || System.Text.Encoding.ASCII.GetString(d, 8, 4) != "WAVE")
            {
                return 0f;
            }
            int byteRate = 0;
            int pos = 12;
            while (pos + 8 <= d.Length)
            {
                string id = System.Text.Encoding.ASCII.GetString(d, pos, 4);
                int size = System.BitConverter.ToInt32(d, pos + 4);
                if (id == "fmt ")
                {
                    byteRate = System.BitConverter.ToInt32(d, pos + 16);
                }
                else if (id == "data")
                {
                    return byteRate > 0 ? (float)size / byteRate : 0f;
                }
                pos += 8 + size + (size & 1);
            }
            return 0f;
        }
    }
}
