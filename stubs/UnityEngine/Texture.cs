// Stands in for the Unity engine's Texture and FilterMode (not the engine): the base of images the
// GUI draws.
namespace UnityEngine
{
    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }

        public virtual int height { get; set; }

        public FilterMode filterMode = FilterMode.Bilinear;
    }
}
