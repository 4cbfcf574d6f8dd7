/*
 * Drives the settings panel MessageBox1 in a running game. Down and then Enter on the title open
 * it, Down moves between rows, and Left or Right change the row's ScreenManager value at once.
 * Enter keeps the changes and closes the panel; B closes it and puts back the values held before.
 * Volume moves in steps of step² / 100.
 */
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using fenlafen;

public class SettingsTests
{
    [Fact]
    public void SettingsPanelChangesAudioAndBallsAndSaveCloses()
    {
        using (GameRun run = new GameRun())
        {
            run.Press(Keys.Down);
            run.Press(Keys.Enter);
            Assert.IsType<MessageBox1>(run.Top);
            run.Press(Keys.Down);
            run.Press(Keys.Right);
            // From the starting 0.6, one Right gives 0.64, which is step 8.
            Assert.Equal(0.64f, run.sc.ev, 3);
            run.Press(Keys.Down);
            run.Press(Keys.Right);
            // One Right raises df from 3 to 4, and Enter keeps it.
            Assert.Equal(4, run.sc.df);
            run.Press(Keys.Enter);
            Assert.IsType<breakout>(run.sc.screens.Single());
            Assert.Equal(4, run.sc.df);
        }
    }

    [Fact]
    public void SettingsClampVolumeBallsAndBorderAndCancelRestoresThePrefs()
    {
        using (GameRun run = new GameRun())
        {
            PlayerIndex two = PlayerIndex.Two;
            run.Press(Keys.Down);
            // Opened by player Two, the panel then takes that pad's presses.
            run.Top.HandleInput(GameRun.PadDown(two, Buttons.A));
            MessageBox1 panel = Assert.IsType<MessageBox1>(run.Top);

            panel.HandleInput(GameRun.PadDown(two, Buttons.DPadDown));
            for (int i = 0; i < 5; i++)
                panel.HandleInput(GameRun.PadDown(two, Buttons.DPadRight));
            // 0.64, 0.81 and 1.0, then the volume stays capped at 1.0.
            Assert.Equal(1.0f, run.sc.ev);
            panel.HandleInput(GameRun.PadDown(two, Buttons.DPadDown));
            for (int i = 0; i < 5; i++)
                panel.HandleInput(GameRun.PadDown(two, Buttons.DPadRight));
            Assert.Equal(5, run.sc.df);
            for (int i = 0; i < 6; i++)
                panel.HandleInput(GameRun.PadDown(two, Buttons.DPadLeft));
            // df stops at 5 going up and at 1 going down.
            Assert.Equal(1, run.sc.df);

            for (int i = 0; i < 30; i++)
                panel.HandleInput(GameRun.PadDown(two, 0, new Vector2(1, 1)));
            run.game.RunOneFrame();
            Assert.Equal(261, run.sc.siders, 3);
            Assert.Equal(5, run.sc.topper, 3);
            Assert.Equal(715, run.sc.bottomer, 3);

            panel.HandleInput(GameRun.PadDown(two, Buttons.B));
            // B closes the panel and restores siders 20, df 3 and ev 0.6.
            Assert.IsType<breakout>(run.sc.screens.Single());
            Assert.Equal(20, run.sc.siders);
            Assert.Equal(3, run.sc.df);
            Assert.Equal(0.6f, run.sc.ev);
        }
    }

    [Fact]
    public void AStoredVolumeReopensOnItsOwnStep()
    {
        using (GameRun run = new GameRun())
        {
            run.Press(Keys.Down);
            foreach (int step in new[] { 1, 2, 4, 8 })
            {
                // Each stored square reopens on its own step, so one Right gives the next square,
                // e.g. 0.16 to 0.25. Escape closes the panel before the next round.
                run.sc.ev = step * step / 100.0f;
                run.Press(Keys.Enter);
                run.Press(Keys.Down);
                run.Press(Keys.Right);
                Assert.Equal((step + 1) * (step + 1) / 100.0f, run.sc.ev);
                run.Press(Keys.Escape);
            }
        }
    }

    [Fact]
    public void ModeTwoShowsItsOwnTextAndKeepsTheBorder()
    {
        using (GameRun run = new GameRun())
        {
            run.sc.siders = 69;
            run.sc.topper = 41;
            run.sc.bottomer = 679;
            MessageBox1 box = new MessageBox1("note", 2);
            run.sc.AddScreen(box, null);
            run.game.RunOneFrame();
            // Mode 2 leaves the border values as they were, and its message is stored unpadded.
            Assert.Equal(69, run.sc.siders, 3);
            Assert.Equal(41, run.sc.topper, 3);
            Assert.Equal(679, run.sc.bottomer, 3);
            Assert.Equal("note", typeof(MessageBox1).GetField("message", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
        }
    }
}
