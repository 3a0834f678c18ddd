using System;
using System.IO;
using GameServer;
using UnityPlayer;
using Xunit;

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
        /// "x y" in screen pixels (its last drawing when last is set), or null.
        /// </summary>
        public static string waitForText(Engine engine, string text, int maxFrames, bool last = false)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                engine.Frame();
                string at = Play.find(engine, text, last);
                if (at != null)
                {
                    return at;
                }
            }
            return null;
        }

        /// <summary>
        /// "x y" of the text in the last frame drawn (its last drawing when last is set: buttons
        /// are drawn twice, their shadow first), or null.
        /// </summary>
        public static string find(Engine engine, string text, bool last = false)
        {
            string found = null;
            foreach (string line in engine.Run("screen").Split('\n'))
            {
                string[] parts = line.TrimEnd('\r').Split(' ', 3);
                if (parts.Length == 3 && parts[2] == text)
                {
                    found = parts[0] + " " + parts[1];
                    if (!last)
                    {
                        break;
                    }
                }
            }
            return found;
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
    

        /// <summary>
        /// Clicks the text once it shows (its last drawing when last is set), then lets two frames
        /// pass.
        /// </summary>
        public static void clickText(Engine engine, string text, bool last = false)
        {
            string at = Play.waitForText(engine, text, 100, last);
            Assert.True(at != null, "no \"" + text + "\" on the screen");
            Play.click(engine, at);
        }

        /// <summary>
        /// Runs frames until done, at most maxFrames of them; whether it is done.
        /// </summary>
        public static bool until(Engine engine, Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames && !done(); i++)
            {
                engine.Frame();
            }
            return done();
        }

        /// <summary>
        /// Taps a point given in game pixels (the screen is at zoom 2), then lets three frames pass.
        /// </summary>
        public static void tapAt(Engine engine, int x, int y)
        {
            engine.Run("click " + x * 2 + " " + y * 2);
            engine.Run("wait 3");
        }

        /// <summary>
        /// Taps the close button at the tabs' top right corner, back to the map.
        /// </summary>
        public static void closeTabs(Engine engine)
        {
            Play.tapAt(engine, MainTab.cmdClose.xCmd + 5, MainTab.cmdClose.yCmd + 5);
            Assert.True(Play.until(engine, () => GameCanvas.currentScreen == GameCanvas.game, 20));
        }

        /// <summary>
        /// From the login screen (waiting for the program's start): "have an account", the name (the form opens on it), the
        /// password, Ok, then the button that now carries the name.
        /// </summary>
        public static void logIn(Engine engine, string user, string password)
        {
            Play.click(engine, Play.waitForText(engine, Lang.daco_TK, 1200));
            engine.Run("type " + user);
            Play.clickText(engine, Lang.password);
            engine.Run("type " + password);
            Play.clickText(engine, Lang.ok);
            Play.clickText(engine, user);
        }

        /// <summary>
        /// Logs in from the login screen, chooses the account's first character from the list and
        /// waits for the map.
        /// </summary>
        public static void enterWorld(Engine engine, string user, string password)
        {
            Play.logIn(engine, user, password);
            Play.click(engine, Play.waitForText(engine, Lang.choose, 600));
            Assert.True(Play.waitForScreen(engine, GameCanvas.game, 600));
        }

        /// <summary>
        /// Opens the in-game menu with its HUD button and picks the entry by keys, counting
        /// the rows shown before it (registering only for a guest, the clan in one, dismount
        /// mounted).
        /// </summary>
        public static void menu(Engine engine, string entry)
        {
            Play.click(engine, "10 54");
            Assert.True(Play.until(engine, () => GameCanvas.subDialog == GameCanvas.quickmenu && GameCanvas.quickmenu.xEff == 0, 40));
            int index = Array.IndexOf(Lang.mQuickMenu, entry);
            int row = 0;
            for (int i = 0; i < index; i++)
            {
                if ((i != 0 || LoginScreen.typeAcc == LoginScreen.typeACC_ao) && (i != 8 || GameScreen.player.clan != null) && (i != 15 || GameScreen.player.isMount))
                {
                    row++;
                }
            }
            for (int i = 0; i < row; i++)
            {
                engine.Run("key DownArrow");
            }
            engine.Run("key Return");
            engine.Run("wait 10");
        }

        /// <summary>
        /// Runs the body with a server of the test's own on the client's port, then closes the
        /// client's connection and stops the server.
        /// </summary>
        public static void withServer(Action<Server> body)
        {
            Server server = new Server(Server.DEFAULT_PORT);
            server.Start();
            try
            {
                body(server);
            }
            finally
            {
                Session_ME.gI().close();
                server.Stop();
            }
        }
    }
}
