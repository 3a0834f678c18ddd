// Stands in for the Unity engine's Event (not the engine): the GUI event that OnGUI is handling.
namespace UnityEngine
{
    public class Event
    {
        /// <summary>
        /// The event being handled. The player program sets it before each OnGUI call.
        /// </summary>
        public static Event current { get; set; }

        public EventType type { get; set; }

        public KeyCode keyCode { get; set; }

        /// <summary>
        /// The character a key-down types, '\0' for none.
        /// </summary>
        public char character { get; set; }

        /// <summary>
        /// In screen pixels, from the top left corner.
        /// </summary>
        public Vector2 mousePosition { get; set; }

        /// <summary>
        /// The mouse button: 0 left, 1 right, 2 middle.
        /// </summary>
        public int button { get; set; }
    }
}
