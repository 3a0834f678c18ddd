// Stands in for the Unity engine's Rect (not the engine): a rectangle from its top-left corner in
// GUI space, where y grows downwards.
namespace UnityEngine
{
    public struct Rect
    {
        public float x;

        public float y;

        public float width;

        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public float xMax
        {
            get { return this.x + this.width; }
        }

        public float yMax
        {
            get { return this.y + this.height; }
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", this.x, this.y, this.width, this.height);
        }
    }
}
