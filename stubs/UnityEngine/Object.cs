// Stands in for the Unity engine's UnityEngine.Object (not the engine): the base of what the engine
// loads and creates.
namespace UnityEngine
{
    public class Object
    {
        public string name = string.Empty;

        public static implicit operator bool(Object obj)
        {
            return obj is not null;
        }
    }
}
