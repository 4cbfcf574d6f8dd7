/*
 * Runs the game; if Run throws, it passes the exception to an ExceptionGame2 and runs that
 * instead.
 */
using System;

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
                using (ExceptionGame2 game = new ExceptionGame2(exception))
                {
                    game.Run();
                }
            }
        }
    }
}
