// Stands in for the Unity engine's GameObject (not the engine): a named holder of components.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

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
            this.components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in this.components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return null;
        }
    }
}
