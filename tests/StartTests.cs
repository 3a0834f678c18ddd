using System;
using System.IO;
using UnityPlayer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The program's start, through Main and the player program's frame loop.
    /// </summary>
    [Collection("Game")]
    public class StartTests
    {
        /// <summary>
        /// Runs frames until the last frame drew the text, at most maxFrames of them; returns its
        /// "x y" in screen pixels, or null.
        /// </summary>
        private static string waitForText(Engine engine, string text, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                engine.Frame();
                foreach (string line in engine.Run("screen").Split('\n'))
                {
                    string[] parts = line.TrimEnd('\r').Split(' ', 3);
                    if (parts.Length == 3 && parts[2] == text)
                    {
                        return parts[0] + " " + parts[1];
                    }
                }
            }
            return null;
        }

        [Fact]
        public void WithNoServerTheRetryOfTheConnectionDialogOpensTheLoginScreen()
        {
            // No server listens on the client's port here; the records go to a folder of the test's own.
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid()));
            Engine engine = new Engine();
            engine.Start();
            Assert.NotNull(waitForText(engine, Lang.connectfail.Split('\n')[0], 600));
            string retry = waitForText(engine, Lang.again, 10);
            Assert.NotNull(retry);
            engine.Run("click " + retry);
            for (int i = 0; i < 600 && GameCanvas.currentScreen != GameCanvas.loginScr; i++)
            {
                engine.Frame();
            }
            Assert.Same(GameCanvas.loginScr, GameCanvas.currentScreen);
            engine.Frame();
            string screen = engine.Run("screen");
            Assert.Contains(Lang.daco_TK, screen);
            Assert.Contains(Lang.choimoi, screen);
        }
    }
}
