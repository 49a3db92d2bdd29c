/*
 * Holds the game's textures, shaders, render targets and one shared SpriteBatch as static fields.
 * It loads them from the content pipeline in two stages and draws bitmap-font text, numbers and
 * framed message boxes with them. firstLoad must run first: it stores the ContentManager, the
 * graphics device and SpriteScale, creates the batch and both render targets, and loads the
 * splash, effect and font textures. mainLoad then uses that stored ContentManager to fill the
 * remaining fields, and it reports a failure through error instead of throwing. The drawText and
 * drawNumber overload chains each end in one method that walks the string and picks glyph cells
 * from the font sheets. Every draw method uses batch, so it has to run between a Begin and an End
 * on it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace _8_BIT_Zombie_Sim
{
    /// <summary>
    /// Every member is static, so the whole program shares one instance of each asset and one
    /// SpriteBatch, and nothing here is created per caller.
    /// </summary>
    static class Sprite
    {
        #region -Handlers-
        /// <summary>
        /// Default scale used by the shortest drawText and drawNumber overloads; at 4, each 8-pixel
        /// glyph advances 32 screen pixels.
        /// </summary>
        const float textSize = 4;
        /// <summary>
        /// Set by firstLoad to the viewport width divided by 1280, used for both X and Y;
        /// takeScreenShot passes it to batch.Begin as the transform matrix, so coordinates laid out
        /// for a 1280-wide screen are scaled to the real viewport.
        /// </summary>
        public static Matrix SpriteScale;
        //shader error
        public static Exception error;
        #region -Loaded Once-
        //shaders
        public static Effect eyesGlow, fireGlow, shockGlow, blackAndWhite;
        //contenet
        public static SpriteBatch batch;
        //controllers
        public static Dictionary<Buttons, Texture2D> xboxButtons;
        /// <summary>
        /// mainLoad fills this with keys 0 to 18, where key i holds the file numbered i + 1, so key
        /// 0 comes from file 1 and key 18 from file 19.
        /// </summary>
        public static Dictionary<int, Texture2D> thirdPartyButtons;
        /// <summary>
        /// mainLoad fills this with keys 0 to 12, and each key equals its file name.
        /// </summary>
        public static Dictionary<int, Texture2D> psxButtons;
        /// <summary>
        /// Both dpad arrays hold four textures, indices 0 to 3, each loaded from the file with the
        /// same number in its dpad folder.
        /// </summary>
        public static Texture2D[] thirdPartyDpad;
        public static Texture2D[] psxDpad;
        //keys
        public static Texture2D keySheet;
        /// <summary>
        /// Built from an xml file path joined onto Content.RootDirectory, not through Content.Load;
        /// it is loaded alongside keySheet.
        /// </summary>
        public static SpriteSheet keySheetData;
        public static Texture2D pcarrow;
        //achievements
        public static SpriteSheet AchievementSheetData;
        /// <summary>
        /// The locked and unlocked achievement sheets are loaded as a pair next to
        /// AchievementSheetData, which is built from the Achievements xml path.
        /// </summary>
        public static Texture2D LockedAchievementSheet, AchievementSheet;
        //savecue/fonts
        public static Texture2D saveCue, numbers, letters, borderlessNumbers, borderlessLetters;
        //textures
        public static Texture2D swirl, color;
        //splash
        public static Texture2D[] PCsplash;
        /// <summary>
        /// firstLoad sizes this array to three and PCsplash to seven; the last entry of each array
        /// is loaded from the same shared splash3 path.
        /// </summary>
        public static Texture2D[] XBOXsplash;
        //effects
        public static Texture2D preview, previewLinks, close, pixelWipe, block, grain, dark, messageBox, LargeCuts, smallCuts, scratch, projection;
        //food
        public static Texture2D stall, hotdog, pizza, sandwich, back, intermissionSkip, intermission;
        //weapons
        public static Texture2D[] exsplosion;
        public static Texture2D fire, fire2, shock, ice;
        //effects
        public static Texture2D shock2, changeBlood, rain, pad;
        #endregion

        #region -City-
        //city
        public static Texture2D cityNight, cityDay, cityDawn, backBuildings;
        //buildings
        public static Texture2D road, tunnel, mall, lastStandMall, roadEdge, tunnelEdge, station, stationEdge, mallEdge, lastStandMallEdges;
        /// <summary>
        /// mainLoad loads four textures here, indices 0 to 3, from files named by their index.
        /// </summary>
        public static Texture2D[] buildings;
        /// <summary>
        /// mainLoad loads twelve textures here, indices 0 to 11, from the insideBuildings folder.
        /// </summary>
        public static Texture2D[] houses;
        #endregion

        #region -Menu-
        //credits
        public static Texture2D[] credits;
        //character select
        public static Texture2D[] character;
        //gun shot
        public static Texture2D[] shot;
        #endregion

        #region -InGame-
        //zombies
        public static Dictionary<ZombieType, Texture2D> Zombies;
        //grenades
        public static Dictionary<Item.Name, Texture2D> grenades;
        //items
        public static Texture2D coin, health, ammo;
        //traders
        public static Texture2D traders, traderlight, traderDark;
        //perks
        public static Texture2D perks;
        //menu
        public static Texture2D plainMenu, colorChunk, controls, menuSelector, burn, facebook, twitter, pressStart, pressStartHighlight, pressAnykey, pressAnykeyHighlight;
        //hud
        public static Texture2D dpad, life, tutSplat, hudBackground, items;
        //splaters
        public static Texture2D lifeSplat, itemSplat, smallLifeSplat, comboSplat, contextSplat;
        #region ammo
        public static Texture2D nineMmAmmo, fiveMmAmmo, shotgunAmmo, gasAmmo, defaultAmmo, tinAmmo, flare, nitrogenAmmo, arrowAmmo, energyAmmo, caliberyAmmo;
        #endregion
        #endregion

        #region -Cutscenes-
        //cutscene
        public static Texture2D[] cutScene;
        public static Texture2D logoSubtitle, baracade;
        #region -Last Stand-
        public static Texture2D fwCandle, fwShot, fwFlare, ratL, ratR, streetItems, splat, bigSplat, flames;
        #endregion
        #endregion

        #region -other-
        //screenshot
        public static Texture2D screenshot;
        /// <summary>
        /// Two viewport-sized targets that takeScreenShot swaps; right after a swap, screenshot and
        /// render2 refer to the same target object.
        /// </summary>
        public static RenderTarget2D render, render2;
        //skull status
        public static Texture2D skullStat;

        #endregion
        #region -YellowStuff-
        //character Select
        public static Texture2D characterSelect, characterSelectClosed, selector;
        //shutter door
        public static Texture2D[] doors;
        //Crate
        public static Texture2D[] crate;
        //emily radio
        public static Texture2D emilyRadio;
        //wave banner
        public static Texture2D wave;
        #endregion
        #region -Cursor-
        public static Texture2D arrow;
        public static Texture2D crosshair;
        #endregion
        //ui
        public static Texture2D ui;
        #region -objects-

        //posters
        public static Texture2D[] poster;
        #endregion
        #endregion
        #region -Loaders-
        /// <summary>
        /// Stored by firstLoad; takeScreenShot sets the render target on it.
        /// </summary>
        public static GraphicsDevice device;
        /// <summary>
        /// The ContentManager handed to firstLoad; every load in mainLoad goes through it, so it is
        /// null until firstLoad has run.
        /// </summary>
        static ContentManager Content;
        /// <summary>
        /// Set true when mainLoad finishes, including after a failure, so a true value alone does
        /// not mean every asset was loaded; error has to be checked as well.
        /// </summary>
        public static bool loaded = false;
        /// <summary>
        /// True only while mainLoad is running: mainLoad sets it first and clears it last.
        /// </summary>
        public static bool loading = false;
        /// <summary>
        /// Has to run before mainLoad and before any draw method, because it creates batch and
        /// stores Content. Both render targets are sized from the viewport passed here. It loads
        /// only the splash, effect, font and menu preview textures. A failing load here is not
        /// caught, so it throws to the caller, unlike a failing load in mainLoad.
        /// </summary>
        public static void firstLoad(GraphicsDevice graphicsDevice,ContentManager iContent, Rectangle veiwport)
        {
            // Scale against a 1280-wide reference: 1280 gives 1, 1920 gives 1.5 and 640 gives 0.5.
            // The viewport height plays no part, and the same factor is applied to Y while Z stays
            // 1.
            float scale = veiwport.Width/1280f;
            SpriteScale = Matrix.CreateScale(scale,scale, 1);
            device = graphicsDevice;
            // render and render2 have the same size, so takeScreenShot can swap them without
            // either one drawing at the wrong size.
            render = new RenderTarget2D(device, veiwport.Width, veiwport.Height );
            render2 = new RenderTarget2D(device, veiwport.Width, veiwport.Height);
            batch = new SpriteBatch(graphicsDevice);
            Content = iContent;

            // The splash arrays are fixed size, seven for PC and three for Xbox, and each slot is
            // filled by index below.
            PCsplash = new Texture2D[7];
            XBOXsplash = new Texture2D[3];
            XBOXsplash[0] = Content.Load<Texture2D>("sprites//splash//xbox//splash");
            XBOXsplash[1] = Content.Load<Texture2D>("sprites//splash//xbox//splash2");
            XBOXsplash[2] = Content.Load<Texture2D>("sprites//splash//splash3");
            PCsplash[0] = Content.Load<Texture2D>("sprites//splash//pc//splash");
            PCsplash[1] = Content.Load<Texture2D>("sprites//splash//pc//splash2");
            PCsplash[2] = Content.Load<Texture2D>("sprites//splash//pc//splash3");
            PCsplash[3] = Content.Load<Texture2D>("sprites//splash//pc//splash4");
            PCsplash[4] = Content.Load<Texture2D>("sprites//splash//pc//splash5");
            PCsplash[5] = Content.Load<Texture2D>("sprites//splash//pc//drip");
            PCsplash[6] = Content.Load<Texture2D>("sprites//splash//splash3");

            // color and swirl come from the splash folder and are ready as soon as firstLoad
            // returns.
            color = Content.Load<Texture2D>("sprites//splash//color");
            swirl = Content.Load<Texture2D>("sprites//splash//swirl");

            pixelWipe = Content.Load<Texture2D>("Sprites//Effects//pixelWipe");
            close = Content.Load<Texture2D>("Sprites//Effects//close");

            messageBox = Content.Load<Texture2D>("Sprites//Effects//msgBox");

            messageBox = Content.Load<Texture2D>("Sprites//Effects//msgBox");
            grain = Content.Load<Texture2D>("Sprites//Effects//grain");
            dark = Content.Load<Texture2D>("Sprites//Effects//dark");
            smallCuts = Content.Load<Texture2D>("Sprites//Effects//smallCuts");
            LargeCuts = Content.Load<Texture2D>("Sprites//Effects//largeCuts");
            scratch = Content.Load<Texture2D>("Sprites//Effects//scratch");
            projection = Content.Load<Texture2D>("Sprites//Effects//projection");
            block = Content.Load<Texture2D>("Sprites//Effects//block");


            // Because the font sheets load here, drawText and drawNumber can run as soon as
            // firstLoad returns, before mainLoad has been called.
            letters = Content.Load<Texture2D>("Sprites//Font//letters");
            numbers = Content.Load<Texture2D>("Sprites//Font//numbers");
            borderlessLetters = Content.Load<Texture2D>("Sprites//Font//borderlessLetters");
            borderlessNumbers = Content.Load<Texture2D>("Sprites//Font//borderlessNumbers");
            // The save cue and the menu preview textures are likewise available before mainLoad.
            saveCue = Content.Load<Texture2D>("Sprites//Effects//cueMark");
            preview = Content.Load<Texture2D>("Sprites//Menu//Preview");
            previewLinks = Content.Load<Texture2D>("Sprites//Menu//previewLinks");

        }
        /// <summary>
        /// Loads every remaining asset through the Content stored by firstLoad. No exception leaves
        /// this method: the first one thrown is stored in error and every load after it is skipped,
        /// so those fields keep their earlier values (null on a first call). If firstLoad has not
        /// run, Content is null and the first Content.Load throws NullReferenceException, which is
        /// stored in error the same way.
        /// </summary>
        public static void mainLoad()
        {
            // The flags and error are reset before the try, so an error left over from an earlier
            // call is cleared when a new attempt starts.
            loading = true;
            loaded = false;
            error = null;
            try
            {
                // The dictionaries and dpad arrays are created anew on each call, so the Add calls
                // below cannot hit a duplicate key from an earlier mainLoad; Dictionary.Add would
                // throw ArgumentException on one.
                Zombies = new Dictionary<ZombieType, Texture2D>();
                grenades = new Dictionary<Item.Name, Texture2D>();
                thirdPartyButtons = new Dictionary<int, Texture2D>();
                psxButtons = new Dictionary<int, Texture2D>();
                thirdPartyDpad = new Texture2D[4];
                psxDpad = new Texture2D[4];
                //controllers
                keySheet = Content.Load<Texture2D>("Sprites//buttons//keys");
                // The sheet data is given an xml file path joined onto Content.RootDirectory
                // rather than going through Content.Load; it pairs with keySheet, loaded just
                // above.
                keySheetData = new SpriteSheet(Content.RootDirectory + "//Sprites//buttons//keys.xml");
                xboxButtons = new Dictionary<Buttons, Texture2D>();
                // Each Buttons value is added exactly once; a second Add for the same button would
                // throw and end the rest of mainLoad through the catch.
                xboxButtons.Add(Buttons.A, Content.Load<Texture2D>("Sprites//buttons//360Buttons//a"));
                xboxButtons.Add(Buttons.B, Content.Load<Texture2D>("Sprites//buttons//360Buttons//B"));
                xboxButtons.Add(Buttons.X, Content.Load<Texture2D>("Sprites//buttons//360Buttons//X"));
                xboxButtons.Add(Buttons.Y, Content.Load<Texture2D>("Sprites//buttons//360Buttons//Y"));
                xboxButtons.Add(Buttons.Back, Content.Load<Texture2D>("Sprites//buttons//360Buttons//back"));
                xboxButtons.Add(Buttons.Start, Content.Load<Texture2D>("Sprites//buttons//360Buttons//start"));
                xboxButtons.Add(Buttons.DpadDown, Content.Load<Texture2D>("Sprites//buttons//360Buttons//down"));
                xboxButtons.Add(Buttons.DpadLeft, Content.Load<Texture2D>("Sprites//buttons//360Buttons//left"));
                xboxButtons.Add(Buttons.DpadRight, Content.Load<Texture2D>("Sprites//buttons//360Buttons//right"));
                xboxButtons.Add(Buttons.DpadUp, Content.Load<Texture2D>("Sprites//buttons//360Buttons//up"));
                xboxButtons.Add(Buttons.LB, Content.Load<Texture2D>("Sprites//buttons//360Buttons//leftBumper"));
                xboxButtons.Add(Buttons.LeftClick, Content.Load<Texture2D>("Sprites//buttons//360Buttons//leftStick"));
                xboxButtons.Add(Buttons.LeftTrigger, Content.Load<Texture2D>("Sprites//buttons//360Buttons//leftTrigger"));
                xboxButtons.Add(Buttons.RB, Content.Load<Texture2D>("Sprites//buttons//360Buttons//rightBumper"));
                xboxButtons.Add(Buttons.RightClick, Content.Load<Texture2D>("Sprites//buttons//360Buttons//rightStick"));
                xboxButtons.Add(Buttons.RightTrigger, Content.Load<Texture2D>("Sprites//buttons//360Buttons//rightTrigger"));

                // Keys run 0 to 18 while file names run 1 to 19, so thirdPartyButtons[0] comes
                // from file 1 and thirdPartyButtons[18] from file 19.
                for (int i = 0; i < 19; i++)
                {
                    thirdPartyButtons.Add(i, Content.Load<Texture2D>("Sprites//buttons//3rdPartyButtons//" + (i + 1)));
                }
                // Unlike the loop above, these keys and file names match, 0 to 12.
                for (int i = 0; i < 13; i++)
                {
                    psxButtons.Add(i, Content.Load<Texture2D>("Sprites//buttons//psxButtons//" + i));
                }
                pcarrow = Content.Load<Texture2D>("Sprites//buttons//pcArrow");
                // Both dpad loops fill indices 0 to 3 from the files named 0 to 3 in their
                // folders.
                for (int i = 0; i < 4; i++)
                {
                    psxDpad[i] = Content.Load<Texture2D>("Sprites//buttons//psxButtons//dpad//" + i);
                }

                for (int i = 0; i < 4; i++)
                {
                    thirdPartyDpad[i] = Content.Load<Texture2D>("Sprites//buttons//3rdPartyButtons//dpad//" + i);
                }
                //cutscene
                int cutsceneSize = 39;
                // Frames 0 to 38 are loaded from files named by their index, so the array length
                // and the numbered files have to stay in step with cutsceneSize.
                cutScene = new Texture2D[cutsceneSize];
                for (int i = 0; i < cutsceneSize; i++)
                {
                    cutScene[i] = Content.Load<Texture2D>("sprites//CutScene//" + i);
                }
                logoSubtitle = Content.Load<Texture2D>("sprites//CutScene//logoSubtitle");
                baracade = Content.Load<Texture2D>("sprites//CutScene//baracade");
                //city
                station = Content.Load<Texture2D>("sprites//InGame//City//station");
                // Each city area is loaded with a matching edges texture; lastStandMall is the one
                // pair loaded edges-first.
                stationEdge = Content.Load<Texture2D>("sprites//InGame//City//stationEdges");
                road = Content.Load<Texture2D>("sprites//InGame//City//road");
                roadEdge = Content.Load<Texture2D>("sprites//InGame//City//roadEdges");
                tunnel = Content.Load<Texture2D>("sprites//InGame//City//tunnel");
                tunnelEdge = Content.Load<Texture2D>("sprites//InGame//City//tunnelEdges");
                mall = Content.Load<Texture2D>("sprites//InGame//City//mall");
                mallEdge = Content.Load<Texture2D>("sprites//InGame//City//mallEdges");
                lastStandMallEdges = Content.Load<Texture2D>("sprites//InGame//City//lastStandMallEdges");
                lastStandMall = Content.Load<Texture2D>("sprites//InGame//City//laststandMall");


                // Three sky backdrops, for day, night and dawn, are loaded side by side.
                cityDay = Content.Load<Texture2D>("sprites//InGame//City//cityDay");
                cityNight = Content.Load<Texture2D>("sprites//InGame//City//cityNight");
                cityDawn = Content.Load<Texture2D>("sprites//InGame//City//cityDawn");

                backBuildings = Content.Load<Texture2D>("sprites//InGame//City//backBuildings");

                // Four building textures are assigned by hand rather than in a loop, indices 0 to
                // 3.
                buildings = new Texture2D[4];
                buildings[0] = Content.Load<Texture2D>("Sprites//InGame//City//Buildings//0");
                buildings[1] = Content.Load<Texture2D>("Sprites//InGame//City//Buildings//1");
                buildings[2] = Content.Load<Texture2D>("Sprites//InGame//City//Buildings//2");
                buildings[3] = Content.Load<Texture2D>("Sprites//InGame//City//Buildings//3");



                //character select
                character = new Texture2D[10];
                // Ten entries, loaded from character0 to character9.
                for (int i = 0; i < 10; i++)
                {
                    character[i] = Content.Load<Texture2D>("Sprites//InGame//Character//character" + i);
                }
                //guns
                int shotSize = 17;
                // Seventeen frames, loaded from files 0 to 16.
                shot = new Texture2D[shotSize];
                for (int i = 0; i < shotSize; i++)
                {
                    shot[i] = Content.Load<Texture2D>("Sprites//InGame//GunShots//" + i);
                }

                //food
                stall = Content.Load<Texture2D>("Sprites//Refreshments//stall");
                // The refreshment textures come from one folder; the skip texture is stored in
                // intermissionSkip.
                hotdog = Content.Load<Texture2D>("Sprites//Refreshments//hotdog");
                pizza = Content.Load<Texture2D>("Sprites//Refreshments//pizza");
                sandwich = Content.Load<Texture2D>("Sprites//Refreshments//sandwich");
                intermission = Content.Load<Texture2D>("Sprites//Refreshments//intermission");
                intermissionSkip = Content.Load<Texture2D>("Sprites//Refreshments//skip");
                back = Content.Load<Texture2D>("Sprites//Refreshments//back");

                //menu
                colorChunk = Content.Load<Texture2D>("sprites//Menu//colorChunk");
                // Menu textures are loaded from both "sprites//Menu" and "sprites//menu" spellings
                // of the folder.
                plainMenu = Content.Load<Texture2D>("sprites//Menu//plain");
                controls = Content.Load<Texture2D>("sprites//Menu//controls");
                menuSelector = Content.Load<Texture2D>("sprites//Menu//selected");
                burn = Content.Load<Texture2D>("sprites//Menu//burn");
                facebook = Content.Load<Texture2D>("sprites//Menu//facebook");
                twitter = Content.Load<Texture2D>("sprites//Menu//twitter");
                pressStart = Content.Load<Texture2D>("sprites//menu//pressStart");
                pressStartHighlight = Content.Load<Texture2D>("sprites//menu//pressStartHighlight");
                pressAnykey = Content.Load<Texture2D>("sprites//menu//pressAnykey");
                pressAnykeyHighlight = Content.Load<Texture2D>("sprites//menu//pressAnykeyHighlight");
                //zombies
                string lighting = "Zombies";
                // Option.config.lighting is read once per call. The folder it picks, Zombies or
                // NoLightingZombies, supplies every texture added to Zombies below, so those
                // textures match the value the option had when mainLoad ran.
                if (!Option.config.lighting)
                {
                    lighting = "NoLightingZombies";
                }
                // Each ZombieType gets one texture. The path is the lighting folder plus a file
                // name, with player zombies and bosses kept in subfolders under it.
                Zombies.Add(ZombieType.normal, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/normal"));
                Zombies.Add(ZombieType.army, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/army"));
                Zombies.Add(ZombieType.armySpitter, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/armySpitter"));

                Zombies.Add(ZombieType.butcher, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/butcher"));
                Zombies.Add(ZombieType.speedButcher, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/speedButcher"));

                Zombies.Add(ZombieType.fed, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/fed"));
                Zombies.Add(ZombieType.runner, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/runner"));
                Zombies.Add(ZombieType.screamer, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/screamer"));
                Zombies.Add(ZombieType.spitter, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/spitter"));
                Zombies.Add(ZombieType.decayed, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/decayed"));
                Zombies.Add(ZombieType.fresh, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/fresh"));
                Zombies.Add(ZombieType.survivor, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/survivor"));
                Zombies.Add(ZombieType.venus, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/venus"));
                Zombies.Add(ZombieType.streetWalker, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/streetWalker"));
                Zombies.Add(ZombieType.R, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/R"));
                Zombies.Add(ZombieType.boarder, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/boarder"));
                Zombies.Add(ZombieType.mama, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/mama"));
                Zombies.Add(ZombieType.catalyst, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/catalyst"));
                Zombies.Add(ZombieType.lickerMutant, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/lickerMutant"));
                Zombies.Add(ZombieType.hound, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/hound"));
                Zombies.Add(ZombieType.brute, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/brute"));
                Zombies.Add(ZombieType.cracker, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/cracker"));
                Zombies.Add(ZombieType.protecterMutant, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/protecterMutant"));
                Zombies.Add(ZombieType.hunter, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/hunter"));

                // character1 to character10 map to charzom1 to charzom10 in the player zombies
                // subfolder.
                Zombies.Add(ZombieType.character1, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/player zombies/charzom1"));
                Zombies.Add(ZombieType.character2, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/player zombies/charzom2"));
                Zombies.Add(ZombieType.character3, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/player zombies/charzom3"));
                Zombies.Add(ZombieType.character4, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/player zombies/charzom4"));
                Zombies.Add(ZombieType.character5, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/player zombies/charzom5"));
                Zombies.Add(ZombieType.character6, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/player zombies/charzom6"));
                Zombies.Add(ZombieType.character7, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/player zombies/charzom7"));
                Zombies.Add(ZombieType.character8, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/player zombies/charzom8"));
                Zombies.Add(ZombieType.character9, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/player zombies/charzom9"));
                Zombies.Add(ZombieType.character10, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/player zombies/charzom10"));

                // The boss textures come from the Bosses subfolder under the same lighting folder.
                Zombies.Add(ZombieType.armyButcher, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/Bosses/armyButcher"));
                Zombies.Add(ZombieType.boneJob, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/Bosses/boneJob"));
                Zombies.Add(ZombieType.crispy, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/Bosses/crispy"));
                Zombies.Add(ZombieType.culu, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/Bosses/culu"));
                Zombies.Add(ZombieType.flayer, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/Bosses/flayer"));
                Zombies.Add(ZombieType.ted, Content.Load<Texture2D>("Sprites//InGame//" + lighting + "/Bosses/ted"));
                //grenades
                grenades.Add(Item.Name.grenade, Content.Load<Texture2D>("Sprites//InGame//grenades/grenade"));
                // grenades is keyed by Item.Name; shockGrenades and freezeGrenades map to the
                // singular file names shockGrenade and freezeGrenade.
                grenades.Add(Item.Name.flare, Content.Load<Texture2D>("Sprites//InGame//grenades/flare"));
                grenades.Add(Item.Name.fragGrenade, Content.Load<Texture2D>("Sprites//InGame//grenades/fragGrenade"));
                grenades.Add(Item.Name.incendiaryGrenade, Content.Load<Texture2D>("Sprites//InGame//grenades/incendiaryGrenade"));
                grenades.Add(Item.Name.tankGrenade, Content.Load<Texture2D>("Sprites//InGame//grenades/tankGrenade"));
                grenades.Add(Item.Name.dynamite, Content.Load<Texture2D>("Sprites//InGame//grenades/dynamite"));
                grenades.Add(Item.Name.pipebomb, Content.Load<Texture2D>("Sprites//InGame//grenades/pipebomb"));
                grenades.Add(Item.Name.holyhandgrenade, Content.Load<Texture2D>("Sprites//InGame//grenades/holyhandgrenade"));
                grenades.Add(Item.Name.molotov, Content.Load<Texture2D>("Sprites//InGame//grenades/molotov"));
                grenades.Add(Item.Name.shockGrenades, Content.Load<Texture2D>("Sprites//InGame//grenades/shockGrenade"));
                grenades.Add(Item.Name.freezeGrenades, Content.Load<Texture2D>("Sprites//InGame//grenades/freezeGrenade"));

                //hud
                dpad = Content.Load<Texture2D>("sprites//InGame//Hud//dpad");
                // The HUD textures load before the splatter and ammo icons that sit in its
                // subfolders.
                hudBackground = Content.Load<Texture2D>("sprites//InGame//Hud//background");
                life = Content.Load<Texture2D>("sprites//InGame//Hud//life");
                items = Content.Load<Texture2D>("sprites//InGame//Hud//items");
                //spaters
                lifeSplat = Content.Load<Texture2D>("sprites//InGame//Hud//splat//lifeSplat");
                smallLifeSplat = Content.Load<Texture2D>("sprites//InGame//Hud//splat//smallLifeSplat");
                itemSplat = Content.Load<Texture2D>("sprites//InGame//Hud//splat//itemSplat");
                comboSplat = Content.Load<Texture2D>("sprites//InGame//Hud//splat//comboSplat");
                contextSplat = Content.Load<Texture2D>("sprites//InGame//Hud//splat//contextSplat");
                tutSplat = Content.Load<Texture2D>("sprites//InGame//Hud//splat//tutblood");

                //ammo
                nineMmAmmo = Content.Load<Texture2D>("sprites//InGame//Hud//ammo//9mm");
                // Ammo icons are separate fields rather than a dictionary, so each new ammo type
                // needs its own field and line here.
                fiveMmAmmo = Content.Load<Texture2D>("sprites//InGame//Hud//ammo//5mm");
                shotgunAmmo = Content.Load<Texture2D>("sprites//InGame//Hud//ammo//shotgun");
                gasAmmo = Content.Load<Texture2D>("sprites//InGame//Hud//ammo//gas");
                defaultAmmo = Content.Load<Texture2D>("sprites//InGame//Hud//ammo//default");
                tinAmmo = Content.Load<Texture2D>("sprites//InGame//Hud//ammo//tin");
                flare = Content.Load<Texture2D>("sprites//InGame//Hud//ammo//flare");
                nitrogenAmmo = Content.Load<Texture2D>("sprites//InGame//Hud//ammo//nitrogen");
                arrowAmmo = Content.Load<Texture2D>("sprites//InGame//Hud//ammo//arrows");
                energyAmmo = Content.Load<Texture2D>("sprites//InGame//Hud//ammo//energy");
                caliberyAmmo = Content.Load<Texture2D>("sprites//InGame//Hud//ammo//caliber");


                //houses
                int housesSize = 12;
                // Twelve interior textures, loaded from files 0 to 11.
                houses = new Texture2D[housesSize];
                for (int i = 0; i < housesSize; i++)
                {
                    houses[i] = Content.Load<Texture2D>("sprites//InGame//insideBuildings//" + i);
                }



                // Ten credit pages, loaded from files 0 to 9.
                credits = new Texture2D[10];
                for (int i = 0; i < 10; i++)
                {
                    credits[i] = Content.Load<Texture2D>("sprites//Credits//" + i);
                }

                //cursor
                arrow = Content.Load<Texture2D>("sprites//cursor//arrow");
                crosshair = Content.Load<Texture2D>("sprites//cursor//crosshair");

                // Last-stand street objects, such as fireworks, rats, splats and flames, load from
                // the Objects folder.
                fwCandle = Content.Load<Texture2D>("sprites//InGame//Objects//fwCandle");
                fwShot = Content.Load<Texture2D>("sprites//InGame//Objects//fwShot");
                fwFlare = Content.Load<Texture2D>("sprites//InGame//Objects//fwFlare");
                ratL = Content.Load<Texture2D>("sprites//InGame//Objects//ratL");
                ratR = Content.Load<Texture2D>("sprites//InGame//Objects//ratR");
                splat = Content.Load<Texture2D>("sprites//InGame//Objects//splats");
                bigSplat = Content.Load<Texture2D>("sprites//InGame//Objects//bigSplats");
                streetItems = Content.Load<Texture2D>("sprites//InGame//Objects//streetItems");
                flames = Content.Load<Texture2D>("sprites//InGame//Objects//flames");
                //traders
                traderDark = Content.Load<Texture2D>("sprites//InGame//Traders//trader dark");
                // The trader textures and the perks sheet share the Traders folder.
                traderlight = Content.Load<Texture2D>("sprites//InGame//Traders//trader light");
                traders = Content.Load<Texture2D>("sprites//InGame//Traders//traders");
                perks = Content.Load<Texture2D>("sprites//InGame//Traders//perks");

                //items
                coin = Content.Load<Texture2D>("sprites//InGame//items//coin");
                health = Content.Load<Texture2D>("sprites//InGame//items//health");
                ammo = Content.Load<Texture2D>("sprites//InGame//items//ammo");

                //exsplosion
                exsplosion = new Texture2D[3];
                // Three blast frames for explosions, indices 0 to 2.
                exsplosion[0] = Content.Load<Texture2D>("sprites//InGame//grenades//blast//0");
                exsplosion[1] = Content.Load<Texture2D>("sprites//InGame//grenades//blast//1");
                exsplosion[2] = Content.Load<Texture2D>("sprites//InGame//grenades//blast//2");

                //extra effects
                fire = Content.Load<Texture2D>("sprites//InGame//Other//fire");
                // The extra effect textures all load from the Other folder.
                fire2 = Content.Load<Texture2D>("sprites//InGame//Other//fire2");
                shock = Content.Load<Texture2D>("sprites//InGame//Other//shock");
                ice = Content.Load<Texture2D>("sprites//InGame//Other//ice");
                shock2 = Content.Load<Texture2D>("sprites//InGame//Other//shock2");
                changeBlood = Content.Load<Texture2D>("sprites//InGame//Other//changeBlood");
                rain = Content.Load<Texture2D>("sprites//InGame//Other//rain");
                pad = Content.Load<Texture2D>("sprites//InGame//Other//pad");

                //posters
                poster = new Texture2D[3];
                // Three poster textures, indices 0 to 2.
                poster[0] = Content.Load<Texture2D>("sprites//Posters//0");
                poster[1] = Content.Load<Texture2D>("sprites//Posters//1");
                poster[2] = Content.Load<Texture2D>("sprites//Posters//2");



                // ui loads as a single texture from the sprites root.
                ui = Content.Load<Texture2D>("sprites//ui");

                //shaders
                eyesGlow = Content.Load<Effect>("Effects//eyes");
                fireGlow = Content.Load<Effect>("Effects//fire");
                shockGlow = Content.Load<Effect>("Effects//shock");
                blackAndWhite = Content.Load<Effect>("Effects//blackAndWhite");
                // Step sizes for the shock shader's sample offsets: uPerMS is the horizontal unit
                // and vPerMS the vertical one. Both are fixed literals and are not derived from
                // the viewport or any texture size.
                float uPerMS = 0.00390625f;
                float vPerMS = 0.00694444f;

                // The offset array is written into shockGlow once per mainLoad call, right after
                // the effect is loaded.
                EffectParameter offsets = shockGlow.Parameters["SampleOffsets"];

                // Twelve offsets: first the eight neighbors one step away, going clockwise from
                // straight up (0, -v) to up-left (-u, -v), then four points two steps out along
                // the axes, in the order down, up, left, right.
                offsets.SetValue(new Vector2[]
     {
            new Vector2(0f, -vPerMS),
            new Vector2( uPerMS ,-vPerMS ),
            new Vector2( uPerMS ,  0f  ),
            new Vector2( uPerMS , vPerMS ),
            new Vector2( 0f , vPerMS),
            new Vector2(-uPerMS, vPerMS),
            new Vector2(-uPerMS,0f),
            new Vector2(-uPerMS,-vPerMS),
            new Vector2(0f,vPerMS*2),
            new Vector2(0f,-vPerMS*2),
            new Vector2(-uPerMS*2,0f),
            new Vector2(uPerMS*2,0)
     });

                //achievements
                skullStat = Content.Load<Texture2D>("sprites//Achievements//skullStat");
                // The unlocked and locked achievement sheets are loaded together so both are
                // present whenever AchievementSheetData is.
                AchievementSheet = Content.Load<Texture2D>("sprites//Achievements//Achievements");
                LockedAchievementSheet = Content.Load<Texture2D>("sprites//Achievements//LockedAchievements");
                // Like keySheetData, this is given an xml path joined onto Content.RootDirectory
                // instead of going through Content.Load.
                AchievementSheetData = new SpriteSheet(Content.RootDirectory + "//Sprites//Achievements//Achievements.xml");

                //last stand
                wave = Content.Load<Texture2D>("sprites//Last Stand//wave");

                // Character-select, door, crate and radio textures share one folder; doors and
                // crate each hold two frames, indices 0 and 1.
                characterSelect = Content.Load<Texture2D>("sprites//The Solution//charSelect");
                characterSelectClosed = Content.Load<Texture2D>("sprites//The Solution//charSelectClosed");
                selector = Content.Load<Texture2D>("sprites//The Solution//selector");
                doors = new Texture2D[2];
                doors[0] = Content.Load<Texture2D>("sprites//The Solution//doors0");
                doors[1] = Content.Load<Texture2D>("sprites//The Solution//doors1");
                crate = new Texture2D[2];
                crate[0] = Content.Load<Texture2D>("sprites//The Solution//crate0");
                crate[1] = Content.Load<Texture2D>("sprites//The Solution//crate1");
                emilyRadio = Content.Load<Texture2D>("sprites//The Solution//emilyRadio");
            }
            catch (Exception e)
            {
                // Any loads after the failing line are skipped; the exception is kept in error for
                // the caller instead of being rethrown.
                error = e;
            }
            // Reached both on success and after a caught failure, so loaded only means that
            // mainLoad has finished.
            loaded = true;
            loading = false;
        }
        #endregion

        /// <summary>
        /// Has to be called while batch is between Begin and End, because it calls End first;
        /// SpriteBatch.End throws InvalidOperationException if no Begin is pending.
        /// </summary>
        public static void takeScreenShot()
        {
            batch.End();
            // screenshot takes a reference to the current render target object; no pixels are
            // copied. It holds the frame only if the drawing so far went into render.
            screenshot = render;
            // Swap example: with render = A and render2 = B, the call leaves screenshot = A,
            // render2 = A and render = B. Later frames draw into B, so A keeps the captured image
            // until the next call swaps it back into use.
            RenderTarget2D temp = render2;
            render2 = render;
            render = temp;
            // The device is pointed at the new render before the batch restarts, so later draws
            // land in the target that was not captured.
            device.SetRenderTarget(render);
            // The batch restarts with Immediate sorting, alpha blending, point sampling, no
            // culling and the SpriteScale transform, so callers can keep drawing after the call
            // without a Begin of their own.
            batch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone, null, SpriteScale);


        }


        /// <summary>
        /// The overload chain fills in defaults: scale textSize (4), white, left justification and
        /// the bordered numbers sheet.
        /// </summary>
        public static void drawNumber(Vector2 pos, string number) { drawNumber(pos, number, textSize); }
        public static void drawNumber(Vector2 pos, string number, float scale) { drawNumber(pos, number, scale, Color.White); }
        public static void drawNumber(Vector2 pos, string number, float scale, Color color) { drawNumber(pos, number, scale, color, false); }
        public static void drawNumber(Vector2 pos, string number, float scale, Color color, bool centered)
        {
            // true maps to Justification.centered and false to left; right justification is
            // reachable only through the overloads that take a Justification.
            if (centered)
            {
                drawNumber(pos, number, scale, color, Justification.centered);
            }
            else { drawNumber(pos, number, scale, color, Justification.left); }
        }
        public static void drawNumber(Vector2 pos, string number, float scale, Color color, Justification justification)
        {
            drawNumber(pos, number, scale, color, justification, true);

        }
        /// <summary>
        /// Draws only digits and '-'; any other character leaves a blank one-glyph gap. Cells on
        /// the number sheet are 8 by 12 and run 1 to 9, then 0, then '-', so '1' is at x 0, '9' at
        /// x 64, '0' at 72 and '-' at 80. Example: "-12" draws the cells at 80, 0 and 8.
        /// </summary>
        public static void drawNumber(Vector2 pos, string number, float scale, Color color, Justification justification, bool border)
        {
            // border picks the outlined sheet, and false picks borderlessNumbers; both sheets are
            // read with the same cell layout.
            Texture2D sprite= border ? numbers : borderlessNumbers;
            int width = 0;
            char ch;
            // Justification shifts the start by the full string width, length * 8 * scale, or by
            // half of it. Example: "123" at scale 4 is 96 wide, so centered moves pos.X left by 48
            // and right moves it left by 96.
            switch (justification)
            {
                case Justification.centered:
                    pos.X -= (number.Length * (8) * scale) / 2.0f;
                    break;
                case Justification.right:
                    pos.X -= (number.Length * 8 * scale);
                    break;
                default:
                    break;
            }
            // width adds each glyph's advance truncated to whole pixels: scale 4 gives 32 per
            // glyph and scale 1.3 gives 10.
            for (int i = 0; i < number.Length; i++)
            {
                ch = number[i];
                switch (ch)
                {
                    case '1':
                        batch.Draw(sprite, new Vector2(pos.X + width, pos.Y), new Rectangle(0, 0, 8, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * 8);
                        break;
                    case '2':
                        batch.Draw(sprite, new Vector2(pos.X + width, pos.Y), new Rectangle(8, 0, 8, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * 8);
                        break;
                    case '3':
                        batch.Draw(sprite, new Vector2(pos.X + width, pos.Y), new Rectangle(16, 0, 8, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * 8);
                        break;
                    case '4':
                        batch.Draw(sprite, new Vector2(pos.X + width, pos.Y), new Rectangle(24, 0, 8, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * 8);
                        break;
                    case '5':
                        batch.Draw(sprite, new Vector2(pos.X + width, pos.Y), new Rectangle(32, 0, 8, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * 8);
                        break;
                    case '6':
                        batch.Draw(sprite, new Vector2(pos.X + width, pos.Y), new Rectangle(40, 0, 8, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * 8);
                        break;
                    case '7':
                        batch.Draw(sprite, new Vector2(pos.X + width, pos.Y), new Rectangle(48, 0, 8, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * 8);
                        break;
                    case '8':
                        batch.Draw(sprite, new Vector2(pos.X + width, pos.Y), new Rectangle(56, 0, 8, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * 8);
                        break;
                    case '9':
                        batch.Draw(sprite, new Vector2(pos.X + width, pos.Y), new Rectangle(64, 0, 8, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * 8);
                        break;
                    case '0':
                        batch.Draw(sprite, new Vector2(pos.X + width, pos.Y), new Rectangle(72, 0, 8, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * 8);
                        break;
                    case '-':
                        batch.Draw(sprite, new Vector2(pos.X + width, pos.Y), new Rectangle(80, 0, 8, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * 8);
                        break;
                    // An unlisted character still advances by one glyph, so the characters after
                    // it stay where the length-based justification expects them.
                    default:
                        width += (int)(scale * 8);
                        break;

                }
            }
        }

        /// <summary>
        /// Builds a box from the messageBox texture: 15 by 15 corners use the whole texture, and
        /// the edges and center are stretched from one-pixel strips of it. Width and Height need to
        /// be at least 30 so the stretched pieces, sized Width - 30 and Height - 30, are not
        /// negative. Example: Rectangle(100, 50, 200, 120) gives a top edge at x 115 that is 170
        /// wide and a 170 by 90 center at (115, 65).
        /// </summary>
        public static void drawMsgbox(Rectangle size)
        {
            //draw corners
            batch.Draw(messageBox, new Rectangle(size.X, size.Y, (15), (15)), null, Color.White, 0, new Vector2(), SpriteEffects.None, 0);
            // The top edge stretches the 1 by 3 strip at (2, 0) across the width; the bottom edge
            // further down reuses that strip flipped vertically.
            batch.Draw(messageBox, new Rectangle(size.X + 15, size.Y, (size.Width - 30), (15)), new Rectangle(2, 0, 1, 3), Color.White, 0, new Vector2(), SpriteEffects.None, 0);
            // The right-hand pieces are mirrored copies of the left ones, drawn with
            // FlipHorizontally and origin (2, 0), and placed 5 pixels in from the right edge
            // rather than 15.
            batch.Draw(messageBox, new Rectangle((size.X + size.Width) - 5, size.Y, (15), (15)), null, Color.White, 0, new Vector2(2, 0), SpriteEffects.FlipHorizontally, 0);

            // The side edges stretch the 3 by 1 strip at (0, 2) down the height between the
            // corners.
            batch.Draw(messageBox, new Rectangle(size.X, size.Y + 15, (15), (size.Height - 30)), new Rectangle(0, 2, 3, 1), Color.White, 0, new Vector2(), SpriteEffects.None, 0);
            // The center fills the interior from the single pixel at (2, 2).
            batch.Draw(messageBox, new Rectangle(size.X + 15, size.Y + 15, (size.Width - 30), (size.Height - 30)), new Rectangle(2, 2, 1, 1), Color.White, 0, new Vector2(), SpriteEffects.None, 0);
            batch.Draw(messageBox, new Rectangle((size.X + size.Width) - 5, size.Y + 15, (15), (size.Height - 30)), new Rectangle(0, 2, 3, 1), Color.White, 0, new Vector2(2, 0), SpriteEffects.FlipHorizontally, 0);

            // The bottom-left corner is the top-left corner flipped vertically and placed 15
            // pixels above the bottom edge.
            batch.Draw(messageBox, new Rectangle(size.X, (size.Y + size.Height) - 15, (15), (15)), null, Color.White, 0, new Vector2(), SpriteEffects.FlipVertically, 0);
            batch.Draw(messageBox, new Rectangle(size.X + 15, (size.Y + size.Height) - 15, (size.Width - 30), (15)), new Rectangle(2, 0, 1, 3), Color.White, 0, new Vector2(), SpriteEffects.FlipVertically, 0);
            // The bottom-right corner is the only piece that is rotated, by 180 degrees about
            // origin (2, 0). Its destination sits on the box's bottom edge, and the rotation
            // carries the drawn image up and to the left into the corner.
            batch.Draw(messageBox, new Rectangle((size.X + size.Width) - 10, (size.Y + size.Height), (15), (15)), null, Color.White, MathHelper.ToRadians(180), new Vector2(2, 0), SpriteEffects.None, 0);
        }

        /// <summary>
        /// Same layout and size rules as drawMsgbox(Rectangle), with every piece tinted by color
        /// instead of white.
        /// </summary>
        public static void drawMsgbox(Rectangle size, Color color)
        {
            //draw corners
            batch.Draw(messageBox, new Rectangle(size.X, size.Y, (15), (15)), null, color, 0, new Vector2(), SpriteEffects.None, 0);
            batch.Draw(messageBox, new Rectangle(size.X + 15, size.Y, (size.Width - 30), (15)), new Rectangle(2, 0, 1, 3), color, 0, new Vector2(), SpriteEffects.None, 0);
            batch.Draw(messageBox, new Rectangle((size.X + size.Width) - 5, size.Y, (15), (15)), null, color, 0, new Vector2(2, 0), SpriteEffects.FlipHorizontally, 0);

            batch.Draw(messageBox, new Rectangle(size.X, size.Y + 15, (15), (size.Height - 30)), new Rectangle(0, 2, 3, 1), color, 0, new Vector2(), SpriteEffects.None, 0);
            batch.Draw(messageBox, new Rectangle(size.X + 15, size.Y + 15, (size.Width - 30), (size.Height - 30)), new Rectangle(2, 2, 1, 1), color, 0, new Vector2(), SpriteEffects.None, 0);
            batch.Draw(messageBox, new Rectangle((size.X + size.Width) - 5, size.Y + 15, (15), (size.Height - 30)), new Rectangle(0, 2, 3, 1), color, 0, new Vector2(2, 0), SpriteEffects.FlipHorizontally, 0);

            batch.Draw(messageBox, new Rectangle(size.X, (size.Y + size.Height) - 15, (15), (15)), null, color, 0, new Vector2(), SpriteEffects.FlipVertically, 0);
            batch.Draw(messageBox, new Rectangle(size.X + 15, (size.Y + size.Height) - 15, (size.Width - 30), (15)), new Rectangle(2, 0, 1, 3), color, 0, new Vector2(), SpriteEffects.FlipVertically, 0);
            batch.Draw(messageBox, new Rectangle((size.X + size.Width) - 10, (size.Y + size.Height), (15), (15)), null, color, MathHelper.ToRadians(180), new Vector2(2, 0), SpriteEffects.None, 0);
        }

        /// <summary>
        /// The same defaults as drawNumber: scale textSize, white, left justification and bordered
        /// sheets.
        /// </summary>
        public static void drawText(Vector2 pos, string text) { drawText(pos, text, textSize); }
        public static void drawText(Vector2 pos, string text, float scale) { drawText(pos, text, scale, Color.White); }
        public static void drawText(Vector2 pos, string text, float scale, Color color) { drawText(pos, text, scale, color, false); }
        public static void drawText(Vector2 pos, string text, float scale, Color color, bool centered)
        {
            if (centered)
            {
                drawText(pos, text, scale, color, Justification.centered);
            }
            else { drawText(pos, text, scale, color, Justification.left); }
        }
        public static void drawText(Vector2 pos, string text, float scale, Color color, Justification justification)
        {
            drawText(pos, text, scale, color, justification, true);

        }
        /// <summary>
        /// Letters match in either case and come from 9 by 12 cells spaced 9 apart, A at x 0
        /// through Z at x 225. Each letter still advances only 8 * scale, so its ninth column
        /// overlaps the next glyph. Digits and '-' come from the number sheet with the same cells
        /// as drawNumber, and a space advances without drawing.
        /// </summary>
        public static void drawText(Vector2 pos, string text, float scale, Color color, Justification justification, bool border)
        {
            // border picks between the outlined and borderless sheets for letters and digits
            // together, so one call never mixes the two styles.
            Texture2D font = border ? letters : borderlessLetters;
            Texture2D number = border ? numbers : borderlessNumbers;
            int width = 0;
            char ch;
            int charWidth;
            // The offset counts every character as 8 wide, matching the advance used in the loop,
            // so the centered and right cases line up with what is drawn.
            switch (justification)
            {
                case Justification.centered:
                    pos.X -= (text.Length * (8) * scale) / 2.0f;
                    break;
                case Justification.right:
                    pos.X -= (text.Length * 8 * scale);
                    break;
                default:
                    break;
            }
            for (int i = 0; i < text.Length; i++)
            {
                ch = text[i];
                // charWidth is reset to 8 for each character, and the cases that do not use it add
                // the same 8, so every glyph advances equally.
                charWidth = 8;
                switch (ch)
                {
                    case ' ':
                        width += (int)(scale * charWidth);
                        break;
                    case 'A':
                    case 'a':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(0, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case 'B':
                    case 'b':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(9, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case 'C':
                    case 'c':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(18, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case 'D':
                    case 'd':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(27, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case 'E':
                    case 'e':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(36, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case 'F':
                    case 'f':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(45, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case 'G':
                    case 'g':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(54, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case 'H':
                    case 'h':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(63, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case 'I':
                    case 'i':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(72, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case 'J':
                    case 'j':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(81, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case 'K':
                    case 'k':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(90, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case 'L':
                    case 'l':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(99, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case 'M':
                    case 'm':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(108, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case 'N':
                    case 'n':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(117, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case 'O':
                    case 'o':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(126, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case 'P':
                    case 'p':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(135, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case 'Q':
                    case 'q':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(144, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case 'R':
                    case 'r':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(153, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case 'S':
                    case 's':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(162, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case 'T':
                    case 't':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(171, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case 'U':
                    case 'u':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(180, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case 'V':
                    case 'v':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(189, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case 'W':
                    case 'w':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(198, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case 'X':
                    case 'x':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(207, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case 'Y':
                    case 'y':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(216, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case 'Z':
                    case 'z':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(225, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    // Punctuation cells follow Z on the same row: '.' at 234, then ':' at 252 and
                    // the rest onward in steps of 9.
                    case '.':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(234, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case ':':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(252, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case '$':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(261, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case '+':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(270, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case '!':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(279, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case '/':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(288, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case '?':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(297, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case '~':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(306, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case '"':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(315, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case '\'':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(324, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case ',':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(333, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case '@':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(342, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case '_':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(351, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                    case '1':
                        batch.Draw(number, new Vector2(pos.X + width, pos.Y), new Rectangle(0, 0, 8, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * 8);
                        break;
                    case '2':
                        batch.Draw(number, new Vector2(pos.X + width, pos.Y), new Rectangle(8, 0, 8, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * 8);
                        break;
                    case '3':
                        batch.Draw(number, new Vector2(pos.X + width, pos.Y), new Rectangle(16, 0, 8, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * 8);
                        break;
                    case '4':
                        batch.Draw(number, new Vector2(pos.X + width, pos.Y), new Rectangle(24, 0, 8, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * 8);
                        break;
                    case '5':
                        batch.Draw(number, new Vector2(pos.X + width, pos.Y), new Rectangle(32, 0, 8, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * 8);
                        break;
                    case '6':
                        batch.Draw(number, new Vector2(pos.X + width, pos.Y), new Rectangle(40, 0, 8, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * 8);
                        break;
                    case '7':
                        batch.Draw(number, new Vector2(pos.X + width, pos.Y), new Rectangle(48, 0, 8, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * 8);
                        break;
                    case '8':
                        batch.Draw(number, new Vector2(pos.X + width, pos.Y), new Rectangle(56, 0, 8, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * 8);
                        break;
                    case '9':
                        batch.Draw(number, new Vector2(pos.X + width, pos.Y), new Rectangle(64, 0, 8, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * 8);
                        break;
                    case '0':
                        batch.Draw(number, new Vector2(pos.X + width, pos.Y), new Rectangle(72, 0, 8, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * 8);
                        break;
                    case '-':
                        batch.Draw(number, new Vector2(pos.X + width, pos.Y), new Rectangle(80, 0, 8, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * 8);
                        break;
                    // '>' and '<' are taken from the letters sheet at 360 and 369, cut 8 wide
                    // instead of 9.
                    case '>':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(360, 0, 8, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * 8);
                        break;
                    case '<':
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(369, 0, 8, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * 8);
                        break;
                    // A character with no case draws the same cell as '?' (x 297), so unsupported
                    // characters show up instead of leaving a gap.
                    default:
                        batch.Draw(font, new Vector2(pos.X + width, pos.Y), new Rectangle(297, 0, 9, 12), color, 0, new Vector2(), scale, SpriteEffects.None, 0);
                        width += (int)(scale * charWidth);
                        break;
                }
            }
        }

        /// <summary>
        /// Draws text limited to width screen pixels, with the text measured as length * 8 * scale.
        /// With cutoff, overlong text is shortened and ends in '~'. Without it, overlong text or
        /// text holding a '*' break marker is split into lines by splitString, and the lines are
        /// spaced 14 * scale apart, 56 pixels at scale 4.
        /// </summary>
        public static void drawText(Vector2 pos, string text, float scale, Color color, Justification justification, bool border, int width,bool cutoff = false)
        {
            if (cutoff)
            {
                // text.Count() is the LINQ character count and gives the same value as
                // text.Length.
                if ((text.Count() * 8 * scale) > width)
                {

                    // One glyph slot is kept back for the '~'. Example: width 100 at scale 2 fits
                    // (int)(100 / 16) = 6 glyphs, so 5 characters are kept and '~' is added, which
                    // draws 6 glyphs 96 pixels wide.
                    int indexWidth = (int)(width / (8 * scale)) - 1;
                    string truncated = "";
                    for (int i = 0; i < indexWidth; i++)
                    {
                        truncated += text[i];
                    }
                    truncated += "~";
                    // The shortened string goes through the single-line drawText, so justification
                    // uses its reduced length.
                    drawText(pos, truncated, scale, color, justification, border);
                }
                else
                {
                    drawText(pos, text, scale, color, justification, border);
                }
            }
            else
            {
                // Wrap path: splitString measures against the same width and scale, and
                // removeSpace drops the space that a break at a space leaves at the start of the
                // next line.
                if ((text.Count() * 8 * scale) > width)
                {

                    int height = (int)pos.Y;
                    List<string> lines = splitString(text, width, scale);
                    foreach (string line in lines)
                    {
                        // Each line is justified by its own length, so centered lines are each
                        // centered on pos.X.
                        drawText(new Vector2(pos.X, height), removeSpace(line), scale, color, justification, border);
                        // height is an int, so a fractional 14 * scale is truncated: scale 1.5
                        // gives 21 pixels per line.
                        height += (int)(14 * scale);
                    }
                    //draw multi lines
                }
                else
                {
                   
                    // Text that fits can still carry '*' markers. '*' has no glyph case, so if it
                    // reached the single-line drawText it would be drawn with the '?' cell; this
                    // scan sends such text through splitString, which removes the markers.
                    bool containsBreak = false;
                    foreach (var ch in text)
                    {
                        if (ch == '*')
                        {
                            containsBreak = true;
                        }
                    }
                    if (!containsBreak)
                    {
                        drawText(pos, text, scale, color, justification, border);
                    }
                    else//breaking lines
                    {
                        // The same split-and-strip loop as the overlong branch, here started only
                        // by a '*' marker.
                        int height = (int)pos.Y;
                        List<string> lines = splitString(text, width, scale);
                        foreach (string line in lines)
                        {
                            drawText(new Vector2(pos.X, height), removeSpace(line), scale, color, justification, border);
                            height += (int)(14 * scale);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Breaks a message into lines no wider than width at a glyph advance of 8 * size. A '*'
        /// forces a break, and the '*' itself is never copied into a line. Each line ends at the
        /// last space before the width limit, so words are not split. lineStart marks where the next
        /// line starts, and i is where the scan stopped. The outer loop ends once i lands on the
        /// final character, which is the space appended below.
        /// </summary>
        private static List<string> splitString(string message, int width, float size)
        {
            // The added space gives the last word a space to end on. Example: "HELLO WORLD" at
            // width 64 and size 1 becomes 12 characters. The first pass scans 8 characters, backs
            // up to the space at index 5 and emits "HELLO". The second pass starts on that space,
            // runs to the end, backs up to the added space at 11 and emits " WORLD", and i at 11
            // ends the loop.
            message += " ";
            List<string> lines = new List<string>();
            string newMsg = "";
            int i = 0;
            int lineStart = 0;
            do
            {
                i = lineStart;
                newMsg = "";
                // Each glyph is added before the width test, so a scan always takes at least one
                // character and stops as soon as count * 8 * size reaches width. Width 64 at size
                // 1 stops after exactly 8 characters.
                do
                {
                    newMsg += message[i];
                    i++;
                }
                while (((newMsg.Count()) * (8) * (size) < width) && i != message.Length && i < message.Count() && message[i] != '*');
                // When the scan stops on a '*', i stays on the marker: the line ends just before
                // it and the next pass begins on it. The marker is then scanned first and counts
                // toward that line's width test, although the copy loop leaves it out.
                if (i != message.Count() && message[i] == '*')
                {
                    //set the next iteration to include the whole word the break was on
                }
                else
                {
                    // A word wider than the whole width has no space to break on, so it is cut
                    // before the glyph that ran past the width.
                    int end = i;
                    // Backs up from the stop point to the nearest space after lineStart; the line
                    // ends before that space, and the space becomes the first character of the
                    // next line, which removeSpace later strips.
                    do { i--; } while (i > lineStart && message[i] != ' ');
                    if (i == lineStart) { i = end - 1; }
                }
                newMsg = "";
                // Copies from lineStart up to i, skipping '*'. The do-while copies at least one
                // character even when i has not moved past lineStart, which moves lineStart forward by
                // at least one on every pass.
                do
                {
                    if (message[lineStart] != '*')
                    {
                        newMsg += message[lineStart];
                    }
                    lineStart++;
                } while (lineStart < i);
                // A pass whose range held only a '*' adds an empty string, which drawText still
                // gives a full line of height.
                lines.Add(newMsg);
            }
            while (i != message.Length - 1);

            return lines;
        }
        /// <summary>
        /// Drops one leading space, if present. An empty line, from two '*' markers in a row or a
        /// final one, is returned as it is.
        /// </summary>
        private static string removeSpace(string text)
        {
            // Only one space is removed, so a line that starts with two spaces keeps the second.
            if (!text.StartsWith(" ")) { return text; }
            else
            {
                string result = "";
                for (int i = 1; i < text.Count(); i++)
                {
                    result += text[i];
                }
                return result;
            }

        }
    }
}
