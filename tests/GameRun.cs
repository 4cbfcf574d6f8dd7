using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using fenlafen;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

//! the game as Program starts it, run frame by frame; its screens are driven through InputState
class GameRun : IDisposable
{
    public readonly NetworkStateManagementGame game;
    public readonly ScreenManager sc;

    public GameRun()
    {
        Program.readySecondGame();
        game = new NetworkStateManagementGame();
        game.RunOneFrame();
        sc = game.Components.OfType<ScreenManager>().Single();
    }

    public GameScreen Top
    {
        get { return sc.screens.Last(); }
    }

    //! a new press of the keys on the top screen, then a frame
    public void Press(params Keys[] keys)
    {
        Top.HandleInput(KeysDown(keys));
        game.RunOneFrame();
    }

    public static InputState KeysDown(params Keys[] keys)
    {
        InputState input = new InputState();
        input.CurrentKeyboardState = new KeyboardState(keys);
        return input;
    }

    public static InputState PadDown(PlayerIndex player, Buttons buttons, Vector2 rightStick = default)
    {
        InputState input = new InputState();
        input.CurrentGamePadStates[(int)player] = new GamePadState(new GamePadThumbSticks(Vector2.Zero, rightStick), new GamePadTriggers(), new GamePadButtons(buttons), new GamePadDPad());
        return input;
    }

    public void Dispose()
    {
        game.Dispose();
    }
}
