// Stands in for the Unity engine's GUIContent (not the engine): what a GUI element shows.
namespace UnityEngine
{
    public class GUIContent
    {
        public string text;

        public GUIContent(string text)
        {
            this.text = text;
        }
    }
}
