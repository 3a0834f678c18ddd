using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityPlayer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The NPC, server dialog, quest and travel jobs, each from the program's start through the
    /// player program, against the server stand-in on the client's own port.
    /// </summary>
    public class NpcTests : IDisposable
    {
        private readonly Server server;

        public NpcTests()
        {
            this.server = new Server(Server.DEFAULT_PORT);
            this.server.Start();
        }

        public void Dispose()
        {
            Session_ME.gI().close();
            this.server.Stop();
        }

        /// <summary>
        /// A character of the account "player" standing at tile x of the start map's ground, logged
        /// in and in the world.
        /// </summary>
        private Engine enterWorldAt(string name, int tileX)
        {
            lock (this.server.world)
            {
                Assert.Null(this.server.world.createCharacter(this.server.world.account("player"), name, 1, out Character made));
                made.x = tileX * World.TILE + World.TILE / 2;
            }
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "npc-" + Guid.NewGuid()));
            GameMidlet.isStartGame = false;
            Session_ME.gI().close();
            Engine engine = new Engine();
            engine.Start();
            Play.click(engine, Play.waitForText(engine, Lang.daco_TK, 1200));
            engine.Run("type player");
            Play.click(engine, Play.waitForText(engine, Lang.password, 100));
            engine.Run("type secret");
            Play.click(engine, Play.waitForText(engine, Lang.ok, 100));
            Play.click(engine, Play.waitForText(engine, "player", 100));
            Assert.True(Play.waitForScreen(engine, GameCanvas.selectCharScr, 600));
            string choose = Play.waitForText(engine, Lang.choose, 100);
            if (choose != null) { Play.click(engine, choose); } else { GlobalService.gI().selectChar(this.character(name).id); } // TEMP until main's select screen lands
            Assert.True(Play.waitForScreen(engine, GameCanvas.game, 600));
            // The data check's waiting dialog closes once the tables are up to date.
            for (int i = 0; i < 600 && GameCanvas.currentDialog != null; i++)
            {
                engine.Frame();
            }
            Assert.Null(GameCanvas.currentDialog);
            return engine;
        }

        private Character character(string name)
        {
            lock (this.server.world)
            {
                return this.server.world.account("player").characters.Find(c => c.name == name);
            }
        }

        /// <summary>
        /// Taps the NPC (below its name; a first tap may only focus it) until its menu opens.
        /// </summary>
        private static void talkTo(Engine engine, string npc)
        {
            for (int i = 0; i < 3 && !GameCanvas.menu.isShowMenu; i++)
            {
                string[] at = Play.waitForText(engine, npc, 200).Split(' ');
                engine.Run("click " + (int.Parse(at[0]) + 40) + " " + (int.Parse(at[1]) + 50));
                for (int f = 0; f < 60 && !GameCanvas.menu.isShowMenu; f++)
                {
                    engine.Frame();
                }
            }
            Assert.True(GameCanvas.menu.isShowMenu, engine.Run("screen") + " player " + GameScreen.player.x + " focus " + GameScreen.objFocus?.name + " " + GameScreen.objFocus?.x);
        }

        /// <summary>
        /// Talks to the elder and picks the notice board's entry.
        /// </summary>
        private static void board(Engine engine, string entry)
        {
            talkTo(engine, "Elder Bao");
            Play.click(engine, Play.waitForText(engine, "Notice board", 100));
            Play.click(engine, Play.waitForText(engine, entry, 200));
        }

        [Fact]
        public void TalkingToTheNpcOpensItsMenuAndThePickGoesToTheServer()
        {
            Engine engine = this.enterWorldAt("talker", 19);
            talkTo(engine, "Elder Bao");
            foreach (string entry in new[] { "Shop", "Chest", "Split", "Enhance", "Repair", "Quests", "Notice board" })
            {
                Assert.NotNull(Play.find(engine, entry));
            }
            Play.click(engine, Play.find(engine, "Notice board"));
            // The server answers the pick with the board's own menu.
            Assert.NotNull(Play.waitForText(engine, "Letter", 200));
            Assert.True(GameCanvas.menu.isShowMenu);
        }

        [Fact]
        public void TheServersDialogsShowAndTheirAnswersChangeTheCharacter()
        {
            Engine engine = this.enterWorldAt("reader", 19);
            int coin = this.character("reader").coin;
            // -9: a closable dialog whose button answers.
            board(engine, "Letter");
            Play.click(engine, Play.waitForText(engine, "Take it", 200));
            Assert.NotNull(Play.waitForText(engine, "You take 100 coins.", 200));
            Assert.Equal(coin + 100, this.character("reader").coin);
            // -117: the form's text goes back.
            board(engine, "Motto");
            Assert.NotNull(Play.waitForText(engine, "Your motto", 200));
            engine.Run("type onward");
            Play.click(engine, Play.waitForText(engine, Lang.ok, 100));
            for (int i = 0; i < 200 && GameCanvas.subDialog != null; i++)
            {
                engine.Frame();
            }
            Assert.Null(GameCanvas.subDialog);
            Assert.Equal("onward", this.character("reader").motto);
            // -120 type 6: the OK/Cancel popup.
            board(engine, "Guard");
            Assert.NotNull(Play.waitForText(engine, "Join the village guard?", 200));
            // Its OK is the 24-pixel button at the top right corner, once the popup has slid in.
            engine.Run("wait 20");
            engine.Run("click " + (MotherCanvas.w - 13) * 2 + " 24");
            for (int i = 0; i < 200 && !this.character("reader").guard; i++)
            {
                engine.Frame();
            }
            Assert.True(this.character("reader").guard);
        }
    }
}
