/*
 * One brick: CheckCollision applies a ball hit, lowers the brick's remaining hits and the counters
 * shared by all bricks, and turns a power-up type into a one-shot flag. It then passes the bounce
 * to the ball. Draw shows only bricks that still have hits left.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace fenlafen
{
    class Brick
    {
        Texture2D texture;
        Rectangle location;

        private Rectangle multiball = new Rectangle(0, 200, 120, 40);
        private Rectangle slowball = new Rectangle(120, 200, 120, 40);
        private Rectangle fireball = new Rectangle(240, 200, 120, 40);
        private Rectangle growball = new Rectangle(360, 200, 120, 40);
        public bool multi  = false;
        public bool slow   = false;
        public bool fire   = false;
        public bool grow   = false;
        public float speed = 8f;
        public Rectangle rect;
        public int alive;
        public int type;
        public bool colored;
        public SoundEffect note;

        /// <summary>
        /// These counters are shared by every brick and only decremented here. totalcells drops
        /// when any brick runs out of hits, and totalCement when a brick of type 5 or above does.
        /// </summary>
        static public int totalCement;
        static public int totalcells;

        public Rectangle Location
        {
            get { return location; }
        }

        public Brick(Texture2D texture,Rectangle rect, Rectangle location, float speed,int type,SoundEffect note, bool colored)
        {
            this.colored = colored;
            this.texture = texture;
            this.location = location;
            this.alive = 1;
            this.speed = speed;
            this.type = type; // type determine resulting  special
            this.note = note; //sound
            this.rect = rect; //sprite size
        }

        
        public int CheckCollision(Ball ball,int t1,int t2,int t3,int t4)
        {
            // A ball already marked as collided is ignored, so while that flag stays set the ball
            // bounces off at most one brick.
            if (ball.collided)return alive;
            if (alive > 0)
            {
                if (ball.Bounds.Intersects(location))// hit a brick 
                {
                    alive--;
                    if (type >= 5 && alive <= 0)
                    {
                        totalCement--;
                    }
                    if (alive == 0)
                    {
                        totalcells--;
                        colored = false;
                    }

                    // Once the unbroken count falls to the cement count, the brick just hit is
                    // finished at once; with 3 cells and 2 cement, breaking a normal brick leaves
                    // 2 ≤ 2.
                    if (totalcells <= totalCement) //5 is default hard brick 
                    {
                        alive = 0;
                        speed = 10;
                        if(type>=5)type = 0;
                    }

                    // Each power-up type sets its flag and resets type to 0, so later hits cannot
                    // trigger it again.
                    if (type == 1) { multi = true;type = 0; }
                    if (type == 2) { slow = true; type = 0; }
                    if (type == 3) { fire = true; type = 0; }
                    if (type == 4) { grow = true; type = 0; }
 
            	    ball.Deflection(this, t1, t2, t3, t4);
                    ball.collided = true;
                }
            }

            return alive;
        }


        public void Draw(SpriteBatch spriteBatch)
        {
            if (alive > 0)
            {
                if (colored)
                {
                    spriteBatch.Draw(texture, location, rect, Color.White);
                }
                else
                {
                    // Uncolored bricks show a power-up sprite for types 1 to 4 and nothing for any
                    // other type.
                    if (type == 1) spriteBatch.Draw(texture, location, multiball, Color.White);
                    if (type == 2) spriteBatch.Draw(texture, location, slowball, Color.White);
                    if (type == 3) spriteBatch.Draw(texture, location, fireball, Color.White);
                    if (type == 4) spriteBatch.Draw(texture, location, growball, Color.White);
                }
             }
        }
    }
}
