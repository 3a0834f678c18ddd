// Stands in for the Unity engine's ImageConversion (not the engine): sizes a texture as the PNG data
// says. Its pixels are not decoded: nothing reads them, only the size.
namespace UnityEngine
{
    public static class ImageConversion
    {
        /// <summary>
        /// Gives the texture the image's size (from the PNG header); false, and the texture
        /// unchanged, when data is not a PNG.
        /// </summary>
        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
            if (data.Length < 24 || System.Text.Encoding.ASCII.GetString(data, 12, 4) != "IHDR")
            {
                return false;
            }
            for (int i = 0; i < signature.Length; i++)
            {
                if (data[i] != signature[i])
                {
                    return false;
                }
            }
            int width = ImageConversion.readInt(data, 16);
            int height = ImageConversion.readInt(data, 20);
            if (width <= 0 || height <= 0)
            {
                return false;
            }
            tex.Resize(width, height);
            return true;
        }

        private static int readInt(byte[] data, int pos)
        {
            return (data[pos] << 24) | (data[pos + 1] << 16) | (data[pos + 2] << 8) | data[pos + 3];
        }
    }
}
