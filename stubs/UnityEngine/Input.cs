// Stands in for the Unity engine's UnityEngine.Input (not the engine): the device's location
// service, the one part of it that src/ reads.
namespace UnityEngine
{
    public static class Input
    {
        public static LocationService location { get; } = new LocationService();
    }
}
