/*
 * Runs the game until F1 throws, then starts the crash screen game with that exception. Its
 * background thread stays alive through ten frames and has stopped once Exit and Run have
 * returned.
 */
using System;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework.Input;
using Xunit;
using fenlafen;

public class CrashTests
{
    [Fact]
    public void AThrowingGameGivesWayToTheTvRoomWhichRunsUntilItExits()
    {
        Exception thrown;
        using (GameRun run = new GameRun())
            thrown = Assert.ThrowsAny<Exception>(() => run.Top.HandleInput(GameRun.KeysDown(Keys.F1)));

        // readySecondGame is called again before the second Game is built, as GameRun does before
        // the first.
        Program.readySecondGame();
        using (ExceptionGame2 crash = new ExceptionGame2(thrown))
        {
            for (int frame = 0; frame < 10; frame++)
                crash.RunOneFrame();
            // The thread is read by reflection because the field is private.
            Thread easter = (Thread)typeof(ExceptionGame2).GetField("backgroundThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(crash);
            Assert.True(easter.IsAlive);
            crash.Exit();
            crash.Run();
            Assert.False(easter.IsAlive);
        }
    }
}
