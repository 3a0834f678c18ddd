using System;
using System.Collections.Generic;
using GameServer;
using UnityPlayer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The upgrades, from the program's start through Main and the player program's input,
    /// against the server stand-in: enchant, stone level-up, split, enhance and repair. Each body
    /// runs in a fresh copy of the program (Fresh.run) with a server of its own.
    /// </summary>
    public class UpgradeTests
    {
        [Fact]
        public void EnchantSetsARubyInTheAxe()
        {
            Fresh.run(typeof(Upgrading), nameof(Upgrading.enchant));
        }

        [Fact]
        public void FourRubiesLevelUpIntoABrightRuby()
        {
            Fresh.run(typeof(Upgrading), nameof(Upgrading.levelUp));
        }

        [Fact]
        public void AFailedLevelUpLosesTheStonesUnlessAGuardStoneKeepsThem()
        {
            Fresh.run(typeof(Upgrading), nameof(Upgrading.failedLevelUp));
        }

        [Fact]
        public void SplitGivesTheRubiesBackAndTakesTheirPoints()
        {
            Fresh.run(typeof(Upgrading), nameof(Upgrading.split));
        }

        [Fact]
        public void EnhanceMakesTwoShirtsOneBetterShirt()
        {
            Fresh.run(typeof(Upgrading), nameof(Upgrading.enhance));
        }

        [Fact]
        public void UpgradesThatCannotBeDoneAreRefusedAndChangeNothing()
        {
            Fresh.run(typeof(Upgrading), nameof(Upgrading.refused));
        }

        [Fact]
        public void RepairBringsTheAxeBackToFullForGems()
        {
            Fresh.run(typeof(Upgrading), nameof(Upgrading.repair));
        }
    }

    /// <summary>
    /// One run of the program against a server whose hero has what the upgrades need, and the
    /// bodies of the tests.
    /// </summary>
    public sealed class Upgrading : IDisposable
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

        private Engine engine;

        private readonly Character hero;

        /// <summary>
        /// A server with the account's hero, whose bag holds what the upgrades use beside the
        /// class's starting kit: a worn Iron Axe, a Short Bow with two rubies set, two Cloth
        /// Shirts, five rubies, a charm and a guard stone, and 200 gems.
        /// </summary>
        public Upgrading()
        {
            this.server = new Server(Server.DEFAULT_PORT);
            World w = this.server.world;
            w.createCharacter(w.account("player"), "Hero", 1, out this.hero);
            this.hero.x = 19 * World.TILE + World.TILE / 2;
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
            Session_ME.gI().close();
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
            return Play.waitForText(this.engine, text, maxFrames) != null;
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
            this.engine = Play.start("upgrade");
            Play.enterWorld(this.engine, "player", "secret");
            Play.until(this.engine, () => this.connection() != null, 100);
            this.engine.Run("wait 10");
        }

        /// <summary>
        /// Talks to Elder Bao and picks the entry of his menu that opens an upgrade's screen.
        /// </summary>
        private void atElder(string entry)
        {
            NpcTests.talkTo(this.engine, "Elder Bao");
            NpcTests.pick(this.engine, entry);
        }

        /// <summary>
        /// The quick menu's bag, then the bag's cell that holds the named thing.
        /// </summary>
        private void openBagAt(string name)
        {
            iCommand menu = PaintInfoGameScreen.cmd_QuickMenu;
            this.tapGame(menu.xCmd + 5, menu.yCmd + 5);
            // The menu takes taps once it has slid open.
            for (int i = 0; i < 10 && GameCanvas.currentScreen != GameCanvas.tabAllScr; i++)
            {
                this.tap(Lang.mQuickMenu[1]);
                Play.waitForScreen(this.engine, GameCanvas.tabAllScr, 10);
            }
            Assert.True(this.shows(Lang.mQuickMenu[1]));
            this.engine.Run("wait 5");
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

        public static void enchant()
        {
            using Upgrading u = new Upgrading();
            u.enterWorld();
            u.openBagAt("Ruby");
            u.tap(Lang.use);
            Assert.Same(GameCanvas.listItemScr, GameCanvas.currentScreen);
            Assert.True(u.shows(Lang.enchant + ":0/80"));
            u.tap(Lang.enchant, p => p.y > 400);
            // The axe may still be traded: the warning that enchanting locks it, then its button.
            u.tap(Lang.enchant, p => p.x > 500);
            Assert.True(u.shows(Lang.enchant + ":10/80"));
            Assert.Equal(10, u.item(0).enchant);
            Assert.Equal(11, u.item(0).attributes.Find(a => a.id == 2).value);
            Assert.Equal(4, u.count(2));
        }

        public static void levelUp()
        {
            using Upgrading u = new Upgrading();
            u.server.world.random = new Roll(0);
            u.enterWorld();
            u.openBagAt("Ruby");
            u.tap(Lang.level_up, p => p.y > 400);
            for (int i = 0; i < 3; i++)
            {
                u.tap(Lang.bovao);
            }
            // The level-up (the automatic one sits higher, on two lines), then the warning's button.
            u.tap(Lang.level_up, p => p.y >= 430);
            Assert.True(u.shows(Lang.level_up + " Ruby " + Lang.with + " " + Lang.success_rate + " 80%, " + Lang.donthave + " Guard Stone?  "));
            u.tap(Lang.level_up, p => p.x > 500);
            Assert.True(u.shows("Bright Ruby", 300));
            Assert.Equal(1, u.count(2));
            Assert.Equal(1, u.count(3));
            lock (u.server.world)
            {
                Assert.Equal(400, u.hero.coin);
            }
        }

        public static void failedLevelUp()
        {
            using Upgrading u = new Upgrading();
            u.server.world.random = new Roll(99);
            u.enterWorld();
            u.openBagAt("Ruby");
            u.tap(Lang.level_up, p => p.y > 400);
            u.pick("Guard Stone", "RightArrow");
            u.tap(Lang.bovao);
            u.tap(Lang.level_up, p => p.y >= 430);
            Assert.True(u.shows(Lang.level_up + " Ruby " + Lang.with + " " + Lang.success_rate + " 20%, " + Lang.have + " Guard Stone?  "));
            u.tap(Lang.level_up, p => p.x > 500);
            for (int i = 0; i < 100 && u.count(126) > 0; i++)
            {
                u.engine.Frame();
            }
            Assert.Equal(0, u.count(126));
            Assert.Equal(5, u.count(2));
            // Once the screen has reset, the ruby alone: it is lost.
            u.pick("Ruby", "DownArrow");
            u.tap(Lang.bovao);
            u.tap(Lang.level_up, p => p.y >= 430);
            Assert.True(u.shows(Lang.level_up + " Ruby " + Lang.with + " " + Lang.success_rate + " 20%, " + Lang.donthave + " Guard Stone?  "));
            u.tap(Lang.level_up, p => p.x > 500);
            for (int i = 0; i < 100 && u.count(2) > 4; i++)
            {
                u.engine.Frame();
            }
            Assert.Equal(4, u.count(2));
            Assert.Equal(0, u.count(3));
            lock (u.server.world)
            {
                Assert.Equal(300, u.hero.coin);
            }
        }

        public static void split()
        {
            using Upgrading u = new Upgrading();
            u.enterWorld();
            u.atElder("Split");
            Assert.True(u.shows(Lang.enchant + ":20/100"));
            u.tap(Lang.bovao);
            u.tap(Lang.split, p => p.y > 400);
            Assert.True(u.shows(Lang.split + " " + Lang.dakham + " " + Lang.rakhoi + " Short Bow " + Lang.withPrice + " 10 " + Lang.gem + "?"));
            u.tap(Lang.split, p => p.x > 500);
            Assert.True(u.shows(Lang.enchant + ":0/100"));
            OwnedItem bow = u.item(1);
            Assert.Equal(0, bow.enchant);
            Assert.Empty(bow.stones);
            Assert.Equal(5, bow.attributes.Find(a => a.id == 2).value);
            Assert.Equal(7, u.count(2));
            lock (u.server.world)
            {
                Assert.Equal(190, u.hero.gem);
            }
        }

        public static void enhance()
        {
            using Upgrading u = new Upgrading();
            u.server.world.random = new Roll(0);
            u.enterWorld();
            u.atElder("Enhance");
            Assert.True(u.shows("[" + Lang.main + "]"));
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 10 && u.places("Cloth Shirt").Count == 0; j++)
                {
                    u.engine.Run("key RightArrow");
                    u.engine.Run("wait 2");
                }
                u.tap(Lang.bovao);
            }
            u.pick("Luck Charm", "LeftArrow");
            u.tap(Lang.bovao);
            u.tap(Lang.enhancement, p => p.y > 400);
            Assert.True(u.shows(Lang.enhancement + " Cloth Shirt " + Lang.with + " " + Lang.success_rate + " 70% ?"));
            u.tap(Lang.enhancement, p => p.x > 500);
            for (int i = 0; i < 100 && u.pieces(4) > 1; i++)
            {
                u.engine.Frame();
            }
            // The shirts have left their slots (no enhance is offered) and the better shirt shows
            // in the result slot, each value drawn apart from its name.
            Assert.True(u.shows(Lang.layra, 200));
            Assert.Empty(u.places(Lang.enhancement).FindAll(p => p.y > 400));
            Assert.True(u.says("Def  4 HP  12"));
            OwnedItem shirt = u.item(4);
            Assert.Equal(1, u.pieces(4));
            Assert.Equal(1, shirt.plus);
            Assert.Equal(4, shirt.attributes.Find(a => a.id == 3).value);
            Assert.Equal(12, shirt.attributes.Find(a => a.id == 0).value);
            int shirts = 0;
            for (int i = 0; i < Player.vecInventory.size(); i++)
            {
                shirts += ((MainItem)Player.vecInventory.elementAt(i)).name == "Cloth Shirt" ? 1 : 0;
            }
            Assert.Equal(1, shirts);
            lock (u.server.world)
            {
                Assert.Equal(300, u.hero.coin);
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

        public static void refused()
        {
            using Upgrading u = new Upgrading();
            u.enterWorld();
            lock (u.server.world)
            {
                u.hero.gem = 5;
            }
            GlobalService.gI().enchantStone(inBag("Ruby").idSlot, inBag("Copper Ring").idSlot);
            Assert.True(u.says("That stone does not go in that."));
            // The client shows the server's messages one after another; the rest wait their turn.
            GlobalService.gI().Upgrade(ReadMessenge.SPLIT_STONE, vec(inBag("Short Bow")));
            Assert.True(u.told("A split costs 10 gems."));
            GlobalService.gI().Upgrade(ReadMessenge.REPAIR_ITEM, vec(inBag("Short Bow")));
            Assert.True(u.told("That needs no repair."));
            GlobalService.gI().Upgrade(ReadMessenge.UPGRADE_ITEM, vec(inBag("Cloth Shirt"), inBag("Iron Axe")));
            Assert.True(u.told("Put in two pieces of the same gear."));
            GlobalService.gI().Upgrade(ReadMessenge.UPGRADE_STONE, vec(inBag("Ruby"), inBag("Luck Charm"), inBag("Luck Charm")));
            Assert.True(u.told("Put in up to four stones of one kind."));
            Assert.Equal(20, u.item(1).enchant);
            Assert.Equal(5, u.count(2));
            Assert.Equal(1, u.count(4));
            Assert.Equal(2, u.pieces(4));
            lock (u.server.world)
            {
                Assert.Equal(5, u.hero.gem);
                Assert.Equal(500, u.hero.coin);
            }
        }

        public static void repair()
        {
            using Upgrading u = new Upgrading();
            u.enterWorld();
            u.atElder("Repair");
            Assert.True(u.shows(Lang.enchant + ":0/80"));
            u.tap(Lang.bovao);
            u.tap(Lang.repair, p => p.y > 400);
            Assert.True(u.shows(Lang.repair + " Iron Axe " + Lang.withPrice + " 100 " + Lang.gem + "?"));
            u.tap(Lang.repair, p => p.x > 500);
            Assert.True(u.shows(Lang.enchant + ":0/100"));
            Assert.Equal(100, u.item(0).enchantMax);
            lock (u.server.world)
            {
                Assert.Equal(100, u.hero.gem);
            }
        }
    }
}
