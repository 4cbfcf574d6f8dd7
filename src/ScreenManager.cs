/*
 * Acts as the game's central component. It owns the list of GameScreen objects, updates them from
 * front to back so the frontmost active screen takes input and lower ones are told they are
 * covered, and draws them back to front. It also holds a large pool of public state shared by
 * screens, loads common fonts, sounds and textures, and reads and writes the preferences record
 * named prefs5. LoadContent restarts a trial timer and sets legal from the clock, Update polls
 * trial status every 50 frames, and trialOutofTime reports when more than 300 seconds have passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using System.Diagnostics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Content;
using System.IO;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;

namespace fenlafen
{
    /// <summary>
    /// As a DrawableGameComponent, its Initialize, LoadContent, Update and Draw are called by the
    /// hosting Game once it is registered as a component.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        public int missingObject;
        public int charlieCount;

        public int gameprivate;

        public bool PCGAME;
        public bool firstTeleport;

        //! thunder effect
        public bool thunderLightning;
        public float stormVol;
        public int thunderSpeed = 25;
        public int thunderTimer;
        public int thunderStrike;
        public int thunderFade;
        public int thunderWait;
        public float flagFade;
        public int storming;
        public int weFailed;

        public bool cheatWin;
        public bool healthCheat;
        public bool stormCheat;
        public bool displayDebug;
        public bool fastCheat;
        public bool cheatOpenGate;
        public bool cheatBonus;
        public bool cheatFlagCharge;
        public bool cheatInventory;
        public bool cheatXP;
        public bool cheatAddItems;

        public Vector3 vec1;
        public Vector3 vec2;

        public string rotostring = "";

        public SoundEffect levelupmusic;

        //! send data time frame cutoffs
        public bool sendCastle;

        public int myindex = 1;
        public int sendPointerIndex;
        public int timeFrame;
        public int startGame;
        public int tickOffset;
        public int sendPackets;
        public int readPackets;

        public NetworkSessionType nettype = NetworkSessionType.SystemLink;

        //! error handling
        public int errorMessageTimer;

        public int frontDoor;

        public int batcount;
        public int pointerOnGrid;
        public int pointerValueOnGrid;

        public float degrees;
        public bool removeNicely;
        public int dataPause;
        public bool showmap;
        public bool invScreen;
        public float tempScale = .6f;
        public int batKilled;
        public bool isDark;
        public float incDark;
        public int gameSeed;
        public bool inCastle;
        public int cornerFlag;

        public int messIndex1;
        public int messIndex2;

        public string errorMessage = "";
        public bool newGame = true;

        //! item model array 
        public Model[] invModel;

        public Model glassesModel;
        public Model modelPack1;
        public Model bittle;

        public int gateID = -777;
        public int waititsDark = 600;
        public int prefsversion = 77;
        public int version = 10;
        public int numofSaves = 0;
        public bool lobbyMessage = true;
        float mytimer = 0;
        public bool inLobby;
        public bool tryPurchase;
        public int roomIndex;
        public int howmany;

        public int leafs = 25;
        public int leafs2 = 25;

        //! Challenge CARD Data 
        public List<int> hintList = new List<int>(); //Flag to give a hint

        //! Museum data
        public int[] levels;

        public int museumLevel;
        public int museumIndex = -1;
        public string museumTag = "nobody";
        public int museumWin;
        public int museumLoss;
        public string museumDate;

        public int fakenum;

        public int hintIndex;

        /// <summary>
        /// resetPref sets both to the midpoint 128, and both are stored with the prefs. As bytes
        /// they are limited to 0 to 255.
        /// </summary>
        public byte brightness;
        public byte contrast;
        BlendState brightnessUP;
        BlendState brightnessDOWN;
        BlendState contrastBlend;

        public bool playKings;

        public int game1Percentage = 0;
        public int game2Percentage = 0;
        public int game3Percentage = 0;

        public int game1Paintings = 0;
        public int game1PaintingsDone = 0;
        public int game1Gates = 0;
        public int game1GatesDone = 0;
        public int game1Torches = 0;
        public int game1TorchesDone = 0;
        public int game1Chests = 0;
        public int game1ChestsDone = 0;
        public int game2Paintings = 0;
        public int game2PaintingsDone = 0;
        public int game2Gates = 0;
        public int game2GatesDone = 0;
        public int game2Torches = 0;
        public int game2TorchesDone = 0;
        public int game2Chests = 0;
        public int game2ChestsDone = 0;
        public int game3Paintings = 0;
        public int game3PaintingsDone = 0;
        public int game3Gates = 0;
        public int game3GatesDone = 0;
        public int game3Torches = 0;
        public int game3TorchesDone = 0;
        public int game3Chests = 0;
        public int game3ChestsDone = 0;

        public bool enoughGold1 = false;
        public bool enoughGold2 = false;
        public bool enoughGold3 = false;
        private bool hadExtraGold=false;
        public int extraGold=0;

        public bool rtLock = false;
        public bool goldLock = false;
        public int hl;

        //Skeleton Floats Out
        public int skelIndex;
        public string[] boardnames = new string[36] 
        {"THE OLD CLASSIC", "UNHAPPY RAINBOW", "THE LEDGE", "ALIEN FROG", "HAPPY BOY", "CEMENT CAULDRON", 
                "LUCKY NUMBER SEVEN", "8 BIT RETRO", "MUG OF LIQUID DEATH","ALIEN ATTACK","UFO HOVERCRAFT", 
                "THE MAZE RUNNER", "VOLCANO JOE", "A YELLOW SUBMARINE", "THE TEQUILA SUNSET",
                "AMERICAN BLOCKS", "RAINY DAYS", "THE EYE OF SAURON", "PAPER LANTERN", "SPACE INVADER",
                "MY BLOODY AXE", "THE PIXEL GARDEN", "ESCAPE FROM ALCATRAZ", "ANSWER THE PHONE", "POLTERGEIST BLOCK",
                "MUG OF ROOTBEER", "HINT OF HYRULE", "ASSORTED FRUITS", "TIME TO WAKEUP", "BLOCKY BROADCAST",
                "EXTERMINATE THIS", "HAPPY GIRL", "GOLDEN KEYS", "ARROWS WENT AWRY", "FACEBREAKER","NONE LEVEL"
                    };           
        public float skelInc = 0f;
        public bool skelFollowing = false;
        public bool isFree=false;
        public int skelWanderTime=0;
        public int skelFloor=3;
        public Vector3 skelpos;
        public Vector3 skelposOriginal = new Vector3(9600, 0, 11470);
        public int[] skelMessage = new int[100];

        public int kniIndex;
        public float kniInc = 0f;
        public bool kniFollowing = false;
        public bool kniFree=false;
        public int kniWanderTime=0;
        public int kniFloor=5; // default start floor for knight ghost
        public int[] kniMessage = new int[100]; // store the lines for a conversation
        public Vector3 knipos = new Vector3(12190, 920, 11600);

        public int blueBar=0;

        public int menuItems=0;


        public int flag1=0;

        public int charFlag=0;
        public bool puzzleSolved=false;

        //! game won
        public bool gamewon = false;
        public bool rageQuit;

        public bool xpBonus;
        public bool goldBonus;
        public bool rareBonus;
        public bool nrgBonus;

        public bool updateDEPTH=false;
        public bool updateGLASS=false;

        public int customcounter = 0;

        //! counter counts levels
        public int bc;

        //! game mode bonus 
        public bool bonus;
        public int bonuscount;
        public int maxlev = 0;

        //! prefs of the game placement
        public float siders;

        /// <summary>
        /// Together with siders these are playfield margins. resetPref sets siders and topper to 20
        /// and bottomer to 700. Paddle clamps between siders and 1280 minus siders, and sits 20
        /// above bottomer.
        /// </summary>
        public float topper;
        public float clockY;
        public float clockX;
        public float bottomer;
        public float attaDiscX;
        public float attaDiscY;

        public bool incastleLobby;  

        public Vector2 playerGold1;
        public Vector2 playerGold2;
        public Vector2 playerGold3;
        public Vector2 playerGold4;
        public Vector2 oppGold1;
        public Vector2 oppGold2;
        public Vector2 oppGold3;
        public Vector2 oppGold4;
        public int oppLevel;
        public int oppRage;
        public int oppRageMesh;
        public bool oppData;
        public int oppVersion;
        public bool oppKings;

        public int[] treasure = new int[4];
        /// <summary>
        /// Every sixth entry, at indices 0, 6, 12, 18 and 24, starts at 1 and the rest start at 0.
        /// </summary>
        public int[] cardStatus = new int[30] { 1, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0 };
        public int[] cardInc = new int[30];
        public string cardTitle = "";

        public int glasses;
        public int playLevel;
        public int rageLevel;
        public int experience;
        
        public int equipped;
        public int cursed;
        public int cursedTimer;
        public int leftfav;
        public int rightfav;
        public int rightfavTimer;
        public int leftfavTimer;
        public bool righthotkey;
        public bool lefthotkey;
        public float nyantime = 0;
        public int glassesIndex = 0;
        public bool candleOn;

        //Ghost Float In
        public float ghostInc;
        public int ghostFloor = 3;
        public int floorFlag = 3;
        public int ghostIndex;

        public Vector2 trainerIndex = Vector2.Zero;

        //Camera swap
        public float camradian;
        public float camheight = 3.2f;
        public Vector3 campos;
        public Vector2 menuStick=Vector2.Zero;

        public float markradian=0;
        public float markheight=0;
        public Vector3 markpos = Vector3.Zero;

        public float lootradian = 0;
        public float lootheight = 0;
        public bool lootDropped;
        public Vector3 lootpos=new Vector3(9000,-100,16600);

        public int lootskull=0;
        public int lootsword = 0;
        public int lootdagger = 0;
        public int lootharp = 0;
        public int lootring = 0;
        public int lootcrown = 0;
        public int loottiara = 0;
        public int lootwhistle = 0;
        public int lootpiccolo = 0;
        public int lootcollar = 0;
        public int lootflintkit = 0;
        public int loothealthvial = 0;
        public int lootholyoil = 0;
        public int lootonyx = 0;
        public int lootruby = 0;
        public int lootemerald = 0;
        public int lootamythest = 0;
        public int lootpearl = 0;    
        public int lootsapphire = 0;
        public int lootdiamond = 0;
        public int loottourmaline = 0;
        public int lootgold = 0;
        public int lootdustycoin = 0;
        public int lootsilver = 0;
        public int lootrarecoin = 0;
        public int loottrapSpike = 0;
        public int loottrapHammer = 0;
        public int loottrapSaw = 0;
        public int loottrapDrill = 0;
        public int loottrapBear = 0;
        public int loottrapFire = 0;

        public int bloodMark = 0;    

        //! banners for TITLE screen
        public Texture2D configBanner;
        public Texture2D controller1Banner;
        public Texture2D controller2Banner;
        public Texture2D lobbyBanner;
        public Texture2D multiBanner;
        public Texture2D thanksbanner;
        public Texture2D optionBanner;
        public Texture2D singleBanner;
        public Texture2D trainingBanner;
        public Texture2D stars;
        public Texture2D flagTexture;
        public Texture2D flagTexture2;

        public Texture2D gearbg;

        public Texture2D titlebg;
        public Texture2D titlebg2;
        public Texture2D titebonus;
        public Texture2D menuBlob;
        public Texture2D menuBlob2;
        public Texture2D bgBlob;
        public Texture2D big;
        public Texture2D bigTrain;

        public Texture2D lootGlow1;
        public Texture2D lootGlow2;

        public Texture2D altarRGB;
        public Texture2D altarSHAD;

        public Texture2D rooms;
        public Texture2D minis;
        public Texture2D minis2;
        public Texture2D frame;
        public Texture2D banners;
        public Texture2D gamerPic;
        public Texture2D oppPic;

        public SoundEffect click;
        public SoundEffect select;
        public SoundEffect equip;
        public SoundEffect unequip;
        public SoundEffect coins;
        public SoundEffect cut;
        public SoundEffect tick;
        public SoundEffect abort;
        public SoundEffect whoosh;
        public SoundEffect crash;
        public SoundEffect bonusfx;

        
        //! one spritebatch shared by all screens
        public SpriteBatch SpriteBatch;


        //! its cleaner to have fontsets
        public SpriteFont font1;
        public SpriteFont font2;
        public SpriteFont font3;
        public SpriteFont font4;
        public SpriteFont font5;
        public SpriteFont Gamefont3;
        public SpriteFont goudy;
        public SpriteFont asciFont;
        public SpriteFont arialfont;
        public SpriteFont squarefont;
        public SpriteFont terminal;



        //! save data, prefs file
        public string gameName = "saveGame01";
        /// <summary>
        /// Holds the last loaded record. loadPrefs replaces it and savePrefs writes the current
        /// fields into it before storing, so fields the manager never copies keep whatever the
        /// loaded file had.
        /// </summary>
        prefData myprefs = new prefData();
        private prefStorage prefStorage = new prefStorage();


        //! 3d models we need.
        public Model controller;
        public Model banner;


        public Matrix[] boneTransforms1;

        public PlayerIndex playerout;
        public PlayerIndex gamerindex;
        public Vector3 missing = Vector3.Zero;

        bool isInitialized;

        public int[] defaultPointer = new int[1800];

  
        public int miles;

        private SoundEffect ss;


        //! spider
        public Model spider;

        //! skeleton npc
        public Model skelly;

        //! knight npc
        public Model knight;

        //! Piggy 3D model
        public Model piggy;

        //! trial mode globals
        public long trialStart;
        /// <summary>
        /// Starts true. Update polls only while it is true, so once a poll clears it the manager
        /// stops checking.
        /// </summary>
        public bool isTrialMode = true;
        /// <summary>
        /// With month and day, these form the threshold that LoadContent compares with the system
        /// clock to set legal.
        /// </summary>
        int year = 2015;
        int month = 2;
        int day = 26;

        //! NPC's ready flag
        public bool npcLoaded;
        public short [] sendPointer=new short[10];
        public short[] sendVal = new short[10];

        ContentManager content;

        /// <summary>
        /// Ordered back to front. Draw walks it from the start and Update from the end, so the last
        /// added screen is treated as frontmost.
        /// </summary>
        public List<GameScreen> screens = new List<GameScreen>();
        /// <summary>
        /// A per-frame copy that Update drains, so screens can add or remove screens during their
        /// own Update without breaking the loop. RemoveScreen also takes a removed screen out of
        /// it.
        /// </summary>
        List<GameScreen> screensToUpdate = new List<GameScreen>();
        /// <summary>
        /// Read once per Update and handed to each screen that is allowed input in that frame.
        /// </summary>
        InputState input = new InputState();

        public Texture2D whiteTexture;
        public string storeState = "";

        //! version check for trial mode
        public bool legal;

        public int[] pointer = new int[1800];
        public int [] doorTag=new int[1800];
        public int[] paintDirt=new int[950];
        public int[] paintShad = new int[950];

        public bool loadUpdate = true;
        public string menuTitle = "";
        public string boardTitle="";

        public string gamertag= "Gamer";
        public string opptag = "nobody";

        //! sound and settings
        public bool showbonus = true;
        /// <summary>
        /// LoadContent calls resetPref, which overwrites these, so ev starts at .6 and df at 3
        /// unless a saved prefs file says otherwise.
        /// </summary>
        public float ev = .7f;
        public int df = 2;
        public byte inverty = 1;
        public byte rumble = 1;
        public byte sensitivity = 3;

        public string game1 = "wait";
        public string game2 = "wait";
        public string game3 = "wait";
         
        /// <summary>
        /// Only registers with the Game. Fonts, sounds and screens are created later in
        /// LoadContent.
        /// </summary>
        public ScreenManager(Game game) : base(game)
        {
        }
        /// <summary>
        /// base.Initialize of a DrawableGameComponent calls LoadContent, so isInitialized is still
        /// false while LoadContent adds the first screen. AddScreen then skips loading, and
        /// LoadContent's own loop loads each listed screen once.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            this.isInitialized = true;
        }
        //! MAIN LOAD
        protected override void LoadContent()
        {
            // legal ends true when today is on or after the threshold: same year and month with an
            // equal or later day, same year with a later month, or any later year. For example, a
            // later month in the same year passes the second test alone.
            legal = false;

            if (DateTime.Now.Year == year && DateTime.Now.Month==month && DateTime.Now.Day>=day)
            {
                legal = true;
            }
            if (DateTime.Now.Year == year)
            {
                if (DateTime.Now.Month > month)
                { legal = true; }
            }

            if (DateTime.Now.Year > (year))
            { legal = true; }

            //! always restart the trial time
            this.trialStart = Stopwatch.GetTimestamp();

            //! prefs
            this.resetPref();
            this.loadPrefs();

            //! load all screen groups

            this.content = this.Game.Content;
            // The one SpriteBatch created here is shared by every screen and by
            // FadeBackBufferToBlack.
            this.SpriteBatch = new SpriteBatch(this.GraphicsDevice);
            // Loaded through the Game's shared ContentManager, which caches assets, so requesting
            // the same name elsewhere through it returns the same object.
            menuBlob =  content.Load<Texture2D>("menuBlob2");
            //! repickup title art for drawing
            titlebg = content.Load<Texture2D>("facebreaker3");
            titlebg2 = content.Load<Texture2D>("facebreakerSettings");
            titebonus = content.Load<Texture2D>("faceBonus");

            //! and its fonts
            font1 = this.content.Load<SpriteFont>(@"fonts//man1");
            font2 = this.content.Load<SpriteFont>(@"fonts//man2");
            font3 = this.content.Load<SpriteFont>(@"fonts//tahom");
            font4 = this.content.Load<SpriteFont>(@"fonts//man4");
            font5 = this.content.Load<SpriteFont>(@"fonts//man4");
            squarefont = this.content.Load<SpriteFont>(@"fonts//square1");
            terminal = this.content.Load<SpriteFont>(@"fonts//megaman");

            //! sounds
            click = this.content.Load<SoundEffect>(@"audio//switch2");
            select = this.content.Load<SoundEffect>(@"audio//select1");
            cut = this.content.Load<SoundEffect>(@"audio//switch");
            tick = this.content.Load<SoundEffect>(@"audio//tick");
            abort = this.content.Load<SoundEffect>(@"audio//abort");
            whoosh = this.content.Load<SoundEffect>(@"audio//whoosh");
            bonusfx = this.content.Load<SoundEffect>(@"audio//bonus");


            // A 1x1 white pixel that FadeBackBufferToBlack stretches and tints to cover the
            // viewport.
            this.whiteTexture = new Texture2D(this.GraphicsDevice, 1, 1);
            // SetData needs one color per pixel, hence the single-element array.
            this.whiteTexture.SetData(new []{ Color.White });

            //! add screens to the game 
            this.AddScreen(new breakout(), null);
    
                //! load all the windows/groups into memory
            foreach (GameScreen screen in this.screens)
            

                screen.LoadContent();
        }

        /// <summary>
        /// Calls UnloadContent on each screen still in the list. Screens removed earlier were
        /// already unloaded by RemoveScreen.
        /// </summary>
        protected override void UnloadContent()
        {
            foreach (GameScreen screen in this.screens)
                screen.UnloadContent();
        }
        public override void Update(GameTime gameTime)
        {
            // Runs on every 50th call while isTrialMode is true, for example calls 50, 100 and
            // 150.
            mytimer++; if (mytimer % 50 == 0 && isTrialMode == true) { checkTrialMode(); }

            //! read the controls
            this.input.Update();

            //! clear the update list
            this.screensToUpdate.Clear();

            //! add all screens
            foreach (GameScreen screen in this.screens)
                this.screensToUpdate.Add(screen);

            // When the game window is inactive this starts true, so no screen receives input that
            // frame, though every screen is still updated.
            bool otherScreenHasFocus = !this.Game.IsActive;
            bool coveredByOtherScreen = false;

            // Screens are taken from the end of the copy, so the frontmost screen updates first
            // and its state sets the covered and focus flags passed to the screens beneath.
            while (this.screensToUpdate.Count > 0)
            {
                //! take the "front the chain" screen off the list
                GameScreen screen = this.screensToUpdate[this.screensToUpdate.Count - 1];
                this.screensToUpdate.RemoveAt(this.screensToUpdate.Count - 1);

                // Every screen is updated each frame, even when covered or without focus. The two
                // flags only tell it how to behave.
                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                // Only screens that are transitioning on or active affect the flags. Other screens
                // neither take input nor cover those below.
                if (screen.ScreenState == ScreenState.TransitionOn ||
                    screen.ScreenState == ScreenState.Active)
                {
                    //! the first active screen gets the input
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(this.input);
                        // The next screen down also gets input when this one leaves IsHandled
                        // false. For example, with two active screens and the top one not
                        // handling, both see the same input state.
                        otherScreenHasFocus = screen.IsHandled;
                    }

                    //! is it popup?
                    if (!screen.IsPopup)
                        coveredByOtherScreen = true;
                }
            }
        }


        public override void Draw(GameTime gameTime)
        {
            //! tell every screen to draw itself

            foreach (GameScreen screen in this.screens)
            {
                // Hidden screens are skipped. The others draw in list order, so later screens
                // paint over earlier ones.
                if (screen.ScreenState == ScreenState.Hidden)
                    continue;

                screen.Draw(gameTime);
            }

            if (displayDebug){SpriteBatch.Begin(); SpriteBatch.End();}
         }

        //! used for updated screens that need to be swapped in
        public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer)
        {
            // Links the screen back to this manager before any LoadContent call, so the screen can
            // reach shared resources such as SpriteBatch while loading.
            screen.ControllingPlayer = controllingPlayer;
            screen.ScreenManager = this;
            screen.IsExiting = false;

            // Before initialization the screen is only listed, and LoadContent's loop loads it
            // later. After initialization it loads here before joining the list.
            if (this.isInitialized)
                screen.LoadContent();
            this.screens.Add(screen);
        }

        public void RemoveScreen(GameScreen screen)
        {
            if (this.isInitialized)
                screen.UnloadContent();

            this.screens.Remove(screen);
            // Removing it from the update copy as well stops a screen removed mid-frame from being
            // updated later in the same pass.
            this.screensToUpdate.Remove(screen);
        }

        public GameScreen[] GetScreens()
        {
            // Returns a copy, so callers can add or remove screens while iterating it.
            return this.screens.ToArray();
        }


        //! fades the back buffer to black by the given alpha
        public void FadeBackBufferToBlack(int alpha)
        {
            Viewport viewport = this.GraphicsDevice.Viewport;

            // Opens and closes its own batch, so it must be called while no other Begin on
            // SpriteBatch is open.
            this.SpriteBatch.Begin();
            // The alpha passes through a byte cast: 0 leaves the frame unchanged, 255 covers it in
            // opaque black, and values outside that range wrap, so 300 becomes 44.
            this.SpriteBatch.Draw(this.whiteTexture, new Rectangle(0, 0, viewport.Width, viewport.Height), new Color(0, 0, 0, (int)(byte)alpha));
            this.SpriteBatch.End();
        }


        public void resetPref()
        {
            // Sets each persisted setting to its default, including maxlev and bc, the level
            // fields saved as lev and curlevel. bonus is left as it is.
            ev = .6f;
            df = 3;
            siders = 20;
            topper = 20;
            bottomer = 700;
            maxlev = 0;
            bc = 0;

            //! in case saved off from pc game
            sensitivity = 3;
            rumble = 1;
            inverty = 1;
            brightness = 128;
            contrast = 128;
        }

        //load prefs
        public void loadPrefs()
        {
            // Reads the record stored as prefs5, the same name that savePrefs and deletePrefs use.
            this.myprefs = this.prefStorage.LoadPrefs("prefs5");
            // When no file exists the manager keeps its current values, normally the defaults from
            // resetPref.
            if (myprefs.fileExists == true)
            {
                ev = myprefs.ev;
                df = myprefs.df;
                siders = myprefs.siders;
                topper = myprefs.topper;
                bottomer = myprefs.bottomer;
                maxlev = myprefs.lev;
                sensitivity = myprefs.sensitivity;
                rumble = myprefs.rumble;
                inverty = myprefs.inverty;
                brightness = myprefs.brightness;
                contrast = myprefs.contrast;
                
                //! new levels
                bc = myprefs.curlevel;

                bonus = myprefs.bonus;
            }
        }

        //save prefs no reset need
        public void savePrefs()
        {
            // Returns without saving while in trial mode, so settings changed then last only for
            // the session.
            if (isTrialMode == true) { return; }
            myprefs.ev = ev;
            myprefs.df = df;
            myprefs.siders = siders;
            myprefs.topper = topper;
            myprefs.bottomer = bottomer;
            myprefs.lev = maxlev;
            myprefs.sensitivity = sensitivity;
            myprefs.rumble = rumble;
            myprefs.inverty = inverty;
            myprefs.brightness = brightness;
            myprefs.contrast = contrast;

            myprefs.curlevel = bc;
            
            myprefs.bonus = bonus;

            

            // Stores under prefs5, which loadPrefs reads on the next launch.
            this.prefStorage.SavePrefs(myprefs, "prefs5");
        }


        public void deletePrefs()
        {
           // Removes only the stored record. The live settings stay as they are until resetPref or
           // loadPrefs runs.
           this.prefStorage.deletePrefs("prefs5");
        }


      
        public void exitmyGame()
        {
            this.Game.Exit();
        }
        public void easterEgg()
        {
            try
            {
                crash.Play(1, 0, 0);
            }
            catch
            {
                throw new System.IO.FileNotFoundException("EASTER");
            }
        }

        /// <summary>
        /// Copies Guide.IsTrialMode into isTrialMode. Update calls this every 50 frames, but only
        /// while the flag is true.
        /// </summary>
        public void checkTrialMode()
        {
            //! check trial mode
            if (Guide.IsTrialMode)
            {
                this.isTrialMode = true;
            }

            else

                this.isTrialMode = false;
        }

        /// <summary>
        /// Measures wall time from trialStart in Stopwatch ticks, so it relies on LoadContent
        /// having set trialStart.
        /// </summary>
        public bool trialOutofTime()
        {
            bool outoftime = false;
            // Outside trial mode this always returns false.
            if (this.isTrialMode == true)
            {
                long current = Stopwatch.GetTimestamp();

                long timestopwatch = Stopwatch.Frequency;

                // Whole elapsed seconds, truncated by integer division. For example, a frequency
                // of 10,000,000 with 3,015,000,000 ticks elapsed gives 301.
                long difference = (current - this.trialStart) / timestopwatch;

                //! out of time after 5 minutes
                if (difference > 300)
                {
                    // Only more than 300 whole seconds counts, so a result of exactly 300 still
                    // reports time left.
                    outoftime = true;
                }
            }
            return outoftime;
        }
    }
}
