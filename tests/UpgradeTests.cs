using System;
using System.Collections.Generic;
using System.IO;
using GameServer;
using UnityPlayer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The upgrades, from the program's start through Main and the player program's input,
    /// against the server stand-in: enchant, stone level-up, split, enhance and repair.
    /// </summary>
    public class UpgradeTests : IDisposable
    {
        /// <summary>
        /// Always rolls the same, so that an upgrade that may fail succeeds (0) or fails (99).
        /// </summary>
        private class Roll : Random
        {
            private readonly int value;

            public Roll(int value)
            {
                this.value = value;
            }

            public override int Next(int maxValue)
            {
                return this.value;
            }
        }

        private readonly Server server;

        private readonly Engine engine = new Engine();

        private readonly Character hero;

        /// <summary>
        /// A server with the account's hero, whose bag holds what the upgrades use beside the
        /// class's starting kit: a worn Iron Axe, a Short Bow with two rubies set, two Cloth
        /// Shirts, five rubies, a charm and a guard stone, and 200 gems.
        /// </summary>
        public UpgradeTests()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "upgrade-" + Guid.NewGuid()));
            this.server = new Server(Server.DEFAULT_PORT);
            World w = this.server.world;
            w.createCharacter(w.account("player"), "Hero", 1, out this.hero);
            this.hero.gem = 200;
            this.give(new OwnedItem { template = 0, enchantMax = 80, attributes = { new ValueData { id = 2, value = 6 } } });
            this.give(new OwnedItem { template = 1, enchant = 20, stones = { 2, 2 }, locked = true, attributes = { new ValueData { id = 2, value = 15 }, new ValueData { id = 4, value = 3 } } });
            this.give(new OwnedItem { template = 4, attributes = { new ValueData { id = 3, value = 3 }, new ValueData { id = 0, value = 10 } } });
            this.give(new OwnedItem { template = 4, attributes = { new ValueData { id = 3, value = 3 }, new ValueData { id = 0, value = 10 } } });
            this.hero.potions.Add(new OwnedStack { slot = World.nextSlot(this.hero), template = 2, count = 5 });
            this.hero.potions.Add(new OwnedStack { slot = World.nextSlot(this.hero), template = 4, count = 1 });
            this.hero.potions.Add(new OwnedStack { slot = World.nextSlot(this.hero), template = 126, count = 1 });
            this.server.Start();
        }

        public void Dispose()
        {
            this.engine.Run("quit");
            this.server.Stop();
        }

        private void give(OwnedItem item)
        {
            item.slot = World.nextSlot(this.hero);
            this.hero.items.Add(item);
        }

        private OwnedItem item(int template)
        {
            lock (this.server.world)
            {
                return this.hero.items.Find(i => i.template == template);
            }
        }

        private int pieces(int template)
        {
            lock (this.server.world)
            {
                return this.hero.items.FindAll(i => i.template == template).Count;
            }
        }

        private int count(int template)
        {
            lock (this.server.world)
            {
                OwnedStack s = this.hero.potions.Find(p => p.template == template);
                return s == null ? 0 : s.count;
            }
        }

        /// <summary>
        /// Where the last frame drew the text, in screen pixels, each place once (not its shadow).
        /// </summary>
        private List<(int x, int y)> places(string text)
        {
            List<(int x, int y)> found = new List<(int x, int y)>();
            foreach (string line in this.engine.Run("screen").Split('\n'))
            {
                string[] parts = line.TrimEnd('\r').Split(' ', 3);
                if (parts.Length == 3 && parts[2] == text)
                {
                    (int x, int y) p = (int.Parse(parts[0]), int.Parse(parts[1]));
                    if (!found.Exists(f => Math.Abs(f.x - p.x) <= 2 && Math.Abs(f.y - p.y) <= 2))
                    {
                        found.Add(p);
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Runs frames until the text is drawn (where says which of its places count), at most
        /// maxFrames; then taps it (the last place that counts) and lets two frames pass.
        /// </summary>
        private void tap(string text, Predicate<(int x, int y)> where = null, int maxFrames = 100)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                List<(int x, int y)> found = this.places(text).FindAll(where ?? (p => true));
                if (found.Count > 0)
                {
                    (int x, int y) p = found[found.Count - 1];
                    this.engine.Run("click " + (p.x + 4) + " " + (p.y + 4));
                    this.engine.Run("wait 2");
                    return;
                }
                this.engine.Frame();
            }
            Assert.Fail("\"" + text + "\" was not drawn.");
        }

        private bool shows(string text, int maxFrames = 100)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                this.engine.Frame();
                if (this.places(text).Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Presses the key until the named thing is chosen, with the button that puts it in.
        /// </summary>
        private void pick(string name, string key)
        {
            for (int i = 0; i < 150 && (this.places(name).Count == 0 || this.places(Lang.bovao).Count == 0); i++)
            {
                this.engine.Run("key " + key);
                this.engine.Run("wait 1");
            }
            Assert.NotEmpty(this.places(name));
        }

        /// <summary>
        /// Runs frames until the text is drawn, maybe wrapped onto lines drawn one after another.
        /// </summary>
        private bool says(string text, int maxFrames = 100)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                this.engine.Frame();
                List<string> drawn = new List<string>();
                foreach (string line in this.engine.Run("screen").Split('\n'))
                {
                    string[] parts = line.TrimEnd('\r').Split(' ', 3);
                    if (parts.Length == 3)
                    {
                        drawn.Add(parts[2]);
                    }
                }
                if (string.Join(" ", drawn).Contains(text))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs frames until the server's message is among those the client queues to show.
        /// </summary>
        private bool told(string text, int maxFrames = 100)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                this.engine.Frame();
                mVector queued = GameCanvas.serverMess.vecMess;
                for (int j = 0; j < queued.size(); j++)
                {
                    if (((ServerMess)queued.elementAt(j)).serverText == text)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void tapGame(int x, int y)
        {
            this.engine.Run("click " + 2 * x + " " + 2 * y);
            this.engine.Run("wait 2");
        }

        private Connection connection()
        {
            lock (this.server.world)
            {
                return this.server.world.players.Find(c => c.character == this.hero);
            }
        }

        /// <summary>
        /// Logs in as player / secret and plays the hero.
        /// </summary>
        private void enterWorld()
        {
            this.engine.Start();
            this.tap(Lang.daco_TK, null, 600);
            this.tap(Lang.password);
            this.engine.Run("type secret");
            TField user = GameCanvas.loginScr.tfusername;
            this.tapGame(user.x + 5, user.y + 5);
            this.engine.Run("type player");
            this.tap("Ok");
            this.tap("player");
            for (int i = 0; i < 200 && GameCanvas.currentScreen != GameCanvas.selectCharScr; i++)
            {
                this.engine.Frame();
            }
            // Stopgap until the character list plays through its own input.
            GlobalService.gI().selectChar(this.hero.id);
            for (int i = 0; i < 400 && (GameCanvas.currentScreen != GameCanvas.game || this.connection() == null); i++)
            {
                this.engine.Frame();
            }
            Assert.Same(GameCanvas.game, GameCanvas.currentScreen);
            this.engine.Run("wait 10");
        }

        /// <summary>
        /// The quick menu's bag, then the bag's cell that holds the named thing.
        /// </summary>
        private void openBagAt(string name)
        {
            iCommand menu = PaintInfoGameScreen.cmd_QuickMenu;
            this.tapGame(menu.xCmd + 5, menu.yCmd + 5);
            this.engine.Run("wait 20");
            this.tap(Lang.mQuickMenu[1]);
            Assert.True(this.shows(Lang.mQuickMenu[1]));
            int index = -1;
            for (int i = 0; i < Player.vecInventory.size() && index < 0; i++)
            {
                index = ((MainItem)Player.vecInventory.elementAt(i)).name == name ? i : -1;
            }
            int w = mImage.getImageWidth(AvMain.imgTab[4].image);
            int pitch = w + MainTab.w2Box;
            this.tapGame(MainTab.xPaintInTab + MainTab.w2Box + index % MainTab.numwItemBox * pitch + w / 2, MainTab.yPaintInTab + GameCanvas.tabInven.hLechHair + MainTab.w2Box + index / MainTab.numwItemBox * pitch + w / 2);
            Assert.True(this.shows(name));
        }

        [Fact]
        public void EnchantSetsARubyInTheAxe()
        {
            this.enterWorld();
            this.openBagAt("Ruby");
            this.tap(Lang.use);
            Assert.Same(GameCanvas.listItemScr, GameCanvas.currentScreen);
            Assert.True(this.shows(Lang.enchant + ":0/80"));
            this.tap(Lang.enchant, p => p.y > 400);
            // The axe may still be traded: the warning that enchanting locks it, then its button.
            this.tap(Lang.enchant, p => p.x > 500);
            Assert.True(this.shows(Lang.enchant + ":10/80"));
            Assert.Equal(10, this.item(0).enchant);
            Assert.Equal(11, this.item(0).attributes.Find(a => a.id == 2).value);
            Assert.Equal(4, this.count(2));
        }

        [Fact]
        public void FourRubiesLevelUpIntoABrightRuby()
        {
            this.server.world.random = new Roll(0);
            this.enterWorld();
            this.openBagAt("Ruby");
            this.tap(Lang.level_up, p => p.y > 400);
            for (int i = 0; i < 3; i++)
            {
                this.tap(Lang.bovao);
            }
            // The level-up (the automatic one sits higher, on two lines), then the warning's button.
            this.tap(Lang.level_up, p => p.y >= 430);
            Assert.True(this.shows(Lang.level_up + " Ruby " + Lang.with + " " + Lang.success_rate + " 80%, " + Lang.donthave + " Guard Stone?  "));
            this.tap(Lang.level_up, p => p.x > 500);
            Assert.True(this.shows("Bright Ruby"));
            Assert.Equal(1, this.count(2));
            Assert.Equal(1, this.count(3));
            lock (this.server.world)
            {
                Assert.Equal(400, this.hero.coin);
            }
        }

        [Fact]
        public void AFailedLevelUpLosesTheStonesUnlessAGuardStoneKeepsThem()
        {
            this.server.world.random = new Roll(99);
            this.enterWorld();
            this.openBagAt("Ruby");
            this.tap(Lang.level_up, p => p.y > 400);
            this.pick("Guard Stone", "RightArrow");
            this.tap(Lang.bovao);
            this.tap(Lang.level_up, p => p.y >= 430);
            Assert.True(this.shows(Lang.level_up + " Ruby " + Lang.with + " " + Lang.success_rate + " 20%, " + Lang.have + " Guard Stone?  "));
            this.tap(Lang.level_up, p => p.x > 500);
            for (int i = 0; i < 100 && this.count(126) > 0; i++)
            {
                this.engine.Frame();
            }
            Assert.Equal(0, this.count(126));
            Assert.Equal(5, this.count(2));
            // Once the screen has reset, the ruby alone: it is lost.
            this.pick("Ruby", "DownArrow");
            this.tap(Lang.bovao);
            this.tap(Lang.level_up, p => p.y >= 430);
            Assert.True(this.shows(Lang.level_up + " Ruby " + Lang.with + " " + Lang.success_rate + " 20%, " + Lang.donthave + " Guard Stone?  "));
            this.tap(Lang.level_up, p => p.x > 500);
            for (int i = 0; i < 100 && this.count(2) > 4; i++)
            {
                this.engine.Frame();
            }
            Assert.Equal(4, this.count(2));
            Assert.Equal(0, this.count(3));
            lock (this.server.world)
            {
                Assert.Equal(300, this.hero.coin);
            }
        }

        [Fact]
        public void SplitGivesTheRubiesBackAndTakesTheirPoints()
        {
            this.enterWorld();
            this.server.handlers.openSplit(this.connection());
            Assert.True(this.shows(Lang.enchant + ":20/100"));
            this.tap(Lang.bovao);
            this.tap(Lang.split, p => p.y > 400);
            Assert.True(this.shows(Lang.split + " " + Lang.dakham + " " + Lang.rakhoi + " Short Bow " + Lang.withPrice + " 10 " + Lang.gem + "?"));
            this.tap(Lang.split, p => p.x > 500);
            Assert.True(this.shows(Lang.enchant + ":0/100"));
            OwnedItem bow = this.item(1);
            Assert.Equal(0, bow.enchant);
            Assert.Empty(bow.stones);
            Assert.Equal(5, bow.attributes.Find(a => a.id == 2).value);
            Assert.Equal(7, this.count(2));
            lock (this.server.world)
            {
                Assert.Equal(190, this.hero.gem);
            }
        }

        [Fact]
        public void EnhanceMakesTwoShirtsOneBetterShirt()
        {
            this.server.world.random = new Roll(0);
            this.enterWorld();
            this.server.handlers.openEnhance(this.connection());
            Assert.True(this.shows("[" + Lang.main + "]"));
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 10 && this.places("Cloth Shirt").Count == 0; j++)
                {
                    this.engine.Run("key RightArrow");
                    this.engine.Run("wait 2");
                }
                this.tap(Lang.bovao);
            }
            this.tap(Lang.enhancement, p => p.y > 400);
            Assert.True(this.shows(Lang.enhancement + " Cloth Shirt " + Lang.with + " " + Lang.success_rate + " 50% ?"));
            this.tap(Lang.enhancement, p => p.x > 500);
            for (int i = 0; i < 100 && this.pieces(4) > 1; i++)
            {
                this.engine.Frame();
            }
            this.engine.Run("wait 5");
            OwnedItem shirt = this.item(4);
            Assert.Equal(1, this.pieces(4));
            Assert.Equal(1, shirt.plus);
            Assert.Equal(4, shirt.attributes.Find(a => a.id == 3).value);
            Assert.Equal(12, shirt.attributes.Find(a => a.id == 0).value);
            int shirts = 0;
            for (int i = 0; i < Player.vecInventory.size(); i++)
            {
                shirts += ((MainItem)Player.vecInventory.elementAt(i)).name == "Cloth Shirt" ? 1 : 0;
            }
            Assert.Equal(1, shirts);
            lock (this.server.world)
            {
                Assert.Equal(300, this.hero.coin);
            }
        }

        /// <summary>
        /// The bag's entry of that name, the n-th one.
        /// </summary>
        private static MainItem inBag(string name, int n = 0)
        {
            for (int i = 0; i < Player.vecInventory.size(); i++)
            {
                MainItem it = (MainItem)Player.vecInventory.elementAt(i);
                if (it.name == name && n-- == 0)
                {
                    return it;
                }
            }
            return null;
        }

        private static mVector vec(params MainItem[] items)
        {
            mVector v = new mVector();
            foreach (MainItem it in items)
            {
                v.addElement(it);
            }
            return v;
        }

        [Fact]
        public void UpgradesThatCannotBeDoneAreRefusedAndChangeNothing()
        {
            this.enterWorld();
            lock (this.server.world)
            {
                this.hero.gem = 5;
            }
            GlobalService.gI().enchantStone(inBag("Ruby").idSlot, inBag("Copper Ring").idSlot);
            Assert.True(this.says("That stone does not go in that."));
            // The client shows the server's messages one after another; the rest wait their turn.
            GlobalService.gI().Upgrade(ReadMessenge.SPLIT_STONE, vec(inBag("Short Bow")));
            Assert.True(this.told("A split costs 10 gems."));
            GlobalService.gI().Upgrade(ReadMessenge.REPAIR_ITEM, vec(inBag("Short Bow")));
            Assert.True(this.told("That needs no repair."));
            GlobalService.gI().Upgrade(ReadMessenge.UPGRADE_ITEM, vec(inBag("Cloth Shirt"), inBag("Iron Axe")));
            Assert.True(this.told("Put in two pieces of the same gear."));
            GlobalService.gI().Upgrade(ReadMessenge.UPGRADE_STONE, vec(inBag("Ruby"), inBag("Luck Charm"), inBag("Luck Charm")));
            Assert.True(this.told("Put in up to four stones of one kind."));
            Assert.Equal(20, this.item(1).enchant);
            Assert.Equal(5, this.count(2));
            Assert.Equal(1, this.count(4));
            Assert.Equal(2, this.pieces(4));
            lock (this.server.world)
            {
                Assert.Equal(5, this.hero.gem);
                Assert.Equal(500, this.hero.coin);
            }
        }

        [Fact]
        public void RepairBringsTheAxeBackToFullForGems()
        {
            this.enterWorld();
            this.server.handlers.openRepair(this.connection());
            Assert.True(this.shows(Lang.enchant + ":0/80"));
            this.tap(Lang.bovao);
            this.tap(Lang.repair, p => p.y > 400);
            Assert.True(this.shows(Lang.repair + " Iron Axe " + Lang.withPrice + " 100 " + Lang.gem + "?"));
            this.tap(Lang.repair, p => p.x > 500);
            Assert.True(this.shows(Lang.enchant + ":0/100"));
            Assert.Equal(100, this.item(0).enchantMax);
            lock (this.server.world)
            {
                Assert.Equal(100, this.hero.gem);
            }
        }
    }
}
