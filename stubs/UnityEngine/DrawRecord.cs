// Belongs to the stand-in only, not to the Unity engine: since the stand-in renders nothing, every
// texture and text the GUI draws is recorded here with its rectangle in screen pixels, so that the
// player program can print what a frame showed.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class DrawRecord
    {
        public sealed class Entry
        {
            public string text;

            public Texture texture;

            public Rect rect;
        }

        /// <summary>
        /// What the current frame drew, in drawing order.
        /// </summary>
        public static List<Entry> entries = new List<Entry>();

        /// <summary>
        /// Clears the entries and, as the engine does when a GUI pass begins, the GUI's groups,
        /// matrix and colour.
        /// </summary>
        public static void NewFrame()
        {
            DrawRecord.entries.Clear();
            GUI.reset();
        }
    }
}
