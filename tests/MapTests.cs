/*
 * Drives the client through map scenarios and checks the results on both the client and the
 * server. Each xUnit fact hands the name of a static twin method to Fresh.run. That twin opens a
 * MapPlay, which starts a Server in its constructor and stops it in Dispose, and runs one scenario
 * on it. Every scenario begins with enterWorld, which sets up the hero on the server and then
 * starts and logs in the engine that the other helpers drive. Client state is read from statics
 * such as GameScreen.player, and server state is read or changed under a lock on server.world.
 */
using System;
using System.IO;
using GameServer;
using UnityPlayer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Play on the map, from the program's start through the player program's input, against the
    /// server stand-in on the client's port. Each body runs in a fresh copy of the program
    /// (Fresh.run) with a server of its own.
    /// </summary>
    public class MapTests
    {
        /// <summary>
        /// The fact only forwards to the static twin, so the scenario sees the program's statics as
        /// they are at its start rather than as an earlier test left them.
        /// </summary>
        [Fact]
        public void ThePlayerWalksJumpsAndClimbsAndTheServerKeepsWhereItStands()
        {
            // nameof keeps the string in step with the twin's name; Fresh.run looks the method up
            // by this string and would fail at run time on a mismatch.
            Fresh.run(typeof(MapTests), nameof(MapTests.thePlayerWalksJumpsAndClimbsAndTheServerKeepsWhereItStands));
        }

        /// <summary>
        /// The twin must stay public, static and parameterless, because Fresh.run finds it with
        /// GetMethod and invokes it with no target and no arguments.
        /// </summary>
        public static void thePlayerWalksJumpsAndClimbsAndTheServerKeepsWhereItStands()
        {
            // The using block stops the server even when an assertion inside the scenario throws,
            // and every MapPlay opens its server on the same port.
            using (MapPlay play = new MapPlay())
            {
                play.ThePlayerWalksJumpsAndClimbsAndTheServerKeepsWhereItStands();
            }
        }

        [Fact]
        public void AnotherPlayerAppearsMovesIsFocusedAndLeaves()
        {
            Fresh.run(typeof(MapTests), nameof(MapTests.anotherPlayerAppearsMovesIsFocusedAndLeaves));
        }

        public static void anotherPlayerAppearsMovesIsFocusedAndLeaves()
        {
            using (MapPlay play = new MapPlay())
            {
                play.AnotherPlayerAppearsMovesIsFocusedAndLeaves();
            }
        }

        [Fact]
        public void AShotHurtsTheMonsterAndItHitsBack()
        {
            Fresh.run(typeof(MapTests), nameof(MapTests.aShotHurtsTheMonsterAndItHitsBack));
        }

        public static void aShotHurtsTheMonsterAndItHitsBack()
        {
            using (MapPlay play = new MapPlay())
            {
                play.AShotHurtsTheMonsterAndItHitsBack();
            }
        }

        [Fact]
        public void TheMonsterDiesDropsAndComesBack()
        {
            Fresh.run(typeof(MapTests), nameof(MapTests.theMonsterDiesDropsAndComesBack));
        }

        public static void theMonsterDiesDropsAndComesBack()
        {
            using (MapPlay play = new MapPlay())
            {
                play.TheMonsterDiesDropsAndComesBack();
            }
        }

        [Fact]
        public void WalkingOverTheDropsPicksThemUpIntoTheBag()
        {
            Fresh.run(typeof(MapTests), nameof(MapTests.walkingOverTheDropsPicksThemUpIntoTheBag));
        }

        public static void walkingOverTheDropsPicksThemUpIntoTheBag()
        {
            using (MapPlay play = new MapPlay())
            {
                play.WalkingOverTheDropsPicksThemUpIntoTheBag();
            }
        }

        [Fact]
        public void ThePlayerDiesAndComesBackByGemThenInTheVillage()
        {
            Fresh.run(typeof(MapTests), nameof(MapTests.thePlayerDiesAndComesBackByGemThenInTheVillage));
        }

        public static void thePlayerDiesAndComesBackByGemThenInTheVillage()
        {
            using (MapPlay play = new MapPlay())
            {
                play.ThePlayerDiesAndComesBackByGemThenInTheVillage();
            }
        }

        [Fact]
        public void ThePlayerDiesAndComesBackAfterTheWait()
        {
            Fresh.run(typeof(MapTests), nameof(MapTests.thePlayerDiesAndComesBackAfterTheWait));
        }

        public static void thePlayerDiesAndComesBackAfterTheWait()
        {
            using (MapPlay play = new MapPlay())
            {
                play.ThePlayerDiesAndComesBackAfterTheWait();
            }
        }

        [Fact]
        public void APkFlagIsPickedAndTakenOffThroughTheMenu()
        {
            Fresh.run(typeof(MapTests), nameof(MapTests.aPkFlagIsPickedAndTakenOffThroughTheMenu));
        }

        public static void aPkFlagIsPickedAndTakenOffThroughTheMenu()
        {
            using (MapPlay play = new MapPlay())
            {
                play.APkFlagIsPickedAndTakenOffThroughTheMenu();
            }
        }

        [Fact]
        public void AChallengeWithAStakeShowsAPopupAndAcceptingStartsTheDuel()
        {
            Fresh.run(typeof(MapTests), nameof(MapTests.aChallengeWithAStakeShowsAPopupAndAcceptingStartsTheDuel));
        }

        public static void aChallengeWithAStakeShowsAPopupAndAcceptingStartsTheDuel()
        {
            using (MapPlay play = new MapPlay())
            {
                play.AChallengeWithAStakeShowsAPopupAndAcceptingStartsTheDuel();
            }
        }

        [Fact]
        public void CollectingAQuestObjectPutsItsItemInTheBag()
        {
            Fresh.run(typeof(MapTests), nameof(MapTests.collectingAQuestObjectPutsItsItemInTheBag));
        }

        public static void collectingAQuestObjectPutsItsItemInTheBag()
        {
            using (MapPlay play = new MapPlay())
            {
                play.CollectingAQuestObjectPutsItsItemInTheBag();
            }
        }

        [Fact]
        public void TheServerBuffAndTheMountShowAndTheFullBarOverpowersForAWhile()
        {
            Fresh.run(typeof(MapTests), nameof(MapTests.theServerBuffAndTheMountShowAndTheFullBarOverpowersForAWhile));
        }

        public static void theServerBuffAndTheMountShowAndTheFullBarOverpowersForAWhile()
        {
            using (MapPlay play = new MapPlay())
            {
                play.TheServerBuffAndTheMountShowAndTheFullBarOverpowersForAWhile();
            }
        }

    }

    /// <summary>
    /// One run of the program against a server of its own, and the map jobs played in it.
    /// </summary>
    internal sealed partial class MapPlay : IDisposable
    {
        /// <summary>
        /// Created and started in the constructor and stopped in Dispose; its world holds the
        /// accounts, characters, maps and duels the assertions read.
        /// </summary>
        private readonly Server server;

        /// <summary>
        /// Null until enterWorld runs, so every scenario calls enterWorld before any helper that
        /// uses the engine.
        /// </summary>
        private Engine engine;

        /// <summary>
        /// The server-side character made by enterWorld; assertions compare it with the client's
        /// GameScreen.player.
        /// </summary>
        private Character hero;

        public MapPlay()
        {
            // Every MapPlay asks for Server.DEFAULT_PORT, so only one may be alive at a time.
            this.server = new Server(Server.DEFAULT_PORT);
            this.server.Start();
        }

        public void Dispose()
        {
            this.server.Stop();
        }

        /// <summary>
        /// Counts the lines of the "screen" dump whose text equals the given text exactly. Each
        /// line is split into at most three parts, two coordinates and then the text, so a text
        /// with spaces stays whole; for example "120 40 New mail" gives "120", "40" and "New mail".
        /// </summary>
        private static int count(Engine engine, string text)
        {
            int n = 0;
            foreach (string line in engine.Run("screen").Split('\n'))
            {
                // The trailing carriage return is stripped so that lines ending in "\r\n" still
                // match.
                string[] parts = line.TrimEnd('\r').Split(' ', 3);
                // Lines with fewer than three parts, such as a blank last line, add nothing.
                n += parts.Length == 3 && parts[2] == text ? 1 : 0;
            }
            return n;
        }

        /// <summary>
        /// Gives the account "player" a character standing at x on the village's ground, starts
        /// the program afresh, logs in, chooses the character and waits for the map.
        /// </summary>
        private void enterWorld(int x, int classId = 1, int map = 1, int hp = 0, Action<Character> also = null)
        {
            // The character is fully set up before the program starts, so the login finds it
            // already in place.
            lock (this.server.world)
            {
                Account a = this.server.world.account("player");
                // Clearing the list leaves "Hero" as the account's only character, whatever an
                // earlier call on this server created.
                a.characters.Clear();
                // The test expects null back, and the new character comes out through hero.
                Assert.Null(this.server.world.createCharacter(a, "Hero", classId, out this.hero));
                this.hero.x = x;
                this.hero.map = map;
                // The default hp of 0 keeps the created character's own hp, and any positive value
                // replaces it; the dying scenarios pass 1 so that one blow ends the hero.
                this.hero.hp = hp > 0 ? hp : this.hero.hp;
                // The extra setup runs inside the same lock, after x, map and hp are set, so it
                // can override them.
                also?.Invoke(this.hero);
            }
            this.engine = Play.start("map");
            Play.enterWorld(this.engine, "player", "secret");
            // Up to 300 frames for the game screen to be current with a player whose ID is the
            // hero's id, which ties the client's player to the character just made.
            Assert.True(Play.until(this.engine, () => GameCanvas.currentScreen == GameCanvas.game && GameScreen.player != null && GameScreen.player.ID == this.hero.id, 300));
            this.engine.Run("wait 10");
        }

        public void ThePlayerWalksJumpsAndClimbsAndTheServerKeepsWhereItStands()
        {
            // The player starts at x 136 on ground whose y is 256.
            this.enterWorld(136);
            this.engine.Run("down RightArrow");
            this.engine.Run("wait 10");
            this.engine.Run("up RightArrow");
            // Ten frames with Right held must carry the player past its starting x.
            Assert.True(GameScreen.player.x > 136);
            this.engine.Run("key UpArrow");
            this.engine.Run("wait 2");
            // Two frames after the jump key, y is below 256, because y decreases as the player
            // rises.
            Assert.True(GameScreen.player.y < 256);
            // Then the player must land again on y 256 and no longer be in the air within 60
            // frames.
            Assert.True(Play.until(this.engine, () => GameScreen.player.y == 256 && !GameScreen.player.inAir, 60));
            this.engine.Run("wait 10");
            int kept;
            lock (this.server.world)
            {
                // After ten more frames, the server's position must equal the client's; kept
                // remembers that x for the check that follows.
                Assert.Equal(GameScreen.player.x, this.hero.x);
                Assert.Equal(256, this.hero.y);
                kept = this.hero.x;
            }
            // A move off the map is not kept: the server puts the player back (PLAYER_RESET_POINT).
            GameScreen.player.x = -40;
            GlobalService.gI().player_move(-40, 256, 0);
            // Within 20 frames the client must be back at kept, and the server must still hold
            // kept.
            Assert.True(Play.until(this.engine, () => GameScreen.player.x == kept, 20));
            lock (this.server.world)
            {
                Assert.Equal(kept, this.hero.x);
            }
            // Left of where it stands, a ladder (tile column 4, rows 12 to 15) leads up to a
            // ledge: Up at the ladder climbs it to its top, the moves going out as climbing ones.
            using (RawClient watcher = new RawClient())
            {
                // The watcher logs in as a second character so that it receives the moves
                // broadcast on the map.
                watcher.enterWorld(this.server, "friend", "pw", this.otherCharacter(400).id);
                this.engine.Run("down LeftArrow");
                // An x below 5 * World.TILE - 2 lies inside column 4's span or further left. The
                // result is kept in a local and asserted only after the key is released, so the
                // key goes up whatever the outcome.
                bool atLadder = Play.until(this.engine, () => GameScreen.player.x < 5 * World.TILE - 2, 100);
                this.engine.Run("up LeftArrow");
                Assert.True(atLadder);
                this.engine.Run("down UpArrow");
                bool onLadder = Play.until(this.engine, () => GameScreen.player.inClimb, 20);
                // The top is reached when y equals the top of row 12 and the climb has ended. Both
                // waits run while Up is held, and both results are asserted after it is released.
                bool climbed = Play.until(this.engine, () => GameScreen.player.y == 12 * World.TILE && !GameScreen.player.inClimb, 100);
                this.engine.Run("up UpArrow");
                Assert.True(onLadder);
                Assert.True(climbed);
                // The middle of column 4: the climb must leave the player centred on the ladder.
                int ladderX = 4 * World.TILE + World.TILE / 2;
                Assert.Equal(ladderX, GameScreen.player.x);
                // The watcher reads each field of an OBJ_MOVE in order: the object kind byte, the
                // id int, x and y as shorts, and the state byte. y must lie above the bottom of
                // row 15, and the state must be IN_CLIMB. The && chain stops reading at the first
                // mismatch.
                Assert.NotNull(watcher.waitFor(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.OBJ_MOVE, r => r.readByte() == Replies.OBJ_PLAYER && r.readInt() == this.hero.id && r.readShort() == ladderX && r.readShort() < 16 * World.TILE && r.readByte() == PlayerFake.IN_CLIMB));
                // The server must also hold the ladder's top as the hero's position within 40
                // frames.
                Assert.True(Play.until(this.engine, () => { lock (this.server.world) { return this.hero.x == ladderX && this.hero.y == 12 * World.TILE; } }, 40));
            }
            // On the ledge, a crate (tile column 1, row 11) blocks the way left: the player stops
            // at it and stays on the ledge.
            this.engine.Run("down LeftArrow");
            // 40 frames of walking left, far enough to reach the crate.
            this.engine.Run("wait 40");
            this.engine.Run("up LeftArrow");
            // x at or past 2 * World.TILE is the right side of the crate in column 1, and y
            // unchanged means the player did not fall from the ledge.
            Assert.True(GameScreen.player.x >= 2 * World.TILE);
            Assert.Equal(12 * World.TILE, GameScreen.player.y);
        }

        /// <summary>
        /// A second account with a character on the village's ground at x.
        /// </summary>
        private Character otherCharacter(int x)
        {
            lock (this.server.world)
            {
                Account a = this.server.world.account("friend");
                // The "friend" account is created on the first call only; later calls reuse it.
                if (a == null)
                {
                    a = new Account { user = "friend", password = "pw" };
                    this.server.world.accounts.Add(a);
                }
                // Clearing first means each call replaces any earlier "Buddy" rather than adding a
                // second character.
                a.characters.Clear();
                // A class-3 character named "Buddy". Scenarios look for that name on the screen to
                // know the other player has appeared.
                Assert.Null(this.server.world.createCharacter(a, "Buddy", 3, out Character c));
                c.x = x;
                return c;
            }
        }

        public void AnotherPlayerAppearsMovesIsFocusedAndLeaves()
        {
            // The hero stands at 136 and Buddy at 200, both on the village ground.
            this.enterWorld(136);
            Character buddy = this.otherCharacter(200);
            MainObject other;
            using (RawClient bot = new RawClient())
            {
                bot.enterWorld(this.server, "friend", "pw", buddy.id);
                Assert.NotNull(Play.waitForText(this.engine, "Buddy", 40));
                // The client's object for Buddy, looked up by id and player kind, must be another
                // player's object and not the hero's own.
                other = MainObject.get_Object(buddy.id, Replies.OBJ_PLAYER);
                Assert.IsType<Other_Players>(other);
                bot.move(156, 256);
                // A move the bot sends must reach the client as Buddy's x of 156 within 60 frames.
                Assert.True(Play.until(this.engine, () => other.x == 156, 60));
                // It says something on the map: a bubble over it.
                Message say = new Message(Cmd_Message.SUB_COMMAND_MAP);
                // The chat message carries the PLAYER_CHAT sub-command, the text and then the
                // CHAT_MAP channel byte, in the order the bot writes them.
                say.writer().writeByte(Cmd_Message.PLAYER_CHAT);
                say.writer().writeUTF("Nice day");
                say.writer().writeByte(Handlers.CHAT_MAP);
                bot.send(say);
                Assert.NotNull(Play.waitForText(this.engine, "Nice day", 40));
                Assert.NotNull(other.chat);
                // The click point is the object's map position minus the camera, doubled, as every
                // click in these scenarios is. y is taken eight units above the object's y. For
                // example, x 156 with a camera xCam of 100 gives a click at x 112.
                string at = (other.x - MainScreen.cameraMain.xCam) * 2 + " " + (other.y - 8 - MainScreen.cameraMain.yCam) * 2;
                this.engine.Run("click " + at);
                this.engine.Run("wait 2");
                // The first click only focuses Buddy.
                Assert.Same(other, GameScreen.objFocus);
                // The inbox entries are counted before the second click, so the later count shows
                // entries the menu added and not ones already on the HUD.
                int entries = MapPlay.count(this.engine, Lang.inbox);
                this.engine.Run("click " + at);
                this.engine.Run("wait 5");
                // The player menu: its entries include the inbox, beside the HUD's.
                Assert.True(MapPlay.count(this.engine, Lang.inbox) > entries);
            }
            // Once the bot's client is disposed at the end of the block, Buddy must leave the
            // client's player list within 40 frames.
            Assert.True(Play.until(this.engine, () => GameScreen.vecplayers.getIndexOf(other) < 0, 40));
        }

        private Monster snail()
        {
            // The server-side monster of the village map, map 1, at index 0.
            return this.server.world.maps[1].monsters[0];
        }

        private MainObject snailOnScreen()
        {
            // The client's copy of the same monster, found by the server's id and the monster
            // kind.
            return MainObject.get_Object(this.snail().id, Replies.OBJ_MONSTER);
        }

        /// <summary>
        /// The class's first skill (the space bar, hotkey PC5: the archer's shot, the warrior's blow)
        /// until done, at most some times.
        /// </summary>
        private void shootUntil(Func<bool> done)
        {
            // At most 8 presses, each followed by 15 frames, so at most 120 frames. The condition
            // is checked before each press, so one already true presses nothing. Callers assert
            // afterwards, since this method reports nothing.
            for (int i = 0; i < 8 && !done(); i++)
            {
                this.engine.Run("key Space");
                this.engine.Run("wait 15");
            }
        }

        public void AShotHurtsTheMonsterAndItHitsBack()
        {
            // An archer at x 640, within reach of the snail.
            this.enterWorld(640, 2);
            // Shooting stops as soon as the client shows the snail below its max hp.
            this.shootUntil(() => this.snailOnScreen().hp < this.snailOnScreen().maxHp);
            lock (this.server.world)
            {
                Assert.True(this.snail().hp < this.snail().maxHp);
                // The client's hp for the snail must equal the server's.
                Assert.Equal(this.snail().hp, this.snailOnScreen().hp);
                // The hero below its max hp, taken from the attributes, shows that the snail
                // struck back.
                Assert.True(this.hero.hp < this.server.world.attributes(this.hero)[World.ATTR_HP]);
            }
            // The client's hp for the hero must catch up with the server's within 20 frames.
            Assert.True(Play.until(this.engine, () => { lock (this.server.world) { return GameScreen.player.hp == this.hero.hp; } }, 20));
        }

        public void TheMonsterDiesDropsAndComesBack()
        {
            // A warrior, beside the snail: its blows reach only as far as the snail stands tall.
            this.enterWorld(690, 1);
            this.shootUntil(() => this.snailOnScreen().hp == 0);
            Assert.Equal(0, this.snailOnScreen().hp);
            // Waits for the client's object list to hold at least five entries before the server's
            // drops are counted.
            Assert.True(Play.until(this.engine, () => GameScreen.vecplayers.size() >= 5, 40));
            lock (this.server.world)
            {
                // The kill must leave two drops on the map and give the hero some experience.
                Assert.Equal(2, this.server.world.maps[1].drops.Count);
                Assert.True(this.hero.exp > 0);
            }
            // The snail is back once the client shows it at full hp again, within 100 frames.
            Assert.True(Play.until(this.engine, () => this.snailOnScreen().hp == this.snailOnScreen().maxHp, 100));
            // A monster that the client doesn't know comes to life: the client asks for it (MONSTER_INFO).
            lock (this.server.world)
            {
                Monster snail = this.snail();
                // Id 50 is added straight into the server's list, so the client has no earlier
                // record of it. It copies the snail's template, level and max hp and stands two
                // units to the snail's left.
                this.server.world.maps[1].monsters.Add(new Monster { id = 50, template = snail.template, x = snail.x - 2, y = snail.y, maxHp = snail.maxHp, level = snail.level, respawnAt = 1 });
            }
            Assert.True(Play.until(this.engine, () => MainObject.get_Object(50, 1) != null, 100));
            // The client must build it with the snail's max hp as its hp.
            Assert.Equal(this.snailOnScreen().maxHp, MainObject.get_Object(50, 1).hp);
        }

        public void WalkingOverTheDropsPicksThemUpIntoTheBag()
        {
            this.enterWorld(640, 2);
            // The coins before the kill, for comparison after the pick-up.
            int coin = this.hero.coin;
            this.shootUntil(() => this.snailOnScreen().hp == 0);
            Assert.True(Play.until(this.engine, () => GameScreen.vecplayers.size() >= 5, 40));
            // The drops fall and settle before the player walks over them.
            this.engine.Run("wait 30");
            this.engine.Run("down RightArrow");
            // Right is held only until the server's drop list is empty, or 80 frames pass. The
            // result is asserted after the key is released.
            bool picked = Play.until(this.engine, () => { lock (this.server.world) { return this.server.world.maps[1].drops.Count == 0; } }, 80);
            this.engine.Run("up RightArrow");
            Assert.True(picked);
            lock (this.server.world)
            {
                // Picking up both drops must add 15 coins and leave 6 small health potions in the
                // bag.
                Assert.Equal(coin + 15, this.hero.coin);
                Assert.Equal(6, this.hero.potions.Find(p => p.template == 0).count);
            }
            // The drops fly to the player and are gone.
            Assert.True(Play.until(this.engine, () => MainObject.get_Object(1, 5) == null && MainObject.get_Object(2, 4) == null, 60));
        }

        public void ThePlayerDiesAndComesBackByGemThenInTheVillage()
        {
            // An archer on map 2 with 1 hp, so the first blow it takes kills it.
            this.enterWorld(330, 2, 2, 1);
            this.shootUntil(() => GameScreen.player.isDie);
            Assert.True(GameScreen.player.isDie);
            // Both the gem option and the first line of the village option must show.
            string gem = Play.waitForText(this.engine, Lang.hoisinhgem, 100);
            Assert.NotNull(gem);
            Assert.NotNull(Play.find(this.engine, Lang.velang.Split('\n')[0]));
            // The gems before paying, for the check below.
            int gems = this.hero.gem;
            this.engine.Run("wait 25");
            Play.click(this.engine, gem);
            Assert.True(Play.until(this.engine, () => !GameScreen.player.isDie, 40));
            lock (this.server.world)
            {
                // Coming back by gem costs exactly one gem and restores hp to the max from the
                // attributes.
                Assert.Equal(gems - 1, this.hero.gem);
                Assert.Equal(this.server.world.attributes(this.hero)[World.ATTR_HP], this.hero.hp);
                // Back to 1 hp, so that the second death comes quickly.
                this.hero.hp = 1;
            }
            this.shootUntil(() => GameScreen.player.isDie);
            string village = Play.waitForText(this.engine, Lang.velang.Split('\n')[0], 100);
            Assert.NotNull(village);
            this.engine.Run("wait 25");
            Play.click(this.engine, village);
            // Choosing the village must load map 1 with the player alive and the game screen
            // current, and the server must agree.
            Assert.True(Play.until(this.engine, () => GameCanvas.loadmap.idMap == 1 && !GameScreen.player.isDie && GameCanvas.currentScreen == GameCanvas.game, 100));
            lock (this.server.world)
            {
                Assert.Equal(1, this.hero.map);
                Assert.True(this.hero.hp > 1);
            }
        }

        public void ThePlayerDiesAndComesBackAfterTheWait()
        {
            // The same setup as the gem scenario, but this time no option is chosen until the wait
            // ends.
            this.enterWorld(330, 2, 2, 1);
            int gems = this.hero.gem;
            this.shootUntil(() => GameScreen.player.isDie);
            Assert.True(GameScreen.player.isDie);
            // The wait counts down on its button, which then wakes the player on the spot.
            Assert.True(Play.until(this.engine, () => this.engine.Run("screen").Contains(" " + Lang.hoisinhtime + " ("), 100));
            string wake = Play.waitForText(this.engine, Lang.hoisinh, 200);
            Assert.NotNull(wake);
            Play.click(this.engine, wake);
            Assert.True(Play.until(this.engine, () => !GameScreen.player.isDie, 40));
            Assert.Equal(2, GameCanvas.loadmap.idMap);
            lock (this.server.world)
            {
                // Waiting costs no gem, keeps the player on map 2 and restores hp to the max.
                Assert.Equal(gems, this.hero.gem);
                Assert.Equal(2, this.hero.map);
                Assert.Equal(this.server.world.attributes(this.hero)[World.ATTR_HP], this.hero.hp);
            }
        }

        public void APkFlagIsPickedAndTakenOffThroughTheMenu()
        {
            this.enterWorld(136);
            // The flags are icons without text, under the menu's caption: the third is picked.
            Play.menu(this.engine, Lang.mQuickMenu[10]);
            // The menu counts as open once its caption, Lang.change_pk, shows.
            Assert.True(Play.until(this.engine, () => GameCanvas.menuCur.isShowMenu && Play.find(this.engine, Lang.change_pk) != null, 20));
            // With no flag up, there must be no take-off entry yet.
            Assert.Null(Play.find(this.engine, Lang.cmdThao));
            // Two Down presses and Return pick the third flag, whose value is 2 on both the client
            // and the server.
            this.engine.Run("key DownArrow");
            this.engine.Run("key DownArrow");
            this.engine.Run("key Return");
            Assert.True(Play.until(this.engine, () => GameScreen.player.typePK == 2, 40));
            lock (this.server.world)
            {
                Assert.Equal(2, this.hero.pkFlag);
            }
            // With a flag up, the menu offers to take it off.
            Play.menu(this.engine, Lang.mQuickMenu[10]);
            // The take-off entry must now show, and choosing it sets the flag to -1 on both sides.
            string off = Play.waitForText(this.engine, Lang.cmdThao, 20);
            Assert.NotNull(off);
            Play.click(this.engine, off);
            Assert.True(Play.until(this.engine, () => GameScreen.player.typePK == -1, 40));
            lock (this.server.world)
            {
                Assert.Equal(-1, this.hero.pkFlag);
            }
        }

        public void AChallengeWithAStakeShowsAPopupAndAcceptingStartsTheDuel()
        {
            this.enterWorld(136);
            // Buddy stands at 156, beside the hero at 136.
            Character buddy = this.otherCharacter(156);
            int coin = this.hero.coin;
            lock (this.server.world)
            {
                // Buddy's low hp lets the hero's blows end the duel within shootUntil's limit of
                // presses.
                buddy.hp = 30;
            }
            using (RawClient bot = new RawClient())
            {
                bot.enterWorld(this.server, "friend", "pw", buddy.id);
                Assert.NotNull(Play.waitForText(this.engine, "Buddy", 40));
                // The bot challenges the hero with a stake of 100.
                bot.challenge(this.hero.id, 100);
                Assert.True(Play.until(this.engine, () => ((RequestPopup)GameCanvas.requestPopup).vecRequest_mics.size() > 0, 40));
                // Twenty frames pass before the OK button is looked for.
                this.engine.Run("wait 20");
                string ok = Play.find(this.engine, Lang.ok);
                Assert.NotNull(ok);
                Play.click(this.engine, ok);
                // Accepting must put two entries into the server's duel table.
                Assert.True(Play.until(this.engine, () => { lock (this.server.world) { return this.server.handlers.duels.Count == 2; } }, 40));
                // The duel sets the two on opposite sides: the hero's blows fell Buddy, who pays
                // the stake; the win shows and the sides are taken back.
                MainObject other = MainObject.get_Object(buddy.id, Replies.OBJ_PLAYER);
                // setFightPk is polled until the client treats Buddy as an opponent.
                Assert.True(Play.until(this.engine, () => GameScreen.player.setFightPk(other), 40));
                // The hero strikes until the server's duel table is empty, which marks the duel's
                // end.
                this.shootUntil(() => { lock (this.server.world) { return this.server.handlers.duels.Count == 0; } });
                Assert.True(Play.until(this.engine, () => MapPlay.shows(Effect_End.End_String_Win), 40));
                lock (this.server.world)
                {
                    // The assertion relies on both characters starting with the same coin, so the
                    // stake moves 100 from Buddy to the hero.
                    Assert.Equal(coin + 100, this.hero.coin);
                    Assert.Equal(coin - 100, buddy.coin);
                }
                // Both players' sides must go back to -1.
                Assert.True(Play.until(this.engine, () => GameScreen.player.typePK == -1 && other.typePK == -1, 40));
            }
        }

        /// <summary>
        /// Whether an effect of the type is on the screen.
        /// </summary>
        private static bool shows(int type)
        {
            // Checks each effect on the list, stops at the first whose type matches, and returns
            // false for an empty list.
            for (int i = 0; i < EffectManager.hiEffects.size(); i++)
            {
                if (((MainEffect)EffectManager.hiEffects.elementAt(i)).typeEffect == type)
                {
                    return true;
                }
            }
            return false;
        }

        public void CollectingAQuestObjectPutsItsItemInTheBag()
        {
            // At x 470, the object looked up as id 1 of kind 7 must appear on the client within 20
            // frames.
            this.enterWorld(470);
            Assert.True(Play.until(this.engine, () => MainObject.get_Object(1, 7) != null, 20));
            MainObject herb = MainObject.get_Object(1, 7);
            // The same screen-point formula as for Buddy: the first click focuses the object and
            // the second starts collecting, which shows the collect bar.
            string at = (herb.x - MainScreen.cameraMain.xCam) * 2 + " " + (herb.y - 8 - MainScreen.cameraMain.yCam) * 2;
            this.engine.Run("click " + at);
            this.engine.Run("wait 2");
            Assert.Same(herb, GameScreen.objFocus);
            this.engine.Run("click " + at);
            Assert.True(Play.until(this.engine, () => GameScreen.player.isPaint_collectBar, 10));
            // The server must hold one quest item of template 1, and the object must then die on
            // the client.
            Assert.True(Play.until(this.engine, () => { lock (this.server.world) { return this.hero.questItems.Exists(q => q.template == 1 && q.count == 1); } }, 100));
            Assert.True(Play.until(this.engine, () => herb.isDie, 10));
        }

        public void TheServerBuffAndTheMountShowAndTheFullBarOverpowersForAWhile()
        {
            // The hero starts with a full overpower bar, mount 0, and one potion of template 6 in
            // the next free slot.
            this.enterWorld(136, 1, 1, 0, c => { c.overpower = Replies.OVERPOWER_MAX; c.mount = 0; c.potions.Add(new OwnedStack { slot = World.nextSlot(c), template = 6, count = 1 }); });
            // On entry, the client must show one server buff, the hero mounted and the bar full.
            Assert.True(Play.until(this.engine, () => ServerBuff.vecBuff.size() == 1 && GameScreen.player.isMount && GameScreen.player.overpowerPoint == Replies.OVERPOWER_MAX, 20));
            iCommand overpower = PaintInfoGameScreen.cmd_Overpower;
            // The click lands four units inside the overpower button's corner, doubled like every
            // click.
            this.engine.Run("click " + (overpower.xCmd + 4) * 2 + " " + (overpower.yCmd + 4) * 2);
            Assert.True(Play.until(this.engine, () => GameScreen.player.isOverPower, 20));
            lock (this.server.world)
            {
                // Using overpower empties the server's bar, and the state ends on the client
                // within 120 frames.
                Assert.Equal(0, this.hero.overpower);
            }
            Assert.True(Play.until(this.engine, () => !GameScreen.player.isOverPower, 120));
            // Getting off through the in-game menu's entry, which only a rider has.
            Play.menu(this.engine, Lang.mQuickMenu[15]);
            Assert.True(Play.until(this.engine, () => !GameScreen.player.isMount, 40));
            lock (this.server.world)
            {
                // Getting off sets the server's mount to -1.
                Assert.Equal(-1, this.hero.mount);
            }
            // Back on through the bag: the horse whistle (a mount potion, the shop's) is used up.
            Play.menu(this.engine, Lang.mQuickMenu[1]);
            // Opens the bag and taps the cell that BagTests.cellOf gives for these arguments, then
            // chooses Use.
            BagTests.tapCell(this.engine, BagTests.cellOf(6, 4));
            Play.click(this.engine, Play.waitForText(this.engine, Lang.use, 20));
            Assert.True(Play.until(this.engine, () => GameScreen.player.isMount, 40));
            lock (this.server.world)
            {
                // Using the potion restores mount 0 and removes the whole stack of template 6 from
                // the bag.
                Assert.Equal(0, this.hero.mount);
                Assert.DoesNotContain(this.hero.potions, p => p.template == 6);
            }
        }
    }
}
