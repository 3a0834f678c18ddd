using UnityPlayer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The program's start, through Main and the player program's frame loop.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void WithNoServerTheRetryOfTheConnectionDialogOpensTheLoginScreen()
        {
            Fresh.run(typeof(StartTests), nameof(StartTests.retryOpensLogin));
        }

        public static void retryOpensLogin()
        {
            // No server listens on the client's port here; the records go to a folder of the test's own.
            Engine engine = Play.start("start");
            Assert.NotNull(Play.waitForText(engine, Lang.connectfail.Split('\n')[0], 600));
            string retry = Play.waitForText(engine, Lang.again, 10);
            Assert.NotNull(retry);
            engine.Run("click " + retry);
            Play.waitForScreen(engine, GameCanvas.loginScr, 600);
            Assert.Same(GameCanvas.loginScr, GameCanvas.currentScreen);
            engine.Frame();
            string screen = engine.Run("screen");
            Assert.Contains(Lang.daco_TK, screen);
            Assert.Contains(Lang.choimoi, screen);
            Session_ME.gI().close();
        }
    }
}
