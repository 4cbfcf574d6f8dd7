/*
 * Starts the game with a saved prefs5 file and checks the 1280 by 720 back buffer, df read from
 * the file, both sounds loaded, and a single active play screen. The finally block deletes the
 * file even when an assert fails.
 */
using System.Linq;
using Xunit;
using fenlafen;

public class StartTests
{
    [Fact]
    public void StartLoadsPrefsAndContentThenOpensTheTitle()
    {
        new prefStorage().SavePrefs(new prefData { df = 5, ev = 0.25f, siders = 20, topper = 20, bottomer = 700 }, "prefs5");
        try
        {
            using (GameRun run = new GameRun())
            {
                Assert.Equal(1280, run.game.GraphicsDevice.PresentationParameters.BackBufferWidth);
                Assert.Equal(720, run.game.GraphicsDevice.PresentationParameters.BackBufferHeight);
                Assert.Equal(5, run.sc.df);
                Assert.NotNull(run.sc.terminal);
                Assert.NotNull(run.sc.bonusfx);
                Assert.Equal(ScreenState.Active, Assert.IsType<breakout>(run.sc.screens.Single()).ScreenState);

                // Two frames with the debug display on pass as long as nothing throws.
                run.sc.displayDebug = true;
                run.game.RunOneFrame();
                run.game.RunOneFrame();
            }
        }
        finally
        {
            new prefStorage().deletePrefs("prefs5");
        }
    }
}
