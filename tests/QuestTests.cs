using System;
using System.Linq;
using GameServer;
using UnityPlayer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The quests, from the program's start through the player program, against the server
    /// stand-in on the client's own port: taken at the NPC, shown in the quest tab, done on the
    /// map, finished at the NPC, and cancelled from the quest tab.
    /// </summary>
    public class QuestTests
    {
        [Fact]
        public void AQuestTakenAtTheNpcShowsInTheTabIsDoneOnTheMapAndFinishedForItsReward()
        {
            Fresh.run(typeof(QuestTests), nameof(QuestTests.takeDoAndFinish));
        }

        [Fact]
        public void CancellingAQuestFromTheQuestTabDropsItOnBothSides()
        {
            Fresh.run(typeof(QuestTests), nameof(QuestTests.cancel));
        }

        /// <summary>
        /// The elder's quest menu, the quest, and the entry of what the elder says of it.
        /// </summary>
        private static void atTheElder(Engine engine, string quest, string entry)
        {
            NpcTests.talkTo(engine, "Elder Bao");
            NpcTests.pick(engine, "Quests");
            NpcTests.pick(engine, quest);
            NpcTests.pick(engine, entry);
        }

        /// <summary>
        /// Walks with the arrow key held until the player stands past x in that direction.
        /// </summary>
        private static void walkTo(Engine engine, int x)
        {
            bool right = GameScreen.player.x < x;
            engine.Run("down " + (right ? "RightArrow" : "LeftArrow"));
            bool there = Play.until(engine, () => right ? GameScreen.player.x >= x : GameScreen.player.x <= x, 300);
            engine.Run("up " + (right ? "RightArrow" : "LeftArrow"));
            Assert.True(there);
        }

        /// <summary>
        /// Opens the tab screen from the in-game menu (the triangle at the left, then the bag) and
        /// its quest tab, the fifth of the strip.
        /// </summary>
        private static void openQuestTab(Engine engine)
        {
            iCommand menu = PaintInfoGameScreen.cmd_QuickMenu;
            Play.tapAt(engine, menu.xCmd + 5, menu.yCmd + 5);
            // The menu slides in from the left edge.
            Play.until(engine, () => GameCanvas.subDialog is QuickMenu q && q.xEff == 0, 30);
            Play.click(engine, Play.waitForText(engine, Lang.Tab_hanhtrang, 20));
            Assert.True(Play.until(engine, () => GameCanvas.currentScreen == GameCanvas.tabAllScr, 20));
            int row = mImage.getImageHeight(AvMain.imgTab[0].image) / 2 - 1;
            Play.tapAt(engine, MainTab.xTab - MainTab.wTabmini / 2, MainTab.yTab + 5 + 4 * row + row / 2);
            Assert.Same(GameCanvas.tabQuest, GameCanvas.tabAllScr.tabCurrent);
        }

        public static void takeDoAndFinish()
        {
            Play.withServer(server =>
            {
                // An archer, whose shot (the space bar) reaches the snail east of the elder.
                Engine engine = NpcTests.enterWorldAt(server, "helper", 19, 2);
                Character helper = NpcTests.character(server, "helper");
                int coin = helper.coin;
                QuestTests.atTheElder(engine, "Snail Trouble", "Accept");
                Assert.True(Play.until(engine, () => MainQuest.getQuest(60)?.statusQuest == 1, 100));
                lock (server.world)
                {
                    Assert.Contains(60, helper.quests);
                }
                QuestTests.openQuestTab(engine);
                Assert.NotNull(Play.waitForText(engine, "Snail Trouble", 20));
                Play.closeTabs(engine);
                // The snail is at tile 44; the shot reaches it from tile 40.
                QuestTests.walkTo(engine, 40 * World.TILE);
                for (int i = 0; i < 8 && MainQuest.getQuest(60).statusQuest != 2; i++)
                {
                    engine.Run("key Space");
                    Play.until(engine, () => MainQuest.getQuest(60).statusQuest == 2, 15);
                }
                Assert.Equal(2, MainQuest.getQuest(60).statusQuest);
                Assert.NotNull(Play.waitForText(engine, "Snail Trouble: done. Back to Elder Bao.", 20));
                QuestTests.walkTo(engine, 21 * World.TILE);
                QuestTests.atTheElder(engine, "Snail Trouble", "Finish");
                Assert.True(Play.until(engine, () => MainQuest.getQuest(60)?.statusQuest == -1, 100));
                // The message wraps after its first words.
                Assert.NotNull(Play.waitForText(engine, "Quest finished:", 20));
                lock (server.world)
                {
                    Assert.DoesNotContain(60, helper.quests);
                    Assert.Contains(60, helper.questsDone);
                    Assert.Equal(coin + 200, helper.coin);
                }
            });
        }

        public static void cancel()
        {
            Play.withServer(server =>
            {
                Engine engine = NpcTests.enterWorldAt(server, "quitter", 19, 1, c =>
                {
                    c.quests.Add(61);
                    c.questKills[61] = 1;
                });
                QuestTests.openQuestTab(engine);
                // Its row shows its text: what to do and how far it has come.
                Play.click(engine, Play.waitForText(engine, "Mushroom Patrol", 20));
                Assert.NotNull(Play.waitForText(engine, "Mushroom: 1/2", 20));
                // Its cancel command, then the popup's.
                Play.click(engine, Play.waitForText(engine, Lang.huy, 20));
                Assert.NotNull(Play.waitForText(engine, Lang.notified_quest_cancel, 20));
                Play.click(engine, Play.find(engine, Lang.cancel));
                // The list comes back without it under way, and closes the waiting dialog; the
                // quest can be taken again, and has no cancel command.
                Assert.True(Play.until(engine, () => MainQuest.getQuest(61)?.statusQuest == 0 && Play.find(engine, Lang.pleaseWaiting) == null, 100));
                Assert.Equal(0, GameCanvas.tabQuest.vecMain.size());
                Assert.Null(Play.find(engine, Lang.huy));
                Assert.NotNull(Play.find(engine, "Mushroom Patrol"));
                lock (server.world)
                {
                    Character quitter = NpcTests.character(server, "quitter");
                    Assert.Empty(quitter.quests);
                    Assert.False(quitter.questKills.ContainsKey(61));
                }
            });
        }
    }
}
