/*
 * One ball. It moves by motion, a unit direction, times speed (half of it while slowed), and its
 * texture is drawn over Bounds. Deflection bounces it off a brick it hit.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace fenlafen
{
    class Ball
    {
        public const int size = 16;
        Texture2D texture;
        public Vector2 position;
        public Vector2 motion;
        public float speed = 8f;
        public bool collided;

        //! frames left of the slowball and fireball power-ups
        public int slow;
        public int fire;

        public Ball(Texture2D texture, Vector2 position, Vector2 motion)
        {
            this.texture = texture;
            this.position = position;
            this.motion = motion;
        }

        public Rectangle Bounds
        {
            get { return new Rectangle((int)position.X, (int)position.Y, size, size); }
        }

        public void Update()
        {
            position += motion * (slow > 0 ? speed / 2 : speed);
            if (slow > 0) slow--;
            if (fire > 0) fire--;
        }

        /// <summary>
        /// Turns the ball back through the side of the brick it entered by: top or bottom when the
        /// overlap is flatter than it is tall, else left or right. A side with a live brick beside
        /// it (up, down, left, right hold the neighbours' alive, 0 where none) can't have been
        /// entered, so the ball turns on the other axis. It takes the brick's speed; a fireball
        /// goes on through.
        /// </summary>
        public void Deflection(Brick brick, int up, int down, int left, int right)
        {
            speed = brick.speed;
            if (fire > 0) return;

            Rectangle overlap = Rectangle.Intersect(Bounds, brick.Location);
            Vector2 away = (Bounds.Center - brick.Location.Center).ToVector2();
            bool vertical = overlap.Height <= overlap.Width;
            int neighbour = vertical ? (away.Y < 0 ? up : down) : (away.X < 0 ? left : right);
            if (neighbour > 0) vertical = !vertical;

            if (vertical)
                motion.Y = away.Y < 0 ? -Math.Abs(motion.Y) : Math.Abs(motion.Y);
            else
                motion.X = away.X < 0 ? -Math.Abs(motion.X) : Math.Abs(motion.X);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, Bounds, Color.White);
        }
    }
}
