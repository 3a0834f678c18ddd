// Stands in for the Unity engine's UnityEngine.Application (not the engine): the data folder,
// the frame rate setting, opening links and quitting.
using System;
using System.IO;

namespace UnityEngine
{
    public class Application
    {
        /// <summary>
        /// Raised by Quit; the player program ends when it hears it.
        /// </summary>
        public static event Action quitting;

        /// <summary>
        /// The frames per second the player aims for; -1 leaves it to the platform.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// A folder on this machine for data that outlives the program: the environment variable
        /// GAME_DATA_DIR when set, else ~/.local/share/game-client. It is created on first use.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                    dir = Path.Combine(home, ".local", "share", "game-client");
                }
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>
        /// This machine has no browser to hand the link to, so the link is logged.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }

        public static void Quit()
        {
            Application.quitting?.Invoke();
        }
    }
}
