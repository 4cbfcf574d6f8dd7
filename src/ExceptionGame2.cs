/*
 * Shows an interactive crash screen built around a 3D television in a brick room. The constructor
 * keeps the exception's message and stack trace, LoadContent loads the models, fonts and six
 * looping videos (left paused) and then starts a worker thread that serves a queue of extra video
 * loads. Update sends each of the four gamepads through handleinput via the shared gamePadState
 * field, which changes channel, volume, camera pose, overlay state and error-text scale. Draw
 * renders the TV, its video-textured screen and the walls, then the 2D title, scrolling text,
 * legend, the optional error text and the optional relaunch image. UnloadContent signals the
 * worker's exit event and waits for the thread to end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;

namespace fenlafen
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class ExceptionGame2 : Microsoft.Xna.Framework.Game
    {
        int currentKeyframe;
        float pigLerp = 0;

       
        /// <summary>
        /// Created in LoadContent and used there only to shuffle hintList.
        /// </summary>
        System.Random random;
        /// <summary>
        /// Created in the constructor, started as the last step of LoadContent and joined in
        /// abortThread.
        /// </summary>
        System.Threading.Thread backgroundThread;
        /// <summary>
        /// Called when the thread should exit.
        /// </summary>
        System.Threading.EventWaitHandle backgroundThreadExit;
        /// <summary>
        /// When true, Update, handleinput and Draw each return at once, which freezes input and
        /// drawing.
        /// </summary>
        bool leaving;
        float switcher = 1f;
        /// <summary>
        /// Set by the worker thread while it serves the front entry of loads, so an entry is never
        /// served twice at the same time.
        /// </summary>
        bool isBusy;
        /// <summary>
        /// A random ordering of the indices of mess, rebuilt by each LoadContent call.
        /// </summary>
        public List<int> hintList = new List<int>();
        int done = -1;

        Texture2D relaunch;
        Texture2D bricks;

        Model walls;
      

        /// <summary>
        /// Played on each volume step and channel change, at a different pitch for each kind of
        /// press.
        /// </summary>
        SoundEffect click;

        Vector3 oldx = Vector3.Zero;
        Model tvSet;
        Model tvScreen;
        /// <summary>
        /// Rotation in radians of the channel knob (TV mesh 1). Each channel press changes it by
        /// 0.4, and volumeRot below (mesh 5) changes by 0.25 per volume step.
        /// </summary>
        float channelRot;
        float volumeRot;
        Texture2D set;
      

        /// <summary>
        /// The point the camera looks at. handleinput recomputes it each frame, 200 units from
        /// campos along the direction given by camheight and camradian.
        /// </summary>
        Vector3 camlookpos = new Vector3(-1.8f, -0.2f, 0f);
        /// <summary>
        /// Advanced by 0.02 per drawn frame and used as the phase of every light flicker. With a
        /// variable time step, the flicker speed follows the frame rate.
        /// </summary>
        float counter;
        Vector3 campos = new Vector3(32, 5, -5);
        /// <summary>
        /// Camera yaw in radians, changed by the right stick's X axis.
        /// </summary>
        float camradian = 1.6f;
        /// <summary>
        /// Camera pitch angle in radians, changed by the right stick's Y axis and clamped to
        /// 1.7..4.5.
        /// </summary>
        float camheight = 3.2f;
        float camradius = 20;
        SpriteBatch batch;
        SpriteFont arialfont;
        /// <summary>
        /// X position of the left edge of the scrolling text. Each Draw lowers it by speed.
        /// </summary>
        float scroller = 1240;
        /// <summary>
        /// Pixels the scrolling text moves per frame. Update resets it to 4 each frame, and
        /// handleinput raises it to 12 while B is held.
        /// </summary>
        int speed = 4;
        
        int year = 2014;
        int month = 8;
        int day = 13;
        /// <summary>
        /// exception1 holds the message and exception2 the stack trace, and both are shown together
        /// by Draw. exception3 is the copy that the A button compacts and sends.
        /// </summary>
        string exception1;
        string exception2;
        string exception3;

        int messIndex = 0;
        float messTimer = 0;

        /// <summary>
        /// Cleared at the start of every Update and set only while Y is held, so the error text
        /// shows just during those frames.
        /// </summary>
        bool displayErrorMessage = false;
        SpriteFont font;
        SpriteFont font1;
        SpriteFont goudy;
        /// <summary>
        /// vids and myvids are parallel arrays. Index 0 is the noise channel, and indices up to
        /// amt-1 hold loaded channels.
        /// </summary>
        Video[] vids;
        /// <summary>
        /// ch is the channel whose player is shown and heard. oldch is the channel stored when a
        /// press goes to noise, and a later press restores it.
        /// </summary>
        int ch = 0;
        int oldch = 0;
        VideoPlayer[] myvids;
        Matrix oldpigMatrix = Matrix.Identity;
        Vector3 skelpos = new Vector3(0, 0, 0);

        Matrix skelRot = Matrix.CreateRotationY(0);
        /// <summary>
        /// Draw scale of the error text. The sticks change it while Y is held, and it is clamped to
        /// 0.05..5.
        /// </summary>
        float errorScale = 0.8f;
        Vector3 offset = new Vector3(0, 0, 0);
        /// <summary>
        /// Volume chosen with the D-pad, in steps of 0.05, between 0.2 and 1.
        /// </summary>
        float myvolume = 1f;
        GraphicsDeviceManager graphics;
        /// <summary>
        /// Holds the state of the pad being handled. Update must assign it before each handleinput
        /// call, because handleinput reads this field and not a parameter.
        /// </summary>
        GamePadState gamePadState;
        /// <summary>
        /// The previous state of each pad, so that a press counts once on its released-to-pressed
        /// edge.
        /// </summary>
        GamePadState prevState1;
        GamePadState prevState2;
        GamePadState prevState3;
        GamePadState prevState4;
        string solution;
        /// <summary>
        /// Counts channel presses. Its parity decides whether a press goes to noise or returns to
        /// oldch.
        /// </summary>
        int oddnum = 0;
        /// <summary>
        /// 0 is normal play. 1 shows the relaunch image, and then every other input is ignored.
        /// </summary>
        int launchState = 0;

        string[] mess = { "sorry about the game", "go watch some tv", "i am a dead king", "are you alive?",  
            "this is a secret place", "i am stuck here", "you must get back", "dead kings reside here", 
            "quillon fx was here", "mumble mumble", "follow me", "back away now" ,

        "sercret within a secret", "the horror of it all", "xna is dead", "rest in pieces",

    "plinkman helped", "you are forgiven", "where is my head?",
	"no place like home", "the dead live here","you are in my way"

        };
        /// <summary>
        /// The number of loaded channels. It is the wrap bound for ch and grows when the worker
        /// adds a video.
        /// </summary>
        int amt;
        Matrix viewMatrix;
        Matrix projMatrix;
        /// <summary>
        /// A queue of request codes, served front first by the worker every 3.3 seconds. Codes 5, 6
        /// and 8 load an extra video, and any other code is just removed.
        /// </summary>
        System.Collections.Generic.List<int> loads = new System.Collections.Generic.List<int>();
        bool legal;
        /// <summary>
        /// Needs a non-null exception, since its Message and StackTrace are read right away.
        /// </summary>
        public ExceptionGame2(Exception e)
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
           // With a variable time step, Update and Draw run once per frame, and every per-frame
           // constant in this class is per frame, not per second.
           IsFixedTimeStep = false;
            graphics.PreferMultiSampling = true;
            // The handler is attached before ApplyChanges, so the 8-sample request is in place
            // when device settings are prepared.
            graphics.PreparingDeviceSettings += new EventHandler<PreparingDeviceSettingsEventArgs>(graphics_PreparingDeviceSettings);
            graphics.ApplyChanges(); 
         


            exception1 = e.Message;
            exception2 = e.StackTrace;
            // Strings are immutable, so the Replace calls made later on exception3 build new
            // strings and leave the displayed exception2 unchanged.
            exception3 = e.StackTrace;

            Content.RootDirectory = "Content";
            // The thread is only created here. It starts at the end of LoadContent, after all
            // content it may use exists.
            backgroundThread = new System.Threading.Thread(BackgroundWorkerThread);
            backgroundThread.Name = "Easter";
            // Manual reset keeps the event signaled once set, so every later WaitOne returns true
            // and the worker loop ends.
            backgroundThreadExit = new ManualResetEvent(false);

          
        }

        void graphics_PreparingDeviceSettings(object sender, PreparingDeviceSettingsEventArgs e)
        {
            // Asks for 8x multisampling on the back buffer, together with PreferMultiSampling in
            // the constructor.
            e.GraphicsDeviceInformation.PresentationParameters.MultiSampleCount = 8;


        }


        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            random = new Random();
            legal = true;

            // els starts as every index of mess, in order.
            List<int> els = new List<int>();

            for (int i = 0; i < mess.Length; i++)
            {
                els.Add(i);
            }
            // Clearing first keeps a second LoadContent from appending a second ordering.
            hintList.Clear();
            // Each pass moves one random remaining index from els to hintList. With the 22 entries
            // of mess, hintList ends as all of 0..21, each exactly once, in random order.
            for (int i = 0; i < mess.Length; i++)
            {
                int s = random.Next(0, els.Count);
                hintList.Add(els[s]);
                els.RemoveAt(s);
            }





            // Matches the six videos loaded below, so ch wraps within them until the worker adds
            // more.
            amt = 6;

            vids = new Video[6];
            vids[0] = Content.Load<Video>("video//noise");
            vids[1] = Content.Load<Video>("video//bbr");
            vids[2] = Content.Load<Video>("video//philhart");
            vids[3] = Content.Load<Video>("video//pitfall");
            vids[4] = Content.Load<Video>("video//spiderman");
            vids[5] = Content.Load<Video>("video//vanguard");


            myvids = new VideoPlayer[6];
            // Play then Pause leaves each player paused at its start, silent and looping. Update
            // resumes only a paused player, and only the current channel's one.
            for (int i = 0; i < amt; i++)
            {
                myvids[i] = new VideoPlayer();
                myvids[i].IsLooped = true;
                myvids[i].Volume = 0;
                myvids[i].Play(vids[i]);
                myvids[i].Pause();
            }
            // The start pose, the same one the stick-click reset in handleinput restores.
            campos = new Vector3(29, 4.3f, 6.4f);
            camheight = 2.97f;
            camradian = 1.82f;

            batch = new SpriteBatch(GraphicsDevice);

            click = Content.Load<SoundEffect>("audio\\channel");

            font1 = Content.Load<SpriteFont>("Fonts\\Arial");
            font = Content.Load<SpriteFont>("Fonts\\gamefont1");
            arialfont = Content.Load<SpriteFont>("fonts\\Arial");
            goudy = Content.Load<SpriteFont>("fonts\\goudySmall");
          

            tvScreen = Content.Load<Model>("models\\tvscreen");
            tvSet = Content.Load<Model>("models\\TV");
            walls = Content.Load<Model>("models\\walls");
           
           
            bricks = Content.Load<Texture2D>("textures\\brickcolor");
            set = Content.Load<Texture2D>("textures\\TVblinn1");
            
            relaunch = Content.Load<Texture2D>("textures\\relaunch2");






            // The text scrolled across the bottom of the screen. Its measured width sets when the
            // scroll wraps.
            solution = ". . . . FaceBreaker has crashed,  we apologize.  report this error by pressing the / button and sending to gamer 'pixelfox42' he is our best bug fixer. simply dashboard when done.  please enjoy the television,  it's the least we could do . . . .  hold the ? button to scroll faster. . . ";
            // Started last, so the worker only runs once every content item it may use is loaded.
            backgroundThread.Start();
        }

        /// <summary>
        /// Serves the loads queue on its own thread until backgroundThreadExit is set.
        /// </summary>
        private void BackgroundWorkerThread()
        {
            // WaitOne returns false after a 3300 ms timeout and true once the event is set. So at
            // most one queue entry is served every 3.3 seconds, and the loop ends once abortThread
            // signals.
            while (!backgroundThreadExit.WaitOne(3300))
            {

                 // Nothing is taken from the queue while a previous entry is still being served.
                 if (!isBusy)
                 {

                     if (loads.Count > 0)
                     {

                         isBusy = true;
                         int i = loads[0];

                         switch (i)
                         {

                             // Codes 5, 6 and 8 each put a new looping, silent, paused player at
                             // index amt, the same way LoadContent prepares its six.
                             case 5:
                                 vids[amt] = Content.Load<Video>("video//hell2");



                                 myvids[amt] = new VideoPlayer();


                                 myvids[amt].IsLooped = true;


                                 myvids[amt].Volume = 0;


                                 myvids[amt].Play(vids[amt]);



                                 myvids[amt].Pause();



                                 // amt grows only after the player is ready, so channel wrapping
                                 // in handleinput cannot select a slot that is still empty.
                                 amt++;


                                 break;


                             case 6:


                                 vids[amt] = Content.Load<Video>("video//teamo");


                                 myvids[amt] = new VideoPlayer();


                                 myvids[amt].IsLooped = true;


                                 myvids[amt].Volume = 0;


                                 myvids[amt].Play(vids[amt]);



                                 myvids[amt].Pause();



                                 amt++;


                                 break;


                             case 8:


                                 vids[amt] = Content.Load<Video>("video//knite");


                                 myvids[amt] = new VideoPlayer();


                                 myvids[amt].IsLooped = true;


                                 myvids[amt].Volume = 0;


                                 myvids[amt].Play(vids[amt]);


                                 myvids[amt].Pause();



                                 amt++;


                                 break;
                         }




                         // The front entry is removed whatever its code, so unknown codes are
                         // dropped.
                         loads.RemoveAt(0);



                         isBusy = false;


                     }

                 }

            }
        }


        /// <summary>
        /// Stops the worker. Set makes the next WaitOne return true, and Join blocks until the loop
        /// ends, which can take up to one 3.3 s wait plus any load in progress.
        /// </summary>
        private void abortThread()
        {
            // Any exception is swallowed so unloading goes on.
            try
            {
                // Abort the background thread.
                if (backgroundThread != null)
                {
                    backgroundThreadExit.Set();
                    backgroundThread.Join();
                }
            }
            catch
            {
            }

        }

        // The Easter thread is a foreground thread: it keeps the process alive until it is told to stop.
        protected override void UnloadContent()
        {
            abortThread();
        }
        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {

            if (leaving) return;

            // Cleared here and set again only inside handleinput while Y is held.
            displayErrorMessage = false;

     
            // Default scroll speed. handleinput overrides it for this frame while B is held.
            speed = 4;
            // The same steps run for each pad: read its state into the shared field, handle it
            // against that pad's previous state, then store it as previous. All four pads steer
            // one shared camera and channel.
            gamePadState = GamePad.GetState(PlayerIndex.One);
            handleinput(prevState1, PlayerIndex.One);
            prevState1 = gamePadState;

            gamePadState = GamePad.GetState(PlayerIndex.Two);
            handleinput(prevState2, PlayerIndex.Two);
            prevState2 = gamePadState;

            gamePadState = GamePad.GetState(PlayerIndex.Three);
            handleinput(prevState3, PlayerIndex.Three);
            prevState3 = gamePadState;

            gamePadState = GamePad.GetState(PlayerIndex.Four);
            handleinput(prevState4, PlayerIndex.Four);
            prevState4 = gamePadState;

         
            // A 60 degree field of view, aspect 1.78 for the 1280x720 back buffer, and a far plane
            // of 95000. It is built after input, so the view uses this frame's camera.
            projMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(60), 1.78f, 0.1f, 95000.0f);
            viewMatrix = Matrix.CreateLookAt(campos, camlookpos, Vector3.Up);


            // Sound fades with the camera's distance from the origin: clamp(1 - (d - 10) / 50,
            // 0.2, 1). At d = 10 this gives 1, and at d = 50 or more it gives 0.2. The start pose
            // (29, 4.3, 6.4) gives d ≈ 30.0 and about 0.6.
            float myvol = MathHelper.Clamp(1 - (Vector3.Distance(campos, Vector3.Zero) - 10f) / 50f, 0.2f, 1f);
            // The noise channel plays at 5% of the distance level and ignores myvolume.
            if (ch == 0)
                myvids[ch].Volume = myvol * 0.05f;
            else
                myvids[ch].Volume = myvolume * (myvol);
            base.Update(gameTime);

        }
        /// <summary>
        /// Handles one pad. The current state comes from the gamePadState field, and oldState is
        /// that pad's state from the last frame, used for edge detection.
        /// </summary>
        void handleinput(GamePadState oldState, PlayerIndex playerIndex)
        {
            if (leaving) return;

            // Turns off vibration on all four pads on every call.
            GamePad.SetVibration(PlayerIndex.One, 0f, 0f);
            GamePad.SetVibration(PlayerIndex.Two, 0f, 0f);
            GamePad.SetVibration(PlayerIndex.Three, 0f, 0f);
            GamePad.SetVibration(PlayerIndex.Four, 0f, 0f);

            // A fresh Start or Back press opens the relaunch overlay. The return keeps that same
            // press from reaching the close checks below in this call.
            if (gamePadState.Buttons.Start == ButtonState.Pressed && oldState.Buttons.Start == ButtonState.Released ||
                gamePadState.Buttons.Back == ButtonState.Pressed && oldState.Buttons.Back == ButtonState.Released)
            {


                if (launchState == 0)
                {
                    launchState = 1;
                    return;
                }
            }


            // While the overlay is up, a fresh A, B, Back or Start press closes it. The else
            // branch holds every other control, so they all stay inactive until then.
            if (launchState == 1)
            {

                if (gamePadState.Buttons.A == ButtonState.Pressed && oldState.Buttons.A == ButtonState.Released)
                    launchState = 0;
                if (gamePadState.Buttons.B == ButtonState.Pressed && oldState.Buttons.B == ButtonState.Released)
                    launchState = 0;
                if (gamePadState.Buttons.Back == ButtonState.Pressed && oldState.Buttons.Back == ButtonState.Released)
                    launchState = 0;
                if (gamePadState.Buttons.Start == ButtonState.Pressed && oldState.Buttons.Start == ButtonState.Released)
                    launchState = 0;

            }
            else
            {


                if (gamePadState.DPad.Up == ButtonState.Pressed && oldState.DPad.Up == ButtonState.Released)
                {
                    // Volume rises by 0.05 up to 1, and the knob turns and clicks only if the step
                    // was not clamped. Example: 0.98 becomes 1.03, is clamped to 1, and no click
                    // plays.
                    myvolume += 0.05f;
                    if (myvolume > 1) myvolume = 1;
                    else
                    {
                        volumeRot += 0.25f;
                        click.Play(0.6f, 0.9f, 0);
                    }


                }
                if (gamePadState.DPad.Down == ButtonState.Pressed && oldState.DPad.Down == ButtonState.Released)
                {

                    // The same for lowering volume, down to 0.2.
                    myvolume -= 0.05f;
                    if (myvolume < 0.2f) myvolume = 0.2f;
                    else
                    {
                        volumeRot -= 0.25f;
                        click.Play(0.6f, 0.9f, 0);
                    }

                }
                if (gamePadState.DPad.Right == ButtonState.Pressed && oldState.DPad.Right == ButtonState.Released)
                {
                    // Every loaded player is silenced and paused first, so only the channel chosen
                    // below resumes. Exceptions are swallowed.
                    try
                    {
                        for (int i = 0; i < amt; i++)
                        {
                            myvids[i].Volume = 0;
                            myvids[i].Pause();
                        }
                    }
					catch { }

            
                    // Every other press goes to noise. On an even count, the stepped channel is
                    // stored in oldch and ch becomes 0. On an odd count, ch returns to oldch
                    // whatever the direction. Example: ch = 2 with oddnum = 0, press Right: oldch
                    // = 3 and ch = 0. Press again: ch = 3.
                    ch++;
                    if (oddnum % 2 == 0)
                    {
                        oldch = ch;
                        ch = 0;
                    } else
                    {
                        ch = oldch;
                    }
                    oddnum++;
                    click.Play(1, 0.3f, 0);
                    channelRot += 0.4f;

                }
                if (gamePadState.DPad.Left == ButtonState.Pressed && oldState.DPad.Left == ButtonState.Released)
                {
                   try {
                    for (int i = 0; i < amt; i++)
                    {
							myvids[i].Volume = 0;
							myvids[i].Pause();
					}
	   			}
				catch{}
	
      
                    // The same alternation as Right, stepping down. Example: from ch = 0 with
                    // oddnum even, Left stores -1 and shows noise. The next press restores -1, and
                    // the wrap below turns it into amt - 1.
                    ch--;

                    if (oddnum % 2 == 0)
                    {
                        oldch = ch;
                        ch = 0;
                    }
                    else
                    {
                        ch = oldch;
                    }
                    oddnum++;
                    click.Play(1, 0.2f, 0);
                    channelRot -= 0.4f;


                }



                    // Wraps ch into 0..amt-1. This runs every frame, not only after a press.
                    if (ch > amt - 1) ch = 0;
                    if (ch < 0) ch = amt - 1;
                    // Resumes the current channel if its player is paused. Exceptions are
                    // swallowed.
                    try
                    {
                        if (myvids[ch].State == MediaState.Paused)
                        myvids[ch].Resume();

                    }
                    catch { }
                




                    // Held, not edge-detected. Each stick pushed up shrinks the text by 0.01 per
                    // frame and each pushed down grows it, so both sticks up gives -0.02 per
                    // frame.
                    if (gamePadState.Buttons.Y == ButtonState.Pressed)
                    {






                        displayErrorMessage = true;
                        if (gamePadState.ThumbSticks.Left.Y > 0)
                            errorScale -= 0.01f;
                        if (gamePadState.ThumbSticks.Right.Y > 0)
                            errorScale -= 0.01f;
                        if (gamePadState.ThumbSticks.Left.Y < 0)
                            errorScale += 0.01f;
                        if (gamePadState.ThumbSticks.Right.Y < 0)
                            errorScale += 0.01f;
                        errorScale = MathHelper.Clamp(errorScale, 0.05f, 5);
                    }



                    // On a fresh A press, exception3 is compacted and sent as message text. The
                    // compacted form is stored back, so later presses start from it.
                    if (gamePadState.Buttons.A == ButtonState.Pressed && oldState.Buttons.A == ButtonState.Released)
                    {

                        // Newlines and spaces are removed, and two long tokens are swapped for
                        // short abbreviations, so more of the trace fits within the cut below.
                        exception3 = exception3.Replace("\n", "");


                        exception3 = exception3.Replace("  ", "");
                        exception3 = exception3.Replace(" ", "");

                        exception3 = exception3.Replace("VelriNex", ".BC.");
                        exception3 = exception3.Replace("Microsoft.Xna.Framework", ".mxf.");


                        // Keeps only the first 200 characters.
                        if (exception3.Length > 200)
                            exception3 = exception3.Remove(200);

                        // Any exception from the Guide call is swallowed, so a failed compose does
                        // not stop the crash screen.
                        try
                        {
                            Guide.ShowComposeMessage(playerIndex, exception3, null);
                        }
                        catch
                        {
                        }
                    }
                    if (gamePadState.Buttons.B == ButtonState.Pressed)
                        speed = 12;
                    // Full right-stick deflection turns yaw by 0.02 rad and pitch by 0.0125 rad
                    // per frame. Pitch is clamped to 1.7..4.5.
                    camradian += gamePadState.ThumbSticks.Right.X / 50;
                    camheight += gamePadState.ThumbSticks.Right.Y / 80;
                    camheight = MathHelper.Clamp(camheight, 1.7f, 4.5f);


                    // Multiplying the vector by itself squares each axis, which gives finer
                    // control near the center but loses the sign. The two lines below put back the
                    // negated sign. Example: X = 0.5 gives 0.25 / 3 ≈ 0.083, then -0.083.
                    Vector2 move = gamePadState.ThumbSticks.Left * gamePadState.ThumbSticks.Left / 3;

                    move.X *= -Math.Sign(gamePadState.ThumbSticks.Left.X);
                    move.Y *= -Math.Sign(gamePadState.ThumbSticks.Left.Y);
                    // Horizontal movement is rotated by the yaw, using -3.14 minus camradian, and
                    // scaled by -cos(camheight) * 1.5, so the speed depends on the pitch.
                    Vector3 mod = Vector3.Transform(new Vector3(-move.X * 0.8f, 0, move.Y), Matrix.CreateRotationY((-3.14f - camradian))) * -(float)Math.Cos(camheight) * 1.5f;

                    // Vertical movement replaces the rotated Y. The stick's forward value times
                    // sin(camheight) adds height, the squared right trigger lowers it and the
                    // squared left trigger raises it. A full right trigger lowers it by 0.25 per
                    // frame.
                    mod.Y = move.Y;
                    mod.Y *= (float)Math.Sin(camheight);
                    mod.Y -= gamePadState.Triggers.Right * gamePadState.Triggers.Right / 4;
                    mod.Y += gamePadState.Triggers.Left * gamePadState.Triggers.Left / 4;
                    // The shoulder buttons multiply the movement by 3 or 5. RightShoulder is
                    // checked second, so it wins when both are held.
                    float mod2 = 1f;

                    if (gamePadState.Buttons.LeftShoulder == ButtonState.Pressed)
                    {
                        mod2 = 3f;
                    }

                    if (gamePadState.Buttons.RightShoulder == ButtonState.Pressed)
                    {
                        mod2 = 5f;
                    }


                    campos += mod * mod2;
                    // Keeps the camera height between -4 and 100.
                    campos.Y = MathHelper.Clamp(campos.Y, -4, 100);
                    // The look point lies 200 units from campos along the direction built from
                    // both angles. It is set here, so the view built later in the same Update uses
                    // it.
                    camlookpos.X = -(float)Math.Cos(camheight) * (float)Math.Sin(camradian) * -200 + campos.X;
                    camlookpos.Z = (float)Math.Cos(camheight) * (float)Math.Cos(camradian) * -200 + campos.Z;
                    camlookpos.Y = (float)Math.Sin(camheight) * -200 + campos.Y;





                    // A fresh click of either stick restores the start pose set in LoadContent.
                    if (gamePadState.Buttons.LeftStick == ButtonState.Pressed && oldState.Buttons.LeftStick == ButtonState.Released ||
                    gamePadState.Buttons.RightStick == ButtonState.Pressed && oldState.Buttons.RightStick == ButtonState.Released)
                    {
                        campos = new Vector3(29, 4.3f, 6.4f);
                        camheight = 2.97f;
                        camradian = 1.82f;
                    }

                }

        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>



        protected override void Draw(GameTime gameTime)
        {
            if (leaving) return;

            // The flicker phase advances once per drawn frame.
            counter += 0.02f;



            GraphicsDevice.Clear(Color.Black);

            // While the error text is held, the 3D scene is skipped so the text shows on plain
            // black.
            if (!displayErrorMessage)
            {
                // SpriteBatch changes the device states, so depth, blending and culling are set
                // again each frame before the models.
                GraphicsDevice.DepthStencilState = DepthStencilState.Default;

                GraphicsDevice.BlendState = BlendState.AlphaBlend;
                GraphicsDevice.RasterizerState = RasterizerState.CullNone;
                DrawTVModel(tvSet, set);
                // The screen shows the current frame of the selected channel. DrawSolid leaves
                // Additive blending and read-only depth set, and the walls are drawn under those
                // states.
                DrawSolid(tvScreen, myvids[ch].GetTexture());
                DrawBrickModel(walls, bricks);


            }
            batch.Begin();
            // Four dark red copies offset by 2 pixels diagonally, under one white copy, give an
            // outline. The origin at half the measured size centers the text on (640, 70).
            string message = "FaceBreaker Crashed...";
            float scale = 2f;
            batch.DrawString(font, message, new Vector2(640, 70) + new Vector2(2, 2), Color.DarkRed, 0, font.MeasureString(message) / 2, scale, SpriteEffects.None, 0);
            batch.DrawString(font, message, new Vector2(640, 70) + new Vector2(-2, -2), Color.DarkRed, 0, font.MeasureString(message) / 2, scale, SpriteEffects.None, 0);
            batch.DrawString(font, message, new Vector2(640, 70) + new Vector2(-2, 2), Color.DarkRed, 0, font.MeasureString(message) / 2, scale, SpriteEffects.None, 0);
            batch.DrawString(font, message, new Vector2(640, 70) + new Vector2(2, -2), Color.DarkRed, 0, font.MeasureString(message) / 2, scale, SpriteEffects.None, 0);
            batch.DrawString(font, message, new Vector2(640, 70), Color.White, 0, font.MeasureString(message) / 2, scale, SpriteEffects.None, 0);

            scroller -= speed;
            scale = 1.1f;
            // The scroll wraps to 1240 once the left edge passes -(1200 + text width). For a
            // 3000-pixel-wide line, that is below -4200.
            if (scroller < 0 - (1200 + font1.MeasureString(solution).X))
                scroller = 1240;
            // The same outline effect as the title, with a zero origin, so scroller is the text's
            // left edge.
            batch.DrawString(font1, solution, new Vector2(scroller, 580) + new Vector2(2, 2), Color.DarkRed, 0, Vector2.Zero, scale, SpriteEffects.None, 0);

            batch.DrawString(font1, solution, new Vector2(scroller, 580) + new Vector2(-2, -2), Color.DarkRed, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
            batch.DrawString(font1, solution, new Vector2(scroller, 580) + new Vector2(-2, 2), Color.DarkRed, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
            batch.DrawString(font1, solution, new Vector2(scroller, 580) + new Vector2(2, -2), Color.DarkRed, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
            batch.DrawString(font1, solution, new Vector2(scroller, 580), Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, 0);

            // The button legend along y = 650.
            batch.DrawString(arialfont, "_ View Error", new Vector2(235, 650), Color.White);
            batch.DrawString(arialfont, "/ Send Error", new Vector2(470, 650), Color.White);
            batch.DrawString(arialfont, "^ Channel", new Vector2(700, 650), Color.White);
            batch.DrawString(arialfont, "| Navigate", new Vector2(900, 650), Color.White);

            batch.End();

            if (displayErrorMessage)
            {

                // Message and stack trace together, centered on (640, 360) at errorScale with a
                // dark blue outline. This is drawn after the main batch, so it lies on top.
                string message2 = exception1 + exception2;
                batch.Begin();
                batch.DrawString(goudy, message2, new Vector2(640, 360) + new Vector2(2, 2), Color.DarkBlue, 0, goudy.MeasureString(message2) / 2, errorScale, SpriteEffects.None, 0);
                batch.DrawString(goudy, message2, new Vector2(640, 360) + new Vector2(-2, -2), Color.DarkBlue, 0, goudy.MeasureString(message2) / 2, errorScale, SpriteEffects.None, 0);
                batch.DrawString(goudy, message2, new Vector2(640, 360) + new Vector2(-2, 2), Color.DarkBlue, 0, goudy.MeasureString(message2) / 2, errorScale, SpriteEffects.None, 0);
                batch.DrawString(goudy, message2, new Vector2(640, 360) + new Vector2(2, -2), Color.DarkBlue, 0, goudy.MeasureString(message2) / 2, errorScale, SpriteEffects.None, 0);
                batch.DrawString(goudy, message2, new Vector2(640, 360), Color.White, 0, goudy.MeasureString(message2) / 2, errorScale, SpriteEffects.None, 0);

                batch.End();
            }

            // Drawn last so the relaunch image covers everything else, centered on the screen.
            if (launchState == 1)
            {
                batch.Begin();
                batch.Draw(relaunch, new Vector2(640, 360) - new Vector2(relaunch.Width, relaunch.Height) / 2, Color.White);
                batch.End();

            }




            base.Draw(gameTime);
        }
        /// <summary>
        /// Draws meshes 0, 1 and 5 of the TV model with the same two directional lights, placing
        /// meshes 1 and 5 as knobs that turn with channelRot and volumeRot. Light 0's diffuse scale
        /// |0.1 + sin(6·counter) / 4| runs from 0 to 0.35, and light 1's Z direction swings with
        /// sin(counter / 2).
        /// </summary>
        private void DrawTVModel(Model model, Texture2D texture)
        {
            Vector3 minR = new Vector3(0.8f, 0.8f, 0.8f);
            Vector3 am = new Vector3(0.4f, 0.4f, 0.4f);
            foreach (BasicEffect effect in model.Meshes[0].Effects)
            {
                effect.TextureEnabled = true;
                effect.Texture = texture;
                effect.World = Matrix.Identity;
                effect.View = viewMatrix;
                effect.Projection = projMatrix;
                effect.LightingEnabled = true;
                effect.DirectionalLight0.Enabled = true;
                effect.DirectionalLight1.Enabled = true;
                effect.DirectionalLight0.Direction = new Vector3(-1, (0.4f), (0));
                effect.DirectionalLight0.DiffuseColor = minR * Math.Abs((0.1f + (float)Math.Sin(counter * 6) / 4));
                effect.DirectionalLight0.SpecularColor = new Vector3(0.2f, 0.2f, 0.2f);
                effect.DirectionalLight1.Direction = new Vector3(0.1f, (-0.25f), (float)Math.Sin(counter / 2));
                effect.DirectionalLight1.DiffuseColor = minR;
                effect.DirectionalLight1.SpecularColor = new Vector3(0.45f, 0.45f, 0.5f);
                effect.AmbientLightColor = am;
                effect.SpecularPower = 230f;
                effect.PreferPerPixelLighting = true;
            }
            model.Meshes[0].Draw();
            foreach (BasicEffect effect in model.Meshes[1].Effects)
            {
                effect.TextureEnabled = true;
                effect.Texture = texture;
                // Rotation comes before translation, so the knob spins about its own X axis and is
                // then moved to its place on the set.
                effect.World = Matrix.CreateRotationX(-channelRot) * Matrix.CreateTranslation(new Vector3(0.372f, -1.75f, 1.5f));

                effect.View = viewMatrix;
                effect.Projection = projMatrix;
                effect.LightingEnabled = true;
                effect.DirectionalLight0.Enabled = true;
                effect.DirectionalLight1.Enabled = true;
                effect.DirectionalLight0.Direction = new Vector3(-1, (0.4f), (0));
                effect.DirectionalLight0.DiffuseColor = minR * Math.Abs((0.1f + (float)Math.Sin(counter * 6) / 4));
                effect.DirectionalLight0.SpecularColor = new Vector3(0.2f, 0.2f, 0.2f);
                effect.DirectionalLight1.Direction = new Vector3(0.1f, (-0.25f), (float)Math.Sin(counter / 2));
                effect.DirectionalLight1.DiffuseColor = minR;
                effect.DirectionalLight1.SpecularColor = new Vector3(0.45f, 0.45f, 0.5f);
                effect.AmbientLightColor = am;
                effect.SpecularPower = 230f;
                effect.PreferPerPixelLighting = true;
            }
            model.Meshes[1].Draw();

            foreach (BasicEffect effect in model.Meshes[5].Effects)
            {
                effect.TextureEnabled = true;
                effect.Texture = texture;
                // Same as the channel knob, with the volume knob's position and volumeRot.
                effect.World = Matrix.CreateRotationX(-volumeRot) * Matrix.CreateTranslation(new Vector3(0.372f, -1.76f, -1.47f));

                effect.View = viewMatrix;
                effect.Projection = projMatrix;
                effect.LightingEnabled = true;
                effect.DirectionalLight0.Enabled = true;
                effect.DirectionalLight1.Enabled = true;
                effect.DirectionalLight0.Direction = new Vector3(-1, (0.4f), (0));
                effect.DirectionalLight0.DiffuseColor = minR * Math.Abs((0.1f + (float)Math.Sin(counter * 6) / 4));
                effect.DirectionalLight0.SpecularColor = new Vector3(0.2f, 0.2f, 0.2f);
                effect.DirectionalLight1.Direction = new Vector3(0.1f, (-0.25f), (float)Math.Sin(counter / 2));
                effect.DirectionalLight1.DiffuseColor = minR;
                effect.DirectionalLight1.SpecularColor = new Vector3(0.45f, 0.45f, 0.5f);
                effect.AmbientLightColor = am;
                effect.SpecularPower = 230f;
                effect.PreferPerPixelLighting = true;
            }
            model.Meshes[5].Draw();
        }
        /// <summary>
        /// Draws the screen mesh with emissive 1.2 white, so the video frame stays bright whatever
        /// the lights. Then it draws meshes 2, 3 and 4 of tvSet, always the field and not the
        /// parameter, with the same texture tinted red, green and blue. These use Additive blending
        /// and read-only depth, so they brighten what lies behind without writing depth. Both
        /// states stay set when it returns.
        /// </summary>
        private void DrawSolid(Model model, Texture2D texture)
        {

            foreach (BasicEffect effect in model.Meshes[0].Effects)
            {
                effect.TextureEnabled = true;
                effect.Texture = texture;
                effect.World = Matrix.Identity;
                effect.View = viewMatrix;
                effect.Projection = projMatrix;
                effect.LightingEnabled = true;
                effect.EmissiveColor = new Vector3(1, 1, 1) * 1.2f;
                effect.PreferPerPixelLighting = true;

            }
            model.Meshes[0].Draw();
            GraphicsDevice.BlendState = BlendState.Additive;
            GraphicsDevice.DepthStencilState = DepthStencilState.DepthRead;
            foreach (BasicEffect effect in tvSet.Meshes[2].Effects)
            {
                effect.TextureEnabled = true;
                effect.Texture = texture;
                effect.World = Matrix.Identity;
                effect.View = viewMatrix;
                effect.Projection = projMatrix;
                effect.LightingEnabled = true;
                effect.EmissiveColor = new Vector3(1, 0, 0) * 1.2f;
                effect.PreferPerPixelLighting = true;

            }
            tvSet.Meshes[2].Draw();
            foreach (BasicEffect effect in tvSet.Meshes[3].Effects)
            {
                effect.TextureEnabled = true;
                effect.Texture = texture;
                effect.World = Matrix.Identity;
                effect.View = viewMatrix;
                effect.Projection = projMatrix;
                effect.LightingEnabled = true;
                effect.EmissiveColor = new Vector3(0, 1, 0) * 1.2f;
                effect.PreferPerPixelLighting = true;

            }
            tvSet.Meshes[3].Draw();
            foreach (BasicEffect effect in tvSet.Meshes[4].Effects)
            {
                effect.TextureEnabled = true;
                effect.Texture = texture;
                effect.World = Matrix.Identity;
                effect.View = viewMatrix;
                effect.Projection = projMatrix;
                effect.LightingEnabled = true;
                effect.EmissiveColor = new Vector3(0, 0, 1) * 1.2f;
                effect.PreferPerPixelLighting = true;

            }
            tvSet.Meshes[4].Draw();

        }
        /// <summary>
        /// Draws mesh 0 half-transparent and flickering. The alpha 0.6 + sin(2·counter) / 6 runs
        /// from about 0.43 to 0.77, and the ambient and diffuse levels are 0.2 × |1 ± 0.3 sin|.
        /// </summary>
        private void DrawNoise(Model model, Texture2D texture)
        {
            float tz = 0.3f;
            float tq = 0.3f;
            float to = 0.2f;
            foreach (BasicEffect effect in model.Meshes[0].Effects)
            {
                effect.TextureEnabled = true;
                effect.Texture = texture;
                effect.Alpha = Math.Abs(0.6f + (float)Math.Sin(counter * 2) / 6);
                effect.World = Matrix.Identity;
                effect.View = viewMatrix;
                effect.Projection = projMatrix;
                effect.LightingEnabled = true;
                effect.DirectionalLight0.Enabled = true;
                effect.AmbientLightColor = new Vector3(to, to, to) * Math.Abs(1 + (float)Math.Sin(counter * 9) * tz);
                effect.DirectionalLight0.Direction = new Vector3(-1, 0, 0f);
                effect.DirectionalLight0.DiffuseColor = new Vector3(to, to, to) * Math.Abs(1 + (float)Math.Sin(counter * 8) * tq);
                effect.PreferPerPixelLighting = true;
               
            }
            model.Meshes[0].Draw();
        }

        /// <summary>
        /// Draws mesh 0 opaque with a bluish ambient scaled by |0.6 + 0.3 sin(3·counter)|, from 0.3
        /// to 0.9, and a greenish diffuse flickering faster, at 8·counter.
        /// </summary>
        private void DrawModel3(Model model, Texture2D texture)
        {
            float tz = 0.3f;
            float tq = 0.3f;
            foreach (BasicEffect effect in model.Meshes[0].Effects)
            {
                effect.Alpha = 1f;
                effect.TextureEnabled = true;
                effect.Texture = texture;
                effect.World = Matrix.Identity;
                effect.View = viewMatrix;
                effect.Projection = projMatrix;
                effect.LightingEnabled = true;
                effect.DirectionalLight0.Enabled = true;
                effect.AmbientLightColor = new Vector3(0.5f, 0.5f, 0.8f) * Math.Abs(0.6f + (float)Math.Sin(counter * 3) * tz);
                effect.DirectionalLight0.Direction = new Vector3(-1, 0, 0f);
                effect.DirectionalLight0.DiffuseColor = new Vector3(0.6f, 0.8f, 0.6f) * Math.Abs(0.6f + (float)Math.Sin(counter * 8) * tq);
                effect.PreferPerPixelLighting = true;
              
            }
            model.Meshes[0].Draw();
        }


        /// <summary>
        /// Like DrawModel3, but brighter and faster. The ambient scale is 0.8 ± 0.2 at 18·counter
        /// and the diffuse scale is 0.8 ± 0.3 at 7·counter.
        /// </summary>
        private void DrawModel4(Model model, Texture2D texture)
        {
            float tz = 0.2f;
            float tq = 0.3f;
            foreach (BasicEffect effect in model.Meshes[0].Effects)
            {
                effect.Alpha = 1f;
                effect.TextureEnabled = true;
                effect.Texture = texture;
                effect.World = Matrix.Identity;
                effect.View = viewMatrix;
                effect.Projection = projMatrix;
                effect.LightingEnabled = true;
                effect.DirectionalLight0.Enabled = true;
                effect.AmbientLightColor = new Vector3(0.8f, 0.8f, 1f) * Math.Abs(0.8f + (float)Math.Sin(counter * 18) * tz);
                effect.DirectionalLight0.Direction = new Vector3(-1, 0, 0f);
                effect.DirectionalLight0.DiffuseColor = new Vector3(0.8f, 1f, 0.8f) * Math.Abs(0.8f + (float)Math.Sin(counter * 7) * tq);
                effect.PreferPerPixelLighting = true;
             
            }
            model.Meshes[0].Draw();
        }
        /// <summary>
        /// Uses the same two-light setup as DrawTVModel, with a stronger specular color and power
        /// 60, which spreads the highlight wider than the TV's 230. Light 1's Z direction swings
        /// faster, with sin(2·counter).
        /// </summary>
        private void DrawBrickModel(Model model, Texture2D texture)
        {
            Vector3 minR = new Vector3(0.9f, 0.9f, 0.9f);
            Vector3 am = new Vector3(0.5f, 0.5f, 0.5f);
            foreach (BasicEffect effect in model.Meshes[0].Effects)
            {
                effect.TextureEnabled = true;
                effect.Texture = texture;
                effect.World = Matrix.Identity;
                effect.View = viewMatrix;
                effect.Projection = projMatrix;
                effect.LightingEnabled = true;
                effect.DirectionalLight0.Enabled = true;
                effect.DirectionalLight1.Enabled = true;
                effect.DirectionalLight0.Direction = new Vector3(-1, (0.4f), (0.2f));
                effect.DirectionalLight0.DiffuseColor = minR * Math.Abs((0.1f + (float)Math.Sin(counter * 6) / 4));
                effect.DirectionalLight0.SpecularColor = new Vector3(0.7f, 0.7f, 0.7f);
                effect.DirectionalLight1.Direction = new Vector3(0.4f, (-0.25f), (float)Math.Sin(counter * 2));
                effect.DirectionalLight1.DiffuseColor = minR;
                effect.DirectionalLight1.SpecularColor = new Vector3(0.65f, 0.65f, 0.65f);
                effect.AmbientLightColor = am;
                effect.SpecularPower = 60f;
                effect.PreferPerPixelLighting = true;
              
            }
            model.Meshes[0].Draw();
        }
    }


  
    
   }
