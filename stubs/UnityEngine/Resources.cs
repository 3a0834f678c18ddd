// Stands in for the Unity engine's Resources (not the engine): loads assets from the "Resources"
// folder beside the running program. A path names a file without its extension, as in Unity, e.g.
// "res/interface/tab_0" finds Resources/res/interface/tab_0.png. Missing files give null.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>
        /// The asset at path as a T (Texture2D, TextAsset or AudioClip); null when no file there
        /// makes one.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            foreach (string file in Resources.find(path))
            {
                T asset = Resources.create(file, typeof(T)) as T;
                if (asset != null)
                {
                    return asset;
                }
            }
            return null;
        }

        private static string[] find(string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path.TrimStart('/'));
            string dir = Path.GetDirectoryName(full);
            string stem = Path.GetFileName(full);
            if (stem.Length == 0 || !Directory.Exists(dir))
            {
                return new string[0];
            }
            string[] files = Directory.GetFiles(dir, stem + "*");
            Array.Sort(files, StringComparer.Ordinal);
            return Array.FindAll(files, f => Path.GetFileNameWithoutExtension(f) == stem || Path.GetFileName(f) == stem);
        }

        private static Object create(string file, Type type)
        {
            byte[] data = File.ReadAllBytes(file);
            string name = Path.GetFileNameWithoutExtension(file);
            Object asset = null;
            if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                Texture2D tex = new Texture2D(2, 2);
                if (tex.LoadImage(data))
                {
                    asset = tex;
                }
            }
            else if (type == typeof(TextAsset))
            {
                asset = new TextAsset(data);
            }
            else if (type == typeof(AudioClip))
            {
                asset = new AudioClip(name);
            }
            if (asset != null)
            {
                asset.name = name;
            }
            return asset;
        }
    }
}
