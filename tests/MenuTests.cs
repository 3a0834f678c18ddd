using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityPlayer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The in-game menu and what it opens: settings, register, exit, the daily gift, the top-up,
    /// the activities, the flute and the location; through Main and the player program's input,
    /// against the server stand-in on the client's port. Each body runs in a fresh copy of the
    /// program (Fresh.run); a restart is a second fresh copy on the same records and server save.
    /// </summary>
    public class MenuTests
    {
        /// <summary>
        /// The records' folder and the server's save folder of a test that restarts the program.
        /// </summary>
        private const string RUN_DIR = "MENU_TEST_DIR";

        /// <summary>
        /// Both bodies see the variable because it belongs to the process, which every load context
        /// shares; Run reads it in its field initializer, so it must be set before either body
        /// builds its Run.
        /// </summary>
        private static void twice(string first, string second)
        {
            // A new Guid per call keeps one test's records and save out of another's.
            Environment.SetEnvironmentVariable(MenuTests.RUN_DIR, Path.Combine(Path.GetTempPath(), "menu-" + Guid.NewGuid()));
            try
            {
                Fresh.run(typeof(MenuTests), first);
                // The second copy starts with default statics, so anything it finds came from the
                // shared folder and not from memory.
                Fresh.run(typeof(MenuTests), second);
            }
            finally
            {
                // Cleared even when a body throws, so later tests' Runs see null and keep their
                // records in memory only.
                Environment.SetEnvironmentVariable(MenuTests.RUN_DIR, null);
            }
        }

        [Fact]
        public void EveryEntryOfTheInGameMenuOpensWhatItNames()
        {
            // Fresh.run finds the body by name with GetMethod and invokes it with no target and no
            // arguments, so each body must stay public, static and parameterless.
            Fresh.run(typeof(MenuTests), nameof(MenuTests.everyEntry));
        }

        [Fact]
        public void SettingsAreSavedInRmsAndInForceAfterARestart()
        {
            MenuTests.twice(nameof(MenuTests.changeSettings), nameof(MenuTests.settingsAfterRestart));
        }

        [Fact]
        public void RegisteringTheGuestAccountSavesItAndItLogsInNextTime()
        {
            MenuTests.twice(nameof(MenuTests.register), nameof(MenuTests.registeredLogsIn));
        }

        [Fact]
        public void ExitLogsOutToTheLoginScreenAndTheProgramEndsThroughGameMidlet()
        {
            Fresh.run(typeof(MenuTests), nameof(MenuTests.exit));
        }

        [Fact]
        public void TheDailyGiftClaimsTodayAndAMissedDay()
        {
            Fresh.run(typeof(MenuTests), nameof(MenuTests.dailyGift));
        }

        [Fact]
        public void TopUpShowsThePacksAndAnUnpaidPurchaseAddsNoGems()
        {
            Fresh.run(typeof(MenuTests), nameof(MenuTests.topUp));
        }

        [Fact]
        public void ActivitiesShowTheServersTasksAndPoints()
        {
            Fresh.run(typeof(MenuTests), nameof(MenuTests.activities));
        }

        [Fact]
        public void TheFluteOffersTheServersMapsAndTheClientTellsItsLocation()
        {
            Fresh.run(typeof(MenuTests), nameof(MenuTests.fluteAndLocation));
        }

        public static void everyEntry()
        {
            using Run run = new Run();
            run.makeCharacter("player", "menus");
            run.start();
            run.enterWorld("player", "secret");
            // Sized to the menu, so slot i checks entry i; slots left null, such as 0, 8 and 15,
            // are skipped by the loop.
            Func<bool>[] opened = new Func<bool>[Lang.mQuickMenu.Length];
            // Entries 1 to 4 all open the same tab screen, so the entry's own title must also show
            // to tell them apart.
            opened[1] = () => GameCanvas.currentScreen == GameCanvas.tabAllScr && Play.find(run.engine, Lang.mQuickMenu[1]) != null;
            opened[2] = () => GameCanvas.currentScreen == GameCanvas.tabAllScr && Play.find(run.engine, Lang.mQuickMenu[2]) != null;
            opened[3] = () => GameCanvas.currentScreen == GameCanvas.tabAllScr && Play.find(run.engine, Lang.mQuickMenu[3]) != null;
            opened[4] = () => GameCanvas.currentScreen == GameCanvas.tabAllScr && Play.find(run.engine, Lang.mQuickMenu[4]) != null;
            opened[5] = () => ChatTextField.isShow;
            opened[6] = () => Play.find(run.engine, Lang.hoithoat) != null;
            opened[7] = () => GameCanvas.currentDialog is MsgConfig;
            // The character has no friends, so the friends entry shows only a notice that there
            // are none.
            opened[9] = () => Play.find(run.engine, Lang.donthave + " " + Lang.friend) != null;
            opened[10] = () => GameCanvas.menuCur.isShowMenu;
            opened[11] = () => GameCanvas.currentScreen == GameCanvas.tabChatScr;
            opened[12] = () => GameCanvas.currentScreen == GameCanvas.worldmap;
            opened[13] = () => GameCanvas.currentScreen == GameCanvas.giftloginScr;
            opened[14] = () => GameCanvas.currentScreen == GameCanvas.inAppScr;
            opened[16] = () => GameCanvas.currentScreen == GameCanvas.worldmap;
            opened[17] = () => GameCanvas.currentScreen == GameCanvas.tabDailyScr;
            for (int i = 0; i < opened.Length; i++)
            {
                if (opened[i] == null)
                {
                    continue;
                }
                Play.menu(run.engine, Lang.mQuickMenu[i]);
                // The entry's name is the assertion's message, so a failure names the entry that
                // did not open within 40 frames.
                Assert.True(Play.until(run.engine, opened[i], 40), Lang.mQuickMenu[i]);
                // Back to the game for the next entry.
                GameCanvas.currentDialog = null;
                GameCanvas.subDialog = null;
                GameCanvas.menuCur.isShowMenu = false;
                ChatTextField.isShow = false;
                GameCanvas.game.Show();
                run.engine.Run("wait 2");
            }
            // Registering is for a guest, the clan for a member, getting off for a rider.
            Play.click(run.engine, "10 54");
            run.engine.Run("wait 10");
            // The character is on the registered account player, so the register entry is hidden;
            // entry 8 is hidden and entry 9 shown.
            Assert.Null(Play.find(run.engine, Lang.mQuickMenu[0]));
            Assert.Null(Play.find(run.engine, Lang.mQuickMenu[8]));
            Assert.NotNull(Play.find(run.engine, Lang.mQuickMenu[9]));
        }

        public static void changeSettings()
        {
            using Run run = new Run();
            run.start();
            Play.clickText(run.engine, Lang.setting);
            Assert.IsType<MsgConfig>(GameCanvas.currentDialog);
            // The check boxes of auto-pick, music and sound, then the hp threshold's field.
            Play.click(run.engine, "506 144");
            Play.click(run.engine, "506 300");
            Play.click(run.engine, "506 330");
            Play.click(run.engine, "470 178");
            // Two Backspaces and then 55, so that the field ends up holding 55, as the saved bytes
            // below expect.
            run.engine.Run("key Backspace");
            run.engine.Run("key Backspace");
            run.engine.Run("type 55");
            // The dialog closes on this key, as the null check shows, and its values are written
            // to Rms.
            run.engine.Run("key F2");
            run.engine.Run("wait 2");
            Assert.Null(GameCanvas.currentDialog);
            // The whole MAIN_CONFIG record is compared; its second byte is the typed 55, which the
            // restart reads back as MsgConfig.perHP.
            Assert.Equal(new sbyte[] { 1, 55, 40, 0, 0, 1, 0 }, Rms.loadRMS("MAIN_CONFIG"));
        }

        public static void settingsAfterRestart()
        {
            using Run run = new Run();
            // Before start the fresh copy holds the default, so a true value afterwards can only
            // come from the record read at start.
            Assert.False(GameScreen.isPickRare);
            run.start();
            Assert.True(GameScreen.isPickRare);
            Assert.False(mSound.isMusic);
            Assert.False(mSound.isSound);
            Assert.Equal(55, MsgConfig.perHP);
            Play.clickText(run.engine, Lang.setting);
            Assert.NotNull(Play.waitForText(run.engine, "55", 10));
            Assert.NotNull(Play.find(run.engine, "40"));
        }

        public static void register()
        {
            using Run run = new Run();
            Account guest;
            lock (run.server.world)
            {
                // The guest is made by the server itself, under the lock that guards its world.
                guest = run.server.world.createTemporaryAccount();
            }
            run.makeCharacter(guest.user, "guesty");
            run.start();
            run.enterWorld(guest.user, guest.password);
            Assert.Equal(LoginScreen.typeACC_ao, LoginScreen.typeAcc);
            // A name that is taken is refused, and the account stays a guest's.
            Play.menu(run.engine, Lang.mQuickMenu[0]);
            // The register entry opens an input dialog; DownArrow moves from the name field to the
            // password field.
            Assert.IsType<InputDialog>(GameCanvas.subDialog);
            run.engine.Run("type player");
            run.engine.Run("key DownArrow");
            run.engine.Run("type pass77");
            run.engine.Run("key Return");
            Assert.NotNull(Play.waitForText(run.engine, "The user name player is taken.", 100));
            lock (run.server.world)
            {
                // A refused name leaves the account temporary on the server.
                Assert.True(guest.temporary);
            }
            Play.clickText(run.engine, Lang.ok);
            Play.menu(run.engine, Lang.mQuickMenu[0]);
            Assert.IsType<InputDialog>(GameCanvas.subDialog);
            run.engine.Run("type hero77");
            run.engine.Run("key DownArrow");
            run.engine.Run("type pass77");
            run.engine.Run("key Return");
            Assert.NotNull(Play.waitForText(run.engine, "Registered as hero77.", 100));
            lock (run.server.world)
            {
                // Registering renames the same Account object rather than making a new one, and
                // sets its password.
                Assert.Same(guest, run.server.world.account("hero77"));
                Assert.Equal("pass77", guest.password);
                Assert.False(guest.temporary);
            }
            // The client's account type changes from the guest's value to 1 once the server
            // confirms.
            Assert.Equal(1, LoginScreen.typeAcc);
        }

        public static void registeredLogsIn()
        {
            // The next run offers the registered account, and it logs in to its character.
            using Run run = new Run();
            run.start();
            // The second copy reads the shared records, so the login screen offers hero77; the
            // server's save supplies its character guesty.
            Play.clickText(run.engine, "hero77");
            Assert.True(Play.waitForScreen(run.engine, GameCanvas.selectCharScr, 600));
            Assert.NotNull(Play.waitForText(run.engine, "guesty", 100));
            Assert.Equal(1, LoginScreen.typeAcc);
        }

        public static void exit()
        {
            using Run run = new Run();
            run.makeCharacter("player", "leaver");
            run.start();
            run.enterWorld("player", "secret");
            Play.menu(run.engine, Lang.mQuickMenu[6]);
            Assert.NotNull(Play.find(run.engine, Lang.hoithoat));
            Play.clickText(run.engine, Lang.exit);
            Assert.True(Play.waitForScreen(run.engine, GameCanvas.loginScr, 40));
            // Exit logs out: the server drops the player, yet the engine keeps running at the
            // login screen.
            Assert.True(Play.until(run.engine, () => { lock (run.server.world) { return run.server.world.players.Count == 0; } }, 40));
            Assert.False(run.engine.stopped);

            // The program ends where the code ends it: the settings' screen size notice.
            Play.clickText(run.engine, Lang.setting);
            // Eight DownArrows move the settings' focus to the entry the comment above names;
            // Return opens its notice, whose exit button stops the engine.
            for (int i = 0; i < 8; i++)
            {
                run.engine.Run("key DownArrow");
            }
            run.engine.Run("key Return");
            Play.clickText(run.engine, Lang.exit);
            Assert.True(run.engine.stopped);
        }

        public static void dailyGift()
        {
            using Run run = new Run();
            // Fourth day of the cycle; the first claimed, the second and third missed.
            Character ch = run.makeCharacter("player", "gifted");
            lock (run.server.world)
            {
                // giftStart three days ago makes today index 3, the fourth day; index 0 is
                // claimed, indexes 1 and 2 are missed.
                ch.giftStart = DateTime.Today.AddDays(-3);
                ch.giftsClaimed.Add(0);
            }
            // Read before start, so later sums count from the starting coin and gems.
            int coin = ch.coin;
            int gem = ch.gem;
            MenuFile gifts = run.server.world.data.menu;
            run.start();
            run.enterWorld("player", "secret");
            Play.menu(run.engine, Lang.mQuickMenu[13]);
            Assert.Same(GameCanvas.giftloginScr, GameCanvas.currentScreen);
            Assert.NotNull(Play.find(run.engine, Lang.Day + " 7"));
            Play.clickText(run.engine, Lang.nhan);
            Assert.True(Play.until(run.engine, () => Play.find(run.engine, Lang.nhan) == null, 40));
            lock (run.server.world)
            {
                // Claiming today adds index 3 and that day's coins, giving claims {0, 3}.
                Assert.Equal(new[] { 0, 3 }, ch.giftsClaimed);
                Assert.Equal(coin + gifts.gifts[3].count, ch.coin);
            }
            Play.clickText(run.engine, Lang.nhanBoSung);
            Play.clickText(run.engine, Lang.ok);
            // A make-up claim takes the earliest missed day, index 1: its coins are added and
            // makeupCost gems are taken.
            Assert.True(Play.until(run.engine, () => { lock (run.server.world) { return ch.giftsClaimed.Count == 3; } }, 40));
            lock (run.server.world)
            {
                Assert.Equal(1, ch.giftsClaimed[2]);
                Assert.Equal(gem - gifts.makeupCost, ch.gem);
                Assert.Equal(coin + gifts.gifts[3].count + gifts.gifts[1].count, ch.coin);
            }
            // The third day is still missed, so its claim stays offered; without gems it is refused.
            run.engine.Run("wait 5");
            lock (run.server.world)
            {
                // One gem short of makeupCost, so the claim for index 2 must be refused with
                // nothing changed.
                ch.gem = gifts.makeupCost - 1;
            }
            Play.clickText(run.engine, Lang.nhanBoSung);
            Play.clickText(run.engine, Lang.ok);
            Assert.NotNull(Play.waitForText(run.engine, "Not enough gems.", 40));
            lock (run.server.world)
            {
                Assert.Equal(3, ch.giftsClaimed.Count);
                Assert.Equal(gifts.makeupCost - 1, ch.gem);
            }
        }

        public static void topUp()
        {
            using Run run = new Run();
            Character ch = run.makeCharacter("player", "buyer");
            int gem = ch.gem;
            run.start();
            run.enterWorld("player", "secret");
            Play.menu(run.engine, Lang.mQuickMenu[14]);
            Assert.Same(GameCanvas.inAppScr, GameCanvas.currentScreen);
            // The screen lists one pack per entry of Lang.google_listGems, in that order.
            Assert.Equal(Lang.google_listGems.Length, InAppScr.vecInApp.size());
            Assert.Equal(Lang.google_listGems[0][0], ((Point)InAppScr.vecInApp.elementAt(0)).name);
            Play.clickText(run.engine, Lang.buy);
            // The purchase is unpaid by default, so the client shows the failure notice and the
            // server adds no gems.
            Assert.NotNull(Play.waitForText(run.engine, Lang.notiInappFalse, 40));
            lock (run.server.world)
            {
                Assert.Equal(gem, ch.gem);
            }

            // Paid, by the test's own call: the server adds the pack's gems.
            Play.clickText(run.engine, Lang.close);
            UnityEngine.Purchasing.SetPaidForTest(true);
            Play.clickText(run.engine, Lang.buy);
            Assert.NotNull(Play.waitForText(run.engine, "You got 25 gems.", 40));
            lock (run.server.world)
            {
                Assert.Equal(gem + 25, ch.gem);
            }
        }

        public static void activities()
        {
            using Run run = new Run();
            Character ch = run.makeCharacter("player", "busy");
            lock (run.server.world)
            {
                // Starting values the activities tab must show: 35 points and counts 4 and 1 for
                // the two tasks.
                ch.activityPoints = 35;
                ch.activityCounts.AddRange(new[] { 4, 1 });
                // Beside the village's snail, within a warrior's blow.
                ch.x = 690;
            }
            run.start();
            run.enterWorld("player", "secret");
            Assert.Equal(35, GameScreen.player.hoatdongPoint);
            Play.menu(run.engine, Lang.mQuickMenu[17]);
            Assert.Same(GameCanvas.tabDailyScr, GameCanvas.currentScreen);
            Assert.NotNull(Play.find(run.engine, "Hunt snails"));
            Assert.NotNull(Play.find(run.engine, "4/10"));
            Assert.NotNull(Play.find(run.engine, "Guard the village"));
            Assert.NotNull(Play.find(run.engine, "1/1"));

            // A snail killed counts for the hunt, and is a point.
            Play.click(run.engine, MainTab.cmdClose.xCmd * 2 + " " + MainTab.cmdClose.yCmd * 2);
            Assert.True(Play.waitForScreen(run.engine, GameCanvas.game, 10));
            // Up to eight blows, 15 frames apart, stopping once the points change; the snail is
            // killed within them or the next check fails.
            for (int i = 0; i < 8 && GameScreen.player.hoatdongPoint == 35; i++)
            {
                run.engine.Run("key Space");
                run.engine.Run("wait 15");
            }
            // One kill adds exactly one point and raises the hunt's count from 4 to 5.
            Assert.Equal(36, GameScreen.player.hoatdongPoint);
            Play.menu(run.engine, Lang.mQuickMenu[17]);
            Assert.NotNull(Play.find(run.engine, "5/10"));
            lock (run.server.world)
            {
                Assert.Equal(new[] { 5, 1 }, ch.activityCounts);
            }
        }

        public static void fluteAndLocation()
        {
            using Run run = new Run();
            Character ch = run.makeCharacter("player", "flyer");
            // Set before start, so the client's location service has the position when the server
            // asks on entering the world.
            UnityEngine.Input.location.lastData = new UnityEngine.LocationInfo { latitude = 21.0285f, longitude = 105.8542f };
            run.start();
            run.enterWorld("player", "secret");
            // Asked on entering the world, the client answers from the location service.
            Assert.True(Play.until(run.engine, () => { lock (run.server.world) { return ch.latitude != null; } }, 40));
            lock (run.server.world)
            {
                // The server keeps the coordinates as the client's text, with four decimals.
                Assert.Equal("21.0285", ch.latitude);
                Assert.Equal("105.8542", ch.longitude);
            }
            // Cleared so the check below sees the list set by opening the flute, not one left from
            // earlier.
            WorldMap.idMap_canMove = null;
            Play.menu(run.engine, Lang.mQuickMenu[12]);
            Assert.True(Play.waitForScreen(run.engine, GameCanvas.worldmap, 40));
            // The server's flute maps, as shorts, are the maps the world map lets the player
            // travel to.
            Assert.Equal(run.server.world.data.menu.flute.Select(x => (short)x), WorldMap.idMap_canMove);
        }

        /// <summary>
        /// One run of the program against a server of its own on the client's port; with
        /// MENU_TEST_DIR set, the records and the server's save are kept there for the next run.
        /// </summary>
        private sealed class Run : IDisposable
        {
            public readonly Server server;

            public Engine engine;

            /// <summary>
            /// Read once at construction; null means records and save live in memory only.
            /// </summary>
            private readonly string folder = Environment.GetEnvironmentVariable(MenuTests.RUN_DIR);

            public Run()
            {
                // The server's save goes under the folder's server subfolder, or nowhere when the
                // folder is null.
                this.server = new Server(Server.DEFAULT_PORT, null, this.folder == null ? null : Path.Combine(this.folder, "server"));
                this.server.Start();
            }

            public void Dispose()
            {
                // The client session is closed before the server stops, so the connection is ended
                // from the client's side first.
                Session_ME.gI().close();
                this.server.Stop();
            }

            /// <summary>
            /// Starts the program, up to the login screen.
            /// </summary>
            public void start()
            {
                if (this.folder == null)
                {
                    // Without a folder the shared helper starts the engine on its own records.
                    this.engine = Play.start("menu");
                }
                else
                {
                    // GAME_DATA_DIR points the client's records at the folder's client subfolder,
                    // which both runs of twice share.
                    Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(this.folder, "client"));
                    this.engine = new Engine();
                    this.engine.Start();
                }
                // The settings text shows on the login screen; up to 1200 frames allow for the
                // program's start.
                Assert.NotNull(Play.waitForText(this.engine, Lang.setting, 1200));
            }

            /// <summary>
            /// Logs in with the name and password typed on the login screen and plays the
            /// account's first character from the list.
            /// </summary>
            public void enterWorld(string user, string pass)
            {
                Play.enterWorld(this.engine, user, pass);
                // Both sides must agree the world was entered: the client has a player and the
                // server lists a playing character.
                Assert.True(Play.until(this.engine, () => GameScreen.player != null && run(this.server) != null, 100));
                // Twenty more frames let the screen settle before the body's first input.
                this.engine.Run("wait 20");
            }

            private static Character run(Server server)
            {
                lock (server.world)
                {
                    // The first connected player's character, or null while nobody plays; each
                    // body has one client, so this is its character.
                    return server.world.players.Select(c => c.character).FirstOrDefault();
                }
            }

            /// <summary>
            /// A character on the account, made by the server's own rule.
            /// </summary>
            public Character makeCharacter(string user, string name)
            {
                lock (this.server.world)
                {
                    // createCharacter returns null on success and the error otherwise, and gives
                    // the new character through its out parameter.
                    Assert.Null(this.server.world.createCharacter(this.server.world.account(user), name, 1, out Character made));
                    return made;
                }
            }
        }
    }
}
