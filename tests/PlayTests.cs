/*
 * Plays saved boards through the running game. Each test writes a board under one of the
 * ScreenManager's board names, starts play from the title with Enter and serves with Space. It
 * then sets the ball's place and motion by hand and runs single frames, checking hits, power-ups,
 * paddle bounces, lives, the trial limit and moving between boards. xunit builds a new PlayTests,
 * and so a new GameRun, for each test, and Dispose deletes every named board so no test's files
 * reach the next.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;
using fenlafen;

public class PlayTests : IDisposable
{
    GameRun run = new GameRun();

    //! saves a board under the name of board bc: the given cells hold their values, the rest none
    void SaveBoard(int bc, params int[] cellAndValue)
    {
        // A board is 45 by 15 cells, with -1 for an empty cell. cellAndValue holds pairs of cell
        // index and value.
        int[] cells = Enumerable.Repeat(-1, 45 * 15).ToArray();
        for (int i = 0; i < cellAndValue.Length; i += 2)
            cells[cellAndValue[i]] = cellAndValue[i + 1];
        // The fixed title is what the tests later read back through boardTitle.
        new myStorage().SaveLevel(new fileData { blockarray = cells, title = "TEST BOARD" }, run.sc.boardnames[bc]);
    }

    breakout PlayAndServe()
    {
        run.Press(Keys.Enter);
        run.Press(Keys.Space);
        // The play screen is screens[0], beneath any boxes opened over it.
        return (breakout)run.sc.screens[0];
    }

    //! puts the ball still at (x, y), moving by motion, and runs a frame
    void Frame(Ball ball, float x, float y, Vector2 motion)
    {
        ball.position = new Vector2(x, y);
        ball.motion = motion;
        // speed is zeroed before the frame; the slow check sets it back to 8 to measure one
        // frame's step.
        ball.speed = 0;
        run.game.RunOneFrame();
    }

    public void Dispose()
    {
        foreach (string name in run.sc.boardnames)
            new myStorage().deleteLevel(name);
        run.Dispose();
    }

    [Fact]
    public void TheServedBallClearsTheSavedBoardAndPlayGoesOnToTheNext()
    {
        // One brick of value 3 at row 14, column 22, so the cell total is 1.
        SaveBoard(0, 14 * 45 + 22, 3);
        run.Press(Keys.Enter);
        breakout play = (breakout)run.sc.screens[0];
        Assert.True(play.playing);
        Assert.Equal("TEST BOARD", run.sc.boardTitle);
        Assert.Equal(1, Brick.totalcells);

        run.Press(Keys.Space);
        // Escape pauses: a frame later the ball has not moved and the screen is still Active.
        run.Press(Keys.Escape);
        Vector2 asked = play.balls[0].position;
        run.game.RunOneFrame();
        Assert.Equal(ScreenState.Active, play.ScreenState);
        Assert.Equal(asked, play.balls[0].position);
        // A second Escape lets play go on, and the ball clears the one brick within 120 frames, so
        // bc moves to 1 and maxlev to 1.
        run.Press(Keys.Escape);
        for (int frame = 0; frame < 120 && run.sc.bc == 0; frame++)
            run.game.RunOneFrame();
        Assert.Equal(1, run.sc.bc);
        Assert.Equal(1, run.sc.maxlev);
        Assert.Equal("UNHAPPY RAINBOW", run.sc.boardTitle);

        run.Press(Keys.Escape);
        // Escape and then Enter leave play.
        run.Press(Keys.Enter);
        Assert.False(play.playing);
    }

    [Fact]
    public void CellsDecodeToColourTypeAndHitsAndAMissingFileIsAWallOf15s()
    {
        // Cell 1 gets 1*16+2, cell 2 gets 5*16+7 and cell 3 gets 15.
        SaveBoard(0, 1, 1 * 16 + 2, 2, 5 * 16 + 7, 3, 15);
        breakout play = PlayAndServe();
        Assert.Null(play.board[0]);
        // The multiple of 16 shows up as type 1 on cell 1 and as 5 hits on cell 2. Of the three
        // bricks, one counts as cement.
        Assert.Equal(1, play.board[1].type);
        Assert.False(play.board[1].colored);
        Assert.Equal(new Rectangle(240, 0, 120, 40), play.board[1].rect);
        Assert.Equal(5, play.board[2].alive);
        Assert.True(play.board[2].colored);
        Assert.Equal(new Rectangle(360, 40, 120, 40), play.board[2].rect);
        Assert.Equal(new Rectangle(360, 120, 120, 40), play.board[3].rect);
        Assert.Equal(3, Brick.totalcells);
        Assert.Equal(1, Brick.totalCement);

        // Board 1 has no saved file here, so every one of its 675 cells is the missing file's 15,
        // each with cell 3's rect.
        run.sc.bc = 1;
        run.Press(Keys.Escape);
        run.Press(Keys.Enter);
        run.Press(Keys.Enter);
        Assert.Equal("UNHAPPY RAINBOW", run.sc.boardTitle);
        Assert.All(play.board, brick => Assert.Equal(new Rectangle(360, 120, 120, 40), brick.rect));
        Assert.Equal(45 * 15, Brick.totalcells);
    }

    [Fact]
    public void ALiveBrickBelowTurnsABallEnteringTheBottomSideways()
    {
        // Bricks at row 5 and row 6 of column 11, one directly under the other.
        SaveBoard(0, 5 * 45 + 11, 0, 6 * 45 + 11, 0, 0, 0);
        breakout play = PlayAndServe();
        Rectangle brick = play.board[5 * 45 + 11].Location;
        // The ball starts 10 left of the upper brick and 4 above its bottom, moving up. It breaks
        // that brick, but the live brick below covers the bottom side, so X flips.
        Frame(play.balls[0], brick.Left - 10, brick.Bottom - 4, new Vector2(0.6f, -0.8f));
        Assert.Equal(0, play.board[5 * 45 + 11].alive);
        Assert.Equal(1, play.board[6 * 45 + 11].alive);
        Assert.Equal(new Vector2(-0.6f, -0.8f), play.balls[0].motion);
    }

    [Fact]
    public void ThePaddleSendsTheBallUpAtAnAngleSetByWhereItHit()
    {
        SaveBoard(0, 0, 0);
        breakout play = PlayAndServe();
        Rectangle paddle = play.paddle.GetBounds();
        // Dead centre from above sends the ball straight up.
        Frame(play.balls[0], paddle.Center.X - 8, paddle.Top - 8, new Vector2(0, 1));
        Assert.Equal(new Vector2(0, -1), play.balls[0].motion);
        // Near the right end the ball leaves at (0.866, -0.5), 30 degrees above the horizontal.
        // The left end mirrors this to -0.866.
        Frame(play.balls[0], paddle.Right - 8, paddle.Top - 8, new Vector2(0.6f, 0.8f));
        Assert.Equal(0.866f, play.balls[0].motion.X, 3);
        Assert.Equal(-0.5f, play.balls[0].motion.Y, 3);
        Frame(play.balls[0], paddle.Left - 12, paddle.Top - 8, new Vector2(0, 1));
        Assert.Equal(-0.866f, play.balls[0].motion.X, 3);
    }

    [Fact]
    public void EachPowerUpTakesEffectOnce()
    {
        // Values 16, 32, 48 and 64 at cells 0, 4, 8 and 12 make the multi, slow, fire and grow
        // bricks, with plain bricks at 16 and 30.
        SaveBoard(0, 0, 16, 4, 32, 8, 48, 12, 64, 16, 0, 30, 0);
        breakout play = PlayAndServe();
        Ball ball = play.balls[0];
        Rectangle multi = play.board[0].Location;
        Frame(ball, multi.X, multi.Y, new Vector2(0, -1));
        // Multi adds two balls and clears the brick's flag; the extra balls are removed so only
        // the first one is tracked.
        Assert.Equal(3, play.balls.Count);
        Assert.False(play.board[0].multi);
        play.balls.RemoveRange(1, 2);

        Frame(ball, play.board[4].Location.X, play.board[4].Location.Y, new Vector2(0, -1));
        Frame(ball, 640, 400, new Vector2(1, 0));
        ball.speed = 8;
        run.game.RunOneFrame();
        // After slow, speed 8 moves the ball only 4, from 640 to 644.
        Assert.Equal(644, ball.position.X);

        Frame(ball, play.board[8].Location.X, play.board[8].Location.Y, new Vector2(0, -1));
        Frame(ball, play.board[16].Location.X, play.board[16].Location.Y, new Vector2(0, -1));
        Assert.Equal(0, play.board[16].alive);
        // After fire, the ball breaks brick 16 and keeps going up.
        Assert.Equal(new Vector2(0, -1), ball.motion);

        Frame(ball, play.board[12].Location.X, play.board[12].Location.Y, new Vector2(0, -1));
        Assert.True(play.paddle.grow);
        for (int frame = 0; frame < 10; frame++)
            run.game.RunOneFrame();
        // Grow widens the paddle past 140 within ten frames.
        Assert.True(play.paddle.GetBounds().Width > 140);
    }

    [Fact]
    public void LosingTheLastBallCostsALifeAndTheLastLifeEndsPlay()
    {
        SaveBoard(0, 0, 0);
        run.sc.df = 2;
        breakout play = PlayAndServe();
        // With a second ball in play, losing the first leaves lives at 2, and losing the last
        // drops it to 1.
        play.balls.Add(new Ball(run.game.Content.Load<Texture2D>("ball"), new Vector2(640, 400), new Vector2(0, -1)));
        Frame(play.balls[0], 640, 705, new Vector2(0, 1));
        Assert.Equal(2, play.lives);
        Frame(play.balls[0], 640, 705, new Vector2(0, 1));
        Assert.Equal(1, play.lives);

        run.Press(Keys.Space);
        // After a new serve, losing the ball on the last life stops play and opens a box; Enter
        // puts the play screen back on top.
        Frame(play.balls[0], 640, 705, new Vector2(0, 1));
        Assert.False(play.playing);
        Assert.IsType<MessageBoxScreen>(run.Top);
        run.Press(Keys.Enter);
        Assert.Same(play, run.Top);
    }

    [Fact]
    public void TheTrialsEndStopsPlayAndKeepsItStopped()
    {
        SaveBoard(0, 0, 0);
        breakout play = PlayAndServe();
        // Moving trialStart back 301 seconds' worth of Stopwatch ticks puts the trial past five
        // minutes.
        run.sc.trialStart -= 301 * Stopwatch.Frequency;
        run.game.RunOneFrame();
        Assert.False(play.playing);
        Assert.IsType<MessageBoxScreen>(run.Top);

        run.Press(Keys.Enter);
        // Two Enters still leave play stopped under a box.
        run.Press(Keys.Enter);
        Assert.False(play.playing);
        Assert.IsType<MessageBoxScreen>(run.Top);
    }

    [Fact]
    public void ClearingTheLastNamedBoardOpensTheBonus()
    {
        // Clearing board 34 sends bc back to 0 and sets bonus, with maxlev kept at 34.
        run.sc.maxlev = 34;
        run.sc.bc = 34;
        SaveBoard(34, 0, 0);
        breakout play = PlayAndServe();
        Frame(play.balls[0], play.board[0].Location.X, play.board[0].Location.Y, new Vector2(0, -1));
        Assert.Equal(0, run.sc.bc);
        Assert.True(run.sc.bonus);
        Assert.Equal(34, run.sc.maxlev);
    }
}
