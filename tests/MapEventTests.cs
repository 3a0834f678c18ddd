using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The map's events, the captcha monster and the jar keeper's jars, from the program's start
    /// through the player program's input, against the server stand-in on the client's port. Each
    /// body runs in a fresh copy of the program (Fresh.run) with a server of its own (MapPlay).
    /// </summary>
    public class MapEventTests
    {
        [Fact]
        public void TheCaptchaMonsterStrikesAtAWrongPictureAndLeavesWithTheRightOnes()
        {
            Fresh.run(typeof(MapEventTests), nameof(MapEventTests.theCaptchaMonsterStrikesAtAWrongPictureAndLeavesWithTheRightOnes));
        }

        public static void theCaptchaMonsterStrikesAtAWrongPictureAndLeavesWithTheRightOnes()
        {
            using (MapPlay play = new MapPlay())
            {
                play.TheCaptchaMonsterStrikesAtAWrongPictureAndLeavesWithTheRightOnes();
            }
        }

        [Fact]
        public void AJarBrokenForAGemDropsItsPrizeIntoTheBag()
        {
            Fresh.run(typeof(MapEventTests), nameof(MapEventTests.aJarBrokenForAGemDropsItsPrizeIntoTheBag));
        }

        public static void aJarBrokenForAGemDropsItsPrizeIntoTheBag()
        {
            using (MapPlay play = new MapPlay())
            {
                play.AJarBrokenForAGemDropsItsPrizeIntoTheBag();
            }
        }

        [Fact]
        public void AJarStruckWithoutTheGemsIsRefusedAndTheJarsAreTakenAway()
        {
            Fresh.run(typeof(MapEventTests), nameof(MapEventTests.aJarStruckWithoutTheGemsIsRefusedAndTheJarsAreTakenAway));
        }

        public static void aJarStruckWithoutTheGemsIsRefusedAndTheJarsAreTakenAway()
        {
            using (MapPlay play = new MapPlay())
            {
                play.AJarStruckWithoutTheGemsIsRefusedAndTheJarsAreTakenAway();
            }
        }
    }

    /// <summary>
    /// The map's events played in MapPlay's run.
    /// </summary>
    internal sealed partial class MapPlay
    {
        /// <summary>
        /// The first line of a chat bubble of the text, as the bubble wraps it.
        /// </summary>
        private static string bubble(string text)
        {
            PopupChat chat = new PopupChat();
            chat.setChat(text, null, 0);
            return chat.strChat[0];
        }

        /// <summary>
        /// Presses the challenge button's key (1 for the first) once its buttons show.
        /// </summary>
        private void pressChallengeButton(int index)
        {
            Assert.True(Play.until(this.engine, () => PaintInfoGameScreen.isPaint_PointerSkill, 160));
            this.engine.Run("key Alpha" + (index + 1));
        }

        public void TheCaptchaMonsterStrikesAtAWrongPictureAndLeavesWithTheRightOnes()
        {
            int kills = this.server.world.data.events.captcha.kills;
            this.enterWorld(640, 2, 1, 0, c => c.kills = kills - 1);
            this.shootUntil(() => this.snailOnScreen().hp == 0);
            Assert.True(Play.until(this.engine, () => GameScreen.player.isCaptcha && GameScreen.player.objCaptcha != null, 40));
            Assert.NotNull(Play.waitForText(this.engine, MapPlay.bubble(Lang.captchaChat), 40));
            List<int> answer;
            int hp;
            lock (this.server.world)
            {
                answer = new List<int>(this.hero.captcha.answer);
                hp = this.hero.hp;
            }
            // A wrong picture: the monster takes it and strikes.
            this.pressChallengeButton(Enumerable.Range(0, 4).First(i => !answer.Contains(i)));
            Assert.True(Play.until(this.engine, () => { lock (this.server.world) { return this.hero.hp < hp; } }, 100));
            Assert.NotNull(Play.waitForText(this.engine, MapPlay.bubble(Lang.captchaChat_fire), 60));
            Assert.True(Play.until(this.engine, () => { lock (this.server.world) { return GameScreen.player.hp == this.hero.hp; } }, 60));
            // The right ones, both on the ground before the monster takes them: it leaves.
            this.pressChallengeButton(answer[0]);
            this.engine.Run("key Alpha" + (answer[1] + 1));
            Assert.True(Play.until(this.engine, () => { lock (this.server.world) { return this.hero.captcha == null; } }, 100));
            Assert.NotNull(Play.waitForText(this.engine, MapPlay.bubble(Lang.captchaChat_end), 40));
            Assert.False(GameScreen.player.isCaptcha);
            lock (this.server.world)
            {
                Assert.Equal(0, this.hero.kills);
            }
        }

        /// <summary>
        /// Talks to the NPC through the button with its name that focusing it shows at the top
        /// of the screen, and picks the entry of its menu.
        /// </summary>
        private void talkAndPick(string npc, string entry)
        {
            Func<string> button = () => this.engine.Run("screen").Split('\n').Select(l => l.TrimEnd('\r').Split(' ', 3))
                .Where(p => p.Length == 3 && p[2] == npc && int.Parse(p[1]) < 40).Select(p => p[0] + " " + p[1]).FirstOrDefault();
            Assert.True(Play.until(this.engine, () => button() != null, 200));
            // The button slides in from the right edge.
            this.engine.Run("wait 20");
            Play.click(this.engine, button());
            Play.click(this.engine, Play.waitForText(this.engine, entry, 100));
        }

        private int smallHealthPotions()
        {
            lock (this.server.world)
            {
                return this.hero.potions.Find(p => p.template == 0)?.count ?? 0;
            }
        }

        public void AJarBrokenForAGemDropsItsPrizeIntoTheBag()
        {
            // Two jars, each with the first prize: two small health potions.
            lock (this.server.world)
            {
                MapEventsFile.LuckyJarData jars = this.server.world.data.events.luckyJar;
                jars.jars = 2;
                jars.prizes = jars.prizes.GetRange(0, 1);
            }
            this.enterWorld(808, 1, 1, 0, c => c.gem = 5);
            int potions = this.smallHealthPotions();
            this.talkAndPick("Jar Keeper", "Break jars");
            Assert.True(Play.until(this.engine, () => PaintInfoGameScreen.luckyJar != null && GameScreen.player.isJarSplitting, 40));
            this.pressChallengeButton(1);
            Assert.True(Play.until(this.engine, () => { lock (this.server.world) { return this.hero.gem == 4; } }, 40));
            lock (this.server.world)
            {
                Assert.Equal(new List<int> { 1 }, this.hero.luckyJar.broken);
                Assert.Equal(potions + 2, this.smallHealthPotions());
            }
            Assert.True(Play.until(this.engine, () => Player.Chestgem == 4, 40));
            // The last jar: the round is over, the keeper says so and sets the jars out again.
            this.pressChallengeButton(0);
            Assert.NotNull(this.waitForAny(Lang.luckyJar_ChatDone.Select(MapPlay.bubble), 160));
            lock (this.server.world)
            {
                Assert.Equal(3, this.hero.gem);
                Assert.Equal(potions + 4, this.smallHealthPotions());
                Assert.Empty(this.hero.luckyJar.broken);
            }
            Assert.True(Play.until(this.engine, () => PaintInfoGameScreen.luckyJar != null && GameScreen.player.isJarSplitting, 40));
        }

        public void AJarStruckWithoutTheGemsIsRefusedAndTheJarsAreTakenAway()
        {
            this.enterWorld(808, 1, 1, 0, c => c.gem = 1);
            int potions = this.smallHealthPotions();
            this.talkAndPick("Jar Keeper", "Break jars");
            Assert.True(Play.until(this.engine, () => PaintInfoGameScreen.luckyJar != null, 40));
            lock (this.server.world)
            {
                // The gem is spent elsewhere before the jar is struck.
                this.hero.gem = 0;
            }
            this.pressChallengeButton(0);
            Assert.NotNull(Play.waitForText(this.engine, "A jar costs 1 gems.", 40));
            Assert.True(Play.until(this.engine, () => PaintInfoGameScreen.luckyJar == null && !GameScreen.player.isJarSplitting, 20));
            lock (this.server.world)
            {
                Assert.Equal(0, this.hero.gem);
                Assert.Null(this.hero.luckyJar);
                Assert.Equal(potions, this.smallHealthPotions());
            }
        }

        /// <summary>
        /// Runs frames until one of the texts shows, at most maxFrames of them; returns it, or null.
        /// </summary>
        private string waitForAny(IEnumerable<string> texts, int maxFrames)
        {
            string shown = null;
            Play.until(this.engine, () => (shown = texts.FirstOrDefault(t => Play.find(this.engine, t) != null)) != null, maxFrames);
            return shown;
        }
    }
}
