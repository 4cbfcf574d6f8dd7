/*
 * Steps a GameScreen through its transitions by hand. Each update is half a second and each
 * transition takes a second, so every change of state takes two updates.
 */
using System;
using Microsoft.Xna.Framework;
using Xunit;
using fenlafen;

public class ScreenTests
{
    class Fading : GameScreen
    {
        public Fading()
        {
            TransitionOnTime = TimeSpan.FromSeconds(1);
            TransitionOffTime = TimeSpan.FromSeconds(1);
        }
    }

    [Fact]
    public void ACoveredScreenGoesOffAndAnExitingOneLeavesAfterItsTransition()
    {
        ScreenManager sc = new ScreenManager(null);
        Fading screen = new Fading();
        sc.AddScreen(screen, null);
        GameTime half = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.5));

        screen.Update(half, false, false);
        Assert.Equal(ScreenState.TransitionOn, screen.ScreenState);
        // Two half-second steps reach Active at full alpha 255.
        screen.Update(half, false, false);
        Assert.Equal(ScreenState.Active, screen.ScreenState);
        Assert.Equal(255, screen.TransitionAlpha);

        // A covered screen (third argument true) goes off, and after two steps it is Hidden with
        // alpha 0.
        screen.Update(half, false, true);
        Assert.Equal(ScreenState.TransitionOff, screen.ScreenState);
        screen.Update(half, false, true);
        Assert.Equal(ScreenState.Hidden, screen.ScreenState);
        Assert.Equal(0, screen.TransitionAlpha);

        // Two uncovered updates bring the screen back before it exits.
        screen.Update(half, false, false);
        screen.Update(half, false, false);
        screen.ExitScreen();
        // ExitScreen alone leaves the screen in the list. It is removed only after the full second
        // of its off transition.
        Assert.Contains(screen, sc.screens);
        screen.Update(half, false, false);
        Assert.Equal(ScreenState.TransitionOff, screen.ScreenState);
        Assert.Contains(screen, sc.screens);
        screen.Update(half, false, false);
        Assert.DoesNotContain(screen, sc.screens);
    }
}
