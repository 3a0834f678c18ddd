// Stands in for the Unity engine's Screen (not the engine): the size of the game window in pixels.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 800;

        public static int height { get; private set; } = 480;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
