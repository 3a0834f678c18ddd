// Stands in for the Unity engine's TextAsset (not the engine): a data file from the resources
// folder.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] data;

        internal TextAsset(byte[] data)
        {
            this.data = data;
        }

        public byte[] bytes
        {
            get { return this.data; }
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(this.data); }
        }
    }
}
