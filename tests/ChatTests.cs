using System;
using System.IO;
using GameServer;
using java.io;
using UnityPlayer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Chat, friends, other players' info and lists, from the program's start through the player
    /// program, against the server stand-in. The other player, Bob, plays on a connection of his
    /// own (RawClient) and enters the world first, so Alice sees him on the map.
    /// </summary>
    public class ChatTests : IDisposable
    {
        private readonly Server server;

        private readonly RawClient bob;

        private readonly Character alice;

        private readonly Character bobCharacter;

        public ChatTests()
        {
            this.server = new Server(Server.DEFAULT_PORT);
            lock (this.server.world)
            {
                World w = this.server.world;
                Assert.Null(w.createCharacter(w.account("player"), "Alice", 1, out this.alice));
                w.accounts.Add(new Account { user = "bob", password = "pw" });
                Assert.Null(w.createCharacter(w.account("bob"), "Bob", 2, out this.bobCharacter));
                // Beside Alice, not on her.
                this.bobCharacter.x += 60;
            }
            this.server.Start();
            this.bob = new RawClient();
            this.bob.enterWorld(this.server, "bob", "pw", this.bobCharacter.id);
        }

        public void Dispose()
        {
            this.bob.Dispose();
            this.server.Stop();
        }

        /// <summary>
        /// Starts the program afresh, logs in as player / secret through the login screen, plays
        /// the first character and waits for the map.
        /// </summary>
        private static Engine enterWorld()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "chat-" + Guid.NewGuid()));
            GameMidlet.isStartGame = false;
            Session_ME.gI().close();
            Engine engine = new Engine();
            engine.Start();
            click(engine, waitForText(engine, Lang.daco_TK, 1200));
            TField user = GameCanvas.loginScr.tfusername;
            TField pass = GameCanvas.loginScr.tfpassword;
            click(engine, (user.x + 10) * 2 + " " + (user.y + 4) * 2);
            engine.Run("type player");
            click(engine, (pass.x + 10) * 2 + " " + (pass.y + 4) * 2);
            engine.Run("type secret");
            click(engine, waitForText(engine, Lang.ok, 20));
            click(engine, waitForText(engine, "player", 200));
            Assert.True(waitForScreen(engine, GameCanvas.selectCharScr, 200));
            engine.Run("wait 2");
            engine.Run("key F1");
            Assert.True(waitForScreen(engine, GameCanvas.game, 400));
            Assert.NotNull(waitForText(engine, "Bob", 100));
            return engine;
        }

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

        private static string find(Engine engine, string text)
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

        private static bool waitForScreen(Engine engine, MainScreen screen, int maxFrames)
        {
            for (int i = 0; i < maxFrames && GameCanvas.currentScreen != screen; i++)
            {
                engine.Frame();
            }
            return GameCanvas.currentScreen == screen;
        }

        private static void click(Engine engine, string at)
        {
            Assert.NotNull(at);
            string[] xy = at.Split(' ');
            engine.Run("click " + (int.Parse(xy[0]) + 4) + " " + (int.Parse(xy[1]) + 4));
            engine.Run("wait 2");
        }

        /// <summary>
        /// Taps the game screen's chat field, types the line and sends it with Enter.
        /// </summary>
        private static void say(Engine engine, string text)
        {
            TField tf = GameScreen.infoGame.tfChat;
            click(engine, (tf.x + 10) * 2 + " " + (tf.y + 4) * 2);
            engine.Run("type " + text);
            engine.Run("key Return");
        }

        /// <summary>
        /// Whether a chat of the kind (after the sub-command) that Bob received carries the text.
        /// </summary>
        private DataInputStream bobHeard(sbyte type)
        {
            return this.bob.waitFor(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.PLAYER_CHAT, r => r.readByte() == type);
        }

        [Fact]
        public void MapChatShowsAsBubblesAndQSwitchesToWorldChat()
        {
            Engine engine = enterWorld();
            say(engine, "hello");
            Assert.NotNull(waitForText(engine, "hello", 40));
            DataInputStream heard = this.bobHeard(0);
            Assert.NotNull(heard);
            Assert.Equal(0, heard.readByte());
            Assert.Equal(this.alice.id, heard.readInt());
            Assert.Equal("hello", heard.readUTF());
            this.bob.chat("hi Alice", 0, null);
            Assert.NotNull(waitForText(engine, "hi Alice", 40));

            engine.Run("key Q");
            Assert.NotNull(waitForText(engine, Lang.chatWorld, 10));
            say(engine, "hi world");
            Assert.NotNull(waitForText(engine, "hi world", 40));
            heard = this.bobHeard(1);
            Assert.NotNull(heard);
            Assert.Equal(this.alice.id, heard.readInt());
            Assert.Equal("Alice", heard.readUTF());
            Assert.Equal("hi world", heard.readUTF());
            this.bob.chat("hi all", 1, null);
            Assert.NotNull(waitForText(engine, "hi all", 40));
        }

        /// <summary>
        /// Taps the close button at the tabs' top right corner, back to the map.
        /// </summary>
        private static void closeTabs(Engine engine)
        {
            iCommand close = MainTab.cmdClose;
            click(engine, close.xCmd * 2 + " " + close.yCmd * 2);
            Assert.True(waitForScreen(engine, GameCanvas.game, 10));
        }

        /// <summary>
        /// Taps Bob, who stands beside Alice on the map: the first tap walks her over, the second
        /// opens his menu.
        /// </summary>
        private static void openBobsMenu(Engine engine)
        {
            string at = waitForText(engine, "Bob", 10);
            string[] xy = at.Split(' ');
            string body = xy[0] + " " + (int.Parse(xy[1]) + 40);
            click(engine, body);
            engine.Run("wait 40");
            click(engine, body);
            Assert.NotNull(waitForText(engine, Lang.addFriend, 20));
        }

        [Fact]
        public void PrivateChatFromThePlayerMenuAndAnUnreadLineInTheInbox()
        {
            Engine engine = enterWorld();
            openBobsMenu(engine);
            click(engine, waitForText(engine, Lang.inbox, 5));
            Assert.Same(GameCanvas.tabShopScr, GameCanvas.currentScreen);
            Assert.Equal("Bob", GameCanvas.tab_ChatInbox.nameTab);
            TField tf = GameCanvas.tab_ChatInbox.tfChat;
            click(engine, (tf.x + 10) * 2 + " " + (tf.y + 4) * 2);
            engine.Run("type hi Bob");
            // The typed line hides the field's own "chat" text: what is left is the send button.
            click(engine, waitForText(engine, Lang.chat, 5));
            Assert.NotNull(waitForText(engine, "hi Bob", 20));
            DataInputStream heard = this.bobHeard(3);
            Assert.NotNull(heard);
            Assert.Equal(this.alice.id, heard.readInt());
            Assert.Equal("Alice", heard.readUTF());
            heard.readInt();
            heard.readUTF();
            Assert.Equal("hi Bob", heard.readUTF());

            // Bob answers while Alice reads elsewhere: the inbox shows his line and keeps him marked
            // unread at the top, from the second line on too.
            closeTabs(engine);
            this.bob.chat("first", 3, "Alice");
            this.bob.chat("second", 3, "Alice");
            engine.Run("wait 10");
            InfoMemList entry = (InfoMemList)Player.vecChatInbox.elementAt(0);
            Assert.Equal(this.bobCharacter.id, entry.id);
            Assert.True(entry.isNotiChat);
            Assert.True(GameCanvas.tab_Mem_ChatInbox.ispaint_Noti);
            // The alert of his line along the bottom opens the chat screen on the inbox.
            Assert.NotNull(waitForText(engine, ": first", 100));
            engine.Run("click 500 470");
            Assert.True(waitForScreen(engine, GameCanvas.tabChatScr, 10));
            Assert.Same(GameCanvas.tab_Mem_ChatInbox, GameCanvas.tabChatScr.tabCurrent);

            // To someone not online, a notice.
            this.bob.chat("anyone?", 3, "Nobody");
            Assert.NotNull(this.bob.waitFor(Cmd_Message.NOTIFY_MESSAGE, Replies.NOTICE_MESSAGE, r => r.readUTF() == "Nobody is not online."));
        }

        [Fact]
        public void AddingAFriendFromThePlayerMenuListsHimAndUnfriendingRemovesHim()
        {
            Engine engine = enterWorld();
            openBobsMenu(engine);
            click(engine, waitForText(engine, Lang.addFriend, 5));
            Assert.NotNull(waitForText(engine, "friend.", 40));
            lock (this.server.world)
            {
                Assert.Equal(new[] { this.bobCharacter.id }, this.alice.friends);
            }

            // The quick menu's friends open the list; his row's menu unfriends him.
            iCommand quick = PaintInfoGameScreen.cmd_QuickMenu;
            click(engine, quick.xCmd * 2 + " " + (quick.yCmd * 2 + 8));
            // The menu slides in from the left.
            engine.Run("wait 10");
            click(engine, waitForText(engine, Lang.friend, 10));
            Assert.True(waitForScreen(engine, GameCanvas.listplayerScr, 10));
            Assert.NotNull(waitForText(engine, "Lv.1", 5));
            click(engine, waitForText(engine, "Bob", 5));
            click(engine, waitForText(engine, Lang.select, 5));
            click(engine, waitForText(engine, Lang.huyKetban, 5));
            engine.Run("wait 10");
            Assert.Null(waitForText(engine, "Lv.1", 5));
            Assert.Equal(0, Player.vecFriend.size());
            lock (this.server.world)
            {
                Assert.Empty(this.alice.friends);
            }
        }

        [Fact]
        public void InformationFromThePlayerMenuShowsWhatHeWears()
        {
            Engine engine = enterWorld();
            openBobsMenu(engine);
            click(engine, waitForText(engine, Lang.thongTin, 5));
            Assert.NotNull(waitForText(engine, "Lv.1", 40));
            Assert.IsType<MsgOtherCharInfo>(GameCanvas.currentDialog);
            int maxHp;
            OwnedItem weapon;
            OwnedItem shirt;
            lock (this.server.world)
            {
                maxHp = this.server.world.attributes(this.bobCharacter)[World.ATTR_HP];
                weapon = this.bobCharacter.equipment[3];
                shirt = this.bobCharacter.equipment[1];
            }
            Assert.NotNull(find(engine, maxHp + "/" + maxHp));
            // The grid's first slot, the weapon's (ReadMessenge.setSlotEquip), shows first; a tap on
            // the second shows his shirt.
            Assert.NotNull(find(engine, this.server.world.data.item(weapon.template).name));
            int[] slot = MsgOtherCharInfo.mposEquip[1];
            click(engine, (slot[0] + 6) * 2 + " " + (slot[1] + 6) * 2);
            Assert.NotNull(waitForText(engine, this.server.world.data.item(shirt.template).name, 10));
        }

        [Fact]
        public void TheSystemChatsGiftIsClaimedOnceIntoTheMoney()
        {
            Engine engine = enterWorld();
            int coin;
            GameData.SystemChatData gift = this.server.world.data.chat.system[0];
            lock (this.server.world)
            {
                coin = this.alice.coin;
            }
            // The quick menu's inbox entry, below the fold: the arrows scroll to it.
            iCommand quick = PaintInfoGameScreen.cmd_QuickMenu;
            click(engine, quick.xCmd * 2 + " " + (quick.yCmd * 2 + 8));
            engine.Run("wait 10");
            for (int i = 0; i < 15 && find(engine, Lang.mQuickMenu[11]) == null; i++)
            {
                engine.Run("key DownArrow");
            }
            engine.Run("wait 5");
            click(engine, find(engine, Lang.mQuickMenu[11]));
            Assert.True(waitForScreen(engine, GameCanvas.tabChatScr, 10));
            // The third tab of the strip is the system chat's.
            int row = mImage.getImageHeight(AvMain.imgTab[0].image) / 2 - 1;
            click(engine, (MainTab.xTab - MainTab.wTabmini / 2) * 2 + " " + (MainTab.yTab + 5 + 2 * row + row / 2) * 2);
            Assert.Same(GameCanvas.tab_Chat_System, GameCanvas.tabChatScr.tabCurrent);
            string first = gift.text.Split(' ')[0];
            click(engine, waitForText(engine, first + " " + gift.text.Split(' ')[1], 10));
            click(engine, waitForText(engine, Lang.nhan, 10));
            Assert.NotNull(waitForText(engine, "Gift received!", 40));
            lock (this.server.world)
            {
                Assert.Equal(coin + gift.coin, this.alice.coin);
                Assert.Contains(gift.id, this.alice.claimedSystemChats);
            }
            Assert.Equal(coin + gift.coin, Player.Chestcoin);
            Assert.Equal(0, Player.vecChatSystem.size());

            // A second claim of the same gift gives nothing more.
            GlobalService.gI().chatSystem_NhanThuong((short)gift.id);
            engine.Run("wait 10");
            lock (this.server.world)
            {
                Assert.Equal(coin + gift.coin, this.alice.coin);
            }
        }
    }
}
