/*
 * The screen the screen manager adds. Its title shows three rows, play, settings and exit, which
 * up and down move between; left and right on play choose the board, from 0 to the furthest one
 * reached. Settings opens the settings panel, and exit or cancel asks before the game ends.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace fenlafen
{
    class breakout : GameScreen
    {
        ScreenManager sc;

        //! title cursor: 0 play, 1 settings, 2 exit
        int row;

        public override void LoadContent()
        {
            sc = ScreenManager;
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;
            if (input.IsMenuUp(ControllingPlayer, out playerIndex) && row > 0)
            {
                row--;
                sc.click.Play(sc.ev, 0, 0);
            }
            if (input.IsMenuDown(ControllingPlayer, out playerIndex) && row < 2)
            {
                row++;
                sc.click.Play(sc.ev, 0, 0);
            }
            if (row == 0 && input.IsMenuLeft(ControllingPlayer, out playerIndex) && sc.bc > 0)
            {
                sc.bc--;
                sc.click.Play(sc.ev, 0, 0);
            }
            if (row == 0 && input.IsMenuRight(ControllingPlayer, out playerIndex) && sc.bc < sc.maxlev)
            {
                sc.bc++;
                sc.click.Play(sc.ev, 0, 0);
            }
            if (input.IsNewKeyPress(Keys.F1, ControllingPlayer, out playerIndex) ||
                input.IsNewButtonPress(Buttons.X, ControllingPlayer, out playerIndex))
            {
                sc.easterEgg();
            }

            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                sc.select.Play(sc.ev, 0, 0);
                if (row == 1)
                {
                    MessageBox1 settings = new MessageBox1("", 1);
                    settings.Accepted += (sender, e) => sc.savePrefs();
                    settings.Cancelled += (sender, e) => { sc.resetPref(); sc.loadPrefs(); };
                    sc.AddScreen(settings, playerIndex);
                }
                if (row == 2)
                    askExit(playerIndex);
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                askExit(playerIndex);
            }
        }

        void askExit(PlayerIndex playerIndex)
        {
            MessageBoxScreen question = new MessageBoxScreen("leave the game?", 1);
            question.Accepted += (sender, e) => sc.exitmyGame();
            sc.AddScreen(question, playerIndex);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch batch = sc.SpriteBatch;
            batch.Begin();

            //! the settings art while the cursor is on settings, the bonus art once bonus is won
            Texture2D art = sc.titlebg;
            if (sc.bonus) art = sc.titebonus;
            if (row == 1) art = sc.titlebg2;
            batch.Draw(art, new Rectangle(0, 0, 1280, 720), Color.White);

            string[] rows = { "play   < " + sc.boardnames[sc.bc] + " >", "settings", "exit" };
            for (int i = 0; i < rows.Length; i++)
            {
                Vector2 size = sc.font2.MeasureString(rows[i]);
                batch.DrawString(sc.font2, rows[i], new Vector2(640 - size.X / 2, 460 + i * 60), i == row ? Color.Yellow : Color.White);
            }
            batch.End();
        }
    }
}
