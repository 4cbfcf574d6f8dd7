/*
 * Runs the game; if Run throws, it passes the exception to an ExceptionGame2 and runs that
 * instead.
 */
using System;
using System.Collections;
using System.Reflection;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace fenlafen
{
    static class Program
    {
        static void Main()
        {
            try
            {
                // The using block disposes the game whether Run returns or throws.
                using (NetworkStateManagementGame game = new NetworkStateManagementGame())
                {
                    game.Run();
                }
            }
            catch (Exception exception)
            {
                // Some exception happened - create a second copy 
                // of the game to run the Exception screen.
                readySecondGame();
                using (ExceptionGame2 game = new ExceptionGame2(exception))
                {
                    game.Run();
                }
            }
        }

        // MonoGame DesktopGL (its issue 7353) keeps a disposed game's GL context and deletes it on
        // the next game's first frame, and a disposed game drops the video stand-in's reader.
        internal static void readySecondGame()
        {
            ((IList)typeof(GraphicsDevice).GetField("_disposeContexts", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            VideoReader.Register();
        }
    }
}
