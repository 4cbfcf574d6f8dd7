/*
 * One layer of the game. The screen manager updates and draws every screen it holds and gives the
 * input to the first active one. Update moves the screen's transition: a covered screen goes off
 * and is hidden, an exiting one goes off and leaves the manager, any other comes on and is active.
 */
using System;
using Microsoft.Xna.Framework;

namespace fenlafen
{
    public abstract class GameScreen
    {
        //! 1 when the screen is fully off, 0 when it is fully on
        float transitionPosition = 1;

        public ScreenManager ScreenManager { get; internal set; }
        public PlayerIndex? ControllingPlayer { get; internal set; }
        public bool IsExiting { get; internal set; }
        public bool IsPopup { get; protected set; }
        public TimeSpan TransitionOnTime { get; protected set; }
        public TimeSpan TransitionOffTime { get; protected set; }
        public ScreenState ScreenState { get; protected set; }

        //! 255 when the screen is fully on
        public byte TransitionAlpha
        {
            get { return (byte)(255 - transitionPosition * 255); }
        }

        //! the first active screen takes the input, so the screens under it get none
        public bool IsHandled
        {
            get { return true; }
        }

        public virtual void LoadContent() { }

        public virtual void UnloadContent() { }

        public virtual void HandleInput(InputState input) { }

        public virtual void Draw(GameTime gameTime) { }

        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            if (IsExiting)
            {
                ScreenState = ScreenState.TransitionOff;
                if (!UpdateTransition(gameTime, TransitionOffTime, 1))
                    ScreenManager.RemoveScreen(this);
            }
            else if (coveredByOtherScreen)
            {
                ScreenState = UpdateTransition(gameTime, TransitionOffTime, 1) ? ScreenState.TransitionOff : ScreenState.Hidden;
            }
            else
            {
                ScreenState = UpdateTransition(gameTime, TransitionOnTime, -1) ? ScreenState.TransitionOn : ScreenState.Active;
            }
        }

        //! moves the transition one frame in direction; false once it has reached its end
        bool UpdateTransition(GameTime gameTime, TimeSpan time, int direction)
        {
            float delta = 1;
            if (time > TimeSpan.Zero)
                delta = (float)(gameTime.ElapsedGameTime.TotalMilliseconds / time.TotalMilliseconds);

            transitionPosition = MathHelper.Clamp(transitionPosition + delta * direction, 0, 1);
            return transitionPosition > 0 && transitionPosition < 1;
        }

        //! goes off before it leaves, or leaves at once when it has no time to go off
        public void ExitScreen()
        {
            if (TransitionOffTime == TimeSpan.Zero)
                ScreenManager.RemoveScreen(this);
            else
                IsExiting = true;
        }
    }
}
