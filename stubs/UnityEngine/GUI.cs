// Stands in for the Unity engine's immediate-mode GUI (not the engine): it renders nothing and adds
// each drawn texture and label to DrawRecord, with its rectangle moved by the open groups, cut to
// the innermost group, then mapped through GUI.matrix to screen pixels.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        private struct Group
        {
            public float x;

            public float y;

            public Rect clip;
        }

        private static readonly Stack<Group> groups = new Stack<Group>();

        /// <summary>
        /// Tint applied to everything drawn afterwards.
        /// </summary>
        public static Color color = Color.white;

        public static Matrix4x4 matrix = Matrix4x4.identity;

        /// <summary>
        /// Starts a group: later positions are relative to position's corner and drawing is cut to
        /// it, until the matching EndGroup.
        /// </summary>
        public static void BeginGroup(Rect position)
        {
            Vector2 origin = GUI.origin();
            Rect r = new Rect(origin.x + position.x, origin.y + position.y, position.width, position.height);
            Group g = new Group();
            g.x = r.x;
            g.y = r.y;
            g.clip = GUI.groups.Count > 0 ? GUI.intersect(GUI.groups.Peek().clip, r) : r;
            GUI.groups.Push(g);
        }

        public static void EndGroup()
        {
            GUI.groups.Pop();
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            GUI.record(position, image, null);
        }

        /// <summary>
        /// Draws the part texCoords of image (0..1 from the bottom-left; a negative width or height
        /// flips it) stretched over position.
        /// </summary>
        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
        {
            GUI.record(position, image, null);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            GUI.record(position, null, text);
        }

        internal static void reset()
        {
            GUI.groups.Clear();
            GUI.matrix = Matrix4x4.identity;
            GUI.color = Color.white;
        }

        /// <summary>
        /// Top-left corner of the innermost group in GUI space.
        /// </summary>
        internal static Vector2 origin()
        {
            return GUI.groups.Count > 0 ? new Vector2(GUI.groups.Peek().x, GUI.groups.Peek().y) : new Vector2(0f, 0f);
        }

        private static void record(Rect position, Texture texture, string text)
        {
            Vector2 origin = GUI.origin();
            Rect r = new Rect(origin.x + position.x, origin.y + position.y, position.width, position.height);
            if (GUI.groups.Count > 0)
            {
                r = GUI.intersect(GUI.groups.Peek().clip, r);
            }
            if (r.width <= 0f || r.height <= 0f)
            {
                return;
            }
            float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
            for (int i = 0; i < 4; i++)
            {
                Vector3 p = GUI.matrix.MultiplyPoint3x4(new Vector3((i & 1) == 0 ? r.x : r.xMax, (i & 2) == 0 ? r.y : r.yMax, 0f));
                x0 = Math.Min(x0, p.x);
                y0 = Math.Min(y0, p.y);
                x1 = Math.Max(x1, p.x);
                y1 = Math.Max(y1, p.y);
            }
            DrawRecord.Entry e = new DrawRecord.Entry();
            e.texture = texture;
            e.text = text;
            // Turned rectangles carry float noise; three decimals keep records the same everywhere.
            e.rect = new Rect(GUI.round(x0), GUI.round(y0), GUI.round(x1 - x0), GUI.round(y1 - y0));
            DrawRecord.entries.Add(e);
        }

        private static float round(float v)
        {
            return (float)Math.Round(v, 3) + 0f;
        }

        private static Rect intersect(Rect a, Rect b)
        {
            float x = Math.Max(a.x, b.x);
            float y = Math.Max(a.y, b.y);
            return new Rect(x, y, Math.Min(a.xMax, b.xMax) - x, Math.Min(a.yMax, b.yMax) - y);
        }
    }
}
