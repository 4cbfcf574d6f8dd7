/*
 * The keyboard and the four pads, as read this frame and the last. The menu queries report a new
 * press by the controlling player, or by any player when it is null; the keyboard counts as player
 * One. Select is A, Start, Space or Enter; cancel is B, Back or Escape; the four directions are
 * the D-pad, the left thumbstick and the arrow keys.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace fenlafen
{
    public class InputState
    {
        public const int MaxInputs = 4;

        public readonly GamePadState[] CurrentGamePadStates = new GamePadState[MaxInputs];
        public readonly GamePadState[] LastGamePadStates = new GamePadState[MaxInputs];
        public KeyboardState CurrentKeyboardState;
        public KeyboardState LastKeyboardState;

        public void Update()
        {
            LastKeyboardState = CurrentKeyboardState;
            CurrentKeyboardState = Keyboard.GetState();
            for (int i = 0; i < MaxInputs; i++)
            {
                LastGamePadStates[i] = CurrentGamePadStates[i];
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);
            }
        }

        //! a key that went down this frame; null counts as player One, who owns the keyboard
        public bool IsNewKeyPress(Keys key, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            playerIndex = PlayerIndex.One;
            return controllingPlayer.GetValueOrDefault() == PlayerIndex.One &&
                CurrentKeyboardState.IsKeyDown(key) && LastKeyboardState.IsKeyUp(key);
        }

        //! a button that went down this frame on the controlling player's pad, or on any pad
        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                playerIndex = (PlayerIndex)i;
                if ((controllingPlayer ?? playerIndex) == playerIndex &&
                    CurrentGamePadStates[i].IsButtonDown(button) && LastGamePadStates[i].IsButtonUp(button))
                    return true;
            }
            playerIndex = controllingPlayer.GetValueOrDefault();
            return false;
        }

        bool IsNewPress(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex, Keys[] keys, params Buttons[] buttons)
        {
            foreach (Keys key in keys)
                if (IsNewKeyPress(key, controllingPlayer, out playerIndex))
                    return true;
            foreach (Buttons button in buttons)
                if (IsNewButtonPress(button, controllingPlayer, out playerIndex))
                    return true;
            playerIndex = controllingPlayer.GetValueOrDefault();
            return false;
        }

        public bool IsMenuSelect(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewPress(controllingPlayer, out playerIndex, new[] { Keys.Space, Keys.Enter }, Buttons.A, Buttons.Start);
        }

        public bool IsMenuCancel(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewPress(controllingPlayer, out playerIndex, new[] { Keys.Escape }, Buttons.B, Buttons.Back);
        }

        public bool IsMenuUp(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewPress(controllingPlayer, out playerIndex, new[] { Keys.Up }, Buttons.DPadUp, Buttons.LeftThumbstickUp);
        }

        public bool IsMenuDown(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewPress(controllingPlayer, out playerIndex, new[] { Keys.Down }, Buttons.DPadDown, Buttons.LeftThumbstickDown);
        }

        public bool IsMenuLeft(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewPress(controllingPlayer, out playerIndex, new[] { Keys.Left }, Buttons.DPadLeft, Buttons.LeftThumbstickLeft);
        }

        public bool IsMenuRight(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewPress(controllingPlayer, out playerIndex, new[] { Keys.Right }, Buttons.DPadRight, Buttons.LeftThumbstickRight);
        }
    }
}
