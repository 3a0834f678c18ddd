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
    /// against the server stand-in on 127.0.0.1:19187.
    /// </summary>
    public class MenuTests : IDisposable
    {
        private readonly Server server;

        private readonly string dataDir = Path.Combine(Path.GetTempPath(), "menu-" + Guid.NewGuid());

        private Engine engine;

        public MenuTests()
        {
            this.server = new Server(Server.DEFAULT_PORT);
            this.server.Start();
        }

        public void Dispose()
        {
            Session_ME.gI().close();
            MenuTests.forgetAccount();
            this.server.Stop();
        }

        /// <summary>
        /// The account a program's records hold is read into statics, which outlive one run in
        /// this process: a new run starts with none, as a new process would.
        /// </summary>
        private static void forgetAccount()
        {
            LoginScreen.username = string.Empty;
            LoginScreen.password = string.Empty;
            LoginScreen.typeAcc = 0;
        }

        /// <summary>
        /// Starts the program afresh on the test's own records, up to the login screen.
        /// </summary>
        private void start()
        {
            Session_ME.gI().close();
            MenuTests.forgetAccount();
            GameMidlet.isStartGame = false;
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", this.dataDir);
            this.engine = new Engine();
            this.engine.Start();
            Assert.NotNull(this.waitForText(Lang.setting, 900));
        }

        /// <summary>
        /// Runs frames until the last frame drew the text; its "x y", or null after maxFrames.
        /// </summary>
        private string waitForText(string text, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                this.engine.Frame();
                string at = this.find(text);
                if (at != null)
                {
                    return at;
                }
            }
            return null;
        }

        private string find(string text)
        {
            foreach (string line in this.engine.Run("screen").Split('\n'))
            {
                string[] parts = line.TrimEnd('\r').Split(' ', 3);
                if (parts.Length == 3 && parts[2] == text)
                {
                    return parts[0] + " " + parts[1];
                }
            }
            return null;
        }

        private bool waitUntil(Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames && !done(); i++)
            {
                this.engine.Frame();
            }
            return done();
        }

        private void click(string at)
        {
            Assert.NotNull(at);
            this.engine.Run("click " + at);
            this.engine.Run("wait 2");
        }

        private void clickText(string text)
        {
            this.click(this.waitForText(text, 100));
        }

        /// <summary>
        /// Logs in with the name and password typed on the login screen and plays the account's
        /// first character.
        /// </summary>
        private void enterWorld(string user, string pass)
        {
            this.clickText(Lang.daco_TK);
            this.engine.Run("click 140 262");
            this.engine.Run("wait 2");
            this.engine.Run("type " + user);
            this.engine.Run("click 140 310");
            this.engine.Run("wait 2");
            this.engine.Run("type " + pass);
            this.clickText(Lang.ok);
            this.clickText(user);
            Assert.True(this.waitUntil(() => GameCanvas.currentScreen == GameCanvas.selectCharScr, 200));
            int id;
            lock (this.server.world)
            {
                id = this.server.world.account(user).characters[0].id;
            }
            GlobalService.gI().selectChar(id);
            Assert.True(this.waitUntil(() => GameCanvas.currentScreen == GameCanvas.game && GameScreen.player != null && GameScreen.player.ID == id, 300));
            this.engine.Run("wait 20");
        }

        /// <summary>
        /// A character on the account, made by the server's own rule.
        /// </summary>
        private Character makeCharacter(string user, string name)
        {
            lock (this.server.world)
            {
                Assert.Null(this.server.world.createCharacter(this.server.world.account(user), name, 1, out Character made));
                return made;
            }
        }

        /// <summary>
        /// Opens the in-game menu with its HUD button and picks the entry by keys, counting the
        /// rows shown before it (registering only for a guest, the clan in one, dismount mounted).
        /// </summary>
        private void menu(string entry)
        {
            this.click("10 54");
            Assert.True(this.waitUntil(() => GameCanvas.subDialog == GameCanvas.quickmenu && GameCanvas.quickmenu.xEff == 0, 40));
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
                this.engine.Run("key DownArrow");
            }
            this.engine.Run("key Return");
            this.engine.Run("wait 10");
        }

        private Character character(string name)
        {
            lock (this.server.world)
            {
                return this.server.world.accounts.SelectMany(a => a.characters).First(c => c.name == name);
            }
        }

        [Fact]
        public void EveryEntryOfTheInGameMenuOpensWhatItNames()
        {
            this.makeCharacter("player", "Menus");
            this.start();
            this.enterWorld("player", "secret");
            Func<bool>[] opened = new Func<bool>[Lang.mQuickMenu.Length];
            opened[1] = () => GameCanvas.currentScreen == GameCanvas.tabAllScr && this.find(Lang.mQuickMenu[1]) != null;
            opened[2] = () => GameCanvas.currentScreen == GameCanvas.tabAllScr && this.find(Lang.mQuickMenu[2]) != null;
            opened[3] = () => GameCanvas.currentScreen == GameCanvas.tabAllScr && this.find(Lang.mQuickMenu[3]) != null;
            opened[4] = () => GameCanvas.currentScreen == GameCanvas.tabAllScr && this.find(Lang.mQuickMenu[4]) != null;
            opened[5] = () => ChatTextField.isShow;
            opened[6] = () => this.find(Lang.hoithoat) != null;
            opened[7] = () => GameCanvas.currentDialog is MsgConfig;
            opened[9] = () => this.find(Lang.donthave + " " + Lang.friend) != null;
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
                this.menu(Lang.mQuickMenu[i]);
                Assert.True(this.waitUntil(opened[i], 40), Lang.mQuickMenu[i]);
                // Back to the game for the next entry.
                GameCanvas.currentDialog = null;
                GameCanvas.subDialog = null;
                GameCanvas.menuCur.isShowMenu = false;
                ChatTextField.isShow = false;
                GameCanvas.game.Show();
                this.engine.Run("wait 2");
            }
            // Registering is for a guest, the clan for a member, getting off for a rider.
            this.click("10 54");
            this.engine.Run("wait 10");
            Assert.Null(this.find(Lang.mQuickMenu[0]));
            Assert.Null(this.find(Lang.mQuickMenu[8]));
            Assert.NotNull(this.find(Lang.mQuickMenu[9]));
        }

        [Fact]
        public void SettingsAreSavedInRmsAndInForceAfterARestart()
        {
            this.start();
            this.clickText(Lang.setting);
            Assert.IsType<MsgConfig>(GameCanvas.currentDialog);
            bool pick = GameScreen.isPickRare;
            // The check boxes of auto-pick, music and sound, then the hp threshold's field.
            this.click("506 144");
            this.click("506 300");
            this.click("506 330");
            this.click("470 178");
            this.engine.Run("key Backspace");
            this.engine.Run("key Backspace");
            this.engine.Run("type 55");
            this.engine.Run("key F2");
            this.engine.Run("wait 2");
            Assert.Null(GameCanvas.currentDialog);
            sbyte[] saved = Rms.loadRMS("MAIN_CONFIG");
            Assert.Equal(new sbyte[] { (sbyte)(pick ? 0 : 1), 55, 40, 0, 0, 1, 0 }, saved);

            // As a new program: the defaults, then what the records hold.
            GameScreen.isPickRare = pick;
            MsgConfig.perHP = 70;
            mSound.isMusic = true;
            mSound.isSound = true;
            this.start();
            Assert.Equal(!pick, GameScreen.isPickRare);
            Assert.False(mSound.isMusic);
            Assert.False(mSound.isSound);
            this.clickText(Lang.setting);
            Assert.NotNull(this.waitForText("55", 10));
            Assert.NotNull(this.find("40"));
        }

        [Fact]
        public void RegisteringTheGuestAccountSavesItAndItLogsInNextTime()
        {
            Account guest;
            lock (this.server.world)
            {
                guest = this.server.world.createTemporaryAccount();
            }
            this.makeCharacter(guest.user, "Guesty");
            this.start();
            this.enterWorld(guest.user, guest.password);
            Assert.Equal(LoginScreen.typeACC_ao, LoginScreen.typeAcc);
            // A name that is taken is refused, and the account stays a guest's.
            this.menu(Lang.mQuickMenu[0]);
            Assert.IsType<InputDialog>(GameCanvas.subDialog);
            this.engine.Run("type player");
            this.engine.Run("key DownArrow");
            this.engine.Run("type pass77");
            this.engine.Run("key Return");
            Assert.NotNull(this.waitForText("The user name player is taken.", 100));
            lock (this.server.world)
            {
                Assert.True(guest.temporary);
            }
            this.clickText(Lang.ok);
            this.menu(Lang.mQuickMenu[0]);
            Assert.IsType<InputDialog>(GameCanvas.subDialog);
            this.engine.Run("type hero77");
            this.engine.Run("key DownArrow");
            this.engine.Run("type pass77");
            this.engine.Run("key Return");
            Assert.NotNull(this.waitForText("Registered as hero77.", 100));
            lock (this.server.world)
            {
                Assert.Same(guest, this.server.world.account("hero77"));
                Assert.Equal("pass77", guest.password);
                Assert.False(guest.temporary);
            }
            Assert.Equal(1, LoginScreen.typeAcc);

            // The next run offers the registered account, and it logs in.
            this.start();
            this.clickText("hero77");
            Assert.True(this.waitUntil(() => GameCanvas.currentScreen == GameCanvas.selectCharScr, 200));
            Assert.Equal(1, LoginScreen.typeAcc);
        }

        [Fact]
        public void ExitLogsOutToTheLoginScreenAndTheProgramEndsThroughGameMidlet()
        {
            this.makeCharacter("player", "Leaver");
            this.start();
            this.enterWorld("player", "secret");
            this.menu(Lang.mQuickMenu[6]);
            Assert.NotNull(this.find(Lang.hoithoat));
            this.clickText(Lang.exit);
            Assert.True(this.waitUntil(() => GameCanvas.currentScreen == GameCanvas.loginScr, 40));
            Assert.True(this.waitUntil(() => { lock (this.server.world) { return this.server.world.players.Count == 0; } }, 40));
            Assert.False(this.engine.stopped);

            // The program ends where the code ends it: the settings' screen size notice.
            this.clickText(Lang.setting);
            for (int i = 0; i < 8; i++)
            {
                this.engine.Run("key DownArrow");
            }
            this.engine.Run("key Return");
            this.clickText(Lang.exit);
            Assert.True(this.engine.stopped);
        }

        [Fact]
        public void TheDailyGiftClaimsTodayAndAMissedDay()
        {
            // Fourth day of the cycle; the first claimed, the second and third missed.
            Character ch = this.makeCharacter("player", "Gifted");
            lock (this.server.world)
            {
                ch.giftStart = DateTime.Today.AddDays(-3);
                ch.giftsClaimed.Add(0);
            }
            int coin = ch.coin;
            int gem = ch.gem;
            MenuFile gifts = this.server.world.data.menu;
            this.start();
            this.enterWorld("player", "secret");
            this.menu(Lang.mQuickMenu[13]);
            Assert.Same(GameCanvas.giftloginScr, GameCanvas.currentScreen);
            Assert.NotNull(this.find(Lang.Day + " 7"));
            this.clickText(Lang.nhan);
            Assert.True(this.waitUntil(() => this.find(Lang.nhan) == null, 40));
            lock (this.server.world)
            {
                Assert.Equal(new[] { 0, 3 }, ch.giftsClaimed);
                Assert.Equal(coin + gifts.gifts[3].count, ch.coin);
            }
            this.clickText(Lang.nhanBoSung);
            this.clickText(Lang.ok);
            Assert.True(this.waitUntil(() => { lock (this.server.world) { return ch.giftsClaimed.Count == 3; } }, 40));
            lock (this.server.world)
            {
                Assert.Equal(1, ch.giftsClaimed[2]);
                Assert.Equal(gem - gifts.makeupCost, ch.gem);
                Assert.Equal(coin + gifts.gifts[3].count + gifts.gifts[1].count, ch.coin);
            }
            // The third day is still missed, so its claim stays offered; without gems it is refused.
            this.engine.Run("wait 5");
            lock (this.server.world)
            {
                ch.gem = gifts.makeupCost - 1;
            }
            this.clickText(Lang.nhanBoSung);
            this.clickText(Lang.ok);
            Assert.NotNull(this.waitForText("Not enough gems.", 40));
            lock (this.server.world)
            {
                Assert.Equal(3, ch.giftsClaimed.Count);
                Assert.Equal(gifts.makeupCost - 1, ch.gem);
            }
        }

        [Fact]
        public void TopUpShowsThePacksAndAnUnpaidPurchaseAddsNoGems()
        {
            Character ch = this.makeCharacter("player", "Buyer");
            int gem = ch.gem;
            this.start();
            this.enterWorld("player", "secret");
            this.menu(Lang.mQuickMenu[14]);
            Assert.Same(GameCanvas.inAppScr, GameCanvas.currentScreen);
            Assert.Equal(Lang.google_listGems.Length, InAppScr.vecInApp.size());
            Assert.Equal(Lang.google_listGems[0][0], ((Point)InAppScr.vecInApp.elementAt(0)).name);
            this.clickText(Lang.buy);
            Assert.NotNull(this.waitForText(Lang.notiInappFalse, 40));
            lock (this.server.world)
            {
                Assert.Equal(gem, ch.gem);
            }

            // Paid, by the test's own call: the server adds the pack's gems.
            this.clickText(Lang.close);
            UnityEngine.Purchasing.SetPaidForTest(true);
            try
            {
                this.clickText(Lang.buy);
                Assert.NotNull(this.waitForText("You got 25 gems.", 40));
            }
            finally
            {
                UnityEngine.Purchasing.SetPaidForTest(false);
            }
            lock (this.server.world)
            {
                Assert.Equal(gem + 25, ch.gem);
            }
        }

        [Fact]
        public void ActivitiesShowTheServersTasksAndPoints()
        {
            Character ch = this.makeCharacter("player", "Busy");
            lock (this.server.world)
            {
                ch.activityPoints = 35;
                ch.activityCounts.AddRange(new[] { 4, 1 });
            }
            this.start();
            this.enterWorld("player", "secret");
            Assert.Equal(35, GameScreen.player.hoatdongPoint);
            this.menu(Lang.mQuickMenu[17]);
            Assert.Same(GameCanvas.tabDailyScr, GameCanvas.currentScreen);
            Assert.NotNull(this.find("Hunt snails"));
            Assert.NotNull(this.find("4/10"));
            Assert.NotNull(this.find("Guard the village"));
            Assert.NotNull(this.find("1/1"));
        }

        [Fact]
        public void TheFluteOffersTheServersMapsAndTheClientTellsItsLocation()
        {
            Character ch = this.makeCharacter("player", "Flyer");
            UnityEngine.Location.latitude = 21.0285f;
            UnityEngine.Location.longitude = 105.8542f;
            this.start();
            this.enterWorld("player", "secret");
            // Asked on entering the world, the client answers from the location service.
            Assert.True(this.waitUntil(() => { lock (this.server.world) { return ch.latitude != null; } }, 40));
            lock (this.server.world)
            {
                Assert.Equal("21.0285", ch.latitude);
                Assert.Equal("105.8542", ch.longitude);
            }
            WorldMap.idMap_canMove = null;
            this.menu(Lang.mQuickMenu[12]);
            Assert.True(this.waitUntil(() => GameCanvas.currentScreen == GameCanvas.worldmap, 40));
            Assert.Equal(this.server.world.data.menu.flute.Select(x => (short)x), WorldMap.idMap_canMove);
        }
    }
}
