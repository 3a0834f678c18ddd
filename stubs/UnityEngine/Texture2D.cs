// Stands in for the Unity engine's Texture2D (not the engine): an RGBA image kept in memory. Pixel
// (0, 0) is the bottom-left corner, as in Unity.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        internal Color32[] pixels;

        public Texture2D(int width, int height)
        {
            this.Resize(width, height);
        }

        internal void Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            this.pixels = new Color32[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            this.pixels[y * this.width + x] = color;
        }

        /// <summary>
        /// Sets every pixel, row by row from the bottom; colors holds width * height values.
        /// </summary>
        public void SetPixels(Color[] colors)
        {
            for (int i = 0; i < this.pixels.Length; i++)
            {
                this.pixels[i] = colors[i];
            }
        }

        /// <summary>
        /// Uploads the pixels to the graphics card in the engine; here the pixels are already the
        /// texture.
        /// </summary>
        public void Apply()
        {
        }
    }
}
