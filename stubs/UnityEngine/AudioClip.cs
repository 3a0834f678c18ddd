// Stands in for the Unity engine's AudioClip (not the engine): a sound from the resources folder.
// Nothing is decoded.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip(string name)
        {
            this.name = name;
        }
    }
}
