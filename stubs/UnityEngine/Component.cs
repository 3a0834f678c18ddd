// Stands in for the Unity engine's Component, Behaviour and MonoBehaviour (not the engine): a part
// attached to a GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }
}
