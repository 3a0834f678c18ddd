using System;
using System.Linq;
using GameServer;
using UnityPlayer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The server and account jobs, each from the program's start through the player program,
    /// against the server stand-in on the client's own port. Each body runs in a fresh copy of the
    /// program (Fresh.run) with a server of its own.
    /// </summary>
    public class AccountTests
    {
        [Fact]
        public void StartLoadsTheServersDataAndShowsTheLoginScreen()
        {
            Fresh.run(typeof(AccountTests), nameof(AccountTests.start));
        }

        [Fact]
        public void NewPlayRegistersATemporaryAccountLogsInAndOpensCharacterCreation()
        {
            Fresh.run(typeof(AccountTests), nameof(AccountTests.newPlay));
        }

        [Fact]
        public void AWrongPasswordGetsTheNoticeAndTheRightOneLogsIn()
        {
            Fresh.run(typeof(AccountTests), nameof(AccountTests.logInWithPassword));
        }

        [Fact]
        public void CreatingACharacterRunsTheCutSceneAndTheFightThenEntersTheWorld()
        {
            Fresh.run(typeof(AccountTests), nameof(AccountTests.createCharacter));
        }

        [Fact]
        public void SelectingACharacterFromTheListPlaysIt()
        {
            Fresh.run(typeof(AccountTests), nameof(AccountTests.selectCharacter));
        }

        [Fact]
        public void EnteringTheWorldShowsTheMapWithThePlayerTheNpcAndAMonster()
        {
            Fresh.run(typeof(AccountTests), nameof(AccountTests.enterWorld));
        }

        public static void start()
        {
            Play.withServer(server =>
            {
                Engine engine = AccountTests.startToLogin("account-start");
                Assert.Same(GameCanvas.loginScr, GameCanvas.currentScreen);
                Assert.NotNull(Play.find(engine, Lang.choimoi));
                // The tables came from the server: its monster templates, the cut scene's included.
                Assert.Equal(server.world.data.monsters.monsters.Count, MainObject.VecCatalogyMonSter.size());
                Assert.NotNull(MainMonster.getCatalogyMonster(9));
            });
        }

        public static void newPlay()
        {
            Play.withServer(server =>
            {
                Engine engine = AccountTests.startToLogin("account-newplay");
                Play.click(engine, Play.waitForText(engine, Lang.choimoi, 100));
                Assert.True(Play.waitForScreen(engine, GameCanvas.createCharScr, 600));
                lock (server.world)
                {
                    Account made = server.world.accounts.Single(a => a.temporary);
                    Assert.Equal(made.user, LoginScreen.username);
                    Assert.Empty(made.characters);
                }
            });
        }

        public static void logInWithPassword()
        {
            Play.withServer(server =>
            {
                Engine engine = AccountTests.startToLogin("account-login");
                Play.logIn(engine, "player", "wrong");
                Assert.NotNull(Play.waitForText(engine, "Wrong user name or password.", 300));
                Assert.Same(GameCanvas.loginScr, GameCanvas.currentScreen);
                // Close the notice, open the form again and put the right password in.
                Play.click(engine, Play.waitForText(engine, Lang.ok, 100));
                Play.click(engine, Play.waitForText(engine, Lang.doi_TK_khac, 100));
                Play.click(engine, Play.waitForText(engine, "*****", 100));
                for (int i = 0; i < 5; i++)
                {
                    engine.Run("key Backspace");
                }
                engine.Run("type secret");
                Play.click(engine, Play.waitForText(engine, Lang.ok, 100));
                Play.click(engine, Play.waitForText(engine, "player", 100));
                // The seed account has no character yet.
                Assert.True(Play.waitForScreen(engine, GameCanvas.createCharScr, 600));
            });
        }

        public static void createCharacter()
        {
            Play.withServer(server =>
            {
                Engine engine = AccountTests.startToLogin("account-create");
                Play.click(engine, Play.waitForText(engine, Lang.choimoi, 100));
                Assert.True(Play.waitForScreen(engine, GameCanvas.createCharScr, 600));
                Account account;
                lock (server.world)
                {
                    account = server.world.accounts.Single(a => a.temporary);
                }
                // The cut scene ends on the choice of a hero, one picked already: the right arrow
                // picks the next one, and Return chooses it and opens the name. (A click on the
                // button would also pick whichever hero stands under it, as the camera has it.)
                Assert.NotNull(Play.waitForText(engine, Lang.select, 3000));
                CreateChar scene = GameCanvas.createCharScr;
                int picked = (scene.selected_Char + 1) % CreateChar.other_Player.Length;
                engine.Run("key RightArrow");
                engine.Run("key Return");
                Assert.Equal(picked, scene.selected_Char);
                int cls = CreateChar.other_Player[picked].idClass;
                string done = Play.waitForText(engine, Lang.done, 300);
                Assert.NotNull(done);
                // An empty name sends nothing: no request, so no waiting notice.
                Play.click(engine, done);
                Assert.Null(GameCanvas.currentDialog);
                lock (server.world)
                {
                    Assert.Empty(account.characters);
                }
                // The click on Done left the name field: click into it, then type.
                Play.click(engine, (CreateChar.tfname.x * mGraphics.zoomLevel) + " " + (CreateChar.tfname.y * mGraphics.zoomLevel));
                engine.Run("type hero");
                Assert.NotNull(Play.find(engine, "hero"));
                Play.click(engine, done);
                for (int i = 0; i < 300 && AccountTests.count(server, account) == 0; i++)
                {
                    engine.Frame();
                }
                Character hero;
                lock (server.world)
                {
                    hero = account.characters.Single();
                }
                Assert.Equal("hero", hero.name);
                Assert.Equal(cls, hero.classId);
                // The scripted fight: the rival in focus strikes back but cannot win. Walk up to it
                // (the close-range heroes reach 30 px), then strike with the five skills in turn
                // until it falls; the story then takes over and opens the world.
                MainObject rival = null;
                string held = null;
                bool hud = false;
                for (int i = 0; i < 1000 && (rival == null || rival.hp > 0); i++)
                {
                    rival = GameScreen.objFocus ?? rival;
                    string toward = null;
                    if (rival != null && Math.Abs(rival.x - GameScreen.player.x) > 20)
                    {
                        toward = rival.x > GameScreen.player.x ? "RightArrow" : "LeftArrow";
                    }
                    if (held != toward)
                    {
                        if (held != null)
                        {
                            engine.Run("up " + held);
                        }
                        if (toward != null)
                        {
                            engine.Run("down " + toward);
                        }
                        held = toward;
                    }
                    engine.Run(rival != null && toward == null ? "key Alpha" + (1 + (i % 5)) : "wait 1");
                    hud |= UnityEngine.DrawRecord.entries.Exists(e => e.texture == AvMain.imgHpBar_0.image);
                }
                if (held != null)
                {
                    engine.Run("up " + held);
                }
                // The fight's HUD drew in full, its hp bar too, before the world's info came.
                Assert.True(hud);
                Assert.True(rival != null && rival.hp <= 0, "the fight stalled: player at " + GameScreen.player?.x + ", rival " + (rival == null ? "none" : rival.x + " hp " + rival.hp));
                Assert.True(Play.waitForScreen(engine, GameCanvas.game, 1500), "still on " + GameCanvas.currentScreen + " at step " + scene.step);
                Assert.NotNull(Play.waitForText(engine, "hero", 200));
                Assert.Same(hero, AccountTests.inWorld(server, "hero"));
                Assert.Equal(hero.x, GameScreen.player.x);
                Assert.Equal(hero.y, GameScreen.player.y);
            });
        }

        public static void selectCharacter()
        {
            Play.withServer(server =>
            {
                AccountTests.giveCharacter(server, "player", "alice", 3);
                Engine engine = AccountTests.startToLogin("account-select");
                Play.logIn(engine, "player", "secret");
                Assert.True(Play.waitForScreen(engine, GameCanvas.selectCharScr, 600));
                Assert.NotNull(Play.waitForText(engine, "alice", 100));
                Play.click(engine, Play.waitForText(engine, Lang.choose, 100));
                Assert.True(Play.waitForScreen(engine, GameCanvas.game, 600));
                Assert.NotNull(AccountTests.inWorld(server, "alice"));
                Assert.Equal("alice", GameScreen.player.name);
                // Out through the in-game menu's exit and its dialog, then in again: the login goes
                // out while the new connection opens, and still reaches the server. Whether the
                // socket opens before the login is sent is a race, so five rounds.
                for (int round = 0; round < 5; round++)
                {
                    Play.menu(engine, Lang.mQuickMenu[6]);
                    Play.click(engine, Play.waitForText(engine, Lang.exit, 100));
                    Assert.True(Play.waitForScreen(engine, GameCanvas.loginScr, 40));
                    Play.click(engine, Play.waitForText(engine, "player", 100));
                    Assert.True(Play.waitForScreen(engine, GameCanvas.selectCharScr, 200), "the login of round " + round + " was lost");
                    Play.click(engine, Play.waitForText(engine, Lang.choose, 100));
                    Assert.True(Play.waitForScreen(engine, GameCanvas.game, 600));
                    Assert.NotNull(AccountTests.inWorld(server, "alice"));
                }
            });
        }

        public static void enterWorld()
        {
            Play.withServer(server =>
            {
                AccountTests.giveCharacter(server, "player", "bob", 1);
                Engine engine = AccountTests.startToLogin("account-world");
                Play.enterWorld(engine, "player", "secret");
                Assert.NotNull(Play.waitForText(engine, "bob", 200));
                Character bob = AccountTests.inWorld(server, "bob");
                MapData map = server.world.data.map(bob.map);
                Assert.NotNull(Play.find(engine, map.npcs[0].name));
                Assert.Equal(map.id, GameCanvas.loadmap.idMap);
                Assert.Equal(bob.x, GameScreen.player.x);
                Assert.Equal(bob.y, GameScreen.player.y);
                Assert.True(GameScreen.vecplayers.getIndexOf(GameScreen.player) >= 0);
                Assert.True(Enumerable.Range(0, GameScreen.vecplayers.size()).Any(i => GameScreen.vecplayers.elementAt(i) is MainMonster));
                // Skills, bag and attributes arrived.
                Assert.Equal(bob.skills.Count, Player.vecSkill_Active.size());
                Assert.Equal(bob.coin, Player.Chestcoin);
                Assert.Equal(bob.potions.Count + bob.items.Count + bob.questItems.Count, Player.vecInventory.size());
                Assert.True(MainObject.vecAllInfo.size() > 0);
            });
        }

        /// <summary>
        /// Starts the program and waits for the login screen's buttons.
        /// </summary>
        private static Engine startToLogin(string name)
        {
            Engine engine = Play.start(name);
            Assert.NotNull(Play.waitForText(engine, Lang.daco_TK, 1200));
            return engine;
        }

        private static void giveCharacter(Server server, string user, string name, int classId)
        {
            lock (server.world)
            {
                Assert.Null(server.world.createCharacter(server.world.account(user), name, classId, out Character made));
            }
        }

        private static int count(Server server, Account account)
        {
            lock (server.world)
            {
                return account.characters.Count;
            }
        }

        private static Character inWorld(Server server, string name)
        {
            lock (server.world)
            {
                return server.world.players.Select(c => c.character).FirstOrDefault(c => c.name == name);
            }
        }
    }
}
