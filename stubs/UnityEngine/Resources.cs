// Stands in for the Unity engine's Resources (not the engine): loads assets from the "Resources"
// folder beside the running program. A path names a file without its extension, as in Unity, e.g.
// "res/interface/tab_0" finds Resources/res/interface/tab_0.png. Missing files give null.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly string[] imageExtensions = { ".png" };

        private static readonly string[] audioExtensions = { ".wav", ".ogg", ".mp3" };

        /// <summary>
        /// The asset at path: a Texture2D for a PNG file, an AudioClip for a sound file, a
        /// TextAsset otherwise.
        /// </summary>
        public static Object Load(string path)
        {
            foreach (string file in Resources.find(path))
            {
                string ext = Path.GetExtension(file).ToLowerInvariant();
                Type type = Array.IndexOf(Resources.imageExtensions, ext) >= 0 ? typeof(Texture2D)
                    : Array.IndexOf(Resources.audioExtensions, ext) >= 0 ? typeof(AudioClip) : typeof(TextAsset);
                Object asset = Resources.create(file, type);
                if (asset != null)
                {
                    return asset;
                }
            }
            return null;
        }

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
                asset = new AudioClip(name, data);
            }
            if (asset != null)
            {
                asset.name = name;
            }
            return asset;
        }
    }
}
