/*
 * Models the player's paddle. Update runs a grow timer, moves the width 2 units per call between
 * 140 and 230, then moves and clamps the position. Draw builds the paddle from two texture slices
 * and refreshes startx, the left edge that GetBounds reports. Margins come from the shared
 * ScreenManager, so its prefs must be set before a Paddle is built.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace fenlafen
{
    class Paddle
    {
        public Vector2 position;
        public Vector2 motion;
        public Vector2 oldmotion;
        private Texture2D texture;
        public float veloc;
        public float paddleSpeed = 23;
        public bool grow;
        public int growTime;
        public float width = 140;
        public static SoundEffect growfx;
        public static SoundEffect shrinkfx;
        private int halfw;
        float growOrig = 140;
        float growFull = 230;
        private float startx;
        ScreenManager sc;

		public Paddle(Texture2D texture,ScreenManager screenManager)
            
        {
            this.texture = texture;
            sc = screenManager;
			SetInStartPosition();
            
        }

        public void Update(float vol) // physics & motion code
        {
            if (grow)
            {
                // Counts updates while grown. On the 801st update the power-up ends, so shrinkfx
                // must already be assigned by then.
                growTime++;
                if (growTime > 800)
                {
                    grow = false;
                    growTime = 0;
                    shrinkfx.Play(vol, 0, 0);
                }
            }

            // Width moves 2 per update, so growing from 140 to 230 takes 45 updates. The even
            // steps land exactly on both limits.
            if (grow && width < growFull) { width += 2; }
            if (!grow && width > growOrig) { width -= 2; }
 
           
            position += motion;
            LockPaddle();
        }


        private void LockPaddle()
        {
            if (position.X < sc.siders) position.X = sc.siders;
            // Keeps the texture inside the margins. For example, siders 20 puts the right limit at
            // 1260 minus the texture width.
            if (position.X + texture.Width > 1280-sc.siders) position.X=1280-sc.siders - texture.Width;
        }


        public void SetInStartPosition()
        {
            grow = false;
            growTime = 0;
            // Centres the texture between the side margins. For example, with siders 20 and a
            // texture 140 wide, X = 20 + (1280 - 40 - 140) / 2 = 570.
            position.X = sc.siders + (1280 - sc.siders*2- texture.Width) / 2;
            position.Y = sc.bottomer- texture.Height-20;
            startx=position.X - (width - growOrig) / 2;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            halfw = (int)width / 2;
            // Shifts the left edge by half the extra width so growth spreads to both sides. At
            // width 230, startx is position.X minus 45.
            startx = position.X - (width - growOrig) / 2;
            Rectangle offset1 = new Rectangle(0, 0, halfw, texture.Height ); 
            spriteBatch.Draw(texture, new Vector2(startx, position.Y), offset1,  Color.White);
            Rectangle offset2 = new Rectangle(60-(((int)width - 120) / 2), 0 , halfw, texture.Height );
            spriteBatch.Draw(texture, new Vector2(position.X+59, position.Y), offset2,  Color.White);
        }

        public Rectangle GetBounds()
        {
            // startx is refreshed only by Draw and SetInStartPosition, so the bounds follow the
            // last drawn frame.
            return new Rectangle((int)startx, (int)position.Y, (int)width, texture.Height+2);
        }

    
    }
}
