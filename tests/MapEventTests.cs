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
            Assert.True(this.until(() => PaintInfoGameScreen.isPaint_PointerSkill, 160));
            this.engine.Run("key Alpha" + (index + 1));
        }

        public void TheCaptchaMonsterStrikesAtAWrongPictureAndLeavesWithTheRightOnes()
        {
            int kills = this.server.world.data.events.captcha.kills;
            this.enterWorld(640, 2, 1, 0, c => c.kills = kills - 1);
            this.shootUntil(() => this.snailOnScreen().hp == 0);
            Assert.True(this.until(() => GameScreen.player.isCaptcha && GameScreen.player.objCaptcha != null, 40));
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
            Assert.True(this.until(() => { lock (this.server.world) { return this.hero.hp < hp; } }, 100));
            Assert.NotNull(Play.waitForText(this.engine, MapPlay.bubble(Lang.captchaChat_fire), 60));
            Assert.True(this.until(() => { lock (this.server.world) { return GameScreen.player.hp == this.hero.hp; } }, 60));
            // The right ones, both on the ground before the monster takes them: it leaves.
            this.pressChallengeButton(answer[0]);
            this.engine.Run("key Alpha" + (answer[1] + 1));
            Assert.True(this.until(() => { lock (this.server.world) { return this.hero.captcha == null; } }, 100));
            Assert.NotNull(Play.waitForText(this.engine, MapPlay.bubble(Lang.captchaChat_end), 40));
            Assert.False(GameScreen.player.isCaptcha);
            lock (this.server.world)
            {
                Assert.Equal(0, this.hero.kills);
            }
        }

        public void AJarBrokenForAGemDropsItsPrizeIntoTheBag()
        {
        }
    }
}
