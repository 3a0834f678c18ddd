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
    public class NpcTests
    {
        [Fact]
        public void TalkingToTheNpcOpensItsMenuAndThePickGoesToTheServer()
        {
            Fresh.run(typeof(NpcTests), nameof(NpcTests.talk));
        }

        [Fact]
        public void TheServersDialogsShowAndTheirAnswersChangeTheCharacter()
        {
            Fresh.run(typeof(NpcTests), nameof(NpcTests.dialogs));
        }

        [Fact]
        public void TheBoatScreenStaysUpGoesFasterForAGemAndLandsOnTheOtherMap()
        {
            Fresh.run(typeof(NpcTests), nameof(NpcTests.boat));
        }

        [Fact]
        public void TheEagleCarriesThePlayerToTheOtherMap()
        {
            Fresh.run(typeof(NpcTests), nameof(NpcTests.eagle));
        }

        [Fact]
        public void WalkingIntoTheGateChangesTheMapThroughTheLoadingScreen()
        {
            Fresh.run(typeof(NpcTests), nameof(NpcTests.gate));
        }

        [Fact]
        public void TheWorldMapsCursorPicksAMapAndGoTakesThePlayerThereForItsFare()
        {
            Fresh.run(typeof(NpcTests), nameof(NpcTests.worldMap));
        }

        [Fact]
        public void OnTheDungeonMapTheHudShowsItsClock()
        {
            Fresh.run(typeof(NpcTests), nameof(NpcTests.dungeon));
        }

        /// <summary>
        /// A character of the account "player" standing at tile x of the start map's ground, logged
        /// in and in the world; of class 1 unless classId names another, changed further by setup.
        /// </summary>
        internal static Engine enterWorldAt(Server server, string name, int tileX, int classId = 1, Action<Character> setup = null)
        {
            lock (server.world)
            {
                Assert.Null(server.world.createCharacter(server.world.account("player"), name, classId, out Character made));
                made.x = tileX * World.TILE + World.TILE / 2;
                setup?.Invoke(made);
            }
            Engine engine = Play.start("npc-" + name);
            Play.enterWorld(engine, "player", "secret");
            // The data check's waiting dialog closes once the tables are up to date.
            for (int i = 0; i < 600 && GameCanvas.currentDialog != null; i++)
            {
                engine.Frame();
            }
            Assert.Null(GameCanvas.currentDialog);
            return engine;
        }

        internal static Character character(Server server, string name)
        {
            lock (server.world)
            {
                return server.world.account("player").characters.Find(c => c.name == name);
            }
        }

        /// <summary>
        /// Talks to the NPC through the button with its name that focusing it shows at the top of
        /// the screen, and waits for its menu.
        /// </summary>
        internal static void talkTo(Engine engine, string npc)
        {
            Func<string> button = () => engine.Run("screen").Split('\n').Select(l => l.TrimEnd('\r').Split(' ', 3))
                .Where(p => p.Length == 3 && p[2] == npc && int.Parse(p[1]) < 40).Select(p => p[0] + " " + p[1]).FirstOrDefault();
            for (int i = 0; i < 200 && button() == null; i++)
            {
                engine.Frame();
            }
            // The button slides in from the right edge.
            engine.Run("wait 20");
            Play.click(engine, button());
            for (int f = 0; f < 100 && !GameCanvas.menu.isShowMenu; f++)
            {
                engine.Frame();
            }
            Assert.True(GameCanvas.menu.isShowMenu);
        }

        /// <summary>
        /// Picks the menu's entry, going down the menu with the arrow key while it is not in view.
        /// </summary>
        internal static void pick(Engine engine, string entry)
        {
            string at = Play.waitForText(engine, entry, 60);
            for (int i = 0; i < 15 && at == null; i++)
            {
                engine.Run("key DownArrow");
                at = Play.waitForText(engine, entry, 5);
            }
            Play.click(engine, at);
        }

        /// <summary>
        /// Talks to the elder and picks the notice board's entry.
        /// </summary>
        private static void board(Engine engine, string entry)
        {
            talkTo(engine, "Elder Bao");
            pick(engine, "Notice board");
            pick(engine, entry);
        }

        public static void talk()
        {
            Play.withServer(server =>
            {
                Engine engine = enterWorldAt(server, "talker", 19);
                talkTo(engine, "Elder Bao");
                foreach (string entry in new[] { "Shop", "Chest", "Split", "Enhance", "Repair", "Quests", "Travel" })
                {
                    Assert.NotNull(Play.find(engine, entry));
                }
                pick(engine, "Notice board");
                // The server answers the pick with the board's own menu.
                Assert.NotNull(Play.waitForText(engine, "Letter", 200));
                Assert.True(GameCanvas.menu.isShowMenu);
            });
        }

        public static void dialogs()
        {
            Play.withServer(server =>
            {
                Engine engine = enterWorldAt(server, "reader", 19);
                int coin = character(server, "reader").coin;
                // -9: a closable dialog whose button answers.
                board(engine, "Letter");
                Play.click(engine, Play.waitForText(engine, "Take it", 200));
                Assert.NotNull(Play.waitForText(engine, "You take 100 coins.", 200));
                Assert.Equal(coin + 100, character(server, "reader").coin);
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
                Assert.Equal("onward", character(server, "reader").motto);
                // -120 type 6: the OK/Cancel popup.
                board(engine, "Guard");
                Assert.NotNull(Play.waitForText(engine, "Join the village guard?", 200));
                // Its OK is the 24-pixel button at the top right corner, once the popup has slid in.
                engine.Run("wait 20");
                engine.Run("click " + (MotherCanvas.w - 13) * 2 + " 24");
                for (int i = 0; i < 200 && !character(server, "reader").guard; i++)
                {
                    engine.Frame();
                }
                Assert.True(character(server, "reader").guard);
            });
        }

        /// <summary>
        /// Runs frames until the client shows the map, at most maxFrames of them.
        /// </summary>
        private static bool waitForMap(Engine engine, int map, int maxFrames)
        {
            for (int i = 0; i < maxFrames && !(GameCanvas.currentScreen == GameCanvas.game && GameCanvas.loadmap.idMap == map); i++)
            {
                engine.Frame();
            }
            return GameCanvas.currentScreen == GameCanvas.game && GameCanvas.loadmap.idMap == map;
        }

        public static void boat()
        {
            Play.withServer(server =>
            {
                Engine engine = enterWorldAt(server, "sailor", 19);
                int gem = character(server, "sailor").gem;
                talkTo(engine, "Elder Bao");
                pick(engine, "Travel");
                pick(engine, "Boat");
                Assert.True(Play.waitForScreen(engine, GameCanvas.boatSeaScr, 200));
                string faster = Lang.dinhanh + " " + Handlers.BOAT_FASTER_GEMS + " " + Lang.gem;
                Assert.NotNull(Play.waitForText(engine, faster, 40));
                Assert.Same(GameCanvas.boatSeaScr, GameCanvas.currentScreen);
                // Fire is the screen's centre command, "faster".
                engine.Run("key Return");
                Assert.True(waitForMap(engine, 2, 600));
                // Some seconds on, the player is still there: arriving is not reaching the field's gate.
                engine.Run("wait 100");
                Character sailor = character(server, "sailor");
                Assert.Equal(2, sailor.map);
                Assert.Equal(gem - Handlers.BOAT_FASTER_GEMS, sailor.gem);
            });
        }

        public static void eagle()
        {
            Play.withServer(server =>
            {
                Engine engine = enterWorldAt(server, "rider", 19);
                talkTo(engine, "Elder Bao");
                pick(engine, "Travel");
                pick(engine, "Eagle");
                // The eagle comes for the player and holds the map change until it has flown off.
                for (int i = 0; i < 100 && EagleTeleport.vTeleport.size() == 0; i++)
                {
                    engine.Frame();
                }
                Assert.True(EagleTeleport.vTeleport.size() > 0);
                Assert.True(waitForMap(engine, 2, 600));
                Assert.NotNull(Play.waitForText(engine, "Willow Village", 100));
                // Some seconds on, the player is still there: arriving is not reaching the field's gate.
                engine.Run("wait 100");
                Assert.Equal(2, character(server, "rider").map);
            });
        }

        public static void gate()
        {
            Play.withServer(server =>
            {
                // The village's gate to the field is at its tile 57.
                Engine engine = enterWorldAt(server, "walker", 50);
                bool loading = false;
                engine.Run("down RightArrow");
                for (int i = 0; i < 600 && !(GameCanvas.currentScreen == GameCanvas.game && GameCanvas.loadmap.idMap == 2); i++)
                {
                    engine.Frame();
                    loading |= GameCanvas.currentScreen == GameCanvas.loadScr;
                }
                engine.Run("up RightArrow");
                Assert.True(loading);
                Assert.Equal(2, GameCanvas.loadmap.idMap);
                // The field's gate back to the village is in view.
                Assert.NotNull(Play.waitForText(engine, "Willow Village", 100));
                Assert.Equal(2, character(server, "walker").map);
            });
        }

        /// <summary>
        /// Holds the arrow key down until the world map's cursor has passed the mark, then lets go.
        /// </summary>
        private static void moveCursor(Engine engine, string key, Func<bool> passed)
        {
            engine.Run("down " + key);
            for (int i = 0; i < 100 && !passed(); i++)
            {
                engine.Frame();
            }
            engine.Run("up " + key);
        }

        public static void worldMap()
        {
            Play.withServer(server =>
            {
                Engine engine = enterWorldAt(server, "traveller", 19);
                int coin = character(server, "traveller").coin;
                talkTo(engine, "Elder Bao");
                pick(engine, "Travel");
                pick(engine, "World map");
                Assert.True(Play.waitForScreen(engine, GameCanvas.worldmap, 200));
                Assert.NotNull(Play.waitForText(engine, "Willow Village", 40));
                // The field's marker lies left of and below the village's, on the map's tiles.
                WorldMap map = GameCanvas.worldmap;
                moveCursor(engine, "LeftArrow", () => map.xPoint <= 45);
                moveCursor(engine, "DownArrow", () => map.yPoint >= 60);
                Assert.NotNull(Play.waitForText(engine, "Green Field", 40));
                Play.click(engine, Play.waitForText(engine, Lang.go, 40));
                Assert.True(waitForMap(engine, 2, 600));
                // Some seconds on, the player is still there: arriving is not reaching the field's gate.
                engine.Run("wait 100");
                Character traveller = character(server, "traveller");
                Assert.Equal(2, traveller.map);
                Assert.Equal(coin - server.world.maps[2].data.fare, traveller.coin);
            });
        }

        /// <summary>
        /// Whether the last frame drew the HUD's dungeon clock (its face, at the top of the screen).
        /// </summary>
        private static bool clockShown()
        {
            UnityEngine.Texture face = AvMain.fra_PVE_Bar_1.imgFrame.image;
            return UnityEngine.DrawRecord.entries.Exists(e => e.texture == face && e.rect.y < 40);
        }

        public static void dungeon()
        {
            Play.withServer(server =>
            {
                Engine engine = enterWorldAt(server, "delver", 19, 1, c => { c.level = 99; c.mp = 600; });
                Assert.False(clockShown());
                talkTo(engine, "Elder Bao");
                pick(engine, "Travel");
                pick(engine, "Dungeon");
                pick(engine, "Bandit Cave");
                Assert.True(waitForMap(engine, 70, 600));
                for (int i = 0; i < 100 && !clockShown(); i++)
                {
                    engine.Frame();
                }
                Assert.True(clockShown());
                int seconds = server.world.maps[70].data.dungeonSeconds;
                InfoPhuBan info = PaintInfoGameScreen.phuban_Info;
                Assert.Equal(70, info.idmapPaint);
                Assert.Equal(seconds, info.maxtimeSecond);
                Assert.InRange(info.timeSecond, seconds - 10, seconds);
                Assert.Equal(70, character(server, "delver").map);
                // The cave's boss, near the spawn, drawn from its picture: struck until it falls, it
                // hits back, and drops coins.
                Monster boss = server.world.maps[70].monsters.Find(m => server.world.data.monster(m.template).typeBoss == 2);
                for (int i = 0; i < 100 && MainObject.get_Object(boss.id, 1) == null; i++)
                {
                    engine.Frame();
                }
                MonsterBoss shown = Assert.IsType<MonsterBoss>(MainObject.get_Object(boss.id, 1));
                Func<bool> drawn = () => UnityEngine.DrawRecord.entries.Exists(e => shown.img?.img != null && e.texture == shown.img.img.image);
                for (int i = 0; i < 100 && !drawn(); i++)
                {
                    engine.Frame();
                }
                Assert.True(drawn());
                int hp = GameScreen.player.hp;
                engine.Run("down RightArrow");
                for (int i = 0; i < 100 && GameScreen.player.x < shown.x - 20; i++)
                {
                    engine.Frame();
                }
                engine.Run("up RightArrow");
                for (int i = 0; i < 60 && !shown.isDie; i++)
                {
                    engine.Run("key Space");
                    engine.Run("wait 10");
                }
                Assert.True(shown.isDie);
                Assert.True(GameScreen.player.hp < hp);
                Drop drop;
                lock (server.world)
                {
                    drop = Assert.Single(server.world.maps[70].drops);
                }
                for (int i = 0; i < 40 && MainObject.get_Object(drop.id, 5) == null; i++)
                {
                    engine.Frame();
                }
                Assert.NotNull(MainObject.get_Object(drop.id, 5));
            });
        }
    }
}
