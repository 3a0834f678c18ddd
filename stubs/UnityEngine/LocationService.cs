// Stands in for the Unity engine's UnityEngine.LocationService (not the engine): the last known
// position, which nothing on this machine measures. The player program or a test may set it.
namespace UnityEngine
{
    public class LocationService
    {
        public LocationInfo lastData { get; set; }
    }
}
