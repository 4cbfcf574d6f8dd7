/*
 * The screen the screen manager adds. Its title shows three rows, play, settings and exit, which
 * up and down move between; left and right on play choose the board, from 0 to the furthest one
 * reached. Settings opens the settings panel, and exit or cancel asks before the game ends.
 * Play loads the chosen board from myStorage, serves a ball from the paddle and applies the
 * bricks' power-ups; a cleared board moves on to the next, and losing the last ball costs a life.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace fenlafen
{
    class breakout : GameScreen
    {
        ScreenManager sc;

        //! title cursor: 0 play, 1 settings, 2 exit
        int row;

        //! a board is 45 columns by 15 rows of cells, a null cell holds no brick
        const int columns = 45;
        public Brick[] board = new Brick[columns * 15];
        public List<Ball> balls = new List<Ball>();
        public Paddle paddle;
        Texture2D brickSheet;
        Texture2D paddleTexture;
        Texture2D ballTexture;
        SoundEffect[] notes = new SoundEffect[5];

        public bool playing;
        //! the ball waits on the paddle until it is served
        bool serving;
        public int lives;
        PlayerIndex player;
        MouseState lastMouse;

        //! frames that the slowball and fireball power-ups last
        const int powerTime = 600;

        public override void LoadContent()
        {
            sc = ScreenManager;
            ContentManager content = sc.Game.Content;
            brickSheet = content.Load<Texture2D>("bricks");
            paddleTexture = content.Load<Texture2D>("paddle");
            ballTexture = content.Load<Texture2D>("ball");
            for (int i = 0; i < notes.Length; i++)
                notes[i] = content.Load<SoundEffect>(@"audio//note" + (i + 1));
            Paddle.growfx = content.Load<SoundEffect>(@"audio//grow");
            Paddle.shrinkfx = content.Load<SoundEffect>(@"audio//shrink");
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;
            if (playing)
            {
                playInput(input);
                return;
            }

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
                if (row == 0)
                    startPlay(playerIndex);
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

        void startPlay(PlayerIndex playerIndex)
        {
            player = playerIndex;
            if (sc.trialOutofTime())
            {
                endPlay("the trial is over");
                return;
            }
            lives = sc.df;
            playing = true;
            lastMouse = Mouse.GetState();
            loadBoard();
        }

        //! back to the title, with a notice
        void endPlay(string notice)
        {
            playing = false;
            sc.AddScreen(new MessageBoxScreen(notice, 5), player);
        }

        /// <summary>
        /// Builds the board sc.bc from its file. A cell's value picks the colour (value % 16, a
        /// 120x40 cell of the brick sheet) and the type (value / 16): 0 plain, 1 to 4 the
        /// power-ups, 5 and up cement that takes that many hits. A negative value is no brick,
        /// and a board with no file is a full wall of colour 15.
        /// </summary>
        void loadBoard()
        {
            fileData fd = new myStorage().LoadLevel(sc.boardnames[sc.bc]);
            sc.boardTitle = string.IsNullOrEmpty(fd.title) ? sc.boardnames[sc.bc] : fd.title;

            float width = (1280 - sc.siders * 2) / columns;
            float height = width / 2;
            Brick.totalcells = 0;
            Brick.totalCement = 0;
            for (int i = 0; i < board.Length; i++)
            {
                board[i] = null;
                int value = fd.blockarray[i];
                if (value < 0)
                    continue;

                int colour = value % 16;
                int type = value / 16;
                Rectangle cell = new Rectangle((colour % 4) * 120, (colour / 4) * 40, 120, 40);
                Rectangle location = new Rectangle((int)(sc.siders + (i % columns) * width), (int)(sc.topper + (i / columns) * height), (int)width, (int)height);
                board[i] = new Brick(brickSheet, cell, location, 8f, type, notes[(i / columns) % notes.Length], type < 1 || type > 4);
                if (type >= 5)
                {
                    board[i].alive = type;
                    Brick.totalCement++;
                }
                Brick.totalcells++;
            }

            paddle = new Paddle(paddleTexture, sc);
            balls.Clear();
            balls.Add(new Ball(ballTexture, Vector2.Zero, Vector2.Zero));
            serving = true;
        }

        void playInput(InputState input)
        {
            PlayerIndex playerIndex;
            KeyboardState keys = input.CurrentKeyboardState;
            GamePadState pad = input.CurrentGamePadStates[(int)player];
            MouseState mouse = Mouse.GetState();

            float steer = pad.ThumbSticks.Left.X;
            if (keys.IsKeyDown(Keys.Left) || pad.IsButtonDown(Buttons.DPadLeft)) steer = -1;
            if (keys.IsKeyDown(Keys.Right) || pad.IsButtonDown(Buttons.DPadRight)) steer = 1;
            paddle.motion.X = steer * paddle.paddleSpeed;
            if (mouse.X != lastMouse.X)
                paddle.position.X = mouse.X - paddle.width / 2;
            bool click = mouse.LeftButton == ButtonState.Pressed && lastMouse.LeftButton == ButtonState.Released;
            lastMouse = mouse;

            if (serving && (click || input.IsMenuSelect(player, out playerIndex)))
            {
                serving = false;
                bounce(balls[0]);
            }
            else if (input.IsMenuCancel(player, out playerIndex))
            {
                MessageBoxScreen question = new MessageBoxScreen("quit to the title?", 1);
                question.Accepted += (sender, e) => playing = false;
                sc.AddScreen(question, player);
            }
        }

        //! sends the ball up from the paddle, up to 60 degrees off straight up by where it hit
        void bounce(Ball ball)
        {
            Rectangle bounds = paddle.GetBounds();
            float hit = MathHelper.Clamp((ball.Bounds.Center.X - bounds.Center.X) / (bounds.Width / 2f), -1, 1);
            ball.motion = new Vector2((float)Math.Sin(hit * MathHelper.Pi / 3), -(float)Math.Cos(hit * MathHelper.Pi / 3));
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            //! play waits while a screen above it, or another window, has the focus
            if (!playing || otherScreenHasFocus)
                return;
            if (sc.trialOutofTime())
            {
                endPlay("the trial is over");
                return;
            }

            paddle.Update(sc.ev);
            if (serving)
            {
                Rectangle bounds = paddle.GetBounds();
                balls[0].position = new Vector2(bounds.Center.X - Ball.size / 2, bounds.Y - Ball.size);
                return;
            }

            foreach (Ball ball in balls.ToArray())
            {
                ball.Update();
                if (ball.position.X < sc.siders) ball.motion.X = Math.Abs(ball.motion.X);
                if (ball.position.X + Ball.size > 1280 - sc.siders) ball.motion.X = -Math.Abs(ball.motion.X);
                if (ball.position.Y < sc.topper) ball.motion.Y = Math.Abs(ball.motion.Y);
                if (ball.motion.Y > 0 && ball.Bounds.Intersects(paddle.GetBounds()))
                    bounce(ball);

                ball.collided = false;
                for (int i = 0; i < board.Length && !ball.collided; i++)
                {
                    if (board[i] == null)
                        continue;
                    board[i].CheckCollision(ball, near(i, -columns), near(i, columns), near(i, -1), near(i, 1));
                    if (ball.collided)
                        hit(board[i], ball);
                }
            }

            balls.RemoveAll(ball => ball.position.Y > sc.bottomer);
            if (balls.Count == 0)
            {
                lives--;
                if (lives <= 0)
                {
                    endPlay("game over");
                    return;
                }
                balls.Add(new Ball(ballTexture, Vector2.Zero, Vector2.Zero));
                serving = true;
            }

            if (Brick.totalcells <= Brick.totalCement)
                nextBoard();
        }

        //! the alive of the brick step cells away from cell i, 0 where there is none
        int near(int i, int step)
        {
            int j = i + step;
            if (j < 0 || j >= board.Length || board[j] == null)
                return 0;
            if (Math.Abs(step) == 1 && j / columns != i / columns)
                return 0;
            return board[j].alive;
        }

        //! plays the brick's note and turns its power-up flag into its effect
        void hit(Brick brick, Ball ball)
        {
            brick.note.Play(sc.ev, 0, 0);
            if (brick.multi)
            {
                brick.multi = false;
                foreach (float turn in new[] { -0.5f, 0.5f })
                {
                    Ball extra = new Ball(ballTexture, ball.position, Vector2.Transform(ball.motion, Matrix.CreateRotationZ(turn)));
                    extra.speed = ball.speed;
                    balls.Add(extra);
                }
            }
            if (brick.slow)
            {
                brick.slow = false;
                foreach (Ball each in balls) each.slow = powerTime;
            }
            if (brick.fire)
            {
                brick.fire = false;
                foreach (Ball each in balls) each.fire = powerTime;
            }
            if (brick.grow)
            {
                brick.grow = false;
                paddle.grow = true;
                paddle.growTime = 0;
                Paddle.growfx.Play(sc.ev, 0, 0);
            }
        }

        //! the last name, "NONE LEVEL", is no board: after the board before it the bonus opens
        void nextBoard()
        {
            sc.bonusfx.Play(sc.ev, 0, 0);
            sc.bc++;
            if (sc.bc >= sc.boardnames.Length - 1)
            {
                sc.bonus = true;
                sc.bc = 0;
            }
            sc.maxlev = Math.Max(sc.maxlev, sc.bc);
            sc.savePrefs();
            loadBoard();
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch batch = sc.SpriteBatch;
            batch.Begin();
            if (playing)
            {
                foreach (Brick brick in board)
                    if (brick != null) brick.Draw(batch);
                paddle.Draw(batch);
                foreach (Ball ball in balls)
                    ball.Draw(batch);

                string left = "balls " + lives;
                batch.DrawString(sc.font3, sc.boardTitle, new Vector2(sc.siders, 690), Color.White);
                batch.DrawString(sc.font3, left, new Vector2(1280 - sc.siders - sc.font3.MeasureString(left).X, 690), Color.White);
                batch.End();
                return;
            }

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
