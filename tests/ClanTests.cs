using System;
using System.Collections.Generic;
using System.Threading;
using GameServer;
using java.io;
using UnityPlayer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The clan, from the program's start, through Main and the player program's input, against
    /// the server stand-in's clans. Each test's body (the static method named in it) runs in a
    /// fresh copy of the program (Fresh.run).
    /// </summary>
    public class ClanTests
    {
        [Fact]
        public void MembersAreListedRaisedLoweredSentAwayAndHandedTheClan()
        {
            Fresh.run(typeof(ClanTests), nameof(ClanTests.members));
        }

        [Fact]
        public void ClanChatShowsWhatWasSaidAndSendsALine()
        {
            Fresh.run(typeof(ClanTests), nameof(ClanTests.chat));
        }

        [Fact]
        public void HistoryShowsJoinRequestsThatAreAcceptedAndRefused()
        {
            Fresh.run(typeof(ClanTests), nameof(ClanTests.history));
        }

        [Fact]
        public void AskingToJoinAnInviteLeftToTimeOutAndOneAcceptedPutThePlayerInTheClan()
        {
            Fresh.run(typeof(ClanTests), nameof(ClanTests.askAndInvited));
        }

        [Fact]
        public void APlayerInvitedWhoAcceptsShowsTheClanTag()
        {
            Fresh.run(typeof(ClanTests), nameof(ClanTests.invite));
        }

        [Fact]
        public void ClanHomeShowsTheClanChangesTheSloganAndTakesCoinAndGem()
        {
            Fresh.run(typeof(ClanTests), nameof(ClanTests.home));
        }

        private Server server;

        private Engine engine;

        private Character hero;

        private Clan clan;

        /// <summary>
        /// A character of another account (friend / secret), in the world only through
        /// miraOnline.
        /// </summary>
        private Character mira;

        /// <summary>
        /// Positions ("x y", screen pixels) of the texts the last frame drew that equal text.
        /// </summary>
        private List<string> find(string text)
        {
            List<string> at = new List<string>();
            foreach (string line in this.engine.Run("screen").Split('\n'))
            {
                string[] parts = line.TrimEnd('\r').Split(' ', 3);
                if (parts.Length == 3 && parts[2] == text)
                {
                    at.Add(parts[0] + " " + parts[1]);
                }
            }
            return at;
        }

        private T locked<T>(Func<T> read)
        {
            lock (this.server.world)
            {
                return read();
            }
        }

        /// <summary>
        /// Starts the server with the account's character Hero, head of the clan Wolves [WLF] unless
        /// heroInClan is false, and Mira of another account, a warrior of the clan when miraRank is
        /// 3 (no clan when neither is in it), and the program; logs in and plays Hero. setup adds
        /// to the world before the server starts.
        /// </summary>
        private void enterWorld(int miraRank, Action setup = null, bool heroInClan = true, Action online = null)
        {
            this.server = new Server(GameServer.Server.DEFAULT_PORT);
            World w = this.server.world;
            w.createCharacter(w.account("player"), "Hero", 1, out this.hero);
            Account friend = new Account { user = "friend", password = "secret" };
            w.accounts.Add(friend);
            w.createCharacter(friend, "Mira", 2, out this.mira);
            this.clan = new Clan { id = 7, name = "Wolves", shortName = "WLF", slogan = "Run together" };
            if (heroInClan)
            {
                this.clan.members.Add(new ClanMember { id = this.hero.id, rank = 0 });
            }
            if (miraRank >= 0)
            {
                this.clan.members.Add(new ClanMember { id = this.mira.id, rank = miraRank });
            }
            if (this.clan.members.Count > 0)
            {
                w.clans.Add(this.clan);
            }
            setup?.Invoke();
            this.server.Start();
            online?.Invoke();
            this.engine = Play.start("clan");
            Play.logIn(this.engine, "player", "secret");
            Play.clickText(this.engine, Lang.select, true);
            Assert.NotNull(Play.waitForText(this.engine, heroInClan ? "[WLF] Hero" : "Hero", 300));
        }

        /// <summary>
        /// Closes the program's connection and stops the server.
        /// </summary>
        private void stop()
        {
            Session_ME.gI().close();
            this.server.Stop();
        }

        /// <summary>
        /// Logs in on the raw client as the friend account and plays Mira, a few tiles right of
        /// where Hero will stand.
        /// </summary>
        private RawClient miraOnline()
        {
            RawClient raw = new RawClient();
            raw.enterWorld(this.server, "friend", "secret", this.mira.id);
            int x = this.mira.x + 64;
            raw.move(x, this.mira.y);
            Assert.True(SpinWait.SpinUntil(() => this.locked(() => this.mira.x == x), 5000));
            return raw;
        }

        /// <summary>
        /// Taps Mira on the map: the first tap walks to her and takes her as the focus, the next
        /// one opens the menu for her.
        /// </summary>
        private void tapMira()
        {
            MainObject her = GameScreen.findCharInMap(this.mira.id, ReadMessenge.CAT_PLAYER);
            Assert.NotNull(her);
            this.engine.Run("click " + (her.x - MainScreen.cameraMain.xCam) * 2 + " " + (her.y - 10 - MainScreen.cameraMain.yCam) * 2);
            this.engine.Run("wait 2");
        }

        /// <summary>
        /// The in-game menu (the triangle at the left), then its clan entry.
        /// </summary>
        private void openClan()
        {
            iCommand menu = PaintInfoGameScreen.cmd_QuickMenu;
            this.engine.Run("click " + (menu.xCmd + menu.wBtn / 2) * 2 + " " + (menu.yCmd + menu.hBtn / 2) * 2);
            // It slides in and scrolls to its entry: let it settle.
            this.engine.Run("wait 10");
            Play.clickText(this.engine, Lang.mQuickMenu[8], true);
            Assert.True(Play.until(this.engine, () => GameCanvas.currentScreen == GameCanvas.tabClanScr, 20));
        }

        /// <summary>
        /// The tab of the clan screen at index (Home, Members, Chat, History), by a tap on the
        /// strip of tabs at the left.
        /// </summary>
        private void openTab(int index)
        {
            int row = mImage.getImageHeight(AvMain.imgTab[0].image) / 2 - 1;
            this.engine.Run("click " + (MainTab.xTab - MainTab.wTabmini / 2) * 2 + " " + (MainTab.yTab + 5 + row * index + row / 2) * 2);
            Assert.True(Play.until(this.engine, () => GameCanvas.tabClanScr.idSelect == index, 10));
            this.engine.Run("wait 5");
        }

        /// <summary>
        /// The rank caption drawn on the line under the member's name in the members tab.
        /// </summary>
        private bool shownAs(string member, string caption)
        {
            List<string> at = this.find(member);
            if (at.Count == 0)
            {
                return false;
            }
            string[] name = at[0].Split(' ');
            return this.find(caption).Exists(c => c.Split(' ')[0] == name[0] && int.Parse(c.Split(' ')[1]) - int.Parse(name[1]) == GameCanvas.hText * 2);
        }

        public static void members()
        {
            new ClanTests().membersBody();
        }

        private void membersBody()
        {
            Character tom = null;
            this.enterWorld(3, () =>
            {
                this.server.world.createCharacter(this.server.world.account("friend"), "Tom", 3, out tom);
                this.clan.members.Add(new ClanMember { id = tom.id, rank = 3 });
            });
            try
            {
                this.openClan();
                this.openTab(1);
                Assert.NotNull(Play.waitForText(this.engine, "Hero", 20));
                Assert.NotNull(Play.waitForText(this.engine, Lang.clan_chiensi, 5));

                Play.clickText(this.engine, "Mira", true);
                Play.clickText(this.engine, Lang.choose, true);
                Play.clickText(this.engine, Lang.phongchuc, true);
                Play.clickText(this.engine, Lang.clan_tocpho, true);
                Assert.True(Play.until(this.engine, () => this.shownAs("Mira", Lang.clan_tocpho), 50));
                Assert.Equal(1, this.locked(() => this.clan.members[1].rank));

                Play.clickText(this.engine, "Mira", true);
                Play.clickText(this.engine, Lang.choose, true);
                Play.clickText(this.engine, Lang.giangchuc, true);
                Assert.True(Play.until(this.engine, () => this.shownAs("Mira", Lang.clan_chiensi), 50));
                Assert.Equal(3, this.locked(() => this.clan.members[1].rank));

                Play.clickText(this.engine, "Mira", true);
                Play.clickText(this.engine, Lang.choose, true);
                Play.clickText(this.engine, Lang.duoi, true);
                Assert.NotNull(Play.waitForText(this.engine, Lang.duoiNoti + " Mira ?", 20));
                Play.clickText(this.engine, Lang.duoi, true);
                Assert.True(Play.until(this.engine, () => this.find("Mira").Count == 0, 50));
                Assert.Equal(new[] { this.hero.id, tom.id }, this.locked(() => this.clan.members.ConvertAll(m => m.id)));

                // The head hands the clan over and becomes deputy.
                Play.clickText(this.engine, "Tom", true);
                Play.clickText(this.engine, Lang.choose, true);
                Play.clickText(this.engine, Lang.nhuong, true);
                Assert.NotNull(Play.waitForText(this.engine, Lang.nhuongNoti, 20));
                Play.clickText(this.engine, Lang.nhuong, true);
                Assert.True(Play.until(this.engine, () => this.shownAs("Tom", Lang.clan_toctruong) && this.shownAs("Hero", Lang.clan_tocpho), 50));
                Assert.Equal((1, 0), this.locked(() => (this.clan.members[0].rank, this.clan.members[1].rank)));
            }
            finally
            {
                this.stop();
            }
        }

        public static void chat()
        {
            new ClanTests().chatBody();
        }

        private void chatBody()
        {
            this.enterWorld(3, () =>
            {
                this.clan.chat.Add(new ClanLine { id = 1, from = this.mira.id, text = "Anyone hunting?", time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 60000 });
                this.clan.lastLine = 1;
            });
            try
            {
                this.openClan();
                this.openTab(2);
                Assert.NotNull(Play.waitForText(this.engine, "Mira", 20));
                Assert.NotNull(Play.waitForText(this.engine, "hunting?", 5));

                TField field = GameCanvas.tabClan_Chat.tfChat;
                this.engine.Run("click " + (field.x + 10) * 2 + " " + (field.y + field.height / 2) * 2);
                this.engine.Run("wait 2");
                this.engine.Run("type Hello wolves");
                Play.clickText(this.engine, Lang.chat, true);
                Assert.NotNull(Play.waitForText(this.engine, "Hello wolves", 50));
                Assert.Equal((this.hero.id, "Hello wolves"), this.locked(() => (this.clan.chat[1].from, this.clan.chat[1].text)));
            }
            finally
            {
                this.stop();
            }
        }

        public static void history()
        {
            new ClanTests().historyBody();
        }

        private void historyBody()
        {
            Character tom = null;
            this.enterWorld(-1, () =>
            {
                this.server.world.createCharacter(this.server.world.account("friend"), "Tom", 3, out tom);
                long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                this.clan.history.Add(new ClanLine { id = 1, from = -1, text = "Hero founded the clan.", time = now - 120000 });
                this.clan.history.Add(new ClanLine { id = 2, from = this.mira.id, asker = this.mira.id, text = "Mira asks to join.", time = now - 60000 });
                this.clan.history.Add(new ClanLine { id = 3, from = tom.id, asker = tom.id, text = "Tom asks to join.", time = now - 30000 });
                this.clan.lastLine = 3;
            });
            try
            {
                this.openClan();
                this.openTab(3);
                Assert.NotNull(Play.waitForText(this.engine, Lang.system, 20));
                Assert.NotNull(Play.waitForText(this.engine, "Mira asks to", 5));

                Play.clickText(this.engine, "Mira asks to", true);
                Play.clickText(this.engine, Lang.choose, true);
                Play.clickText(this.engine, Lang.yes, true);
                Assert.NotNull(Play.waitForText(this.engine, "Mira joined", 50));
                Assert.Empty(this.find("Mira asks to"));

                Play.clickText(this.engine, "Tom asks to", true);
                Play.clickText(this.engine, Lang.choose, true);
                Play.clickText(this.engine, Lang.no, true);
                Assert.True(Play.until(this.engine, () => this.find("Tom asks to").Count == 0, 50));
                Assert.Equal(new[] { this.hero.id, this.mira.id }, this.locked(() => this.clan.members.ConvertAll(m => m.id)));
                Assert.Equal(new[] { "Hero founded the clan.", "Mira joined the clan." }, this.locked(() => this.clan.history.ConvertAll(l => l.text)));
            }
            finally
            {
                this.stop();
            }
        }

        public static void askAndInvited()
        {
            new ClanTests().askAndInvitedBody();
        }

        private void askAndInvitedBody()
        {
            RawClient raw = null;
            this.enterWorld(0, heroInClan: false, online: () => raw = this.miraOnline());
            try
            {
                Assert.NotNull(Play.waitForText(this.engine, "[WLF] Mira", 50));
                this.tapMira();
                this.engine.Run("wait 30");
                this.tapMira();
                Play.clickText(this.engine, Lang.clanXinVao, true);
                Assert.True(Play.until(this.engine, () => this.locked(() => this.clan.history.Exists(l => l.asker == this.hero.id)), 50));

                Message invite = new Message(Cmd_Message.SUB_COMMAND_GLOBAL);
                invite.writer().writeByte(Cmd_Message.GLOBAL_CLAN);
                invite.writer().writeByte(0);
                invite.writer().writeInt(this.hero.id);
                raw.send(invite);
                Assert.NotNull(Play.waitForText(this.engine, "Mira invites you to the clan Wolves.", 100));
                // Left alone, the popup refuses when its time is up: the server drops the invite.
                Assert.True(Play.until(this.engine, () => this.locked(() => !this.clan.invited.Contains(this.hero.id)), 600));
                Assert.False(this.locked(() => this.clan.members.Exists(m => m.id == this.hero.id)));
                raw.send(invite);
                Assert.NotNull(Play.waitForText(this.engine, "Mira invites you to the clan Wolves.", 100));
                // The popup takes taps once it has come to rest.
                this.engine.Run("wait 10");
                Play.clickText(this.engine, Lang.ok, true);
                Assert.NotNull(Play.waitForText(this.engine, "[WLF] Hero", 50));
                Assert.Equal(3, this.locked(() => this.clan.members.Find(m => m.id == this.hero.id).rank));
                Assert.False(this.locked(() => this.clan.history.Exists(l => l.asker == this.hero.id)));
            }
            finally
            {
                raw?.Dispose();
                this.stop();
            }
        }

        public static void invite()
        {
            new ClanTests().inviteBody();
        }

        private void inviteBody()
        {
            RawClient raw = null;
            // Hero by the elder, in no clan; Mira a few tiles right of him.
            this.enterWorld(-1, () => this.hero.x = this.mira.x = 21 * World.TILE + World.TILE / 2, false, () => raw = this.miraOnline());
            try
            {
                // Hero founds the clan at the elder's notice board and heads it.
                NpcTests.talkTo(this.engine, "Elder Bao");
                NpcTests.pick(this.engine, "Notice board");
                NpcTests.pick(this.engine, "Found a clan");
                Assert.NotNull(Play.waitForText(this.engine, "Your clan's name", 200));
                this.engine.Run("type Wolves");
                Play.clickText(this.engine, Lang.ok, true);
                Assert.NotNull(Play.waitForText(this.engine, "[WOL] Hero", 100));
                this.clan = this.locked(() => this.server.world.clans.Find(k => k.name == "Wolves"));
                Assert.Equal(0, this.locked(() => this.clan.members.Find(m => m.id == this.hero.id).rank));

                Assert.NotNull(Play.waitForText(this.engine, "Mira", 50));
                this.tapMira();
                this.engine.Run("wait 30");
                // While the elder keeps the focus, a tap first takes it to her.
                if (GameScreen.objFocus != GameScreen.findCharInMap(this.mira.id, ReadMessenge.CAT_PLAYER))
                {
                    this.tapMira();
                }
                this.tapMira();
                Play.clickText(this.engine, Lang.clanRequest, true);
                Assert.True(Play.until(this.engine, () => this.locked(() => this.clan.invited.Contains(this.mira.id)), 50));

                // Mira's popup refuses (as it does when it times out, after Hero's "Invited"
                // message has gone: the fairy tells one thing at a time): the invite is dropped
                // and Hero told.
                Assert.NotNull(Play.waitForText(this.engine, "Invited Mira.", 100));
                Assert.True(Play.until(this.engine, () => this.find("Invited Mira.").Count == 0, 200));
                this.answerInvite(raw, Replies.CLAN_REFUSE);
                Assert.NotNull(Play.waitForText(this.engine, "Mira refused the", 200));
                Assert.False(this.locked(() => this.clan.invited.Contains(this.mira.id) || this.clan.members.Exists(m => m.id == this.mira.id)));

                this.tapMira();
                Play.clickText(this.engine, Lang.clanRequest, true);
                Assert.True(Play.until(this.engine, () => this.locked(() => this.clan.invited.Contains(this.mira.id)), 50));
                this.answerInvite(raw, Replies.CLAN_ACCEPT);
                Assert.NotNull(Play.waitForText(this.engine, "[WOL] Mira", 50));
                Assert.Equal(3, this.locked(() => this.clan.members.Find(m => m.id == this.mira.id).rank));
            }
            finally
            {
                raw?.Dispose();
                this.stop();
            }
        }

        /// <summary>
        /// Mira's answer to the invite popup the server sent her, as the popup writes it: the
        /// answer, rank byte 1, the popup's id.
        /// </summary>
        private void answerInvite(RawClient raw, sbyte answer)
        {
            DataInputStream popup = raw.waitFor(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_CLAN, r => r.readByte() == Replies.CLAN_INVITE);
            Assert.NotNull(popup);
            Message m = new Message(Cmd_Message.SUB_COMMAND_GLOBAL);
            m.writer().writeByte(Cmd_Message.GLOBAL_CLAN);
            m.writer().writeByte(answer);
            m.writer().writeByte(1);
            m.writer().writeInt(popup.readShort());
            raw.send(m);
        }

        public static void home()
        {
            new ClanTests().homeBody();
        }

        private void homeBody()
        {
            this.enterWorld(-1);
            try
            {
                this.openClan();
                Assert.NotNull(Play.waitForText(this.engine, "[WLF] Wolves", 50));
                Assert.NotNull(Play.waitForText(this.engine, Lang.owner + ": Hero", 5));
                Assert.NotNull(Play.waitForText(this.engine, "Run together", 5));

                Play.clickText(this.engine, Lang.slogan, true);
                this.engine.Run("type Hunt at dawn");
                Play.clickText(this.engine, Lang.change, true);
                Assert.NotNull(Play.waitForText(this.engine, "Hunt at dawn", 50));
                Assert.Equal("Hunt at dawn", this.locked(() => this.clan.slogan));

                // All the coin first: the gem donation then must look at the gems.
                Play.clickText(this.engine, Lang.donate, true);
                Play.clickText(this.engine, Lang.xu, true);
                this.engine.Run("type 500");
                Play.clickText(this.engine, Lang.donate, true);
                Assert.True(Play.until(this.engine, () => Player.Clancoin == 500 && Player.Chestcoin == 0, 50));
                Play.clickText(this.engine, Lang.donate, true);
                Play.clickText(this.engine, Lang.gem, true);
                Assert.NotNull(Play.waitForText(this.engine, Lang.donateGemText.Split('\n')[0], 20));
                this.engine.Run("type 7");
                Play.clickText(this.engine, Lang.donate, true);
                Assert.True(Play.until(this.engine, () => Player.Clangem == 7 && Player.Chestgem == 3, 50));
                Assert.Equal((500, 7, 0, 3), this.locked(() => (this.clan.coin, this.clan.gem, this.hero.coin, this.hero.gem)));
                Assert.Equal(500 + 700, this.locked(() => this.clan.members[0].allPoints));

                // Once the gems are gone, the gem donation is refused at once: the message the
                // fairy brings, no input.
                Play.clickText(this.engine, Lang.donate, true);
                Play.clickText(this.engine, Lang.gem, true);
                this.engine.Run("type 3");
                Play.clickText(this.engine, Lang.donate, true);
                Assert.True(Play.until(this.engine, () => Player.Chestgem == 0, 50));
                Play.clickText(this.engine, Lang.donate, true);
                Play.clickText(this.engine, Lang.gem, true);
                Assert.Equal(Lang.errDonateGem, GameCanvas.serverMess.mess.serverText);
                Assert.Null(GameCanvas.subDialog);
            }
            finally
            {
                this.stop();
            }
        }
    }
}
