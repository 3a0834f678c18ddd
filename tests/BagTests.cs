/*
 * Drives the player program through its bag, info tab, shops, chest, skills and stall screens,
 * checking after each step that the client's state and the server world's records agree. Every
 * body follows the same pattern: it builds a Server on port 19187, seeds the world under its lock,
 * and enters the world through startInWorld. It then taps on-screen texts and grid cells by
 * coordinates worked out from the client's layout fields. It closes the session and stops the
 * server in a finally block, so the port is free for the next body. Server-side fields are read
 * only under a lock on server.world, because the server works on the same world while it runs.
 */
using System;
using GameServer;
using UnityPlayer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The tab screen, the bag, the info tab, the shop, selling, the chest, the skills and the stall,
    /// each from the program's start through the player program's input, against the server
    /// stand-in on the client's own port. Each body runs in a fresh copy of the program (Fresh.run).
    /// </summary>
    public class BagTests
    {
        /// <summary>
        /// The fact names its body by type and nameof, so renaming a body breaks the build rather
        /// than silently pointing Fresh.run at nothing.
        /// </summary>
        [Fact]
        public void TheTabScreenOpensFromTheMenuMovesBetweenItsTabsAndCloses()
        {
            Fresh.run(typeof(BagTests), nameof(BagTests.tabScreen));
        }

        [Fact]
        public void TheBagUsesWearsTakesOffDropsAndPutsAPotionOnAHotkey()
        {
            Fresh.run(typeof(BagTests), nameof(BagTests.bag));
        }

        [Fact]
        public void TheInfoTabShowsTheAttributesAndTheEquipmentTheServerHolds()
        {
            Fresh.run(typeof(BagTests), nameof(BagTests.infoTab));
        }

        [Fact]
        public void TheNpcsShopsSellAnItemAndPotionsAndRefuseTheClanFundWithoutAClan()
        {
            Fresh.run(typeof(BagTests), nameof(BagTests.shop));
        }

        [Fact]
        public void TheNpcBuysTheRingAndPotionsAfterTheConfirmation()
        {
            Fresh.run(typeof(BagTests), nameof(BagTests.sell));
        }

        [Fact]
        public void TheChestKeepsTheRingAndGivesItBack()
        {
            Fresh.run(typeof(BagTests), nameof(BagTests.chest));
        }

        [Fact]
        public void APointRaisesTheSkillWhichGoesOnAHotkeyAndHitsTheSnailOnTheMap()
        {
            Fresh.run(typeof(BagTests), nameof(BagTests.skills));
        }

        [Fact]
        public void TheStallSellsToAnotherPlayerAndTheCoinsAreCollected()
        {
            Fresh.run(typeof(BagTests), nameof(BagTests.stall));
        }

        /// <summary>
        /// The firework's potion template (data/potions.json).
        /// </summary>
        private const int FIREWORK = 5;

        /// <summary>
        /// Taps the text once it shows (a little inside where it is drawn), then lets two frames
        /// pass.
        /// </summary>
        private static void tap(Engine engine, string text, bool last = false)
        {
            // waitForText answers "x y" of the text, or null once its 100 tries run out; last is
            // handed on so that a repeated text, such as a confirmation that repeats the command's
            // name, can be picked by its later draw.
            string at = Play.waitForText(engine, text, 100, last);
            // On failure the message carries the full screen dump, which shows what was drawn in
            // place of the text.
            Assert.True(at != null, "no \"" + text + "\" on the screen: " + engine.Run("screen"));
            string[] xy = at.Split(' ');
            // The offset of 8 and 6 moves the click from the text's anchor into its body, so it
            // lands inside the text's hit area rather than on its edge.
            engine.Run("click " + (int.Parse(xy[0]) + 8) + " " + (int.Parse(xy[1]) + 6));
            // The two frames let the program act on the click before the next tap or check.
            engine.Run("wait 2");
        }

        /// <summary>
        /// Starts the stand-in with the account "player" holding one level 10 character (changed
        /// further by setup), starts the program, logs in and enters the world.
        /// </summary>
        private static Engine startInWorld(Server server, Action<Character> setup)
        {
            // The world is seeded before Start, while no connection can touch it; the lock keeps
            // the rule that all world access is locked.
            lock (server.world)
            {
                World w = server.world;
                // createCharacter answers null on success and an error otherwise; the new
                // character comes back through c.
                Assert.Null(w.createCharacter(w.account("player"), "Hero", 1, out Character c));
                c.level = 10;
                // setup runs last, so it can override the level and anything createCharacter set.
                setup?.Invoke(c);
            }
            server.Start();
            Engine engine = Play.start("bag");
            Play.enterWorld(engine, "player", "secret");
            // The world is only usable once the client has its own player and a non-empty bag, so
            // both are waited for, with 300 as the limit.
            Assert.True(Play.until(engine, () => GameScreen.player != null && Player.vecInventory.size() > 0, 300));
            // The five extra frames let the screens built from the first inventory message settle
            // before any tap.
            engine.Run("wait 5");
            return engine;
        }

        /// <summary>
        /// Opens the tab screen from the in-game menu (the triangle at the left, then the bag).
        /// </summary>
        private static void openBag(Engine engine)
        {
            iCommand menu = PaintInfoGameScreen.cmd_QuickMenu;
            Play.tapAt(engine, menu.xCmd + 5, menu.yCmd + 5);
            // The menu slides in from the left edge.
            Play.until(engine, () => GameCanvas.subDialog is QuickMenu q && q.xEff == 0, 30);
            BagTests.tap(engine, Lang.Tab_hanhtrang);
            Assert.True(Play.until(engine, () => GameCanvas.currentScreen == GameCanvas.tabAllScr, 20));
        }

        /// <summary>
        /// Taps the tab strip's row k, where TabScreen.updatePointer reads it.
        /// </summary>
        private static void tapTab(Engine engine, int k)
        {
            // Each row of the strip is half the tab image's height less one. For a 50-pixel image
            // the row is 24, so k = 2 taps at yTab + 5 + 48 + 12 = yTab + 65.
            int row = mImage.getImageHeight(AvMain.imgTab[0].image) / 2 - 1;
            // The x lies half a mini tab left of xTab, inside the strip.
            Play.tapAt(engine, MainTab.xTab - MainTab.wTabmini / 2, MainTab.yTab + 5 + k * row + row / 2);
        }

        /// <summary>
        /// Taps cell i of the bag's grid.
        /// </summary>
        internal static void tapCell(Engine engine, int i)
        {
            // The pitch is one cell plus its gap. Cell i sits in column i % numwItemBox and row i
            // / numwItemBox; with five to a row, cell 7 is column 2, row 1, tapped at its centre.
            int pitch = MainTab.wItemCur + MainTab.w2Box;
            Play.tapAt(engine, MainTab.xPaintInTab + MainTab.w2Box + i % MainTab.numwItemBox * pitch + pitch / 2, MainTab.yPaintInTab + MainTab.w2Box + i / MainTab.numwItemBox * pitch + pitch / 2);
        }

        /// <summary>
        /// Taps the info tab's equipment cell where the worn item of the template is drawn.
        /// </summary>
        private static void tapWorn(Engine engine, mVector worn, int template)
        {
            // Null entries are skipped, since a slot can hold null once its item is taken off.
            for (int i = 0; i < worn.size(); i++)
            {
                MainItem it = (MainItem)worn.elementAt(i);
                if (it != null && it.idTemplate == template)
                {
                    // idPaintEquip selects the item's drawn cell in mposEquip; the tap goes to the
                    // middle of a cell wItemCur wide.
                    int[] at = Tab_MyInfo.mposEquip[it.idPaintEquip];
                    Play.tapAt(engine, at[0] + MainTab.wItemCur / 2, at[1] + MainTab.wItemCur / 2);
                    return;
                }
            }
            // Reached only when no worn entry has the template.
            Assert.Fail("nothing of template " + template + " is worn");
        }

        /// <summary>
        /// Returns the bag index of the first item matching both template and kind, or -1 when none
        /// does; the tests pass 4 for potion stacks and 3 for other items, and use a negative
        /// answer to prove an item has left the bag.
        /// </summary>
        internal static int cellOf(int template, sbyte typeObject)
        {
            for (int i = 0; i < Player.vecInventory.size(); i++)
            {
                MainItem it = (MainItem)Player.vecInventory.elementAt(i);
                if (it.idTemplate == template && it.typeObject == typeObject)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the server's record of the account's first character, the one startInWorld made;
        /// callers read its fields under the world lock.
        /// </summary>
        private static Character hero(Server server)
        {
            return server.world.account("player").characters[0];
        }

        public static void tabScreen()
        {
            // The body runs in a fresh copy of the program, so the fixed port is reused by each
            // body in turn and freed in finally.
            Server server = new Server(19187, null, null);
            try
            {
                Engine engine = BagTests.startInWorld(server, null);
                BagTests.openBag(engine);
                // The bag is the tab the screen opens on.
                Assert.Same(GameCanvas.tabInven, GameCanvas.tabAllScr.tabCurrent);
                Assert.NotNull(Play.waitForText(engine, "Small Health Potion", 10));
                // Tabs and titles are paired by index; strip row k + 1 holds tabs[k], since row 0
                // is the bag. The info tab is recognised by the character's name, "Hero".
                MainTab[] tabs = { GameCanvas.tabMyInfo, GameCanvas.tabSkill_Active, GameCanvas.tabSkill_Passive, GameCanvas.tabQuest };
                string[] titles = { "Hero", Lang.Tab_kynang, Lang.Tab_noitai, Lang.quest };
                for (int k = 0; k < tabs.Length; k++)
                {
                    BagTests.tapTab(engine, k + 1);
                    Assert.Same(tabs[k], GameCanvas.tabAllScr.tabCurrent);
                    Assert.NotNull(Play.waitForText(engine, titles[k], 5));
                }
                Play.tapAt(engine, MainTab.cmdClose.xCmd + 5, MainTab.cmdClose.yCmd + 5);
                Assert.True(Play.until(engine, () => GameCanvas.currentScreen == GameCanvas.game, 20));
                // The device's back key (Escape) on the map logs out to the login screen.
                engine.Run("key Escape");
                Assert.True(Play.until(engine, () => GameCanvas.currentScreen == GameCanvas.loginScr, 20));
            }
            finally
            {
                // The client's session is closed before the server stops, whether the body passed
                // or threw.
                Session_ME.gI().close();
                server.Stop();
            }
        }

        public static void bag()
        {
            Server server = new Server(19187, null, null);
            try
            {
                Engine engine = BagTests.startInWorld(server, c =>
                {
                    // At 60 hp the potion's 50 gives a visible 110.
                    c.hp = 60;
                    // A fashion piece that is worn from the start, for the info tab's fashion view
                    // to take off later.
                    c.fashion[0] = new OwnedItem { slot = -1, template = 6 };
                });
                Character hero = BagTests.hero(server);
                BagTests.openBag(engine);
                // A health potion: hp rises by its 50 and the stack drops by one.
                BagTests.tapCell(engine, BagTests.cellOf(0, 4));
                BagTests.tap(engine, Lang.choose);
                BagTests.tap(engine, Lang.use);
                // Waits on the client's own hp, then on the count line drawn by the item's panel;
                // the stack goes from 5 to 4.
                Assert.True(Play.until(engine, () => GameScreen.player.hp == 110, 40));
                Assert.NotNull(Play.waitForText(engine, "Số lượng: 4", 10));
                lock (server.world)
                {
                    Assert.Equal(110, hero.hp);
                    // The server must match the client: 110 hp and four potions of template 0
                    // left.
                    Assert.Equal(4, hero.potions.Find(p => p.template == 0).count);
                }
                // The potion goes on a hotkey.
                BagTests.tap(engine, Lang.addHotKey);
                // Hotkey entries are matched on template 0 and kind 4, the same keys cellOf uses
                // for the potion.
                Assert.Contains(Player.hotkeyPlayer, h => h.itemcur != null && h.itemcur.idTemplate == 0 && h.itemcur.typeObject == 4);
                // The ring is worn, after the confirmation that wearing it binds it.
                BagTests.tapCell(engine, BagTests.cellOf(5, 3));
                BagTests.tap(engine, Lang.useItem);
                // The first tap picks the command and the second, with last set, presses the
                // confirmation's button of the same name.
                BagTests.tap(engine, Lang.useItem, true);
                Assert.True(Play.until(engine, () => BagTests.cellOf(5, 3) < 0, 40));
                // Worn equipment is indexed by slot; the ring lands in slot 6 on both client and
                // server.
                Assert.Equal(5, ((MainItem)Player.vecEquip.elementAt(6)).idTemplate);
                lock (server.world)
                {
                    Assert.Equal(5, hero.equipment[6].template);
                    Assert.DoesNotContain(hero.items, i => i.template == 5);
                }
                // The info tab takes the shirt off, then, in the fashion view, the fashion piece.
                BagTests.tapTab(engine, 1);
                // Template 4 is the shirt, which the server keeps in equipment slot 1.
                BagTests.tapWorn(engine, Player.vecEquip, 4);
                BagTests.tap(engine, Lang.cmdThao);
                Assert.True(Play.until(engine, () => BagTests.cellOf(4, 3) >= 0, 40));
                BagTests.tap(engine, Lang.cmdFashion);
                BagTests.tapWorn(engine, Player.vecFashion, 6);
                BagTests.tap(engine, Lang.cmdThao);
                // Taking off a fashion piece leaves null in its slot rather than shrinking the
                // list, so the check is for a null first entry.
                Assert.True(Play.until(engine, () => Player.vecFashion.size() > 0 && Player.vecFashion.elementAt(0) == null, 40));
                lock (server.world)
                {
                    Assert.Null(hero.equipment[1]);
                    Assert.Null(hero.fashion[0]);
                    Assert.Contains(hero.items, i => i.template == 4);
                    Assert.Contains(hero.items, i => i.template == 6);
                }
                // The mana potions are dropped, after the confirmation.
                BagTests.tapTab(engine, 0);
                BagTests.tapCell(engine, BagTests.cellOf(1, 4));
                BagTests.tap(engine, Lang.choose);
                BagTests.tap(engine, Lang.remove);
                BagTests.tap(engine, Lang.remove, true);
                Assert.True(Play.until(engine, () => BagTests.cellOf(1, 4) < 0, 40));
                lock (server.world)
                {
                    // Dropping the whole stack removes its entry from the server's potions.
                    Assert.DoesNotContain(hero.potions, p => p.template == 1);
                }
            }
            finally
            {
                Session_ME.gI().close();
                server.Stop();
            }
        }

        /// <summary>
        /// The text the last frame drew right of the label on its line (the info tab's value column).
        /// </summary>
        private static string valueBeside(Engine engine, string label)
        {
            // Play.find gives "x y" of the label in the last frame.
            string at = Play.find(engine, label);
            Assert.True(at != null, "no \"" + label + "\" on the screen");
            int x = int.Parse(at.Split(' ')[0]);
            string y = at.Split(' ')[1];
            // Each line of the screen dump is "x y text". The value is the first line in dump
            // order that shares the label's y and lies to its right, not necessarily the nearest
            // one; null when no line fits.
            foreach (string line in engine.Run("screen").Split('\n'))
            {
                // The split limit of 3 keeps spaces inside the drawn text.
                string[] parts = line.TrimEnd('\r').Split(' ', 3);
                if (parts.Length == 3 && parts[1] == y && int.Parse(parts[0]) > x)
                {
                    return parts[2];
                }
            }
            return null;
        }

        public static void infoTab()
        {
            Server server = new Server(19187, null, null);
            try
            {
                Engine engine = BagTests.startInWorld(server, null);
                int[] att;
                lock (server.world)
                {
                    // The server's attribute array, read before the tab opens; the client's drawn
                    // values must equal it entry for entry.
                    att = server.world.attributes(BagTests.hero(server));
                }
                BagTests.openBag(engine);
                BagTests.tapTab(engine, 1);
                Assert.NotNull(Play.waitForText(engine, "HP", 10));
                // Label order gives attribute index: 0 is HP, then MP, Atk, Def, Acc and Dodge.
                string[] labels = { "HP", "MP", "Atk", "Def", "Acc", "Dodge" };
                for (int id = 0; id < labels.Length; id++)
                {
                    Assert.Equal(att[id].ToString(), BagTests.valueBeside(engine, labels[id]));
                }
                // The class's axe and shirt, each in its cell, with its name when tapped.
                BagTests.tapWorn(engine, Player.vecEquip, 0);
                Assert.NotNull(Play.waitForText(engine, "Iron Axe", 10));
                BagTests.tapWorn(engine, Player.vecEquip, 4);
                Assert.NotNull(Play.waitForText(engine, "Cloth Shirt", 10));
            }
            finally
            {
                Session_ME.gI().close();
                server.Stop();
            }
        }

        /// <summary>
        /// Opens the shop picked by its name in the menu of the NPC's "Shop".
        /// </summary>
        private static void shopOf(Engine engine, string shop)
        {
            // Relies on NpcTests' helpers to reach the elder; callers first place the hero at x =
            // 19 * World.TILE.
            NpcTests.talkTo(engine, "Elder Bao");
            NpcTests.pick(engine, "Shop");
            NpcTests.pick(engine, shop);
            Assert.True(Play.until(engine, () => GameCanvas.currentScreen == GameCanvas.tabShopScr, 40));
            // The shop's name on screen confirms which shop opened.
            Assert.NotNull(Play.waitForText(engine, shop, 10));
        }

        public static void shop()
        {
            Server server = new Server(19187, null, null);
            try
            {
                // The hero starts with 500 coin, as the checks after each purchase show.
                Engine engine = BagTests.startInWorld(server, c => c.x = 19 * World.TILE);
                Character hero = BagTests.hero(server);
                BagTests.shopOf(engine, "Goods");
                // A shirt for 40.
                BagTests.tapCell(engine, 0);
                BagTests.tap(engine, Lang.cmdBuy);
                // 500 − 40 = 460 once the shirt is bought.
                Assert.True(Play.until(engine, () => Player.Chestcoin == 460, 40));
                // The cloak for 120 from the clan's fund, the only money asked: refused without a clan.
                BagTests.tapCell(engine, 2);
                BagTests.tap(engine, Lang.cmdBuy);
                BagTests.tap(engine, Lang.money_clan);
                Assert.NotNull(Play.waitForText(engine, "You are in no clan.", 40));
                // The refusal leaves the coin at 460, keeps the bought shirt (template 4) in the
                // bag and adds no cloak (template 7). The worn shirt sits in the equipment, not
                // the bag, so cellOf finds only the bought one.
                Assert.True(Player.Chestcoin == 460 && BagTests.cellOf(4, 3) >= 0 && BagTests.cellOf(7, 3) < 0);
                // Ten health potions for 10 each.
                Play.tapAt(engine, MainTab.cmdClose.xCmd + 5, MainTab.cmdClose.yCmd + 5);
                BagTests.shopOf(engine, "Potions");
                BagTests.tapCell(engine, 0);
                BagTests.tap(engine, Lang.cmdBuy);
                BagTests.tap(engine, "10");
                // Ten at 10 each: 460 − 100 = 360, and the starting stack of 5 grows to 15.
                Assert.True(Play.until(engine, () => Player.Chestcoin == 360, 40));
                Assert.Equal(15, ((MainItem)Player.vecInventory.elementAt(BagTests.cellOf(0, 4))).numPotion);
                lock (server.world)
                {
                    Assert.Equal(360, hero.coin);
                    Assert.Contains(hero.items, i => i.template == 4);
                    Assert.DoesNotContain(hero.items, i => i.template == 7);
                    Assert.Equal(15, hero.potions.Find(p => p.template == 0).count);
                }
            }
            finally
            {
                Session_ME.gI().close();
                server.Stop();
            }
        }

        public static void sell()
        {
            Server server = new Server(19187, null, null);
            try
            {
                Engine engine = BagTests.startInWorld(server, c => c.x = 19 * World.TILE);
                Character hero = BagTests.hero(server);
                BagTests.shopOf(engine, "Goods");
                // Row 1 of the shop screen's strip switches to the player's bag, where selling
                // works.
                BagTests.tapTab(engine, 1);
                // The ring fetches 60.
                BagTests.tapCell(engine, BagTests.cellOf(5, 3));
                BagTests.tap(engine, Lang.cmdSell);
                Assert.NotNull(Play.waitForText(engine, "Sell Copper Ring for 60 coins?", 40));
                BagTests.tap(engine, Lang.ok, true);
                // 500 + 60 = 560, and the ring leaves the bag.
                Assert.True(Play.until(engine, () => Player.Chestcoin == 560, 40));
                Assert.True(BagTests.cellOf(5, 3) < 0);
                // The five mana potions, one at a time: 5 each.
                BagTests.tapCell(engine, BagTests.cellOf(1, 4));
                BagTests.tap(engine, Lang.cmdSell);
                Assert.NotNull(Play.waitForText(engine, "Sell 1 Small Mana Potion for 5 coins?", 40));
                BagTests.tap(engine, Lang.ok, true);
                // One potion at 5: 560 + 5 = 565, and the stack drops from 5 to 4.
                Assert.True(Play.until(engine, () => Player.Chestcoin == 565, 40));
                Assert.Equal(4, ((MainItem)Player.vecInventory.elementAt(BagTests.cellOf(1, 4))).numPotion);
                lock (server.world)
                {
                    Assert.Equal(565, hero.coin);
                    Assert.DoesNotContain(hero.items, i => i.template == 5);
                    Assert.Equal(4, hero.potions.Find(p => p.template == 1).count);
                }
            }
            finally
            {
                Session_ME.gI().close();
                server.Stop();
            }
        }

        public static void chest()
        {
            Server server = new Server(19187, null, null);
            try
            {
                Engine engine = BagTests.startInWorld(server, c => c.x = 19 * World.TILE);
                Character hero = BagTests.hero(server);
                NpcTests.talkTo(engine, "Elder Bao");
                NpcTests.pick(engine, "Chest");
                Assert.True(Play.until(engine, () => GameCanvas.currentScreen == GameCanvas.tabShopScr, 40));
                // The chest opens on the shop screen with the chest tab current.
                Assert.Same(GameCanvas.tabChest, GameCanvas.tabShopScr.tabCurrent);
                // Row 1 holds the bag, from which the ring is put in.
                BagTests.tapTab(engine, 1);
                BagTests.tapCell(engine, BagTests.cellOf(5, 3));
                BagTests.tap(engine, Lang.catvao);
                // The chest held nothing before, so one entry means the ring went in.
                Assert.True(Play.until(engine, () => Player.vecChest.size() == 1, 40));
                Assert.True(BagTests.cellOf(5, 3) < 0);
                lock (server.world)
                {
                    Assert.Contains(hero.chestItems, i => i.template == 5);
                    Assert.DoesNotContain(hero.items, i => i.template == 5);
                }
                // The chest's tab shows the ring; it comes back out.
                BagTests.tapTab(engine, 0);
                // Cell 0 of the chest tab is its only entry, the ring.
                BagTests.tapCell(engine, 0);
                Assert.NotNull(Play.waitForText(engine, "Copper Ring", 10));
                BagTests.tap(engine, Lang.layra);
                Assert.True(Play.until(engine, () => Player.vecChest.size() == 0, 40));
                // Taking it out returns the ring to the bag on the client and on the server, and
                // leaves the chest empty.
                Assert.True(BagTests.cellOf(5, 3) >= 0);
                lock (server.world)
                {
                    Assert.Empty(hero.chestItems);
                    Assert.Contains(hero.items, i => i.template == 5);
                }
            }
            finally
            {
                Session_ME.gI().close();
                server.Stop();
            }
        }

        public static void skills()
        {
            Server server = new Server(19187, null, null);
            try
            {
                // Read before Start, so no lock is needed yet; snail.x is multiplied by the tile
                // size to place the hero on the snail's spot.
                Monster snail = server.world.maps[1].monsters[0];
                Engine engine = BagTests.startInWorld(server, c =>
                {
                    c.activeSkillPoints = 2;
                    c.x = snail.x * World.TILE;
                });
                Character hero = BagTests.hero(server);
                BagTests.openBag(engine);
                BagTests.tapTab(engine, 2);
                // The two points are drawn as "2" on the active skills tab.
                Assert.NotNull(Play.waitForText(engine, "2", 5));
                // Cleave's row, in the middle column: rows of 25 pixels from y 72, the middle between
                // the columns at x 105 and 169 (Tab_Skill.updatePointer_Active).
                int row = 0;
                // Finds Cleave's index in the painted list; if it is missing, row ends at the
                // list's size and the tap falls below the last row.
                while (row < Skill_Info.vecPaint_Active_Sk.size() && ((Skill_Info)Skill_Info.vecPaint_Active_Sk.elementAt(row)).name != "Cleave")
                {
                    row++;
                }
                // Row 2, for example, is tapped at y 72 + 50 + 10 = 132.
                Play.tapAt(engine, 147, 72 + row * 25 + 10);
                BagTests.tap(engine, Lang.cmdAddSkillPoint);
                // Raising the skill spends one of the two points.
                Assert.True(Play.until(engine, () => Player.skillPoint_active == 1, 40));
                Assert.NotNull(Play.waitForText(engine, "1", 5));
                lock (server.world)
                {
                    // The server now holds only skill 1001, with one point left.
                    Assert.Equal(new[] { 1001 }, hero.skills.ToArray());
                    Assert.Equal(1, hero.activeSkillPoints);
                }
                // It holds the first hotkey, which the space bar fires at the snail beside the hero:
                // the raised level's mana (7) is spent and the snail is hit, here as on the server.
                Assert.Equal(1001, Player.hotkeyPlayer[0].skill.idTemplate);
                Play.tapAt(engine, MainTab.cmdClose.xCmd + 5, MainTab.cmdClose.yCmd + 5);
                Assert.True(Play.until(engine, () => GameCanvas.currentScreen == GameCanvas.game, 20));
                Func<bool> hit = () =>
                {
                    lock (server.world)
                    {
                        return snail.hp < snail.maxHp;
                    }
                };
                // mp records the server's mana just before each press, so after the loop it holds
                // the value before the press that hit, or before the sixth press.
                int mp = 0;
                // Space is pressed at most six times and stops as soon as the snail has lost hp.
                for (int i = 0; i < 6 && !hit(); i++)
                {
                    lock (server.world)
                    {
                        mp = hero.mp;
                    }
                    engine.Run("key Space");
                    Play.until(engine, hit, 20);
                }
                MainObject shown = MainObject.get_Object(snail.id, Replies.OBJ_MONSTER);
                // The client's copy of the snail and of the hero's mana must both catch up with
                // the server before the mana is compared.
                Assert.True(Play.until(engine, () => { lock (server.world) { return hit() && shown.hp == snail.hp && GameScreen.player.mp == hero.mp; } }, 40));
                lock (server.world)
                {
                    // The hit cost the raised level's 7 mana.
                    Assert.Equal(mp - 7, hero.mp);
                }
            }
            finally
            {
                Session_ME.gI().close();
                server.Stop();
            }
        }

        public static void stall()
        {
            // The buyer's account and character are added before Start so the world is complete
            // before any connection.
            Server server = new Server(19187, null, null);
            Character buyer;
            lock (server.world)
            {
                Account a = new Account { user = "buyer", password = "secret" };
                server.world.accounts.Add(a);
                Assert.Null(server.world.createCharacter(a, "Buyer", 2, out buyer));
            }
            try
            {
                // Three fireworks are added in the next free slot; two of them go on the stall.
                Engine engine = BagTests.startInWorld(server, c => c.potions.Add(new OwnedStack { slot = World.nextSlot(c), template = BagTests.FIREWORK, count = 3 }));
                Character hero = BagTests.hero(server);
                // The ring at 500, two fireworks at 300.
                BagTests.openBag(engine);
                BagTests.tapCell(engine, BagTests.cellOf(5, 3));
                BagTests.tap(engine, Lang.kygui);
                // The ring's price is typed, and the second tap, with last set, confirms the
                // listing.
                engine.Run("type 500");
                BagTests.tap(engine, Lang.chatSell, true);
                Assert.True(Play.until(engine, () => GameScreen.player.vecChatSell.size() == 1, 40));
                // The firework stack has kind 4 like the other potions.
                BagTests.tapCell(engine, BagTests.cellOf(BagTests.FIREWORK, 4));
                BagTests.tap(engine, Lang.kygui);
                // The count is typed first, as that field is the active one.
                engine.Run("type 2");
                // The price field: right of its label, where the count was typed in the first.
                string count = Play.waitForText(engine, "2", 10);
                string label = Play.find(engine, Lang.chatsell_inputPrice);
                engine.Run("click " + (int.Parse(count.Split(' ')[0]) + 4) + " " + (int.Parse(label.Split(' ')[1]) + 6));
                engine.Run("wait 2");
                engine.Run("type 300");
                BagTests.tap(engine, Lang.chatSell, true);
                Assert.True(Play.until(engine, () => GameScreen.player.vecChatSell.size() == 2, 40));
                // The stall's tab: the advert, then the start.
                BagTests.tapTab(engine, GameCanvas.tabAllScr.vecTabs.size() - 1);
                BagTests.tap(engine, Lang.loirao);
                engine.Run("type Cheap ring");
                // The advert is confirmed before the stall starts, and the server stores it with
                // both entries.
                BagTests.tap(engine, Lang.ok, true);
                BagTests.tap(engine, Lang.chatSell);
                Assert.True(Play.until(engine, () => GameScreen.player.isChatSell, 40));
                lock (server.world)
                {
                    Assert.Equal("Cheap ring", hero.stallAdvert);
                    Assert.Equal(2, hero.stall.Count);
                    // Two of the three fireworks left the stack, leaving 1.
                    Assert.Equal(1, hero.potions.Find(p => p.template == BagTests.FIREWORK).count);
                }
                // The other player opens the stall and buys the ring.
                using (RawClient other = new RawClient())
                {
                    other.enterWorld(server, "buyer", "secret", buyer.id);
                    // Come after the stall opened, he is shown it on arrival.
                    Assert.NotNull(other.waitFor(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_CHATSELL, m => m.readByte() == ReadMessenge.CHATSELL_START && m.readInt() == hero.id && m.readUTF() == "Cheap ring"));
                    Message open = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_CHATSELL);
                    // Code 2 opens the seller's stall for viewing.
                    open.writer().writeByte(2);
                    open.writer().writeInt(hero.id);
                    other.send(open);
                    Message buy = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_CHATSELL);
                    // Code 1 buys; the item kind and slot select the entry.
                    buy.writer().writeByte(1);
                    buy.writer().writeInt(hero.id);
                    buy.writer().writeByte(Handlers.KIND_ITEM);
                    // Entry 0 is the ring, listed first; its slot is read from the client's copy
                    // of the stall.
                    buy.writer().writeShort(((MainItem)GameScreen.player.vecChatSell.elementAt(0)).idSlot);
                    other.send(buy);
                    // The sale credits 500 to the stall's coin rather than the hero's, and leaves
                    // one entry on the stall.
                    Assert.True(Play.until(engine, () => Player.ChestSellcoin == 500 && GameScreen.player.vecChatSell.size() == 1, 60));
                }
                lock (server.world)
                {
                    Assert.Contains(buyer.items, i => i.template == 5);
                    // The buyer holds the ring and ends with 0 coin.
                    Assert.Equal(0, buyer.coin);
                }
                // The seller stops selling, then collects the 500.
                BagTests.tap(engine, Lang.chatsell_endSell);
                Assert.True(Play.until(engine, () => !GameScreen.player.isChatSell, 40));
                BagTests.tap(engine, Lang.choose);
                BagTests.tap(engine, Lang.chatsell_getmoney);
                // Collecting moves the stall's 500 to the hero: 500 + 500 = 1000.
                Assert.True(Play.until(engine, () => Player.Chestcoin == 1000, 40));
                lock (server.world)
                {
                    Assert.Equal(1000, hero.coin);
                    // The stall's coin is emptied and its advert cleared once it is collected.
                    Assert.Equal(0, hero.stallCoin);
                    Assert.Null(hero.stallAdvert);
                }
            }
            finally
            {
                Session_ME.gI().close();
                server.Stop();
            }
        }
    }
}
