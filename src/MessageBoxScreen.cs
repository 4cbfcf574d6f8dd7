/*
 * Shows a centered modal text box over a dimmed screen and reports the player's choice through the
 * Accepted and Cancelled events. The constructor pads the message with line breaks according to
 * the flag. LoadContent measures that padded text once and derives every rectangle from its size,
 * and Draw reuses those cached values. HandleInput closes the box on either select or cancel. On
 * an accepted select with a listener attached, it first copies currentNum into
 * ScreenManager.howmany, which LoadContent has reset to 0.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace fenlafen
{
    class MessageBoxScreen : GameScreen
    {
        Rectangle goldRod;
        Rectangle goldButton;
        string message;
        bool includeYesNo;
        int styleFlag;
        SpriteFont font1;
        SpriteBatch spriteBatch;
        SpriteFont font;

        //viewport sizing
        Viewport viewport;
        Vector2 viewportSize;
        Vector2 textSize;
        Vector2 textPosition;
        int hPad;
        int vPad;
        float mywidth;
        float myhite;
        float left;
        float top;
        float right;
        float bottom;
        float middle;
        float midhite;

        //rectangles
        Rectangle gradR;
        Rectangle cornerR;
        Rectangle borderR;
        Rectangle backgroundRectangle;
        Rectangle topRect;
        Rectangle botRect;
        Rectangle leftRect;
        Rectangle rightRect;
        Rectangle cornA;
        Rectangle cornB;
        Rectangle cornC;
        Rectangle cornD;
        /// <summary>
        /// Only the three-argument constructor sets max and currentNum; with the two-argument one,
        /// currentNum stays 0 and an accept writes 0.
        /// </summary>
        int max;
        float currentNum;

        //for arrow keys
        GamePadState gamestate, prevstate;

        public event EventHandler<PlayerIndexEventArgs> Accepted;
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        /// <summary>
        /// The two-argument constructor runs first, so the flag padding is done before max becomes
        /// the starting currentNum.
        /// </summary>
        public MessageBoxScreen(string message, int flag, int max)
            : this(message,flag)
        {
            this.max = max;
            currentNum = max;
        }
        public MessageBoxScreen(string message, int flag)
        {
            // Flags 1 and 6 both turn on the yes/no prompt and add one trailing line break.
            // MeasureString then counts an extra line, which leaves room inside the box for the
            // prompt drawn under the text.
            if (flag == 1)
            {
                includeYesNo = true;
                message += "\n";
            }
            if (flag == 6)
            {
                includeYesNo = true;
                message += "\n";
            }

            // Flag 5 adds four line breaks to make the box taller, with no prompt. Any other flag
            // leaves the text as given and shows no prompt.
            if (flag == 5)
            {
                message += "\n\n\n\n";
                includeYesNo = false;
            }
            this.message = message;
            styleFlag = flag;
            IsPopup = true;
            TransitionOnTime = TimeSpan.FromSeconds(0);
            TransitionOffTime = TimeSpan.FromSeconds(0);
        }

        public override void LoadContent()
        {
            font1 = ScreenManager.font1;
            font = ScreenManager.font2;

            // These are source regions inside ScreenManager.menuBlob; Draw uses gradR for the fill
            // and borderR for all four edges.
            gradR = new Rectangle(2863, 541, 480, 244);
            cornerR = new Rectangle(3203, 214, 128, 128);
            borderR = new Rectangle(3210, 1127, 100, 64);
            goldRod = new Rectangle(1225, 1750, 390, 28);
            goldButton = new Rectangle(1667, 1799, 26, 25);

            spriteBatch = ScreenManager.SpriteBatch;
            viewport = ScreenManager.GraphicsDevice.Viewport;
            viewportSize = new Vector2(viewport.Width, viewport.Height);

            // where on the screen to display the message
            textSize = font.MeasureString(message);
            // Centers the whole text block; for example, a 400×100 message on a 1280×720 viewport
            // starts at (440, 310).
            textPosition = (viewportSize-textSize) / 2;

            hPad = 60;
            vPad = 40;

            // Pads the text by 60 on each side and 40 above and below; continuing the example, the
            // box is 520×180 with left 380, top 270, right 900 and bottom 450.
            mywidth = ((int)textSize.X + hPad * 2);
            myhite = ((int)textSize.Y + vPad * 2);

            left  = ((int)textPosition.X - hPad);
            top   = ((int)textPosition.Y - vPad);
            right = left + mywidth;
            bottom= top + myhite;

            middle= (viewport.Width/2);
            midhite = (viewport.Height / 2);

            int thick = 22;

            backgroundRectangle = new Rectangle((int)left, (int)top, (int)mywidth, (int)myhite);
            // The edge strips are drawn with their origin at the center of borderR, so each
            // rectangle's X,Y is the strip's center point. The top and bottom strips are centered
            // on the screen's middle column at the box's top and bottom edges.
            topRect             = new Rectangle((int)middle, (int)(top), (int)(mywidth), thick);
            botRect             = new Rectangle((int)middle, (int)(bottom), (int)(mywidth), thick);
            // The side strips use the box height as their length because Draw rotates them a
            // quarter turn about their center. This stands them upright at left and right,
            // centered on the screen's middle row.
            leftRect            = new Rectangle((int)(left), (int)(midhite), (int)(myhite), thick);
            rightRect           = new Rectangle((int)(right), (int)(midhite), (int)(myhite),thick);

            int cornerdim = 45;

            cornA          = new Rectangle((int)left, (int)top, cornerdim, cornerdim);
            cornB          = new Rectangle((int)right,(int)top,cornerdim,cornerdim);
            cornC          = new Rectangle((int)left, (int)bottom, cornerdim, cornerdim);
            cornD          = new Rectangle((int)right, (int)bottom, cornerdim, cornerdim);

            // Resets the shared count whenever a box loads; in this class only an accepted select
            // with a listener writes it again.
            ScreenManager.howmany = 0;

        }

        /// <summary>
        /// Responds to user input, accepting or cancelling the message box.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            if (ControllingPlayer.HasValue)
            {
                int i = (int)ControllingPlayer.Value;

                gamestate = input.CurrentGamePadStates[i];
                prevstate = input.LastGamePadStates[i];
            }

            // We pass in our ControllingPlayer, which may either be null (to
            // accept input from any player) or a specific index. If we pass a null
            // controlling player, the InputState helper returns to us which player
            // actually provided the input. We pass that through to our Accepted and
            // Cancelled events, so they can tell which player triggered them.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // Raise the accepted event, then exit the message box.
                if (Accepted != null)
                {
                    // Set before raising the event so the handler can read the chosen count from
                    // ScreenManager.
                    ScreenManager.howmany = (int)currentNum;
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));
                }

                ExitScreen();
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                // Raise the cancelled event, then exit the message box.
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();
            }
        }

        /// <summary>
        /// Draws the message box.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Dims the screens underneath by two thirds of the current transition alpha before the
            // box is drawn on top.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            Color mycolor = new Color(255, 255, 255, (int)TransitionAlpha);
            Color pale = new Color(30, 30,30, (int)TransitionAlpha);

            // The background goes in its own batch, which ends before the next begins, so the
            // borders and text always land over it.
            spriteBatch.Begin();
            spriteBatch.Draw(ScreenManager.menuBlob, backgroundRectangle, gradR, mycolor);
            spriteBatch.End();

            
            spriteBatch.Begin();

           

            spriteBatch.Draw(ScreenManager.menuBlob, topRect, borderR, mycolor, 0,new Vector2(borderR.Width / 2, borderR.Height / 2), SpriteEffects.None, 0);
            spriteBatch.Draw(ScreenManager.menuBlob, botRect, borderR, mycolor, 0, new Vector2(borderR.Width / 2, borderR.Height / 2), SpriteEffects.None, 0);
            // Rotations of -1.57 and 1.57 radians are about a quarter turn, which stands the
            // horizontal border sprite upright for the left and right edges.
            spriteBatch.Draw(ScreenManager.menuBlob, leftRect, borderR, mycolor, -1.57f, new Vector2(borderR.Width / 2, borderR.Height / 2), SpriteEffects.None, 0);
            spriteBatch.Draw(ScreenManager.menuBlob, rightRect,borderR, mycolor, 1.57f, new Vector2(borderR.Width / 2, borderR.Height / 2), SpriteEffects.None, 0);

            char[] delimiters = new char[2];
            delimiters[0] = '\r';
            delimiters[1] = '\n';


            string[] strsplitter = message.Split(delimiters);
            for (int x = 0; x < strsplitter.Length; x++)
            {

                var posX = viewport.Width / 2 - font.MeasureString(strsplitter[x]).X / 2;
                // Rows are spaced by the block height divided by the line count, lifted 10 pixels;
                // a 100-high block of 4 lines puts row 2 at textPosition.Y - 10 + 50.
                var posY = -10f + textPosition.Y + (textSize.Y / strsplitter.Length) * x;
                // Two dark copies offset down and to the right form a shadow; they are drawn first
                // so the white text covers them.
                spriteBatch.DrawString(font, strsplitter[x], new Vector2(posX + 3, posY + 1), pale); // shadow
                spriteBatch.DrawString(font, strsplitter[x], new Vector2(posX + 1, posY + 2), pale); // shadow
                spriteBatch.DrawString(font, strsplitter[x], new Vector2(posX, posY), mycolor);
            }

            if (includeYesNo)
            {
                string line = "/ yes     ? no";

                // The computed X is then overwritten with 640, the horizontal center of the
                // 1280-wide back buffer. The Y places the prompt near the bottom of the measured
                // text, inside the extra line added by the constructor.
                var position = new Vector2(textPosition.X + textSize.X / 2-10, 13+textPosition.Y + textSize.Y - font1.MeasureString(line).Y / 2);
                position.X = 640;
                // The origin is half the prompt's measured size, so the given position is the
                // prompt's center.
                spriteBatch.DrawString(font1, line, position, mycolor, 0,new Vector2(font1.MeasureString(line).X/2,font1.MeasureString(line).Y/2), 1, SpriteEffects.None, 0);
            }
            spriteBatch.End();
        }
    }
}
