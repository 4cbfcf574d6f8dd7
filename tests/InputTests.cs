/*
 * Checks InputState's menu queries on states that GameRun builds by hand. A null controlling
 * player takes input from anyone and reports who pressed, while a given player shuts the others
 * out. A press counts only when the last state did not already hold it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using fenlafen;

public class InputTests
{
    [Fact]
    public void TheKeyboardIsPlayerOneAndCountsOnlyNewPresses()
    {
        PlayerIndex playerIndex;
        InputState input = GameRun.KeysDown(Keys.Space, Keys.Left);
        // The keyboard reports itself as PlayerIndex.One.
        Assert.True(input.IsMenuSelect(null, out playerIndex));
        Assert.Equal(PlayerIndex.One, playerIndex);
        Assert.True(input.IsMenuLeft(PlayerIndex.One, out playerIndex));
        // A keyboard press is not seen when player Two is asked for.
        Assert.False(input.IsMenuSelect(PlayerIndex.Two, out playerIndex));
        Assert.False(input.IsMenuCancel(null, out playerIndex));

        // Copying the current state into the last one turns Space into a held key, not a new
        // press.
        input.LastKeyboardState = input.CurrentKeyboardState;
        Assert.False(input.IsMenuSelect(null, out playerIndex));
    }

    [Fact]
    public void PadPressesAreFilteredByTheControllingPlayer()
    {
        PlayerIndex playerIndex;
        InputState input = GameRun.PadDown(PlayerIndex.Three, Buttons.Back);
        Assert.True(input.IsMenuCancel(null, out playerIndex));
        Assert.Equal(PlayerIndex.Three, playerIndex);
        Assert.True(input.IsMenuCancel(PlayerIndex.Three, out playerIndex));
        Assert.False(input.IsMenuCancel(PlayerIndex.One, out playerIndex));

        // Slot 1 is player Two; its left stick pushed to (0, -1) counts as a menu down.
        input.CurrentGamePadStates[1] = new GamePadState(new GamePadThumbSticks(new Vector2(0, -1), Vector2.Zero), new GamePadTriggers(), new GamePadButtons(), new GamePadDPad());
        Assert.True(input.IsMenuDown(PlayerIndex.Two, out playerIndex));
        input.LastGamePadStates[1] = input.CurrentGamePadStates[1];
        Assert.False(input.IsMenuDown(null, out playerIndex));
    }
}
