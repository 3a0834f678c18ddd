// Stands in for the device's location service (not the Unity engine): the last known position,
// which nothing on this machine measures. The player program or a test may set it.
namespace UnityEngine
{
    public class Location
    {
        /// <summary>
        /// Degrees north; 0 until set.
        /// </summary>
        public static float latitude;

        /// <summary>
        /// Degrees east; 0 until set.
        /// </summary>
        public static float longitude;
    }
}
