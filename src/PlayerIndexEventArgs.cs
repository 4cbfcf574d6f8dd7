using System;
using Microsoft.Xna.Framework;

namespace fenlafen
{
    //! tells an event's handler which player raised it
    public class PlayerIndexEventArgs : EventArgs
    {
        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            PlayerIndex = playerIndex;
        }

        public PlayerIndex PlayerIndex { get; private set; }
    }
}
