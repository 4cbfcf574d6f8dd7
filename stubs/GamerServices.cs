/*
 * Stand-in for XNA's Microsoft.Xna.Framework.GamerServices, the console's gamer services, which
 * MonoGame does not have. It holds only what the game calls. There is no purchase here, so the game
 * always runs as a trial, and a composed message goes to standard output in place of the console's
 * message service.
 */
using System;
using System.Collections;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game)
        {
        }
    }

    public static class Guide
    {
        public static bool IsTrialMode
        {
            get { return true; }
        }

        public static void ShowComposeMessage(PlayerIndex player, string text, IEnumerable recipients)
        {
            Console.WriteLine(text);
        }
    }
}
