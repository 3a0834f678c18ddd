using System;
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
    public class ChatTests
    {
        [Fact]
        public void MapChatShowsAsBubblesAndQSwitchesToWorldChat()
        {
            Fresh.run(typeof(ChatTests), nameof(ChatTests.mapAndWorldChat));
        }

        [Fact]
        public void WorldChatWithoutAGemIsRefused()
        {
            Fresh.run(typeof(ChatTests), nameof(ChatTests.worldChatWithoutGem));
        }

        [Fact]
        public void PrivateChatFromThePlayerMenuAndAnUnreadLineInTheInbox()
        {
            Fresh.run(typeof(ChatTests), nameof(ChatTests.privateChat));
        }

        [Fact]
        public void AddingAFriendFromThePlayerMenuListsHimAndUnfriendingRemovesHim()
        {
            Fresh.run(typeof(ChatTests), nameof(ChatTests.friends));
        }

        [Fact]
        public void InformationFromThePlayerMenuShowsWhatHeWears()
        {
            Fresh.run(typeof(ChatTests), nameof(ChatTests.playerInfo));
        }

        [Fact]
        public void TheSystemChatsGiftIsClaimedOnceIntoTheMoney()
        {
            Fresh.run(typeof(ChatTests), nameof(ChatTests.systemChatGift));
        }

        [Fact]
        public void TheBoardsRankingListsTheWorldByLevelAndARowsMenuAddsHimAsAFriend()
        {
            Fresh.run(typeof(ChatTests), nameof(ChatTests.ranking));
        }

        /// <summary>
        /// The two players in the village: Bob, on his own connection, enters first, beside where
        /// Alice will stand; then the program starts, logs in as player / secret through the login
        /// screen and plays Alice. The body gets the program, Bob's connection and the server with
        /// both characters; then all is closed.
        /// </summary>
        private static void withPlayers(Action<Engine, RawClient, Server, Character, Character> body)
        {
            Server server = new Server(Server.DEFAULT_PORT);
            Character alice;
            Character bob;
            lock (server.world)
            {
                World w = server.world;
                Assert.Null(w.createCharacter(w.account("player"), "Alice", 1, out alice));
                w.accounts.Add(new Account { user = "bob", password = "pw" });
                Assert.Null(w.createCharacter(w.account("bob"), "Bob", 2, out bob));
                bob.x += 60;
            }
            server.Start();
            RawClient other = new RawClient();
            try
            {
                other.enterWorld(server, "bob", "pw", bob.id);
                Engine engine = Play.start("chat");
                Play.enterWorld(engine, "player", "secret");
                Assert.NotNull(Play.waitForText(engine, "Bob", 200));
                body(engine, other, server, alice, bob);
            }
            finally
            {
                other.Dispose();
                Session_ME.gI().close();
                server.Stop();
            }
        }

        /// <summary>
        /// Taps the game screen's chat field, types the line and sends it with Enter.
        /// </summary>
        private static void say(Engine engine, string text)
        {
            TField tf = GameScreen.infoGame.tfChat;
            Play.click(engine, (tf.x + 10) * 2 + " " + (tf.y + 4) * 2);
            engine.Run("type " + text);
            engine.Run("key Return");
        }

        /// <summary>
        /// The next chat of the kind that Bob received, its reader past the kind; null if none came.
        /// </summary>
        private static DataInputStream heard(RawClient bob, sbyte type)
        {
            return bob.waitFor(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.PLAYER_CHAT, r => r.readByte() == type);
        }

        /// <summary>
        /// The texts that the last frame drew and that are pieces of the word, top to bottom, joined.
        /// </summary>
        private static string drawnPieces(Engine engine, string word)
        {
            System.Collections.Generic.SortedDictionary<int, string> lines = new System.Collections.Generic.SortedDictionary<int, string>();
            foreach (string line in engine.Run("screen").Split('\n'))
            {
                string[] parts = line.TrimEnd('\r').Split(' ', 3);
                if (parts.Length == 3 && parts[2].Length > 0 && word.Contains(parts[2]))
                {
                    lines[int.Parse(parts[1])] = parts[2];
                }
            }
            return string.Concat(lines.Values);
        }

        public static void mapAndWorldChat()
        {
            ChatTests.withPlayers((engine, bob, server, alice, bobCharacter) =>
            {
                say(engine, "hello");
                Assert.NotNull(Play.waitForText(engine, "hello", 40));
                DataInputStream heard = ChatTests.heard(bob, 0);
                Assert.NotNull(heard);
                Assert.Equal(0, heard.readByte());
                Assert.Equal(alice.id, heard.readInt());
                Assert.Equal("hello", heard.readUTF());
                bob.chat("hi Alice", 0, null);
                Assert.NotNull(Play.waitForText(engine, "hi Alice", 40));
                // A word too long for one line of the bubble wraps with none of its letters lost.
                string word = string.Concat(System.Linq.Enumerable.Repeat("abcdefghij", 6));
                bob.chat(word, 0, null);
                Assert.True(Play.until(engine, () => ChatTests.drawnPieces(engine, word) == word, 100));

                // World chat costs a gem.
                int gem;
                lock (server.world)
                {
                    gem = alice.gem;
                }
                engine.Run("key Q");
                Assert.NotNull(Play.waitForText(engine, Lang.chatWorld, 10));
                say(engine, "hi world");
                Assert.NotNull(Play.waitForText(engine, "hi world", 40));
                lock (server.world)
                {
                    Assert.Equal(gem - 1, alice.gem);
                }
                Assert.Equal(gem - 1, Player.Chestgem);
                heard = ChatTests.heard(bob, 1);
                Assert.NotNull(heard);
                Assert.Equal(alice.id, heard.readInt());
                Assert.Equal("Alice", heard.readUTF());
                Assert.Equal("hi world", heard.readUTF());
                bob.chat("hi all", 1, null);
                Assert.NotNull(Play.waitForText(engine, "hi all", 40));
            });
        }

        public static void worldChatWithoutGem()
        {
            ChatTests.withPlayers((engine, bob, server, alice, bobCharacter) =>
            {
                lock (server.world)
                {
                    alice.gem = 0;
                }
                engine.Run("key Q");
                Assert.NotNull(Play.waitForText(engine, Lang.chatWorld, 10));
                say(engine, "hi world");
                // The notice's bubble wraps before its last word.
                Assert.NotNull(Play.waitForText(engine, "World chat costs 1", 100));
                Assert.Null(ChatTests.heard(bob, 1));
            });
        }

        /// <summary>
        /// Taps Bob, who stands beside Alice on the map: the first tap walks her over, the second
        /// opens his menu.
        /// </summary>
        private static void openBobsMenu(Engine engine)
        {
            string at = Play.waitForText(engine, "Bob", 10);
            string[] xy = at.Split(' ');
            string body = xy[0] + " " + (int.Parse(xy[1]) + 40);
            Play.click(engine, body);
            engine.Run("wait 40");
            Play.click(engine, body);
            Assert.NotNull(Play.waitForText(engine, Lang.addFriend, 20));
        }

        public static void privateChat()
        {
            ChatTests.withPlayers((engine, bob, server, alice, bobCharacter) =>
            {
                openBobsMenu(engine);
                Play.click(engine, Play.waitForText(engine, Lang.inbox, 5));
                Assert.Same(GameCanvas.tabShopScr, GameCanvas.currentScreen);
                Assert.Equal("Bob", GameCanvas.tab_ChatInbox.nameTab);
                TField tf = GameCanvas.tab_ChatInbox.tfChat;
                Play.click(engine, (tf.x + 10) * 2 + " " + (tf.y + 4) * 2);
                engine.Run("type hi Bob");
                // The typed line hides the field's own "chat" text: what is left is the send button.
                Play.click(engine, Play.waitForText(engine, Lang.chat, 5));
                Assert.NotNull(Play.waitForText(engine, "hi Bob", 20));
                DataInputStream heard = ChatTests.heard(bob, 3);
                Assert.NotNull(heard);
                Assert.Equal(alice.id, heard.readInt());
                Assert.Equal("Alice", heard.readUTF());
                heard.readInt();
                heard.readUTF();
                Assert.Equal("hi Bob", heard.readUTF());

                // Bob answers while Alice reads elsewhere: the inbox shows his line and keeps him marked
                // unread at the top, from the second line on too.
                Play.closeTabs(engine);
                bob.chat("first", 3, "Alice");
                bob.chat("second", 3, "Alice");
                engine.Run("wait 10");
                InfoMemList entry = (InfoMemList)Player.vecChatInbox.elementAt(0);
                Assert.Equal(bobCharacter.id, entry.id);
                Assert.True(entry.isNotiChat);
                Assert.True(GameCanvas.tab_Mem_ChatInbox.ispaint_Noti);
                // The alert of his line along the bottom opens the chat screen on the inbox.
                Assert.NotNull(Play.waitForText(engine, ": first", 100));
                engine.Run("click 500 470");
                Assert.True(Play.waitForScreen(engine, GameCanvas.tabChatScr, 10));
                Assert.Same(GameCanvas.tab_Mem_ChatInbox, GameCanvas.tabChatScr.tabCurrent);

                // To someone not online, a notice.
                bob.chat("anyone?", 3, "Nobody");
                Assert.NotNull(bob.waitFor(Cmd_Message.NOTIFY_MESSAGE, Replies.NOTICE_MESSAGE, r => r.readUTF() == "Nobody is not online."));
            });
        }

        public static void friends()
        {
            ChatTests.withPlayers((engine, bob, server, alice, bobCharacter) =>
            {
                openBobsMenu(engine);
                Play.click(engine, Play.waitForText(engine, Lang.addFriend, 5));
                Assert.NotNull(Play.waitForText(engine, "friend.", 40));
                lock (server.world)
                {
                    Assert.Equal(new[] { bobCharacter.id }, alice.friends);
                }

                // The quick menu's friends open the list; his row's menu unfriends him.
                iCommand quick = PaintInfoGameScreen.cmd_QuickMenu;
                Play.click(engine, quick.xCmd * 2 + " " + (quick.yCmd * 2 + 8));
                // The menu slides in from the left.
                engine.Run("wait 10");
                Play.click(engine, Play.waitForText(engine, Lang.friend, 10));
                Assert.True(Play.waitForScreen(engine, GameCanvas.listplayerScr, 10));
                Assert.NotNull(Play.waitForText(engine, "Lv.1", 5));
                Play.click(engine, Play.waitForText(engine, "Bob", 5));
                Play.click(engine, Play.waitForText(engine, Lang.select, 5));
                Play.click(engine, Play.waitForText(engine, Lang.huyKetban, 5));
                engine.Run("wait 10");
                Assert.Null(Play.waitForText(engine, "Lv.1", 5));
                Assert.Equal(0, Player.vecFriend.size());
                lock (server.world)
                {
                    Assert.Empty(alice.friends);
                }
            });
        }

        public static void playerInfo()
        {
            ChatTests.withPlayers((engine, bob, server, alice, bobCharacter) =>
            {
                openBobsMenu(engine);
                Play.click(engine, Play.waitForText(engine, Lang.thongTin, 5));
                Assert.NotNull(Play.waitForText(engine, "Lv.1", 40));
                Assert.IsType<MsgOtherCharInfo>(GameCanvas.currentDialog);
                int maxHp;
                OwnedItem weapon;
                OwnedItem shirt;
                lock (server.world)
                {
                    maxHp = server.world.attributes(bobCharacter)[World.ATTR_HP];
                    weapon = bobCharacter.equipment[3];
                    shirt = bobCharacter.equipment[1];
                }
                Assert.NotNull(Play.find(engine, maxHp + "/" + maxHp));
                // The grid's first slot, the weapon's (ReadMessenge.setSlotEquip), shows first; a tap on
                // the second shows his shirt.
                Assert.NotNull(Play.find(engine, server.world.data.item(weapon.template).name));
                int[] slot = MsgOtherCharInfo.mposEquip[1];
                Play.click(engine, (slot[0] + 6) * 2 + " " + (slot[1] + 6) * 2);
                Assert.NotNull(Play.waitForText(engine, server.world.data.item(shirt.template).name, 10));
            });
        }

        /// <summary>
        /// Taps the elder on the map until his menu shows: the first tap walks Alice over, the next
        /// focuses him, the one after talks to him.
        /// </summary>
        private static void talkToElder(Engine engine)
        {
            MainObject elder = null;
            for (int i = 0; i < GameScreen.vecplayers.size(); i++)
            {
                MainObject o = (MainObject)GameScreen.vecplayers.elementAt(i);
                if (o.name == "Elder Bao")
                {
                    elder = o;
                }
            }
            Assert.NotNull(elder);
            for (int i = 0; i < 8 && !GameCanvas.menu.isShowMenu; i++)
            {
                engine.Run("click " + (elder.x - MainScreen.cameraMain.xCam) * 2 + " " + (elder.y - 20 - MainScreen.cameraMain.yCam) * 2);
                for (int f = 0; f < 40 && !GameCanvas.menu.isShowMenu; f++)
                {
                    engine.Frame();
                }
            }
            Assert.True(GameCanvas.menu.isShowMenu);
        }

        /// <summary>
        /// "x y" of the last place the last frame drew the text, or null.
        /// </summary>
        private static string lastText(Engine engine, string text)
        {
            string at = null;
            foreach (string line in engine.Run("screen").Split('\n'))
            {
                string[] parts = line.TrimEnd('\r').Split(' ', 3);
                if (parts.Length == 3 && parts[2] == text)
                {
                    at = parts[0] + " " + parts[1];
                }
            }
            return at;
        }

        public static void ranking()
        {
            ChatTests.withPlayers((engine, bob, server, alice, bobCharacter) =>
            {
                lock (server.world)
                {
                    bobCharacter.level = 3;
                }
                // The elder's notice board, a server menu (-115), asks for the ranking (-2 sub 32).
                talkToElder(engine);
                NpcTests.pick(engine, "Notice board");
                NpcTests.pick(engine, "Ranking");
                Assert.True(Play.waitForScreen(engine, GameCanvas.listplayerScr, 100));
                Assert.NotNull(Play.waitForText(engine, "Ranking by level", 10));
                // The list is drawn over the map, where the two stand with their names too.
                string bobRow = lastText(engine, "Bob");
                string aliceRow = lastText(engine, "Alice");
                Assert.True(int.Parse(bobRow.Split(' ')[1]) < int.Parse(aliceRow.Split(' ')[1]));

                // Bob's row, a place from hers: its server command sends the row back, and the server
                // answers with his menu, whose pick it acts on.
                Play.click(engine, bobRow);
                Play.click(engine, Play.waitForText(engine, "Options", 10));
                Assert.NotNull(Play.waitForText(engine, "Bob Lv.3", 100));
                Play.click(engine, Play.waitForText(engine, "Add friend", 10));
                Assert.NotNull(Play.waitForText(engine, "friend.", 100));
                lock (server.world)
                {
                    Assert.Equal(new[] { bobCharacter.id }, alice.friends);
                }
                Assert.Same(GameCanvas.listplayerScr, GameCanvas.currentScreen);
            });
        }

        public static void systemChatGift()
        {
            ChatTests.withPlayers((engine, bob, server, alice, bobCharacter) =>
            {
                int coin;
                GameData.SystemChatData gift = server.world.data.chat.system[0];
                lock (server.world)
                {
                    coin = alice.coin;
                }
                // The quick menu's inbox entry, below the fold: the arrows scroll to it.
                iCommand quick = PaintInfoGameScreen.cmd_QuickMenu;
                Play.click(engine, quick.xCmd * 2 + " " + (quick.yCmd * 2 + 8));
                engine.Run("wait 10");
                for (int i = 0; i < 15 && Play.find(engine, Lang.mQuickMenu[11]) == null; i++)
                {
                    engine.Run("key DownArrow");
                }
                engine.Run("wait 5");
                Play.click(engine, Play.find(engine, Lang.mQuickMenu[11]));
                Assert.True(Play.waitForScreen(engine, GameCanvas.tabChatScr, 10));
                // The third tab of the strip is the system chat's.
                int row = mImage.getImageHeight(AvMain.imgTab[0].image) / 2 - 1;
                Play.click(engine, (MainTab.xTab - MainTab.wTabmini / 2) * 2 + " " + (MainTab.yTab + 5 + 2 * row + row / 2) * 2);
                Assert.Same(GameCanvas.tab_Chat_System, GameCanvas.tabChatScr.tabCurrent);
                string first = gift.text.Split(' ')[0];
                Play.click(engine, Play.waitForText(engine, first + " " + gift.text.Split(' ')[1], 10));
                Play.click(engine, Play.waitForText(engine, Lang.nhan, 10));
                Assert.NotNull(Play.waitForText(engine, "Gift received!", 40));
                lock (server.world)
                {
                    Assert.Equal(coin + gift.coin, alice.coin);
                    Assert.Contains(gift.id, alice.claimedSystemChats);
                }
                Assert.Equal(coin + gift.coin, Player.Chestcoin);
                Assert.Equal(0, Player.vecChatSystem.size());

                // A second claim of the same gift gives nothing more.
                GlobalService.gI().chatSystem_NhanThuong((short)gift.id);
                engine.Run("wait 10");
                lock (server.world)
                {
                    Assert.Equal(coin + gift.coin, alice.coin);
                }
            });
        }
    }
}
