// Stands in for the Unity engine's Screen (not the engine): the size of the game window in pixels.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; } = 800;

        public static int height { get; } = 480;
    }
}
