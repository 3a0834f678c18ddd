// Stands in for the Unity engine's GameObject (not the engine): a named holder of components.
namespace UnityEngine
{
    public class GameObject : Object
    {
        public GameObject()
        {
        }

        public GameObject(string name)
        {
            this.name = name;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            c.name = this.name;
            return c;
        }
    }
}
