// Stands in for the Unity engine's UnityEngine.Time (not the engine): the player program moves the
// clock forward one frame at a time through Advance.
namespace UnityEngine
{
    public class Time
    {
        /// <summary>
        /// Seconds since the start, as of the current frame.
        /// </summary>
        public static float time { get; private set; }

        /// <summary>
        /// Stand-in only: begins the next frame, seconds after the last one.
        /// </summary>
        public static void Advance(float seconds)
        {
            Time.time += seconds;
        }
    }
}
