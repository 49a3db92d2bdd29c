/*
 * Runs the whole game as a state machine keyed on playerStats.gameState: Update sends each frame
 * to one per-state update method and Draw to the matching draw method, and each screen moves the
 * game on by assigning a new state. The constructor reads config.xml and throws if the file is
 * absent. LoadContent then reads the data and roll tables, hashes several of them and hands
 * everything to Stats.Load, while the splash screens load sprites on a background thread. Each
 * frame is drawn at 1280x720 into Sprite.render and then stretched into viewPortRect on the back
 * buffer, which letterboxes or pillarboxes it. Options, save slots, statistics and achievements
 * are read and written as XML in a per-user folder under the Personal special folder. The counter
 * field is shared by the timed screens, and each one resets it to 0 when it hands over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Nuclex.Input;
using System.Threading;
using System.Xml.Serialization;
using System.IO;
using System.Security.Cryptography;

namespace _8_BIT_Zombie_Sim
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        #region variables

        /// <summary>
        /// Set by the "debug" command-line argument. It is also passed to every Gameplay, and it
        /// turns on the frame-count and mouse-area overlay in draw.
        /// </summary>
        private bool debug;
        /// <summary>
        /// Set by the "noSound" argument. When true, LoadContent skips Sound.load.
        /// </summary>
        private bool nosound;
        private const string SaveContainer = "Dead Pixels";
        /// <summary>
        /// Back-buffer rectangle that the 1280x720 render target is stretched into. The constructor
        /// and the resize handler recompute it, and Draw reads it every frame.
        /// </summary>
        public static Rectangle viewPortRect;
        /// <summary>
        /// Chooses between the two splash timelines in updateSplash and drawSplash. With false, the
        /// Sprite.PCsplash sequence plays and the "whine" sound starts it.
        /// </summary>
        private bool oldSplash = false;

        /// <summary>
        /// All four serializers are created once at the end of LoadContent. writer handles SaveFile
        /// slots, and the others handle options, achievements (a list of strings) and statistics (a
        /// string-to-int dictionary).
        /// </summary>
        XmlSerializer writer;
        XmlSerializer optionsWriter;
        XmlSerializer achievementsWriter;
        XmlSerializer statsWriter;

        /// <summary>
        /// Caches the save-slot list: loadslots reads the files only while this is false. Saving,
        /// autosaving, the title screen and the timed end of the credits clear it, so the next save
        /// or load screen rereads the disk. drawLoad and drawSave skip the slot rows while it is
        /// false.
        /// </summary>
        bool loaded = false;
        /// <summary>
        /// Index into Sprite.credits. It advances every 300 updates on the credits screen and wraps
        /// from 9 back to 0, so ten images cycle.
        /// </summary>
        int creditsImage;

        GraphicsDeviceManager graphics;
        PlayerStats playerStats;
        Gameplay gameplay;
        Menu menu;

        /// <summary>
        /// Four entries filled by loadslots from save0.xml to save3.xml, with null meaning no file.
        /// drawSlot labels index 3 as the autosave slot.
        /// </summary>
        SaveFile[] slots;
        /// <summary>
        /// Cursor on the save and load screens, from 0 to 4: 0-3 are slots and 4 is the Back entry.
        /// It keeps its value between visits.
        /// </summary>
        int slotchoice;

        /// <summary>
        /// Built lazily on the first update in the cutScene state and set back to null once it
        /// finishes, so each new game gets a fresh one.
        /// </summary>
        CutScene cutScene;

        /// <summary>
        /// Frame counter shared by the splash, title and credits screens. Each screen sets it back
        /// to 0 when it hands over, so the next screen's timeline starts at zero.
        /// </summary>
        int counter = 0;

        Texture2D render;

        /// <summary>
        /// Three independent long film scratches used by drawGrain. A Life of 0 means no scratch is
        /// showing; otherwise Life counts the frames left and pos is the x column, which drifts by
        /// up to one pixel per frame.
        /// </summary>
        int scratch1pos;
        int scratch1Life;

        int scratch2pos;
        int scratch2Life;

        int scratch3pos;
        int scratch3Life;

        /// <summary>
        /// Created the first time start is pressed on the title screen. Every Gameplay built
        /// afterwards shares it, whether the game is new or loaded.
        /// </summary>
        AI_Director director;

        /// <summary>
        /// Lines of credits.txt. The director's seed is appended to the first line once.
        /// </summary>
        string[] credits;

        /// <summary>
        /// frame cycles from 0 to 59 in Update. draws keeps one flag per slot: Update clears it and
        /// draw sets it, so the number of false flags is how many of the last 60 updates had no
        /// draw.
        /// </summary>
        int frame;
        bool[] draws;

        /// <summary>
        /// Number of updates left to show the save cue. A save sets it to 30, every Update
        /// decrements it, and Draw overlays Sprite.saveCue while it is above 0.
        /// </summary>
        public static int saveCounter = 0;
        #endregion

        /// <summary>
        /// Sets up the graphics, the input and the letterboxed viewport from config.xml. The file
        /// must already exist: without it construction fails with an exception, whereas loadConfig
        /// on its own would only print an error.
        /// </summary>
        public Game1(string[] args)
        {
            graphics = new GraphicsDeviceManager(this);
            if (!File.Exists(Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\config.xml"))
                throw new Exception("Config.XML not found.\nPlease run the config utility atleast once.\nIt wont bite.");
            loadConfig();
            bool fullscreen = false;
            foreach (string s in args)
            {
                #region switch (s)
                // Arguments are matched exactly and case-sensitively, and any other argument is
                // ignored.
                switch (s)
                {
                    case "debug":
                        debug = true;
                        Global.debug = true;
                        break;
                    case "noSound":
                        nosound = true;
                        break;
                }
                #endregion
            }
            // Fullscreen comes only from the config, not from the command line. Both branches use
            // the configured width and height.
            if (Option.config.fullScreen)
            {
                fullscreen = true;
            }
            if (fullscreen)
            {
                graphics.PreferredBackBufferWidth = Option.config.width;
                graphics.PreferredBackBufferHeight = Option.config.height;
                graphics.IsFullScreen = true;
            }
            else
            {
                this.graphics.PreferredBackBufferWidth = Option.config.width;
                this.graphics.PreferredBackBufferHeight = Option.config.height;
            }
            // Resizing is offered only in a window. The handler recomputes viewPortRect so that
            // the picture keeps its 16:9 shape.
            if (!Option.config.fullScreen)
            {
                Window.AllowUserResizing = true;
                Window.ClientSizeChanged += new EventHandler<EventArgs>(Window_ClientSizeChanged);
            }
            
            // The input manager runs as a game component so it updates with the game. PlayerStats
            // reaches it through a static field.
            InputManager input = new InputManager(this.Services, Window.Handle);
            Components.Add(input);
            PlayerStats.input = input;
            Content.RootDirectory = "Content";
            // heightScale holds back-buffer width over 1280 and widthScale holds back-buffer
            // height over 720. The smaller of the two is the scale at which 1280x720 fits inside
            // the buffer.
            float heightScale = graphics.PreferredBackBufferWidth / 1280f;
            float widthScale = graphics.PreferredBackBufferHeight / 720f;
            // A buffer wider than 16:9 is pillarboxed and anything else is letterboxed. At
            // 2560x1080 the ratios are 2.0 and 1.5, so negWidth = (2560 - 1920) / 2 = 320 and the
            // picture is (320, 0, 1920, 1080). At 1920x1200 the ratios are 1.5 and 1.667, so
            // negHeight = (1200 - 1080) / 2 = 60, giving (0, 60, 1920, 1080). An exact 16:9 buffer
            // gets zero margins.
            if (heightScale > widthScale)
            {
                int negWidth = (int)(graphics.PreferredBackBufferWidth - 1280f * widthScale) / 2;
                viewPortRect = new Rectangle(negWidth, 0, graphics.PreferredBackBufferWidth - (negWidth * 2), graphics.PreferredBackBufferHeight);
            }
            else
            {
                int negHeight = (int)(graphics.PreferredBackBufferHeight - 720f * heightScale) / 2;
                viewPortRect = new Rectangle(0, negHeight, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight - (negHeight * 2));
            }
        }
        /// <summary>
        /// Applies the same fit as the constructor, but uses the device viewport's current size
        /// instead of the preferred back-buffer size.
        /// </summary>
        void Window_ClientSizeChanged(Object sender, EventArgs e)
        {
            float heightScale = GraphicsDevice.Viewport.Width / 1280f;
            float widthScale = GraphicsDevice.Viewport.Height / 720f;
            if (heightScale > widthScale)
            {
                int negWidth = (int)(GraphicsDevice.Viewport.Width - 1280f * widthScale) / 2;
                viewPortRect = new Rectangle(negWidth, 0, GraphicsDevice.Viewport.Width - (negWidth * 2), GraphicsDevice.Viewport.Height);
            }
            else
            {
                int negHeight = (int)(GraphicsDevice.Viewport.Height - 720f * heightScale) / 2;
                viewPortRect = new Rectangle(0, negHeight, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height - (negHeight * 2));
            }
        }
        protected override void Initialize()
        {
            base.Initialize();
        }
        /// <summary>
        /// Shows the save cue for 30 updates, the same as a manual save in updateSave.
        /// </summary>
        void saveDevice_SaveCompleted()
        {
            Console.WriteLine("SaveCompleted!");
            saveCounter = 30;
        }
        /// <summary>
        /// Reads all the text data before the first frame: credits, stat tables, roll tables, name
        /// lists, tutorials and cutscenes, which then go to Stats.Load. Each file is read with a
        /// do-while, so an empty file yields one null entry; in the roll tables Convert.ToInt32
        /// turns that entry into 0.
        /// </summary>
        protected override void LoadContent()
        {
            draws = new bool[60];

            // Read again here. A fresh config is deserialized before the control files are
            // appended, so the controls list is rebuilt from the config rather than added to
            // twice.
            loadConfig();
            // This is only the first stage of sprite loading. Sprite.mainLoad runs later, on a
            // thread started from the splash screen.
            Sprite.firstLoad(graphics.GraphicsDevice, Content, new Rectangle(0, 0, 1280, 720));
            if (!nosound)
                Sound.load();
            playerStats = new PlayerStats();
            slots = new SaveFile[4];
            StreamReader reader;
                // Each line of credits.txt becomes one scrolling line on the credits screen, 50
                // pixels below the line before it.
                reader = new StreamReader(Content.RootDirectory + "//data//credits.txt");
                List<string> tempCredits = new List<string>();
                do
                {
                    tempCredits.Add(reader.ReadLine());
                } while (!reader.EndOfStream);
                credits = tempCredits.ToArray();
                reader = new StreamReader(Content.RootDirectory + "//data//zombies.csv");
                // Each stat table and position roll table is hashed. A mismatch only sets
                // Global.mod and does not stop loading. The name, tutorial and cutscene files are
                // not hashed.
                checkMD5(Content.RootDirectory + "//data//zombies.csv", "66B39A7ED72CEA6548C41D8BFA2A1B3C");
                List<string> monsterstats = new List<string>();
                do
                {
                    monsterstats.Add(reader.ReadLine());
                } while (!reader.EndOfStream);
                reader = new StreamReader(Content.RootDirectory + "//data//items.csv");
                checkMD5(Content.RootDirectory + "//data//items.csv", "37F9592BD723EADCB1503D67121CF8C8");
                List<string> itemstats = new List<string>();
                do
                {
                    itemstats.Add(reader.ReadLine());
                } while (!reader.EndOfStream);
                reader = new StreamReader(Content.RootDirectory + "//data//weapons.csv");
                checkMD5(Content.RootDirectory + "//data//weapons.csv", "2F8970E962266DB06E3E674738F15644");
                List<string> weaponstats = new List<string>();
                do
                {
                    weaponstats.Add(reader.ReadLine());
                } while (!reader.EndOfStream);
                reader = new StreamReader(Content.RootDirectory + "//data//buildingStats.csv");
                checkMD5(Content.RootDirectory + "//data//buildingStats.csv", "861C3DB433FBE7EEFB466D4AED0C0244");
                List<string> buildingStats = new List<string>();
                do
                {
                    buildingStats.Add(reader.ReadLine());
                } while (!reader.EndOfStream);
                reader = new StreamReader(Content.RootDirectory + "//data//characterStats.csv");
                checkMD5(Content.RootDirectory + "//data//characterStats.csv", "EA623CC18479BCC2946684A5AB8E52F8");
                List<string> characterstats = new List<string>();
                do
                {
                    characterstats.Add(reader.ReadLine());
                } while (!reader.EndOfStream);
                reader = new StreamReader(Content.RootDirectory + "//data//RollTables//mall.rtb");
                checkMD5(Content.RootDirectory + "//data//RollTables//mall.rtb", "9F5DEED189CB0471CDC49526EE8C2FBE");
                // Roll tables hold one integer per line.
                List<int> mallRTB = new List<int>();
                do
                {
                    mallRTB.Add(Convert.ToInt32(reader.ReadLine()));
                } while (!reader.EndOfStream);
                reader = new StreamReader(Content.RootDirectory + "//data//RollTables//street.rtb");
                checkMD5(Content.RootDirectory + "//data//RollTables//street.rtb", "FD35AAB5F1A5F6E23B58707E09AB907E");
                List<int> streetRTB = new List<int>();
                do
                {
                    streetRTB.Add(Convert.ToInt32(reader.ReadLine()));
                } while (!reader.EndOfStream);
                reader = new StreamReader(Content.RootDirectory + "//data//RollTables//tunnel.rtb");
                checkMD5(Content.RootDirectory + "//data//RollTables//tunnel.rtb", "9C4A291B71F64B05B2F4A5CB71131617");
                List<int> tunnelRTB = new List<int>();
                do
                {
                    tunnelRTB.Add(Convert.ToInt32(reader.ReadLine()));
                } while (!reader.EndOfStream);
                reader = new StreamReader(Content.RootDirectory + "//data//RollTables//streetNames.rtb");
                List<string> streetNameRTB = new List<string>();
                do
                {
                    streetNameRTB.Add(reader.ReadLine());
                } while (!reader.EndOfStream);
                reader = new StreamReader(Content.RootDirectory + "//data//RollTables//tunnelNames.rtb");
                List<string> tunnelNameRTB = new List<string>();
                do
                {
                    tunnelNameRTB.Add(reader.ReadLine());
                } while (!reader.EndOfStream);
                reader = new StreamReader(Content.RootDirectory + "//data//RollTables//mallNames.rtb");
                List<string> mallNameRTB = new List<string>();
                do
                {
                    mallNameRTB.Add(reader.ReadLine());
                } while (!reader.EndOfStream);
                reader = new StreamReader(Content.RootDirectory + "//data//xboxTutorial.txt");
                List<string> xboxTutorial = new List<string>();
                do
                {
                    xboxTutorial.Add(reader.ReadLine());
                } while (!reader.EndOfStream);
                reader = new StreamReader(Content.RootDirectory + "//data//keyboardTutorial.txt");
                List<string> keyboardTutorial = new List<string>();
                do
                {
                    keyboardTutorial.Add(reader.ReadLine());
                } while (!reader.EndOfStream);
                reader = new StreamReader(Content.RootDirectory + "//data//psxTutorial.txt");
                List<string> psxTutorial = new List<string>();
                do
                {
                    psxTutorial.Add(reader.ReadLine());
                } while (!reader.EndOfStream);
                reader = new StreamReader(Content.RootDirectory + "//data//defaultTutorial.txt");
                List<string> defaultTutorial = new List<string>();
                do
                {
                    defaultTutorial.Add(reader.ReadLine());
                } while (!reader.EndOfStream);
                reader = new StreamReader(Content.RootDirectory + "//data//cutscenes.csv");
                List<string> cutsceneStats = new List<string>();
                do
                {
                    cutsceneStats.Add(reader.ReadLine());
                } while (!reader.EndOfStream);
            // Argument order must match Stats.Load: items, monsters, weapons, characters and
            // buildings first, then the three roll tables, the three name lists, the four
            // tutorials and the cutscenes.
            Stats.Load(itemstats, monsterstats, weaponstats, characterstats, buildingStats, streetRTB.ToArray(), mallRTB.ToArray(), tunnelRTB.ToArray(), streetNameRTB.ToArray(), mallNameRTB.ToArray(), tunnelNameRTB.ToArray(), xboxTutorial.ToArray(), keyboardTutorial.ToArray(), psxTutorial.ToArray(), defaultTutorial.ToArray(), cutsceneStats.ToArray());
            PlayerStats.update();
            // Forces a collection once the many temporary lists and strings are no longer needed.
            // The same is done after each Gameplay is built.
            GC.Collect();
            achievementsWriter = new XmlSerializer(typeof(List<string>));
            statsWriter = new XmlSerializer(typeof(SerializableDictionary<string, int>));
            writer = new XmlSerializer(typeof(SaveFile));
            optionsWriter = new XmlSerializer(typeof(Options));
        }
        /// <summary>
        /// A data file whose MD5 differs from the shipped one marks the game as modded, which keeps
        /// achievements and high scores off.
        /// </summary>
        void checkMD5(string path, string checkSum)
        {
            // Hashes the whole file as it is stored on disk, so any byte change, even to line
            // endings, counts as a mismatch.
            using (MD5 md5 = MD5.Create())
            {
                using (FileStream file = File.OpenRead(path))
                {
                    // ComputeHash gives 16 bytes, and BitConverter.ToString writes them as
                    // uppercase hex pairs joined by dashes. Removing the dashes gives the
                    // 32-character uppercase form the expected values use, so an expected value in
                    // lowercase would never match.
                    if (BitConverter.ToString(md5.ComputeHash(file)).Replace("-", "") != checkSum)
                    {
                        Global.mod = true;
                    }
                }
            }
        }
        protected override void UnloadContent()
        {

        }
        /// <summary>
        /// Runs the achievement checks, counts the save cue down, loads the pad and runs the
        /// current state, then updates sound with the focus flag. PlayerStats.update runs only
        /// while the window has focus.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            Achievements.Update();
            saveCounter--;
            playerStats.loadInPad();
            update(playerStats.gameState);
            Sound.update(IsActive);
            if (IsActive)
            {
                PlayerStats.update();
            }
            // Moves to the next of the 60 slots and clears it. If no Draw follows this update, the
            // slot stays false and the debug count drops by one.
            frame++;
            if (frame > 59)
            {
                frame = 0;
            }
            draws[frame] = false;
            base.Update(gameTime);
        }
        /// <summary>
        /// Runs one handler per frame according to the state. A handler may change the state, and
        /// the new state's handler first runs on the next Update.
        /// </summary>
        void update(GameState iGameState)
        {
            #region switch(gameState)
            switch (iGameState)
            {
                #region case: GameState.gamePlay
                case GameState.gamePlay:
                    // Losing focus during play moves a normal game into paused1 and stops updating
                    // it, so the game is paused when the player returns.
                    if (IsActive)
                    {
                        gameplay.Update();
                    }
                    else
                    {
                        if (gameplay.gamePlayState == GamePlayState.normal)
                        {
                            gameplay.gamePlayState = GamePlayState.paused1;
                        }
                    }
                    break;
                #endregion
                #region case: GameState.splash
                case GameState.splash:
                    updateSplash();
                    break;
                #endregion
                #region case: GameState.splash2
                case GameState.splash2:
                    updateSplash2();
                    break;
                #endregion
                #region case: GameState.splash3
                case GameState.splash3:
                    updateSplash3();
                    break;
                #endregion
                #region case: GameState.titleScreen
                case GameState.titleScreen:
                    if (IsActive)
                    {
                        updatePressStart();
                    }
                    break;
                #endregion
                #region case: GameState.load
                case GameState.load:
                    if (IsActive)
                    {
                        updateLoad();
                    }
                    break;
                #endregion
                #region case: GameState.cutScene
                case GameState.cutScene:
                    // The default cutscene is 0 for the gametype chosen in the menu.
                    if (cutScene == null)
                    {
                        cutScene = new CutScene(0, menu.gametype);
                        if (menu.gametype == 2 && menu.coop) //THE DLC
                            cutScene = new CutScene(1, 2);
                    }
                    cutScene.update(playerStats);
                    // When the cutscene ends, a new Gameplay is built from the menu choices and
                    // the shared director. Clearing cutScene makes the next new game build a fresh
                    // cutscene.
                    if (cutScene.finished)
                    {
                        cutScene = null;
                        gameplay = new Gameplay(playerStats, menu.difficulty, menu.gametype, menu.coop, director, debug, menu.timed);
                        Sound.startMusic(menu.gametype);
                        GC.Collect();
                    }
                    break;
                #endregion
                #region case: GameState.menu
                case GameState.menu:
                    // menu.update returning true means the player chose to quit.
                    if (menu.update())
                    {
                        this.Exit();
                    }
                    break;
                #endregion
                #region case: GameState.credits
                case GameState.credits:
                    updateCredits();
                    break;
                #endregion
                #region case: GameState.save
                case GameState.save:
                    updateSave();
                    break;
                #endregion
                #region case: GameState.autosave
                case GameState.autosave:
                    autosave();
                    break;
                #endregion
                #region case: GameState.midGameOptionSave
                case GameState.midGameOptionSave:
                    midGameOptionsSave();
                    break;
                #endregion
                #region case: GameState.options
                case GameState.options:
                    updateOptions();
                    break;
                #endregion
                #region case: GameState.hudControl
                case GameState.hudControl:
                    updateHudControl();
                    break;
                #endregion
                #region case: GameState.convertSaves
                case GameState.convertSaves:
                    updateConvertSaves();
                    break;
                #endregion
                #region case: GameState.steamDebug
                case GameState.steamDebug:
                    if (playerStats.actionButtonPressed(GameAction.back, true))
                    {
                        playerStats.gameState = GameState.menu;
                    }
                    break;
                #endregion
                #region case: GameState.buyGame
                // These states have no per-frame logic in this method.
                case GameState.buyGame:
                    break;
                #endregion
                #region case: GameState.temptScreen
                case GameState.temptScreen:
                    break;
                #endregion
                #region case: GameState.howToPlay
                case GameState.howToPlay:
                    break;
                #endregion
            }
            #endregion

        }
        /// <summary>
        /// Each step of verticalMenuControl moves the HUD by 10 pixels, clamped to -60..30. From
        /// 25, a step of +1 gives 35, which is clamped to 30. Back and accept both return to the
        /// options list. Nothing is written here; options are saved when the options screen is
        /// left.
        /// </summary>
        void updateHudControl()
        {
            Option.hudPos = MathHelper.Clamp(playerStats.verticalMenuControl() * 10 + Option.hudPos, -60, 30);
            playerStats.setScreen(-3);//temp screen stuff
            if (playerStats.actionButtonPressed(GameAction.back, true) || playerStats.actionButtonPressed(GameAction.accept, true))
            {
                playerStats.gameState = GameState.options;
            }
        }
        /// <summary>
        /// The menu control moves the cursor first, then the pointer may override it, and the
        /// result is clamped to the seven entries 0-6. The cock sound plays only when the entry
        /// actually changed. Leaving by back or by the exit entry resets the cursor and writes
        /// options.xml.
        /// </summary>
        void updateOptions()
        {
            int itemRolling = Option.itemSelected;
            Option.itemSelected += playerStats.verticalMenuControl();
            playerStats.setScreen(-2);//temp screen stuff
            Option.itemSelected = playerStats.pointerArea(Option.itemSelected);
            Option.itemSelected = MathHelper.Clamp(Option.itemSelected, 0, 6);
            if (itemRolling != Option.itemSelected)
                Sound.playSound("cock");
            if (playerStats.actionButtonPressed(GameAction.back, true))
            {
                playerStats.gameState = GameState.menu;
                Option.itemSelected = 0;
                saveOptions();
            }
            if (playerStats.actionButtonPressed(GameAction.accept, true))
            {
                // Entries 0-4 flip a flag at once, entry 5 opens the HUD position screen and entry
                // 6 leaves.
                switch (Option.itemSelected)
                {
                    case 0:
                        Option.music = !Option.music;
                        break;
                    case 1:
                        Option.soundEffects = !Option.soundEffects;
                        break;
                    case 2:
                        Option.vibration = !Option.vibration;
                        break;
                    case 3:
                        Option.grain = !Option.grain;
                        break;
                    case 4:
                        Option.intermission = !Option.intermission;
                        break;
                    case 5:
                        playerStats.gameState = GameState.hudControl;
                        break;
                    case 6:
                        playerStats.gameState = GameState.menu;
                        Option.itemSelected = 0;
                        saveOptions();
                        Sound.playSound("shot");
                        break;
                }
            }
        }
        /// <summary>
        /// Starts the background sprite load whenever sprites are neither loaded nor loading, and
        /// runs the first splash timeline. If the load thread has stored an error with the
        /// disposed-GraphicsDevice message, the load is started again on a new thread. Any other
        /// stored error is rethrown here, on the game thread.
        /// </summary>
        void updateSplash()
        {
            if (Sprite.error != null)
            {
                // The match is on the exact message text, including the \r\n line break.
                if (Sprite.error.Message == "Cannot access a disposed object.\r\nObject name: 'GraphicsDevice'.")
                {
                    Thread t = new Thread(new ThreadStart(Sprite.mainLoad));
                    t.Start();
                }
                else
                    throw Sprite.error;
            }
            else if (!Sprite.loaded && !Sprite.loading)
            {
                Thread t = new Thread(new ThreadStart(Sprite.mainLoad));
                t.Start();
            }
            // On the default timeline, whine plays at update 1 and film at 120. At 380 the screen
            // moves on: to splash2 if the sprites are ready, otherwise to the splash3 waiting
            // screen.
            counter++;
            if (oldSplash)
            {
                if (counter == 60)
                {
                    Sound.playSound("blip");
                }
            }
            else
            {
                if (counter == 1)
                {
                    Sound.playSound("whine");
                }
            }
            if (counter == 120)
            {
                Sound.playSound("film");
            }
            if (counter == 380)
            {
                if (Sprite.loaded)
                {
                    playerStats.gameState = GameState.splash2;
                    Sound.startFeatureMusic();
                }
                else
                    playerStats.gameState = GameState.splash3;
                counter = 0;
            }
        }
        /// <summary>
        /// Watches the load thread's error the same way as updateSplash. It ends after 900 updates
        /// (fifteen seconds at sixty updates a second) or when a pad is activated, then swaps the
        /// feature music for menu music and shows the title screen.
        /// </summary>
        void updateSplash2()
        {
            if (Sprite.error != null)
            {
                if (Sprite.error.Message == "Cannot access a disposed object.\r\nObject name: 'GraphicsDevice'.")
                {
                    Thread t = new Thread(new ThreadStart(Sprite.mainLoad));
                    t.Start();
                }
                else
                    throw Sprite.error;
            }
            counter++;
            if (counter == 900 || playerStats.activatePad())
            {
                Sound.stopFeatureMusic();
                playerStats.gameState = GameState.titleScreen;
                Sound.startMenuMusic();
                counter = 0;
            }
        }
        /// <summary>
        /// Waits, with no time limit, for the background load to finish, then starts splash2 with
        /// counter reset.
        /// </summary>
        void updateSplash3()
        {
            if (Sprite.error != null)
            {
                if (Sprite.error.Message == "Cannot access a disposed object.\r\nObject name: 'GraphicsDevice'.")
                {
                    Thread t = new Thread(new ThreadStart(Sprite.mainLoad));
                    t.Start();
                }
                else
                    throw Sprite.error;
            }
            if (Sprite.loaded)
            {
                playerStats.gameState = GameState.splash2;
                Sound.startFeatureMusic();
                counter = 0;
            }
        }
        /// <summary>
        /// counter runs from 1 to 59 and wraps to 0. drawPressStart uses it to blink: the
        /// highlighted image shows for counts 31-59, which is 29 of every 60 updates.
        /// </summary>
        void updatePressStart()
        {
            playerStats.setScreen(-99);//temp screen stuff
            counter++;
            if (counter == 60)
            {
                counter = 0;
            }
            // Start loads options, scores, stats and achievements from disk before the menu is
            // built, so the menu sees them. The director is created only on the first pass; if the
            // title screen is shown again, the director is reused and the credits line is left
            // alone.
            if (playerStats.ifStartPressed())
            {
                loadOptions();
                LoadStatsAndAchievements();
                playerStats.gameState = GameState.menu;
                Sound.playSound("shot");
                menu = new Menu(playerStats, Global.version);
                counter = 0;
                loaded = false;
                if (director == null)
                {
                    director = new AI_Director();
                    credits[0] += director.seed;
                }
            }
        }
        /// <summary>
        /// Lasts a single update. It saves through gameplay, writes stats and achievements, returns
        /// to play and marks the slot cache stale.
        /// </summary>
        void autosave()
        {
            gameplay.autoSave();
            SaveStatsAndAchievements();
            playerStats.gameState = GameState.gamePlay;
            loaded=false;
        }
        /// <summary>
        /// Only slots 0-2 can be chosen here, because slot 3 is the autosave slot. When the first
        /// step lands on 3 the control is read again, so if it gives the same step twice, 2 + 1
        /// goes to 4 (Back) and 4 - 1 goes to 2. A pointer on row 3 is pulled back to 2.
        /// </summary>
        void updateSave()
        {
            loadslots();
            playerStats.setScreen(-4);//temp screen stuff
            slotchoice += playerStats.verticalMenuControl();
            if (slotchoice == 3)
                slotchoice += playerStats.verticalMenuControl();
            slotchoice = playerStats.pointerArea(slotchoice);
            if (slotchoice == 3)
                slotchoice = 2;
            slotchoice = MathHelper.Clamp(slotchoice, 0, 4);
            // Saving stays on this screen. It clears loaded so the next frame rereads the slots
            // and lists the new file, and it sets saveCounter to show the save cue.
            if (playerStats.actionButtonPressed(GameAction.accept, true))
            {
                if (slotchoice != 4)
                {
                    loaded = false;
                    gameplay.save(slotchoice);
                    SaveStatsAndAchievements();
                    saveCounter = 30;
                    Sound.playSound("cock");
                }
                else
                {
                    playerStats.gameState = GameState.gamePlay;
                }
            }
            if (playerStats.actionButtonPressed(GameAction.back, true))
            {
                playerStats.gameState = GameState.gamePlay;
            }
        }
        /// <summary>
        /// One-update state that writes options.xml and returns to play.
        /// </summary>
        void midGameOptionsSave()
        {
            saveOptions();
            playerStats.gameState = GameState.gamePlay;
        }
        /// <summary>
        /// Reads all four slot files once and caches them. A missing file sets its slot to null.
        /// Any exception leaves loaded false, so the whole read is tried again on the next frame.
        /// </summary>
        void loadslots()
        {
            if (loaded)
                return;
            try
            {
                for (int i = 0; i < 4; i++)
                {
                    if (File.Exists(Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\save" + i + ".xml"))
                    {
                        slots[i] = load(i);
                    }
                    else
                    {
                        slots[i] = null;
                    }
                }
                loaded = true;
            }
            catch
            {
                loaded = false;
            }
        }
        /// <summary>
        /// Returns the deserialized SaveFile. If opening or deserializing throws, it returns the
        /// empty SaveFile made at the start, so that slot is not null and is listed as used.
        /// </summary>
        SaveFile load(int saveSlot)
        {
            SaveFile retVal = new SaveFile();
            try
            {
                using (StreamReader wr = new StreamReader((Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\save" + saveSlot + ".xml")))
                {
                    retVal = writer.Deserialize(wr) as SaveFile;
                }
            }
            catch
            {
            }
            return retVal;
        }
        /// <summary>
        /// Unlike saving, all four slots can be picked here, including the autosave, and moving the
        /// cursor plays the cock sound. Picking an empty slot plays selectX and stays on the
        /// screen. A filled slot builds a Gameplay from it with the shared director and starts the
        /// music for its game mode.
        /// </summary>
        void updateLoad()
        {
            loadslots();
            int save = slotchoice;
            playerStats.setScreen(-4);//temp screen stuff
            slotchoice += playerStats.verticalMenuControl();
            slotchoice = playerStats.pointerArea(slotchoice);
            slotchoice = MathHelper.Clamp(slotchoice, 0, 4);
            if (save != slotchoice)
                Sound.playSound("cock");
            if (playerStats.actionButtonPressed(GameAction.accept, true))
            {
                if (slotchoice != 4)
                {
                    if (slots[slotchoice] != null)
                    {
                        gameplay = new Gameplay(playerStats, slots[slotchoice], director, debug);
                        Sound.startMusic(slots[slotchoice].gameMode);
                        GC.Collect();
                        playerStats.gameState = GameState.gamePlay;
                    }
                    else
                    {
                        Sound.playSound("selectX");
                    }
                }
                else
                {
                    playerStats.gameState = GameState.menu;
                }
            }
            if (playerStats.actionButtonPressed(GameAction.back, true))
            {
                playerStats.gameState = GameState.menu;
            }
        }
        /// <summary>
        /// The credit lines scroll up one pixel per update, and the screen ends by itself once
        /// counter passes 50 per line plus 720, when the last line is above the top. With 40 lines
        /// it ends after 2720 updates, and the last line is then at 720 + 1950 - 2721 = -51.
        /// </summary>
        void updateCredits()
        {
            counter++;
            if(counter%300 == 0)
            {
                creditsImage++;
                if (creditsImage > 9)
                    creditsImage = 0;
            }
            playerStats.setScreen(-3);//temp screen stuff
            // Leaving early by button resets counter but keeps the slot cache; only the timed exit
            // also clears loaded.
            if (playerStats.actionButtonPressed(GameAction.accept, true) || playerStats.actionButtonPressed(GameAction.back, true))
            {
                playerStats.gameState = GameState.menu;
                counter = 0;
            }
            if (counter > credits.Count() * 50 + 720)
            {
                playerStats.gameState = GameState.menu;
                loaded = false;
                counter = 0;
            }
        }
        void updateConvertSaves()
        {
        }

        #region DRAW GOES HERE
        /// <summary>
        /// Draws in two passes. First the state is drawn at 1280x720 into Sprite.render with
        /// SpriteScale and point sampling, plus the save cue while saveCounter is positive. Then
        /// the back buffer is cleared to black and the render target is stretched into
        /// viewPortRect, so the margins stay black. Pink shows wherever a screen leaves the render
        /// target uncovered.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.SetRenderTarget(Sprite.render);
            graphics.GraphicsDevice.Clear(Color.Pink);
            Sprite.batch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone, null, Sprite.SpriteScale);
            draw(playerStats.gameState);
            if(saveCounter > 0)
            {
                Sprite.batch.Draw(Sprite.saveCue, new Rectangle(0, 0, 1280, 720), Color.White);
            }
            Sprite.batch.End();
            render = Sprite.render;
            graphics.GraphicsDevice.SetRenderTarget(null);
            graphics.GraphicsDevice.Clear(Color.Black);
            // When on, the black-and-white effect applies in the second pass to the whole frame.
            // smoothScaling chooses linear filtering for the upscale; otherwise pixels stay sharp.
            // The plain Begin() uses the default linear sampler.
            if (Achievements.BlackAndWhite)
            {
                if (Option.config.smoothScaling)
                    Sprite.batch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.Default, RasterizerState.CullNone, Sprite.blackAndWhite);
                else
                    Sprite.batch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone, Sprite.blackAndWhite);

            }
            else
            {
                if (Option.config.smoothScaling)
                    Sprite.batch.Begin();
                else
                    Sprite.batch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone);
            }
            Sprite.batch.Draw(render, viewPortRect, Color.White);
            Sprite.batch.End();


            base.Draw(gameTime);
        }
        /// <summary>
        /// Draws the current state into the batch that Draw opened, adds grain where enabled, then
        /// records this frame for the debug counter.
        /// </summary>
        void draw(GameState gameState)
        {
            #region switch (gameState)
            // States with no case here draw nothing in this switch.
            switch (gameState)
            {
                #region case: GameState.load
                case GameState.load:
                    drawLoad();
                    break;
                #endregion
                #region case: GameState.splash
                case GameState.splash:
                    drawSplash();
                    break;
                #endregion
                #region case: GameState.splash2
                case GameState.splash2:
                    drawSplash2();
                    break;
                #endregion
                #region case: GameState.splash3
                case GameState.splash3:
                    drawSplash3();
                    break;
                #endregion
                #region case: GameState.gamePlay
                // The autosave state lasts until the next update, so a frame drawn while in it
                // still shows the game.
                case GameState.gamePlay:
                case GameState.autosave:
                    gameplay.draw();
                    break;
                #endregion
                #region case: GameState.titleScreen
                case GameState.titleScreen:
                    drawPressStart();
                    break;
                #endregion
                #region case: GameState.cutScene
                case GameState.cutScene:
                    if (cutScene != null)
                        cutScene.draw();
                    break;
                #endregion
                #region case: GameState.menu
                case GameState.menu:
                    menu.draw();
                    break;
                #endregion
                #region case: GameState.credits
                case GameState.credits:
                    drawCredits();
                    break;
                #endregion
                #region case: GameState.save
                case GameState.save:
                    drawSave();
                    break;
                #endregion
                #region case: GameState.options
                case GameState.options:
                    drawOptions();
                    break;
                #endregion
                #region case: GameState.hudControl
                case GameState.hudControl:
                    drawHudControl();
                    break;
                #endregion
                #region case: GameState.convertSaves
                case GameState.convertSaves:
                    drawConvertSaves();
                    break;
                #endregion
                #region case: GameState.steamDebug
                case GameState.steamDebug:
                    menu.draw();
                    break;
                #endregion

            }
            #endregion
            // No grain is drawn on the first splash screen.
            if (playerStats.gameState != GameState.splash && Option.grain)
            {
                drawGrain();
            }
            // Marks this update's slot as drawn. The unmarked slots among the 60 count the recent
            // updates that had no draw, and the debug overlay shows 60 minus that count.
            draws[frame] = true;
            int framesNotDrawn = 0;
            foreach (bool b in draws)
            {
                if (!b)
                {
                    framesNotDrawn++;
                }
            }
            
            if (debug)
            {
                Sprite.drawText(new Vector2(1000f, 560f), "Debug", 3f, Color.Yellow);
                Sprite.drawNumber(new Vector2(1000f, 600f), (60 - framesNotDrawn).ToString(), 5f, Color.Yellow);
                // Mouse areas and coordinates appear only outside gameplay, and only when the
                // keyboard is the active pad.
                if (playerStats.gameState != GameState.gamePlay)
                {
                    if (playerStats.padNo == PlayerStats.playerPads.keyboard)
                    {
                        playerStats.drawMouseAreas();
                        Sprite.drawText(new Vector2(0f, 0f), " X:" + PlayerStats.mousePos.X + "  Y:" + PlayerStats.mousePos.Y, 3f, Color.Yellow);
                    }
                }
            }
        }
        /// <summary>
        /// The selected entry is drawn larger (scale 6 instead of 4) and 20 pixels further left,
        /// and the gap below it is 72 pixels instead of 48. With entry 1 selected, the rows fall at
        /// y 220, 268, 340, 388, 436, 484 and 532.
        /// </summary>
        void drawOptions()
        {
            #region draw
            Sprite.batch.Draw(Sprite.plainMenu, Vector2.Zero, Color.White);
            Sprite.batch.Draw(Sprite.colorChunk, Vector2.Zero, Color.Pink);
            Sprite.drawText(new Vector2(200f, 130f), "Options", 5f, Color.White);
            int posY = 220;
            Sprite.drawText(new Vector2(Option.itemSelected == 0 ? 380 : 400, posY), "Music:" + (Option.music ? "on" : "Off"), Option.itemSelected == 0 ? 6 : 4);
            posY += Option.itemSelected == 0 ? 72 : 48;
            Sprite.drawText(new Vector2(Option.itemSelected == 1 ? 380 : 400, posY), "Sound Effects:" + (Option.soundEffects ? "on" : "Off"), Option.itemSelected == 1 ? 6 : 4);
            posY += Option.itemSelected == 1 ? 72 : 48;
            Sprite.drawText(new Vector2(Option.itemSelected == 2 ? 380 : 400, posY), "vibration:" + (Option.vibration ? "on" : "Off"), Option.itemSelected == 2 ? 6 : 4);
            posY += Option.itemSelected == 2 ? 72 : 48;
            Sprite.drawText(new Vector2(Option.itemSelected == 3 ? 380 : 400, posY), "film grain:" + (Option.grain ? "on" : "Off"), Option.itemSelected == 3 ? 6 : 4);
            posY += Option.itemSelected == 3 ? 72 : 48;
            Sprite.drawText(new Vector2(Option.itemSelected == 4 ? 380 : 400, posY), "intermission:" + (Option.intermission ? "on" : "Off"), Option.itemSelected == 4 ? 6 : 4);
            posY += Option.itemSelected == 4 ? 72 : 48;
            Sprite.drawText(new Vector2(Option.itemSelected == 5 ? 380 : 400, posY), "HUD Placement", Option.itemSelected == 5 ? 6 : 4);
            posY += Option.itemSelected == 5 ? 72 : 48;
            Sprite.drawText(new Vector2(Option.itemSelected == 6 ? 380 : 400, posY), "exit", Option.itemSelected == 6 ? 6 : 4);
            #endregion
            playerStats.drawMouse();
        }
        /// <summary>
        /// Previews the HUD at the current hudPos. The two life splats and the combo splat sit
        /// hudPos pixels from the top, while the item splat sits at 510 - hudPos and so moves the
        /// other way: 480 at hudPos 30 and 570 at -60. The combo splat's origin of 70 source
        /// pixels, 350 screen pixels at scale 5, puts its left edge 350 pixels left of x 1280.
        /// </summary>
        void drawHudControl()
        {
            //Draw MsgBox
            Sprite.batch.Draw(Sprite.plainMenu, new Vector2(0f, 0f), Color.White);
            Sprite.drawMsgbox(new Rectangle(290, 300, 700, 150));
            Sprite.drawText(new Vector2(640f, 310f), "Press up and down until you are happy with the HUD's position.", 3f, Color.White, Justification.centered, true, 700);
            Sprite.batch.Draw(Sprite.lifeSplat, new Vector2(220f, Option.hudPos), null, Achievements.lifeColor, 0f, Vector2.Zero, 5f, SpriteEffects.None, 0f);
            Sprite.batch.Draw(Sprite.lifeSplat, new Vector2(0f, Option.hudPos), null, Achievements.lifeColor, 0f, Vector2.Zero, 5f, SpriteEffects.None, 0f);
            Sprite.batch.Draw(Sprite.comboSplat, new Vector2(1280, Option.hudPos), null, Achievements.comboColor, 0f, new Vector2(70, 0), 5f, SpriteEffects.None, 0f);
            Sprite.batch.Draw(Sprite.itemSplat, new Vector2(0, 510 - Option.hudPos), null, Achievements.itemColor, 0f, Vector2.Zero, 5f, SpriteEffects.None, 0f);
        }
        /// <summary>
        /// When a filled slot is selected, the poster for its game mode is drawn at 0.75 scale
        /// centred on (300, 350). A menuSelector bar highlights its row, taking the same 100-pixel
        /// band of the texture as the row it covers. Saves with hyperCombat or RunningZombies also
        /// get a full-width bar and a red notice on the left.
        /// </summary>
        void drawLoad()
        {
            Sprite.batch.Draw(Sprite.plainMenu, new Vector2(0f, 0f), Color.White);
            Sprite.batch.Draw(Sprite.colorChunk, new Vector2(0, 0), Color.Green);
            Sprite.batch.Draw(Sprite.burn, Vector2.Zero, Color.Green);
            if (slotchoice != 4 && slots[slotchoice] != null)
            {
                Sprite.batch.Draw(Sprite.poster[slots[slotchoice].gameMode], new Vector2(300f, 350f), null, Color.White, 0f, new Vector2(Sprite.poster[slots[slotchoice].gameMode].Width / 2, Sprite.poster[slots[slotchoice].gameMode].Height / 2), 0.75f, SpriteEffects.None, 1f);
                Sprite.batch.Draw(Sprite.menuSelector, new Rectangle(400, 200 + slotchoice * 100, 1280, 100), new Rectangle(0, 200 + slotchoice * 100, 1280, 100), Color.Black);
                if (slots[slotchoice].hyperCombat || slots[slotchoice].RunningZombies)
                {
                    Sprite.batch.Draw(Sprite.menuSelector, new Rectangle(0, 200 + slotchoice * 100, 1280, 100), new Rectangle(0, 200 + slotchoice * 100, 1280, 100), Color.Black);
                    Sprite.drawText(new Vector2(140f, 220 + slotchoice * 100), "Achievements", 2f, Color.Red);
                    Sprite.drawText(new Vector2(140f, 255 + slotchoice * 100), "disabled!", 2f, Color.Red);

                }
            }
            Sprite.drawText(new Vector2(530f, 100f), "Load game", 5f);
            // The slot rows need the slot cache, so until loadslots succeeds only the title and
            // the backdrop are drawn.
            if (!loaded)
                return;
            // The selected slot is drawn at x 400 and the others at 530. Rows are 100 pixels
            // apart, starting at y 200.
            drawSlot(slotchoice == 0 ? 400 : 530, 200, 0);
            drawSlot(slotchoice == 1 ? 400 : 530, 300, 1);
            drawSlot(slotchoice == 2 ? 400 : 530, 400, 2);
            drawSlot(slotchoice == 3 ? 400 : 530, 500, 3);
            Sprite.drawText(new Vector2(930f, 605f), "Back", slotchoice == 4 ? 5f : 3f);
            playerStats.drawMouse();
        }
        /// <summary>
        /// Same layout as drawLoad, but only slots 0-2 are listed, matching updateSave, and no
        /// achievements notice is shown.
        /// </summary>
        void drawSave()
        {
            Sprite.batch.Draw(Sprite.plainMenu, new Vector2(0f, 0f), Color.White);
            Sprite.batch.Draw(Sprite.colorChunk, new Vector2(0, 0), Color.Green);
            Sprite.batch.Draw(Sprite.burn, Vector2.Zero, Color.Green);
            if (slotchoice != 4 && slots[slotchoice] != null)
            {
                Sprite.batch.Draw(Sprite.poster[slots[slotchoice].gameMode], new Vector2(300f, 350f), null, Color.White, 0f, new Vector2(Sprite.poster[slots[slotchoice].gameMode].Width / 2, Sprite.poster[slots[slotchoice].gameMode].Height / 2), 0.75f, SpriteEffects.None, 1f);
                Sprite.batch.Draw(Sprite.menuSelector, new Rectangle(400, 200 + slotchoice * 100, 1280, 100), new Rectangle(0, 200 + slotchoice * 100, 1280, 100), Color.Black);
            }
            Sprite.drawText(new Vector2(530f, 100f), "Save game", 5f);
            if (!loaded)
                return;
            drawSlot(slotchoice == 0 ? 400 : 530, 200, 0);
            drawSlot(slotchoice == 1 ? 400 : 530, 300, 1);
            drawSlot(slotchoice == 2 ? 400 : 530, 400, 2);
            Sprite.drawText(new Vector2(930f, 605f), "Back", slotchoice == 4 ? 5f : 3f);
            playerStats.drawMouse();
        }
        /// <summary>
        /// Draws a slot's two-column summary; the right column uses the same x and is pushed over
        /// with leading spaces. Empty slots show dashes in gray. A filled slot turns yellow when
        /// any gameplay modifier is set, and slot 3 is titled Autosave instead of showing its date.
        /// </summary>
        void drawSlot(int x, int y, int slot)
        {
            if (slots[slot] == null)
            {
                if (slot == 3)
                    Sprite.drawText(new Vector2(x, y), "Unused autosave slot", 4f, Color.Gray);
                else
                    Sprite.drawText(new Vector2(x, y), "Unused slot", 4f, Color.Gray);
                Sprite.drawText(new Vector2(x, y + 50), "---", 2f, Color.Gray);
                Sprite.drawText(new Vector2(x, y + 50), "                   Zombies killed:-", 2f, Color.Gray);
                Sprite.drawText(new Vector2(x, y + 75), "Difficulty:-", 2f, Color.Gray);
                Sprite.drawText(new Vector2(x, y + 75), "                   Streets left:-", 2f, Color.Gray);
            }
            else
            {
                Color scores = Color.White;
                if (slots[slot].RunningZombies || slots[slot].hyperCombat || slots[slot].BigHead || slots[slot].BlackAndWhite || slots[slot].ColorfulBlood)
                {
                    scores = Color.Yellow;
                }
                if (slot == 3)
                    Sprite.drawText(new Vector2(x, y), "Autosave", 4f, scores);
                else
                    Sprite.drawText(new Vector2(x, y), slots[slot].dateTime, 4f, scores);
                Sprite.drawText(new Vector2(x, y + 50), slots[slot].coop ? "Co-op" : "Single-player", 2f, scores);
                // Kills of both characters are added. A save with no second character counts 0 for
                // it.
                Sprite.drawText(new Vector2(x, y + 50), "                   Zombies killed:" + (slots[slot].character.zombiesKilled + (slots[slot].character2 == null ? 0 : slots[slot].character2.zombiesKilled)), 2f, scores);
                string difficulty = "";
                switch (slots[slot].difficulty)
                {
                    case 0:
                        difficulty = "Easy";
                        break;
                    case 1:
                        difficulty = "Normal";
                        break;
                    case 2:
                        difficulty = "Hard";
                        break;
                    case 3:
                        difficulty = "Hardest";
                        break;
                }
                // Street totals are 10 on difficulty 0, 20 on 1, and 30 on 2 and 3. Any other
                // value gives an empty name and 0 streets.
                int amountOfStreets = 0;
                switch (slots[slot].difficulty)
                {
                    case 0:
                        amountOfStreets = 10;
                        break;
                    case 1:
                        amountOfStreets = 20;
                        break;
                    case 2:
                    case 3:
                        amountOfStreets = 30;
                        break;
                }
                Sprite.drawText(new Vector2(x, y + 75), "Difficulty:" + difficulty, 2f, scores);
                // Game mode 0 counts down the streets left. Other modes show half the total minus
                // streetNo as the streets to the target: difficulty 2 with streetNo 4 gives 15 - 4
                // = 11. Once headingBack is set, they show streetNo itself as the streets to
                // rescue.
                if (slots[slot].gameMode == 0)
                    Sprite.drawText(new Vector2(x, y + 75), "                   Streets left:" + (amountOfStreets - slots[slot].streetNo), 2f, scores);
                else
                {
                    if (slots[slot].theSolution.headingBack)
                        Sprite.drawText(new Vector2(x, y + 75), "                   Streets to Rescue:" + slots[slot].streetNo, 2f, scores);
                    else
                    {
                        amountOfStreets /= 2;
                        Sprite.drawText(new Vector2(x, y + 75), "                   Streets to target:" + (amountOfStreets - slots[slot].streetNo), 2f, scores);
                    }
                }
            }
        }
        /// <summary>
        /// Draws the first splash from counter. The oldSplash timeline fades image 0 out over image
        /// 1 between updates 120 and 220. The other timeline draws a jittering backdrop, a zooming
        /// title sequence, a sliding image under a red tint and finally black.
        /// </summary>
        void drawSplash()
        {
            if (oldSplash)
            {
                Sprite.batch.Draw(Sprite.XBOXsplash[1], new Rectangle(0, 0, 1280, 720), Color.White);
                drawGrain();
                float alpha = 1f;
                if (counter > 120)
                {
                    if (counter < 220)
                        alpha = 1f - ((counter - 120) / 100f);
                    else
                        alpha = 0f;
                }
                Sprite.batch.Draw(Sprite.XBOXsplash[0], new Rectangle(0, 0, 1280, 720), Color.White * alpha);
                // Takes the single row at 720 - 12*counter of the image and stretches it over the
                // top 720 - 12*counter pixels. At counter 30, row 360 fills the top 360 pixels,
                // and the strip shrinks to nothing at counter 60.
                Sprite.batch.Draw(Sprite.XBOXsplash[0], new Rectangle(0, 0, 1280, 720 - counter * 12), new Rectangle(0, 720 - counter * 12, 1280, 1), Color.White);
            }
            else
            {
                    // Ends the batch that Draw opened and starts a default one, so from here this
                    // screen draws without SpriteScale and with linear sampling. Draw's own End
                    // closes this new batch.
                    Sprite.batch.End();
                    render = Sprite.render;
                    Sprite.batch.Begin();
                    Sprite.batch.Draw(Sprite.PCsplash[1], new Rectangle(0, 0, 1280, 720), Color.White);
                    Random rand = new Random();
                    // Random.Next(-1, 1) returns -1 or 0, so the second copy jitters up by at most
                    // one pixel each frame.
                    Sprite.batch.Draw(Sprite.PCsplash[1], new Rectangle(0, rand.Next(-1, 1), 1280, 720), Color.White);
                    // After update 220, an image slides down 1.5 pixels per update from y -252
                    // (-282 + 20 * 1.5) under a dark red tint that grows by 0.001 per update.
                    // After 350 the whole frame is covered in black, and drawGrain draws its
                    // scratches in yellow.
                    if (counter > 220)
                    {
                        Sprite.batch.Draw(Sprite.PCsplash[5], new Vector2(780f, (-282f + (counter - 200) * 1.5f)), Color.White);
                        Sprite.batch.Draw(Sprite.block, new Rectangle(0, 0, 1280, 720), Color.DarkRed * (0.001f * (counter - 220)));
                    }
                    if (counter > 350)
                    {
                        Sprite.batch.Draw(Sprite.block, new Rectangle(0, 0, 1280, 720), Color.Black);
                    }
                    drawGrain(counter > 350 ? Color.Yellow : Color.Black);
                   // Grows by 0.0004 per update: 1.0 at 0, 1.024 at 60 and 1.048 at 120.
                   float scale = 1f+counter/10f*0.004f;
                    float alpha = 1f;
                    // Up to update 60, image 2 zooms behind overlay 0. From 61 to 90, image 3
                    // fades in over it with alpha (counter - 60) / 30. From 91 to 120, a black
                    // copy of image 3 darkens it with alpha (counter - 90) / 30. From 121 to 219,
                    // full-screen image 4 fades out with alpha 1 - (counter - 120) / 100, which is
                    // 0.5 at 170. All of these layers are drawn after the grain, so they cover it.
                    if (counter > 120)
                    {
                        if (counter < 220)
                        {
                            alpha = 1f - ((counter - 120) / 100f);
                            Sprite.batch.Draw(Sprite.PCsplash[4], new Rectangle(0, 0, 1280, 720), Color.White * alpha);
                        }
                    }
                    else
                    {
                        if (counter > 90)
                        {
                            Sprite.batch.Draw(Sprite.PCsplash[3], new Vector2(640f, 360f), null, Color.White, 0f, new Vector2(640f, 360f), scale, SpriteEffects.None, 0f);
                            Sprite.batch.Draw(Sprite.PCsplash[3], new Vector2(640f, 360f), null, Color.Black * ((float)(counter - 90) / 30), 0f, new Vector2(640f, 360f), scale, SpriteEffects.None, 0f);
                            Sprite.batch.Draw(Sprite.PCsplash[0], new Rectangle(0, 0, 1280, 720), Color.White);
                        }
                        else
                        {
                            if (counter > 60)
                            {
                                Sprite.batch.Draw(Sprite.PCsplash[2], new Vector2(640f, 360f), null, Color.White, 0f, new Vector2(640f, 360f), scale, SpriteEffects.None, 0f);
                                Sprite.batch.Draw(Sprite.PCsplash[3], new Vector2(640f, 360f), null, Color.White * ((float)(counter - 60) / 30), 0f, new Vector2(640f, 360f), scale, SpriteEffects.None, 0f);
                                Sprite.batch.Draw(Sprite.PCsplash[0], new Rectangle(0, 0, 1280, 720), Color.White);
                            }
                            else
                            {
                                Sprite.batch.Draw(Sprite.PCsplash[2], new Vector2(640f, 360f), null, Color.White, 0f, new Vector2(640f, 360f), scale, SpriteEffects.None, 0f);
                                Sprite.batch.Draw(Sprite.PCsplash[0], new Rectangle(0, 0, 1280, 720), Color.White);
                            }
                        }
                    }
            }
        }
        /// <summary>
        /// Everything moves with counter: the 2240-wide backdrop slides left one pixel per update,
        /// and the swirl centre drifts left one pixel every three updates while the two swirls turn
        /// in opposite directions by 1/20 radian per update. For the first 120 updates, eight
        /// copies of the title fly in from the sides and diagonals. Their offsets are 1440 -
        /// 12*counter horizontally and 720 - 6*counter diagonally, both 0 at 120 and 720 and 360 at
        /// counter 60.
        /// </summary>
        void drawSplash2()
        {
            Vector2 squarePos = new Vector2(760 - (counter / 3), 360);
            Sprite.batch.Draw(Sprite.color, new Rectangle(-counter, 0, 2240, 720), Color.White);
            Sprite.batch.Draw(Sprite.swirl, squarePos, null, Color.Black * 0.75f, counter / 20f, new Vector2(750, 750), 1.2f, SpriteEffects.None, 0f);
            Sprite.batch.Draw(Sprite.swirl, squarePos + new Vector2(50, 0), null, Color.Black * 0.95f, -(float)(counter) / 20f, new Vector2(750, 750), 1.2f, SpriteEffects.None, 0f);
            if (counter < 120)
            {
                Sprite.drawText(new Vector2(640f - (1440 - (counter * 12)), 300f), "Our Feature", 8f, Color.Wheat, Justification.centered, false);
                Sprite.drawText(new Vector2(640f - (1440 - (counter * 12)), 420f), "Presentation", 8f, Color.Wheat, Justification.centered, false);
                Sprite.drawText(new Vector2(640f + (1440 - (counter * 12)), 300f), "Our Feature", 8f, Color.Wheat, Justification.centered, false);
                Sprite.drawText(new Vector2(640f + (1440 - (counter * 12)), 420f), "Presentation", 8f, Color.Wheat, Justification.centered, false);
                Sprite.drawText(new Vector2(640f + (720 - (counter * 6)), 300f + (720 - (counter * 6))), "Our Feature", 8f, Color.Wheat, Justification.centered, false);
                Sprite.drawText(new Vector2(640f + (720 - (counter * 6)), 420f + (720 - (counter * 6))), "Presentation", 8f, Color.Wheat, Justification.centered, false);
                Sprite.drawText(new Vector2(640f + (720 - (counter * 6)), 300f - (720 - (counter * 6))), "Our Feature", 8f, Color.Wheat, Justification.centered, false);
                Sprite.drawText(new Vector2(640f + (720 - (counter * 6)), 420f - (720 - (counter * 6))), "Presentation", 8f, Color.Wheat, Justification.centered, false);
                Sprite.drawText(new Vector2(640f - (720 - (counter * 6)), 300f + (720 - (counter * 6))), "Our Feature", 8f, Color.Wheat, Justification.centered, false);
                Sprite.drawText(new Vector2(640f - (720 - (counter * 6)), 420f + (720 - (counter * 6))), "Presentation", 8f, Color.Wheat, Justification.centered, false);
                Sprite.drawText(new Vector2(640f - (720 - (counter * 6)), 300f - (720 - (counter * 6))), "Our Feature", 8f, Color.Wheat, Justification.centered, false);
                Sprite.drawText(new Vector2(640f - (720 - (counter * 6)), 420f - (720 - (counter * 6))), "Presentation", 8f, Color.Wheat, Justification.centered, false);
            }
            else
            {
                Sprite.drawText(new Vector2(640f, 300f), "Our Feature", 8f, Color.Wheat, Justification.centered, false);
                Sprite.drawText(new Vector2(640f, 420f), "Presentation", 8f, Color.Wheat, Justification.centered, false);
            }
        }
        /// <summary>
        /// Holding screen shown while the sprites finish loading.
        /// </summary>
        void drawSplash3()
        {      
            Sprite.batch.Draw(Sprite.PCsplash[6], new Rectangle(0, 0, 1280, 720), Color.White);
            drawGrain();
        }
        /// <summary>
        /// Shows the pad prompt when a pad is connected and the any-key prompt otherwise. Switching
        /// to the highlighted image for counter 31-59 makes it blink.
        /// </summary>
        void drawPressStart()
        {
            if (PlayerStats.padConnected())
            {
                if (counter > 30)
                    Sprite.batch.Draw(Sprite.pressStartHighlight, Vector2.Zero, Color.White);
                else
                    Sprite.batch.Draw(Sprite.pressStart, Vector2.Zero, Color.White);
            }
            else
            {
                if (counter > 30)
                    Sprite.batch.Draw(Sprite.pressAnykeyHighlight, Vector2.Zero, Color.White);
                else
                    Sprite.batch.Draw(Sprite.pressAnykey, Vector2.Zero, Color.White);
            }
        }
        /// <summary>
        /// Chooses the scratch colour: wheat on the darker screens listed below, black everywhere
        /// else. On the dlc menu page no grain is drawn at all.
        /// </summary>
        void drawGrain()
        {
            if (playerStats.gameState == GameState.menu && menu.menuState == Menu.MenuState.dlc)
                return;
            if (playerStats.gameState == GameState.splash2
                || playerStats.gameState == GameState.credits
                || playerStats.gameState == GameState.cutScene
                || (playerStats.gameState == GameState.gamePlay && gameplay.gamePlayState == GamePlayState.dead)
                || (playerStats.gameState == GameState.menu && (menu.menuState == Menu.MenuState.missingReel || menu.menuState == Menu.MenuState.note || menu.menuState == Menu.MenuState.dlc))
                || (playerStats.gameState == GameState.gamePlay && gameplay.gamePlayState == GamePlayState.changeStreet))
            {
                drawGrain(Color.Wheat);
            }
            else
            {
                drawGrain(Color.Black);
            }
        }
        /// <summary>
        /// Layers a film look over the frame: a faint yellow-green tint, a random 256x144 window of
        /// the grain texture stretched five times to fill 1280x720, two full-height 5-pixel lines,
        /// occasional cut marks, up to three long drifting scratches and a flicker. Only the
        /// scratch colour comes from the caller.
        /// </summary>
        void drawGrain(Color scratchColor)
        {

            Random rand = new Random();
            Sprite.batch.Draw(Sprite.block, new Rectangle(0, 0, 1280, 720), null, new Color(215, 255, 0) * 0.08f);
            //Draws a different section of noise every frame.
            Sprite.batch.Draw(Sprite.grain, new Rectangle(0, 0, 1280, 720), new Rectangle(rand.Next(0, 320), rand.Next(0, 180), 256, 144), Color.White);
            //Draws sudden scratches over the image, appears as white marks.
            Sprite.batch.Draw(Sprite.grain, new Rectangle(rand.Next(0, 1280), 0, 5, 720), new Rectangle(rand.Next(0, 320), rand.Next(0, 180), 1, 1), Color.White);
            // The dark line starts somewhere from x 256 to x 755.
            Sprite.batch.Draw(Sprite.grain, new Rectangle(rand.Next(0, 500) + 256, 0, 5, 720), new Rectangle(rand.Next(0, 320), rand.Next(0, 180), 1, 1), Color.Black);
            //Draws over the image in seemingly random spots, scratches on the reel.
            int scratches1 = rand.Next(-3, 2);
            // Next(-3, 2) gives -3 to 1 and the loop runs only for 1, so a small cut appears on
            // about one frame in five. Each cut reseeds rand from itself and snaps its position to
            // the 5-pixel grid the grain is magnified to. It picks one 10x10 cell of smallCuts, 26
            // by 5 cells, and draws it at 50x50.
            for (int i = 0; i < scratches1; i++)
            {
                rand = new Random(rand.Next(0, 5000000));
                int row1 = rand.Next(0, 26), col1 = rand.Next(0, 5);
                Sprite.batch.Draw(Sprite.smallCuts, new Rectangle(rand.Next(0, 256) * 5, rand.Next(0, 144) * 5, 50, 50), new Rectangle(row1 * 10, col1 * 10, 10, 10), scratchColor);
            }
            // Next(-6, 2) gives -6 to 1, so a large cut appears on about one frame in eight.
            int scratches2 = rand.Next(-6, 2);
            for (int i = 0; i < scratches2; i++)
            {
                rand = new Random(rand.Next(0, 5000000));
                int row1 = rand.Next(0, 26), col1 = rand.Next(0, 2);
                // Large cuts use 30x30 cells, 26 by 2, drawn at 150x150.
                Sprite.batch.Draw(Sprite.LargeCuts, new Rectangle(rand.Next(0, 256) * 5, rand.Next(0, 144) * 5, 150, 150), new Rectangle(row1 * 30, col1 * 30, 30, 30), scratchColor);
            }
            //Scratch effect, does not draw over the main menu as it does not look nice.
            if (playerStats.gameState != GameState.menu && playerStats.gameState != GameState.titleScreen)
            {
                // A scratch starts with a chance of 1 in 2000 per frame and lasts 10-499 frames;
                // the second and third use 2001 and 2002, with lifespans up to 500 and 501. Each
                // frame a scratch moves -1, 0 or +1 pixel and shows a random 144-row strip of the
                // scratch texture stretched to full height. On the menu and title screen, lives
                // are not counted down, so a running scratch resumes afterwards.
                if (scratch1Life == 0)
                {
                    if (rand.Next(0, 2000) == 0)
                    {
                        scratch1pos = rand.Next(0, 1280);
                        scratch1Life = rand.Next(10, 500);
                    }
                }
                else
                {
                    scratch1Life--;
                    scratch1pos += rand.Next(-1, 2);
                    Sprite.batch.Draw(Sprite.scratch, new Rectangle(scratch1pos, 0, 1, 720), new Rectangle(0, rand.Next(0, 576), 1, 144), scratchColor);
                }
                if (scratch2Life == 0)
                {
                    if (rand.Next(0, 2001) == 0)
                    {
                        scratch2pos = rand.Next(0, 1280);
                        scratch2Life = rand.Next(10, 501);
                    }
                }
                else
                {
                    scratch2Life--;
                    scratch2pos += rand.Next(-1, 2);
                    Sprite.batch.Draw(Sprite.scratch, new Rectangle(scratch2pos, 0, 1, 720), new Rectangle(0, rand.Next(0, 576), 1, 144), scratchColor);
                }
                if (scratch3Life == 0)
                {
                    if (rand.Next(0, 2002) == 0)
                    {
                        scratch3pos = rand.Next(0, 1280);
                        scratch3Life = rand.Next(10, 502);
                    }
                }
                else
                {
                    scratch3Life--;
                    scratch3pos += rand.Next(-1, 2);
                    Sprite.batch.Draw(Sprite.scratch, new Rectangle(scratch3pos, 0, 1, 720), new Rectangle(0, rand.Next(0, 576), 1, 144), scratchColor);
                }
            }
            // alpha lies in [0, 1/30). The same value darkens the frame and lightens the
            // projection overlay, which therefore stays near 0.75.
            float alpha = (float)(rand.NextDouble() / 30f);
            Sprite.batch.Draw(Sprite.block, new Rectangle(0, 0, 1280, 720), Color.Black * (alpha));
            Sprite.batch.Draw(Sprite.projection, Vector2.Zero, Color.White * (0.75f - alpha));
        }

        /// <summary>
        /// Each 300-update period, the credits image fades in over the first 100 updates with alpha
        /// (counter % 300) / 100, holds at full strength, and fades out over the last 100.
        /// updateCredits moves to the next image as the next period begins. Line i is drawn at y
        /// 720 + 50i - counter, so the list scrolls up one pixel per update.
        /// </summary>
        void drawCredits()
        {
            Sprite.batch.Draw(Sprite.block, new Rectangle(0, 0, 1280, 720), Color.Black);
            if (counter % 300 < 100)
            {
                Sprite.batch.Draw(Sprite.credits[creditsImage], new Rectangle(0, 0, 1280, 720), Color.White * ((counter % 300) / 100f));
            }
            else if (counter % 300 > 200)
            {
                Sprite.batch.Draw(Sprite.credits[creditsImage], new Rectangle(0, 0, 1280, 720), Color.White * (1f-((counter % 300 - 200) / 100f)));
                
            }
            else
            {
                Sprite.batch.Draw(Sprite.credits[creditsImage], new Rectangle(0, 0, 1280, 720), Color.White);
            }
            int posY = 0;
            foreach (string creditt in credits)
            {
                Sprite.drawText(new Vector2(640, 720 + posY - counter), creditt, 3f, Color.White, true);
                posY += 50;
            }
        }
        void drawConvertSaves()
        {
            Sprite.batch.Draw(Sprite.plainMenu, new Vector2(0f, 0f), Color.White);
            Sprite.batch.Draw(Sprite.colorChunk, new Vector2(0, 0), Color.Green);
            Sprite.drawText(new Vector2(150f, 100f), "Converting Saves", 5f);
            Sprite.drawText(new Vector2(550f, 300f), "Please wait", 5f);
        }
        #endregion


        /// <summary>
        /// Deserializes config.xml into Option.config, then appends each file in the controls
        /// folder as a ControlConfig. Failures are only printed. A bad config leaves Option.config
        /// as it was, and because the catch is outside the loop, one bad control file stops the
        /// files after it from being read.
        /// </summary>
        void loadConfig()
        {
            XmlSerializer mySerializer = new XmlSerializer(typeof(Config));
            try
            {
                using (StreamReader wr = new StreamReader(Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\config.xml"))
                {
                    Option.config = mySerializer.Deserialize(wr) as Config;
                }
            }
            catch
            {
                Console.WriteLine("ERROR!");
            }
            XmlSerializer mySerializer2 = new XmlSerializer(typeof(ControlConfig));
            try
            {
                string[] players = Directory.GetFiles(Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\controls\\");
                foreach (string player in players)
                    using (StreamReader wr = new StreamReader(player))
                        Option.config.controls.Add(mySerializer2.Deserialize(wr) as ControlConfig);
            }
            catch
            {
                Console.WriteLine("ERROR control file!");
            }
        }
        /// <summary>
        /// Reads options.xml into Option. When the file is missing, it writes one from a new
        /// Options and loads the in-memory defaults. On error it prints a message and sets the
        /// title-screen state. Scores.Load runs in every case.
        /// </summary>
        void loadOptions()
        {
            Options option = new Options();
            try
            {
                if (File.Exists(Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\options.xml"))
                {
                    using (StreamReader wr = new StreamReader(Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\options.xml"))
                    {
                        option = optionsWriter.Deserialize(wr) as Options;
                    }
                }
                else
                {
                    saveOptions();
                }
                Option.Load(option);
            }
            catch
            {
                Console.WriteLine("ERROR!");
                playerStats.gameState = GameState.titleScreen;
            }
            Scores.Load();
        }
        /// <summary>
        /// Overwrites options.xml as UTF-8 with whatever a new Options holds. Failures are printed
        /// and otherwise ignored.
        /// </summary>
        void saveOptions()
        {
            try
            {
                using (StreamWriter wr = new StreamWriter((Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\options.xml"), false, System.Text.Encoding.UTF8))
                {
                    optionsWriter.Serialize(wr, new Options());
                }
            }
            catch
            {
                Console.WriteLine("ERROR!");
            }
        }
        /// <summary>
        /// Both files must exist. If either is missing, statistics and achievements start empty and
        /// both files are written at once. Read errors are not caught here.
        /// </summary>
        void LoadStatsAndAchievements()
        {
            if (File.Exists(Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\stats.xml") && File.Exists(Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\achievements.xml"))
            {
                using (StreamReader wr = new StreamReader(Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\stats.xml"))
                {
                    Statistics.loadStatistics(statsWriter.Deserialize(wr) as SerializableDictionary<string, int>);
                }
                using (StreamReader wr = new StreamReader(Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\achievements.xml"))
                {
                    Achievements.loadAchievements(achievementsWriter.Deserialize(wr) as List<string>);
                }

            }
            else
            {
                Statistics.statistics = new SerializableDictionary<string, int>();
                Achievements.loadAchievements(new List<string>());
                SaveStatsAndAchievements();
            }
        }
        /// <summary>
        /// Writes nothing while statistics are null or saveAchievements returns null. Otherwise
        /// both files are overwritten, and saveAchievements is called a second time to get the
        /// data.
        /// </summary>
        void SaveStatsAndAchievements()
        {
            if (Statistics.statistics != null)
            {
                if (Achievements.saveAchievements() != null)
                {
                    using (StreamWriter wr = new StreamWriter((Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\stats.xml"), false, System.Text.Encoding.UTF8))
                    {
                        statsWriter.Serialize(wr, Statistics.saveStatistics());
                    }
                    using (StreamWriter wr = new StreamWriter((Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\achievements.xml"), false, System.Text.Encoding.UTF8))
                    {
                        achievementsWriter.Serialize(wr, Achievements.saveAchievements());
                    }
                }
            }
        }
        /// <summary>
        /// Saves stats and achievements before the game shuts down.
        /// </summary>
        protected override void OnExiting(Object sender, EventArgs args)
        {
            SaveStatsAndAchievements();
            // Busy-waits, with no timeout, until Sprite.loading is false, so shutdown does not
            // continue while the background sprite load is running.
            do { } while (Sprite.loading);
            base.OnExiting(sender, args);
        }
    }
}
