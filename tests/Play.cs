using System;
using System.IO;
using UnityPlayer;

namespace Tests
{
    /// <summary>
    /// Starts the program as the player program does and runs its frames until something shows.
    /// </summary>
    public static class Play
    {
        /// <summary>
        /// Starts the program, with records in a folder of its own. It starts once in a load
        /// context: a test that starts it runs through Fresh.run.
        /// </summary>
        public static Engine start(string name)
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid()));
            Engine engine = new Engine();
            engine.Start();
            return engine;
        }

        /// <summary>
        /// Runs frames until the last frame drew the text, at most maxFrames of them; returns its
        /// "x y" in screen pixels, or null.
        /// </summary>
        public static string waitForText(Engine engine, string text, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                engine.Frame();
                string at = Play.find(engine, text);
                if (at != null)
                {
                    return at;
                }
            }
            return null;
        }

        /// <summary>
        /// "x y" of the text in the last frame drawn, or null.
        /// </summary>
        public static string find(Engine engine, string text)
        {
            foreach (string line in engine.Run("screen").Split('\n'))
            {
                string[] parts = line.TrimEnd('\r').Split(' ', 3);
                if (parts.Length == 3 && parts[2] == text)
                {
                    return parts[0] + " " + parts[1];
                }
            }
            return null;
        }

        /// <summary>
        /// Runs frames until the screen is the current one, at most maxFrames of them.
        /// </summary>
        public static bool waitForScreen(Engine engine, MainScreen screen, int maxFrames)
        {
            for (int i = 0; i < maxFrames && GameCanvas.currentScreen != screen; i++)
            {
                engine.Frame();
            }
            return GameCanvas.currentScreen == screen;
        }

        /// <summary>
        /// Clicks a little inside the text found at "x y" (its top left corner), then lets two
        /// frames pass so that what follows lands where the click went.
        /// </summary>
        public static void click(Engine engine, string at)
        {
            string[] xy = at.Split(' ');
            engine.Run("click " + (int.Parse(xy[0]) + 4) + " " + (int.Parse(xy[1]) + 4));
            engine.Run("wait 2");
        }
    }
}
