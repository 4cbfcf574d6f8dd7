/*
 * Drives the title screen of a running game by key presses: the exit item and its confirming box,
 * choosing boards with Left and Right, and F1 or pad X throwing out of the game.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using fenlafen;

public class TitleTests
{
    //! ends a run of the game that should have exited by now
    class Deadline : GameComponent
    {
        int frames;

        public Deadline(Game game) : base(game)
        {
        }

        public override void Update(GameTime gameTime)
        {
            // After 120 frames a game that has not exited fails the test, instead of Run never
            // returning.
            if (++frames > 120)
                throw new TimeoutException("the game did not exit");
        }
    }

    [Fact]
    public void ExitAsksFirstThenYesEndsTheGame()
    {
        using (GameRun run = new GameRun())
        {
            run.Press(Keys.Down);
            // Two Downs reach the exit item. Enter asks first, and Escape answers no and goes back
            // to the title.
            run.Press(Keys.Down);
            run.Press(Keys.Enter);
            Assert.IsType<MessageBoxScreen>(run.Top);
            run.Press(Keys.Escape);
            Assert.IsType<breakout>(run.Top);

            // Escape asks again and Enter says yes; Run must then return through the exit.
            run.Press(Keys.Escape);
            run.Top.HandleInput(GameRun.KeysDown(Keys.Enter));
            run.game.Components.Add(new Deadline(run.game));
            run.game.Run();
        }
    }

    [Fact]
    public void LeftAndRightOnPlayChooseBoardsUpToTheFurthestReached()
    {
        using (GameRun run = new GameRun())
        {
            run.sc.maxlev = 2;
            run.Press(Keys.Right);
            run.Press(Keys.Right);
            run.Press(Keys.Right);
            // With maxlev 2, three Rights stop at board 2.
            Assert.Equal(2, run.sc.bc);
            run.Press(Keys.Left);
            Assert.Equal(1, run.sc.bc);
            run.Press(Keys.Down);
            // Off the play item, Left no longer changes bc.
            run.Press(Keys.Left);
            Assert.Equal(1, run.sc.bc);
        }
    }

    [Fact]
    public void EasterEggKeyOrPadXThrowsOutOfTheGame()
    {
        using (GameRun run = new GameRun())
        {
            // F1 throws FileNotFoundException with the message "EASTER", and pad X from player Two
            // throws the same type.
            Assert.Equal("EASTER", Assert.Throws<FileNotFoundException>(() => run.Top.HandleInput(GameRun.KeysDown(Keys.F1))).Message);
            Assert.Throws<FileNotFoundException>(() => run.Top.HandleInput(GameRun.PadDown(PlayerIndex.Two, Buttons.X)));
        }
    }
}
