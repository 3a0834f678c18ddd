// Stands in for the Unity engine's UnityEngine.LocationInfo (not the engine): a position in
// degrees, 0 until set.
namespace UnityEngine
{
    public struct LocationInfo
    {
        /// <summary>
        /// Degrees north.
        /// </summary>
        public float latitude { get; set; }

        /// <summary>
        /// Degrees east.
        /// </summary>
        public float longitude { get; set; }
    }
}
