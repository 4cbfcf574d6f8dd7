/*
 * Checks MessageBoxScreen: the message it stores for each flag, and accepting or cancelling it
 * inside a running ScreenManager.
 */
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using fenlafen;

public class MessageBoxTests
{
    [Fact]
    public void FlagsPadTheMessage()
    {
        FieldInfo message = typeof(MessageBoxScreen).GetField("message", BindingFlags.NonPublic | BindingFlags.Instance);
        // Flags 1 and 6 add one newline, 5 adds four, 2 adds none, and the third argument leaves
        // the text alone.
        Assert.Equal("sure?\n", message.GetValue(new MessageBoxScreen("sure?", 1)));
        Assert.Equal("sure?\n", message.GetValue(new MessageBoxScreen("sure?", 6, 3)));
        Assert.Equal("game over\n\n\n\n", message.GetValue(new MessageBoxScreen("game over", 5)));
        Assert.Equal("note", message.GetValue(new MessageBoxScreen("note", 2)));
    }

    [Fact]
    public void AcceptHandsOnTheCountOnlyToAListener()
    {
        using (GameRun run = new GameRun())
        {
            MessageBoxScreen question = new MessageBoxScreen("how many?", 6, 7);
            PlayerIndex? answeredBy = null;
            question.Accepted += (sender, e) => answeredBy = e.PlayerIndex;
            run.sc.AddScreen(question, null);
            // The box was added with no controlling player, so pad A from player Three accepts it
            // and is reported as Three.
            question.HandleInput(GameRun.PadDown(PlayerIndex.Three, Buttons.A));
            // Accepting copies the box's count of 7 into howmany and removes the box.
            Assert.Equal(7, run.sc.howmany);
            Assert.Equal(PlayerIndex.Three, answeredBy);
            Assert.DoesNotContain(question, run.sc.screens);

            MessageBoxScreen notice = new MessageBoxScreen("no listener", 5, 4);
            run.sc.AddScreen(notice, null);
            // With no Accepted handler, Enter leaves howmany at 0 rather than 4.
            notice.HandleInput(GameRun.KeysDown(Keys.Enter));
            Assert.Equal(0, run.sc.howmany);

            bool cancelled = false;
            MessageBoxScreen refused = new MessageBoxScreen("sure?", 1, 9);
            // The Accepted handler fails the test if Escape were to raise it.
            refused.Accepted += (sender, e) => Assert.Fail("accepted");
            refused.Cancelled += (sender, e) => cancelled = true;
            run.sc.AddScreen(refused, PlayerIndex.One);
            refused.HandleInput(GameRun.KeysDown(Keys.Escape));
            Assert.True(cancelled);
            Assert.Equal(0, run.sc.howmany);
            Assert.DoesNotContain(refused, run.sc.screens);
        }
    }
}
