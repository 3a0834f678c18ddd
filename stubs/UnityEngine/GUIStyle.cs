// Stands in for the Unity engine's GUIStyle and GUIStyleState (not the engine): how a label's text
// looks. Text is measured with a fixed advance of half the font size (rounded up) per character and
// a line height of five quarters of it (rounded down); font size 0 means the default, 13. So widths
// are the same on every machine.
using System;

namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;

        public FontStyle fontStyle;

        public GUIStyleState normal = new GUIStyleState();

        /// <summary>
        /// Height of one line of text.
        /// </summary>
        public float lineHeight
        {
            get { return this.size() * 5 / 4; }
        }

        public Vector2 CalcSize(GUIContent content)
        {
            int size = this.size();
            string[] lines = (content.text ?? string.Empty).Split('\n');
            int longest = 0;
            foreach (string line in lines)
            {
                longest = Math.Max(longest, line.Length);
            }
            return new Vector2(longest * ((size + 1) / 2), lines.Length * this.lineHeight);
        }

        private int size()
        {
            return this.fontSize > 0 ? this.fontSize : 13;
        }
    }
}
