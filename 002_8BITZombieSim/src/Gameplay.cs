using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;
#if WINDOWS
using System.Windows.Forms;
#endif
using System.IO;
using System.Diagnostics;

namespace _8_BIT_Zombie_Sim
{
    class Gameplay
    {
        private enum StreetChange
        {
            forward,
            back,
            stay
        }

        private class TextLine
        {
            public string text;
            public Color color;

            public TextLine(string text, Color color)
            {
                this.text = text;
                this.color = color;
            }
        }

        private List<GameObject>    objectsToRemove = new List<GameObject>();
        private List<GameObject>    solidGameObjects;
        private string[]            tutorialText;
        private int                 gameMode;

        private bool                debug;
        /// <summary>
        /// Cap on disposable objects (blood and debris) kept on screen: 300 with lighting on, 20
        /// without. updateNormal trims any excess each frame.
        /// </summary>
        private int bloodCount = Option.config.lighting ? 300 : 20;
        private int                 ambushpoint;
        private List<GameObject>    gameObjects;
        private bool               tutorial;
        private bool               tutorialBump;
        private AI_Director         director;
        private List<TextLine>      scoreStatsdetails;
        StreetChange                changeType = StreetChange.stay;
        bool                        coop;
        bool                        intermissionToDo = true;
        int                         alarmCounter;
        int                         targetStreet;
        int                         gameplayTime;
        int                         buildingInside;
        Refreshments intermission;

        Vector2[]       rain;
        bool            raining      = false;

        private bool                debug_AIoff;
        private ZombieType          debug_Type;
        private int                 debug_ItemSelected;
        private int                 itemSelected;
        private int                 wipeOutCounter;
        private int                 wipeInCounter;
        private int                 counter;
        private StreetType[]        streettypes;
        public GamePlayState        gamePlayState;
        private Character[]         characters;
        private PlayerStats[]       playerStats;
        private List<Street>        streets;
        private int                 streetNo;
        private int                 cameraPos;
        private int                 gameHours;
        private int                 gameMinutes;
        private int                 gameSeconds;
        private CutScene            cutscene;
        private int                 difficulty;
        private TheSolution         solution;
        private LastStand           lastStand;

        
        public Gameplay(PlayerStats iPlayersStats, SaveFile savefile, AI_Director iDirector, bool iDebug)
        {
            Achievements.BigHead = savefile.BigHead;
            Achievements.BlackAndWhite = savefile.BlackAndWhite;
            Achievements.hyperCombat = savefile.hyperCombat;
            Achievements.ColorfulBlood = savefile.ColorfulBlood;
            Achievements.RunningZombies = savefile.RunningZombies;
            debug = iDebug;
            gameMode = savefile.gameMode;
            if(gameMode == 1)
            {
                solution = new TheSolution(savefile.theSolution);
            }
            director = iDirector;
            gameObjects = new List<GameObject>();



            intermissionToDo = savefile.intermissionToDo;
            floor = new Dictionary<Item.Name, int>[2];
            floor[0] = new Dictionary<Item.Name, int>();
            floor[1] = new Dictionary<Item.Name, int>();
            coop = savefile.coop;
            streetNo = savefile.streetNo;
            difficulty = savefile.difficulty;
            gameplayTime = savefile.gameplayTime;
            buildingInside = savefile.buildingInside;
            streettypes = savefile.streetTypes;
            tutorial = false;
            switch (difficulty)
            {
                case 0:
                    targetStreet = 10;
                    break;
                case 1:
                    targetStreet = 20;
                    break;
                case 2:
                    targetStreet = 30;
                    break;
                case 3:
                    targetStreet = 30;
                    break;
            }
            if(gameMode == 1)
            {
                // The solution mode runs half the streets of story mode. Example: difficulty 2
                // gives 30, halved to 15.
                targetStreet = targetStreet / 2;
            }
            gamePlayState = savefile.gamePlayState;
            Random rnd = new Random();
            characters = new Character[2];
            characters[0] = new Character(savefile.character, 0);
            characters[1] = new Character(savefile.character2, 1);

            streets = new List<Street>();
            director.regenerate(rnd.Next(0, 500000), difficulty, gameMode, coop, savefile.judgments, savefile.directorMode, solution, lastStand);
            director.updateZombieTables(streetNo);

            int count = 0;

            foreach (SaveFile.saveStreet s in savefile.streets)
            {
                if (s != null)
                {
                    streets.Add(new Street(count, s));
                }
                else
                {
                    streets.Add(null);
                }
                count++;
            }




            playerStats = new PlayerStats[2];
            playerStats[0] = iPlayersStats;
            playerStats[1] = new PlayerStats(2);
            if (!coop)
            {
                playerStats[0].isCoop(false);
                characters[1].alive = false;
            }
            else
            {
                playerStats[0].isCoop(true);
            }
            
            gameHours = savefile.gameHours;
            gameMinutes = savefile.gameMinutes;
            gameSeconds = savefile.gameSeconds;

            rain = new Vector2[60];

            count = 0;
            foreach (Vector2 p in rain)
            {
                rain[count] = new Vector2(rnd.Next(0, 1280), rnd.Next(0, 720));
                rnd = new Random(rnd.Next(500, 500000));
                count++;
            }

            streets[streetNo].addObjects(gameObjects);
            updateCamera();
            Global.Coop = coop;
            Global.GameMode = gameMode;
        }

        private void loadTutorial()
        {
            // In co-op, when the two players use different control mappings, one player's bindings
            // cannot describe both, so the generic text is used instead.
            if (playerStats[1] != null && coop && !playerStats[0].compareControls(playerStats[1]))
            {
                tutorialText = Stats.defaultTutorialText;
                return;
            }
            //tuto texts
            List<string> tutotialHolder = new List<string>();
            //movement
            if (playerStats[0].padNo == PlayerStats.playerPads.keyboard)
            {
                String[] getButton0 = playerStats[0].buttonNames(GameAction.moveUp);
                String[] getButton1 = playerStats[0].buttonNames(GameAction.moveLeft);
                String[] getButton2 = playerStats[0].buttonNames(GameAction.moveDown);
                String[] getButton3 = playerStats[0].buttonNames(GameAction.moveRight);
                // buttonNames returns null for an unmapped action and may return one or two names.
                // Only a full second set of bindings produces the "or" form.
                if (getButton0 == null || getButton1 == null || getButton2 == null || getButton3 == null)
                {
                    tutotialHolder.Add("Movement Keys Not Mapped fully!");
                }
                else if (getButton0.Count() > 1 && getButton1.Count() > 1 && getButton2.Count() > 1 && getButton3.Count() > 1)
                {
                    tutotialHolder.Add("To move use " + getButton0[0] + " " + getButton1[0] + " " + getButton2[0] + " " + getButton3[0] +
                    " keys or " + getButton0[1] + " " + getButton1[1] + " " + getButton2[1] + " " + getButton3[1] + " keys.");
                }
                else 
                {
                    tutotialHolder.Add("To move use " + getButton0[0] + " " + getButton1[0] + " " + getButton2[0] + " " + getButton3[0] +
                  " keys.");
                }
            }
            else
            {
                String[] getButton0 = playerStats[0].buttonNames(GameAction.moveUp);
                String[] getButton1 = playerStats[0].buttonNames(GameAction.moveLeft);
                String[] getButton2 = playerStats[0].buttonNames(GameAction.moveDown);
                String[] getButton3 = playerStats[0].buttonNames(GameAction.moveRight);
                if (getButton0 == null || getButton1 == null || getButton2 == null || getButton3 == null)
                {
                    tutotialHolder.Add("To move use the analog stick.");
                }
                else if (getButton0.Count() > 1 && getButton1.Count() > 1 && getButton2.Count() > 1 && getButton3.Count() > 1)
                {
                    tutotialHolder.Add("To move use " + getButton0[0] + " " + getButton1[0] + " " + getButton2[0] + " " + getButton3[0] +
                    " buttons or " + getButton0[1] + " " + getButton1[1] + " " + getButton2[1] + " " + getButton3[1] + " buttons.");
                }
                else 
                {
                    tutotialHolder.Add("To move use " + getButton0[0] + " " + getButton1[0] + " " + getButton2[0] + " " + getButton3[0] +
                  " buttons.");
                }
            }

            //misc
            if (playerStats[0].padNo == PlayerStats.playerPads.keyboard)
            {
                if (playerStats[0].actionDirectional(GameAction.shoot) != null)
                {
                    string[] getButton0 = playerStats[0].actionDirectional(GameAction.shoot);

                    tutotialHolder.Add("To fire left use " + getButton0[0] + "");
                    tutotialHolder.Add("To fire right use " + getButton0[1] + "");
                }
                else
                {
                    String[] getButton0 = playerStats[0].buttonNames(GameAction.shoot);
                    if (getButton0 == null)
                    {
                        tutotialHolder.Add("Shooting Not Mapped!");
                    }
                    else if (getButton0.Count() > 1)
                    {
                        tutotialHolder.Add("To fire left move the cursor to the left and use " + getButton0[0] + " or " + getButton0[1]);
                        tutotialHolder.Add("To fire right move the cursor to the Right and use " + getButton0[0] + " or " + getButton0[1] + "");
                    }
                    else
                    {
                        tutotialHolder.Add("To fire left move the cursor to the left and use " + getButton0[0]);
                        tutotialHolder.Add("To fire right move the cursor to the Right and use " + getButton0[0] + "");
                    }
                }

            }
            else
            {
                if (playerStats[0].actionDirectional(GameAction.shoot) != null)
                {
                    string[] getButton0 = playerStats[0].actionDirectional(GameAction.shoot);

                    tutotialHolder.Add("To fire left use " + getButton0[0] + "");
                    tutotialHolder.Add("To fire right use " + getButton0[1] + "");
                }
                else
                {
                    String[] getButton0 = playerStats[0].buttonNames(GameAction.shoot);
                    if (getButton0 == null)
                    {
                        tutotialHolder.Add("Shooting Not Mapped!");
                    }
                    else if (getButton0.Count() > 1)
                    {
                        tutotialHolder.Add("To shoot use " + getButton0[0] + " or " + getButton0[1]);
                    }
                    else
                    {
                        tutotialHolder.Add("To shoot use " + getButton0[0]);
                    }
                }
            }
            if (playerStats[0].padNo == PlayerStats.playerPads.keyboard)
            {
                if (playerStats[0].actionDirectional(GameAction.throwGrenade) != null)
                {
                    string[] getButton0 = playerStats[0].actionDirectional(GameAction.throwGrenade);

                    tutotialHolder.Add("To throw a grenade left use " + getButton0[0] + "");
                    tutotialHolder.Add("To throw a grenade right use " + getButton0[1] + "");
                }
                else
                {
                    String[] getButton0 = playerStats[0].buttonNames(GameAction.throwGrenade);
                    if (getButton0 == null)
                    {
                        tutotialHolder.Add("Throwing a grenade Not Mapped!");
                    }
                    else if (getButton0.Count() > 1)
                    {
                        tutotialHolder.Add("To throw a grenade left move the cursor to the left and use " + getButton0[0] + " or " + getButton0[1]);
                        tutotialHolder.Add("To throw a grenade right move the cursor to the Right and use " + getButton0[0] + " or " + getButton0[1] + "");
                    }
                    else
                    {
                        tutotialHolder.Add("To throw a grenade left move the cursor to the left and use " + getButton0[0]);
                        tutotialHolder.Add("To throw a grenade right move the cursor to the Right and use " + getButton0[0] + "");
                    }
                }

            }
            else
            {
                if (playerStats[0].actionDirectional(GameAction.throwGrenade) != null)
                {
                    string[] getButton0 = playerStats[0].actionDirectional(GameAction.throwGrenade);

                    tutotialHolder.Add("To throw a grenade left use " + getButton0[0] + "");
                    tutotialHolder.Add("To throw a grenade right use " + getButton0[1] + "");
                }
                else
                {
                    String[] getButton0 = playerStats[0].buttonNames(GameAction.throwGrenade);
                    if (getButton0 == null)
                    {
                        tutotialHolder.Add("Throwing a grenade Not Mapped!");
                    }
                    else if (getButton0.Count() > 1)
                    {
                        tutotialHolder.Add("To throw a grenade use " + getButton0[0] + " or " + getButton0[1]);
                    }
                    else
                    {
                        tutotialHolder.Add("To throw a grenade use " + getButton0[0]);
                    }
                }
            }

            if (playerStats[0].padNo == PlayerStats.playerPads.keyboard)
            {
                if (playerStats[0].actionDirectional(GameAction.melee) != null)
                {
                    string[] getButton0 = playerStats[0].actionDirectional(GameAction.melee);

                    tutotialHolder.Add("To melee left use " + getButton0[0] + "");
                    tutotialHolder.Add("To melee right use " + getButton0[1] + "");
                }
                else
                {
                    String[] getButton0 = playerStats[0].buttonNames(GameAction.melee);
                    if (getButton0 == null)
                    {
                        tutotialHolder.Add("Melee Not Mapped!");
                    }
                    else if (getButton0.Count() > 1)
                    {
                        tutotialHolder.Add("To melee left move the cursor to the left and use" + getButton0[0] + " or " + getButton0[1]);
                        tutotialHolder.Add("To melee right move the cursor to the Right and use" + getButton0[0] + " or " + getButton0[1] + "");
                    }
                    else
                    {
                        tutotialHolder.Add("To melee left move the cursor to the left and use" + getButton0[0]);
                        tutotialHolder.Add("To melee right move the cursor to the Right and use" + getButton0[0] + "");
                    }
                }

            }
            else
            {
                if (playerStats[0].actionDirectional(GameAction.melee) != null)
                {
                    string[] getButton0 = playerStats[0].actionDirectional(GameAction.melee);

                    tutotialHolder.Add("To melee left use " + getButton0[0] + "");
                    tutotialHolder.Add("To melee right use " + getButton0[1] + "");
                }
                else
                {
                    String[] getButton0 = playerStats[0].buttonNames(GameAction.melee);
                    if (getButton0 == null)
                    {
                        tutotialHolder.Add("Melee Not Mapped!");
                    }
                    else if (getButton0.Count() > 1)
                    {
                        tutotialHolder.Add("To melee use " + getButton0[0] + " or " + getButton0[1]);
                    }
                    else
                    {
                        tutotialHolder.Add("To melee use " + getButton0[0]);
                    }
                }
            }
            // A block of its own, so these names do not clash with the movement ones above.
            {
            String[] getButton1 = playerStats[0].buttonNames(GameAction.useItem);
            if (getButton1 == null)
            {
                tutotialHolder.Add("Use Item Not Mapped!");
            }
            else if (getButton1.Count() > 1)
            {
                tutotialHolder.Add("To use your currently equipped item use " + getButton1[0] + " or " + getButton1[1] + "");
            }
            else
            {
                tutotialHolder.Add("To use your currently equipped item use " + getButton1[0] + "");
            }
            String[] getButton2 = playerStats[0].buttonNames(GameAction.inventory);
            if (getButton2 == null)
            {
                tutotialHolder.Add("Go into Inventory Not Mapped!");
            }
            else if (getButton2.Count() > 1)
            {
                tutotialHolder.Add("To go into your inventory use " + getButton2[0] + " or " + getButton2[1] + "");
            }
            else
            {
                tutotialHolder.Add("To go into your inventory use " + getButton2[0] + "");
            }
            String[] getButton3 = playerStats[0].buttonNames(GameAction.cycleWeaponUp);
            String[] getButton4 = playerStats[0].buttonNames(GameAction.cycleWeaponDown);
            String[] getButton5 = playerStats[0].buttonNames(GameAction.cycleGrenadeUp);
            String[] getButton6 = playerStats[0].buttonNames(GameAction.cycleItemUp);
            if (getButton3 == null || getButton4 == null || getButton5 == null || getButton6 == null)
            {
                tutotialHolder.Add("To change items,weapons and grenades go into the inventory");
            }
            else
            {
                tutotialHolder.Add("To cycle through weapons use " + getButton3[0] + " and " + getButton4[0] + ". " +
                    "*To cycle through items use " + getButton6[0] + ". " + "*To cycle through grenades use " + getButton5[0] + ".");
            }
            String[] getButton7 = playerStats[0].buttonNames(GameAction.interact);
            if (getButton7 == null)
            {
                tutotialHolder.Add("Interact with building Not Mapped!");
            }
            else if (getButton7.Count() > 1)
            {
                tutotialHolder.Add("To go into a building use " + getButton7[0] + " or " + getButton7[1] + " next to a clear door.");
            }
            else
            {
                tutotialHolder.Add("To go into your a building use " + getButton7[0] + " next to a clear door.");
            }
            }
            //generic tatortips

            for (int i = 1; tutotialHolder.Count() < 13; i++)
            {

                switch (i)
                {
                    case 1:
                        tutotialHolder.Add("Traders are marked with green arrows.");
                        break;
                    case 2:
                        tutotialHolder.Add("If your co-op buddy dies a new buddy will be waiting at the next trader.");
                        break;
                    case 3:
                        tutotialHolder.Add("You can give items to your co-op buddy by discarding it.");
                        break;
                    case 4:
                        tutotialHolder.Add("Kill the dead that get in your way.");
                        break;
                    case 5:
                        tutotialHolder.Add("Some items are not useful to you but are valuable to others.");
                        break;
                    case 6:
                        tutotialHolder.Add("Some weapons use different ammo. so make sure you have the right kind.");
                        break;
                }

            }
            tutorialText = tutotialHolder.ToArray();
        }

        public Gameplay(PlayerStats iPlayersStats, int iDifficulty, int iGameMode, bool iCoop, AI_Director iDirector, bool iDebug, bool timed)
        {
      
      
            debug = iDebug;
            gameMode = iGameMode;
            director = iDirector;
            tutorial = true;


            floor = new Dictionary<Item.Name, int>[2];
            floor[0] = new Dictionary<Item.Name,int>();
            floor[1] = new Dictionary<Item.Name, int>();
            difficulty = iDifficulty;
            switch (difficulty)
            {
                case 0:
                    targetStreet = 10;
                    break;
                case 1:
                    targetStreet = 20;
                    break;
                case 2:
                    targetStreet = 30;
                    break;
                case 3:
                    targetStreet = 30;
                    break;
            }

            generateCity();
           
            coop = iCoop;
            gamePlayState = GamePlayState.changeStreet;

            Random rnd = new Random();
            characters = new Character[2];
            characters[0] = new Character(0,iGameMode);
            characters[1] = new Character(1,iGameMode);

            if(gameMode == 1)
            {
                solution = new TheSolution(difficulty);
                characters[0].spriteNo = 2;
                characters[1].spriteNo = 3;

                gamePlayState = GamePlayState.characterSelect;
            }
            if (gameMode == 2)
            {
                characters[0].spriteNo = 8;
                characters[1].spriteNo = 9;
                lastStand = new LastStand(timed,coop);
                characters[0].inventory.Add(Item.Name.handgun0, 1);
                characters[1].inventory.Add(Item.Name.handgun0, 1);
                characters[0].equipedWeapon = Item.Name.handgun0;
                characters[1].equipedWeapon = Item.Name.handgun0;
                gamePlayState = GamePlayState.wave;
            }
            characters[0].updateCharactersStats();
            characters[1].updateCharactersStats();

            streets = new List<Street>();
            director.regenerate(rnd.Next(0, 500000), iDifficulty, gameMode,iCoop, "",iDifficulty+1, solution, lastStand);
            director.judge(characters);
            director.updateZombieTables(streetNo);

            streets.Add(new Street(0, coop, streettypes, director,gameObjects,gameMode));

            playerStats = new PlayerStats[2];
            playerStats[0] = iPlayersStats;
            playerStats[1] = new PlayerStats(2);
            if (!coop)
            {
                playerStats[0].isCoop(false);
                characters[1].alive = false;
            }
            else
            {
                playerStats[0].isCoop(true);
            }

            gameHours = rnd.Next(12, 16);
            gameMinutes = rnd.Next(0, 60);
            gameSeconds = rnd.Next(0, 60);

            rain = new Vector2[60];

            int count = 0;
            foreach(Vector2 p in rain)
            {
                rain[count] = new Vector2(rnd.Next(0,1280),rnd.Next(0,720));
                rnd = new Random(rnd.Next(500,500000));
                count++;
            }

            gameObjects = new List<GameObject>();


            if(gameMode == 2)
            {
                lastStand.street = streets[0];
                characters[0].pos.X = streets[0].length/2;
                characters[1].pos.X = streets[0].length/2;
                foreach(Building b in streets[0].buildings)
                {
                    b.traider = lastStand.trader;
                }

            }
            updateCamera();
         
            loadTutorial();
            Global.Coop = coop;
            Global.GameMode = gameMode;
        }

        private void generateCity()
        {
            
                switch (gameMode)
                {
                    case 0:
                        int count = 1;
                        // Street 0 is the tutorial and the last slot is always overwritten with
                        // the final street. Between them, runs of 1 to 3 normal streets alternate
                        // with a single mall or tunnel.
                        streettypes = new StreetType[targetStreet];
                        streettypes[0] = StreetType.tutorial;
                        Random rnd = new Random();
                        // seed counts the normal streets left before the next special street.
                        // Next(1,4) gives 1 to 3.
                        int seed = rnd.Next(1, 4);

                        while (count < targetStreet)
                        {
                            if (seed != 0)
                            {
                                streettypes[count] = StreetType.normal;
                                seed--;
                            }
                            else
                            {
                                streettypes[count] = rnd.Next(0, 2) == 0 ? StreetType.mall : StreetType.tunnel;
                                rnd = new Random(rnd.Next(0, 300000));
                                seed = rnd.Next(1, 4);
                            }

                            count++;

                        }
                        streettypes[targetStreet - 1] = StreetType.last;

                        break;
                    case 1:
                        count = 1;
                        // Halves targetStreet in place, so the constructor must call generateCity
                        // only once per game or the street count halves again.
                        targetStreet = targetStreet / 2;
                        streettypes = new StreetType[targetStreet];
                        streettypes[0] = StreetType.airport;
                        rnd = new Random();
                        seed = rnd.Next(1, 4);

                        while (count < targetStreet)
                        {
                            if (seed != 0)
                            {
                                streettypes[count] = StreetType.normal;
                                seed--;
                            }
                            else
                            {
                                streettypes[count] = rnd.Next(0, 2) == 0 ? StreetType.mall : StreetType.tunnel;
                                rnd = new Random(rnd.Next(0, 300000));
                                seed = rnd.Next(1, 4);
                            }

                            count++;

                        }
                        // The last two slots are fixed as the road to the power plant and the
                        // power plant itself, overwriting whatever the loop placed there.
                        streettypes[targetStreet - 2] = StreetType.roadToPowerplant;
                        streettypes[targetStreet - 1] = StreetType.powerPlant;

                        break;
                    case 2:
                        streettypes = new StreetType[1];
                        streettypes[0] = StreetType.lastStandMall;

                        break;

                }
            

            
        }

        
        
        public void Update()
        {
            // Tutorial text is rebuilt every frame so it follows any remapped controls.
            if (tutorial)
            {
                loadTutorial();
            }

            if (coop)
            {
                playerStats[1].loadInPad();
            }
            //Selecting Controls
            if (!coop && (!playerStats[0].padReady() || !playerStats[0].controlSelected))
            {
                updateControllerSelector();
                return;
            }
            if (coop && (!playerStats[1].padReady() || !playerStats[1].controlSelected || !playerStats[0].padReady() || !playerStats[0].controlSelected))
            {
                updateControllerSelector();
                return;
            }

            //stops gameplayState changing in cutscene when the solution lets you play the cutscene.
            if (gameMode == 1 && gamePlayState != GamePlayState.controllerSelector)
            {
                gamePlayState = solution.updateGameplayState(gamePlayState, characters, playerStats, streettypes[streetNo]==StreetType.powerPlant);

               
            }
            if (gameMode == 2)
            {
                gamePlayState = lastStand.update(gamePlayState,director,characters, cameraPos,gameObjects);
            }
            if (wipeInCounter != 0)
            {
                
                wipeInCounter--;
            }
            if (wipeOutCounter != 0)
            {
                
                wipeOutCounter--;
            }
            if (gameMode == 1)
            {
                // In solution mode the door wipe plays its sounds at fixed points of the 45-frame
                // countdown: the motor at 44 (just started) and the door slam at 22 (halfway).
                if (wipeInCounter == 22 || wipeOutCounter == 22)
                {
                    Sound.playSound("doorslam");
                }
                if (wipeInCounter == 44 || wipeOutCounter == 44)
                {
                    Sound.playSound("motor");
                }
            }
            // gameplayTime counts frames. Pause, death and the end message stop it, so playtime()
            // and the spawn timers leave these out.
            if (gamePlayState != GamePlayState.paused1 && gamePlayState != GamePlayState.paused2 && gamePlayState != GamePlayState.dead && gamePlayState != GamePlayState.endMessage)
            {
                gameplayTime++;
            }

            bool low = false;
            if (gamePlayState != GamePlayState.dead)
            {
                if (coop)
                {
                    if (characters[0].alive && characters[0].health < 40)
                    {
                        low = true;
                    }
                    if (characters[1].alive && characters[1].health < 40)
                    {
                        low = true;
                    }
                }
                else
                {
                    if (characters[0].health < 40)
                    {
                        low = true;
                    }
                }
            }
            // Safe music plays in the store and on death. Low-health music plays when any live
            // player is under 40 health.
            int safe = (gamePlayState == GamePlayState.store || gamePlayState == GamePlayState.dead)?1:0;
            Sound.switchMusic(safe != 0, low);
            characters[0].clearEmptyItems();
            if (coop)
            {
                characters[1].clearEmptyItems();
            }
            //Main update.
            switch (gamePlayState)
            {

                case GamePlayState.controllerSelector:
                    {
                        updateControllerSelector();
                        break;
                    }
                case GamePlayState.normal:
                    {
                        updateNormal();
                        break;
                    }
                case GamePlayState.characterSelect:
                    {
                        gamePlayState = solution.updateCharacterSelect(characters, playerStats, coop);
                        if (gamePlayState == GamePlayState.midCutscene)
                        {
                            cutscene = new CutScene(5, 1);
                        }
                        break;
                    }
                case GamePlayState.store:
                    {
                        updateStore();
                        break;
                    }
                case GamePlayState.inventory:
                    {
                        updateInventory();
                        break;
                    }
                case GamePlayState.paused1:
                    {
                        updatePaused1();
                        break;
                    }
                case GamePlayState.paused2:
                    {
                        updatePaused2();
                        break;
                    }
                case GamePlayState.changeStreet:
                    {
                        updateChangeStreet();
                        break;
                    }
                case GamePlayState.debug:
                    {
                        updateDebug();
                        break;
                    }
                case GamePlayState.searchHouse:
                    {
                        updateSearchHouse();
                        break;
                    }
                case GamePlayState.dead:
                    {
                        updateDead();
                        break;
                    }
                case GamePlayState.endStats:
                    {
                        updateEndStats();
                        break;
                    }
                case GamePlayState.endMessage:
                    {
                        updateEndMessage();
                        break;
                    }
                case GamePlayState.endCutscene:
                    {
                        updateEndCutscene();
                        break;
                    }
                case GamePlayState.midCutscene:
                    {
                        updateMidCutscene();
                        break;
                    }
                case GamePlayState.baracade:
                    {
                        updateBaracade();
                        break;
                    }
                case GamePlayState.noWay:
                    {
                        updateNoWay();
                        break;
                    }
                case GamePlayState.controls:
                    {
                        updateControls();
                        break;
                    }
                case GamePlayState.intermission:
                    {
                        if (intermission.update(playerStats))
                        {
                            gamePlayState = GamePlayState.changeStreet;
                        }
                        break;
                    }
                case GamePlayState.options:
                    {
                        updateOptions();
                        break;
                    }

                case GamePlayState.orderingSystem1:
                    {
                        if (solution.orderingSystem[0].updateOrder(playerStats[0], gamePlayState, characters[0], streettypes, streetNo, solution.headingBack))
                        {
                            characters[0].usingRadio = false;
                            characters[0].inventoryView = InventoryView.main;
                            characters[1].inventoryView = InventoryView.main;
                            Sound.playSound("solRadio");
                            gamePlayState = GamePlayState.normal;
                        }
                        break;
                    }
                case GamePlayState.orderingSystem2:
                    {
                        if (solution.orderingSystem[1].updateOrder(playerStats[1], gamePlayState, characters[1], streettypes, streetNo, solution.headingBack))
                        {
                            characters[1].usingRadio = false;
                            characters[0].inventoryView = InventoryView.main;
                            characters[1].inventoryView = InventoryView.main;
                            Sound.playSound("solRadio");
                            gamePlayState = GamePlayState.normal;
                        }
                        break;
                    }
                case GamePlayState.hudControl:
                    {
                        updateHudControl();
                        break;
                    }
                case GamePlayState.saving:
                    {
                        if (characters[0].usingInkRibbon)
                        {
                            playerStats[0].setScreen(21);
                            if (playerStats[0].actionButtonPressed(GameAction.accept))
                            {
                                characters[0].usingInkRibbon = false;
                                playerStats[0].gameState = GameState.save;

                                characters[0].inventory[Item.Name.inkRibbon] -= 1;
                                gamePlayState = GamePlayState.normal;
                                Sound.playSound("typeWriter");
                                characters[0].inventoryView = InventoryView.main;
                                characters[1].inventoryView = InventoryView.main;
                            }
                            if (playerStats[0].actionButtonPressed(GameAction.back))
                            {
                                characters[0].usingInkRibbon = false;
                                gamePlayState = GamePlayState.normal;
                                characters[0].inventoryView = InventoryView.main;
                                characters[1].inventoryView = InventoryView.main;
                            }
                        }
                        else if (characters[1].usingInkRibbon)
                        {
                            playerStats[1].setScreen(21);
                            if (playerStats[1].actionButtonPressed(GameAction.accept))
                            {
                                characters[1].usingInkRibbon = false;
                                playerStats[0].gameState = GameState.save;

                                characters[1].inventory[Item.Name.inkRibbon] -= 1;
                                gamePlayState = GamePlayState.normal;
                                Sound.playSound("typeWriter");
                                characters[0].inventoryView = InventoryView.main;
                                characters[1].inventoryView = InventoryView.main;
                            }
                            if (playerStats[1].actionButtonPressed(GameAction.back))
                            {
                                characters[1].usingInkRibbon = false;
                                gamePlayState = GamePlayState.normal;
                                characters[0].inventoryView = InventoryView.main;
                                characters[1].inventoryView = InventoryView.main;
                            }
                        }
                        break;
                    }
                case GamePlayState.wave:
                    {
                        updateNormal();
                        // updateNormal may set dead or other states. The wave state is forced back
                        // here, so a wave ends only through lastStand.updateWave.
                        gamePlayState = GamePlayState.wave;
                        if (lastStand.updateWave(cameraPos, characters))
                        {
                            gamePlayState = GamePlayState.normal;
                        }
                        break;
                    }
                case GamePlayState.scores:
                    {
                        updateScores();
                        break;
                    }
            }



            Awards.update();
        }


        private void updateNormal()
        {
            playerStats[0].setScreen(-99);
            playerStats[1].setScreen(-99);
            //make zombies appear
            if (streetNo != 0 && ambushpoint != 0 && cameraPos > ambushpoint)
            {
                director.spawnAmbush(characters, cameraPos, streets[streetNo].zombies, gameObjects);
                ambushpoint = director.ambushpoint(streets[streetNo].length, cameraPos);
            }
            if(director.hasBossZombie(streets[streetNo]))
            {
                Zombie bossZombie = null;
                foreach(Zombie z in streets[streetNo].zombies)
                {
                    if(z.isBoss())
                    {
                        bossZombie = z;
                    }
                }
                // Assumes a boss is in the zombie list whenever hasBossZombie is true; otherwise
                // bossZombie is null and this throws.
                if(bossZombie.type == ZombieType.ted)
                {
                    // Boss streets top up zombies every 720 frames (ted) or 900 frames (other
                    // bosses), but only while fewer than 30 are alive.
                    if(streets[streetNo].zombies.Count()<30 && gameplayTime%720 == 0)
                    {
                        director.spawnAmbush(7, cameraPos, streets[streetNo].zombies, gameObjects);
                    }
                }
                else
                {
                    if (streets[streetNo].zombies.Count() < 30 && gameplayTime % 900 == 0)
                    {
                        director.spawnAmbush(characters, cameraPos, streets[streetNo].zombies, gameObjects);
                    }
                }
                
            }
            else if(targetStreet - 1 == streetNo && streets[streetNo].zombies.Count() < 100 && gameplayTime % 900 == 0)
            {
                //makes sure the player cant just leave when it should be a wall of zombies.
                director.spawnAmbush(characters, cameraPos, streets[streetNo].zombies, gameObjects);
            }
           
            
            
            director.updateZombies(streets[streetNo], streetNo, cameraPos, gameObjects,gamePlayState);
            updateAlarm();
            //update game objects
            if (gameObjects.Count != 0)
            {

                // Dead objects are gathered first and removed after the loop, because removing
                // from gameObjects while enumerating it throws.
                foreach(GameObject o in gameObjects)
                {
                    o.update(cameraPos);

                    if (o.alive == false)
                    {
                        objectsToRemove.Add(o);
                    }
                }
                if (objectsToRemove.Count > 0)
                {
                    foreach (GameObject o in objectsToRemove)
                    {
                        gameObjects.Remove(o);
                    }
                    objectsToRemove.Clear();
                }
            }

            if (raining)
            {
                updateRain();
            }

            updateCharacter(0);
            if (coop) { updateCharacter(1); }

            if (!debug_AIoff)
            {
                // Zombies get only the solid objects. Any object that stopped being solid during
                // the zombie update is added back to gameObjects, so it can appear there twice.
                solidGameObjects = new List<GameObject>();
                foreach (GameObject o in gameObjects)
                {
                    if (o.solid)
                    {
                        solidGameObjects.Add(o);
                    }
                }

                foreach (Zombie z in streets[streetNo].zombies)
                {
                    z.update(characters, streets[streetNo].zombies, solidGameObjects);


                }
                foreach (GameObject o in solidGameObjects)
                {
                    if (!o.solid)
                    {
                        gameObjects.Add(o);
                    }
                }
            }

            // During a last-stand wave, death does not end the game here; the wave logic deals
            // with it.
            if(gamePlayState != GamePlayState.wave)
            if (coop)
            {
                if (characters[0].alive == false && characters[1].alive == false)
                {
                    gamePlayState = GamePlayState.dead;
                    Sound.startdeath();
                    Statistics.incrementStat("GameOvers");
                }
            }
            else
            {
                if (characters[0].alive == false)
                {
                    gamePlayState = GamePlayState.dead;
                    Sound.startdeath();
                    Statistics.incrementStat("GameOvers");
                }
            }


            characters[0].updateCombo();
            characters[1].updateCombo();

            updateCamera();

            // Zombies are kept sorted by height and gameObjects by the object comparer. drawNormal
            // walks both lists in that order, row by row.
            Zombie.ZombieHeightComparer compar = new Zombie.ZombieHeightComparer();
            streets[streetNo].zombies.Sort(compar);

            int count = 0;
            foreach (GameObject o in gameObjects)
            {
                if (o.disposable)
                {
                    count++;
                }
            }
            // Example: with lighting off (cap 20) and 25 disposable objects, the loop below
            // removes 5 of them.
            if (count > bloodCount)
            {
                int count2 = 0;
                int i = gameObjects.Count()-1;
                // Walks backwards from the end of the list, so the disposable objects added last
                // are the ones removed first. It assumes at least count - bloodCount live
                // disposable objects exist; if fewer do, i goes below zero and the index throws.
                while (count2 != count-bloodCount)
                {
                    if (gameObjects[i].alive && gameObjects[i].disposable)
                    {

                        objectsToRemove.Add(gameObjects[i]);
                        count2++;
                    }
                    i--;
                }
                foreach (GameObject o in objectsToRemove)
                {
                    gameObjects.Remove(o);
                }
                objectsToRemove.Clear();
            }

            //Target
            if (gameMode == 1)
            {
                if (targetStreet - 1 == streetNo)
                {
                    //Target time
                    if (characters[0].pos.X > streets[streetNo].length - 250 || (coop && characters[1].pos.X > streets[streetNo].length - 250))
                    {
                        if (!solution.headingBack)
                        {
                            cutscene = new CutScene(1,gameMode);
                            gamePlayState = GamePlayState.midCutscene;
                            solution.headingBack = true;
                        }
                    }
                }
                if (streetNo == 1 && solution.headingBack && !solution.timerOn)
                {
                    cutscene = new CutScene(2, gameMode);
                    solution.timerOn = true;
                    gamePlayState = GamePlayState.midCutscene;
                }
                // When the solution timer hits zero, both characters' health is set to 0 and the
                // failure cutscene starts.
                if (solution.timer == 0)
                {
                    gamePlayState = GamePlayState.midCutscene;
                    cutscene = new CutScene(4,gameMode);
                    characters[0].health = 0;
                    characters[1].health = 0;
                }

                if (streetNo == 0 && solution.headingBack)
                {
                    if (characters[0].pos.X < 250 || (coop && characters[1].pos.X < 250))
                    {
                        gamePlayState = GamePlayState.endCutscene;
                        cutscene = new CutScene(3,gameMode);
                    }
                }
            }


            BloodSplats.update(cameraPos);

            

            GameObject.ObjectComparer objectSorter = new GameObject.ObjectComparer();
            gameObjects.Sort(objectSorter);
        }

        private void updateCharacter(int playerno)
        {
            // The tutorial street refills shells, medkits, grenades and health every frame, so the
            // player cannot run out there.
            if (tutorial)
            {
                if (streettypes[streetNo] != StreetType.tutorial)
                {
                    tutorial = false;
                }
                int i;
                if (characters[playerno].inventory.TryGetValue(Item.Name.shotgunShells, out i))
                {
                    characters[playerno].inventory[Item.Name.shotgunShells] = 40;
                }
                else
                {
                    characters[playerno].inventory.Add(Item.Name.shotgunShells, 40);
                }

                if (characters[playerno].inventory.TryGetValue(Item.Name.smallMedKit, out i))
                {
                    characters[playerno].inventory[Item.Name.smallMedKit] = 2;
                }
                else
                {
                    characters[playerno].inventory.Add(Item.Name.smallMedKit, 2);
                }

                if (characters[playerno].inventory.TryGetValue(Item.Name.grenade, out i))
                {
                    characters[playerno].inventory[Item.Name.grenade] = 2;
                }
                else
                {
                    characters[playerno].inventory.Add(Item.Name.grenade, 2);
                }

                characters[playerno].health = characters[playerno].maxHealth;
                
            }
            // Fireworks: the candle appears at counter 630. Every nonzero multiple of 200 after
            // that fires a shot and a flare and stuns every zombie for 200 frames.
            if (characters[playerno].fireworkCounter == 630)
            {
                gameObjects.Add(new GameObject(new Vector4(characters[playerno].fireworksPos.X, characters[playerno].fireworksPos.Y, 0, 0), Sprite.fwCandle, new Vector4(), 600));
            }
            if(characters[playerno].fireworkCounter != 0)
            if (characters[playerno].fireworkCounter % 200 == 0)
            {

                gameObjects.Add(new GameObject(new Vector4(characters[playerno].fireworksPos.X, characters[playerno].fireworksPos.Y, 0, 0), Sprite.fwShot, new Vector4(0,0,50,0),200));
                gameObjects.Add(new GameObject(new Vector4(characters[playerno].fireworksPos.X, characters[playerno].fireworksPos.Y - 50, 0, 0), Sprite.fwFlare, new Vector4(0, 0, 50, 1.5f), 200));
                Sound.playSound("firework");
                 

                foreach (Zombie z in streets[streetNo].zombies)
                {
                    z.stun(200);
                }
            }
            characters[playerno].update(playerStats[playerno], streets[streetNo].zombies, gameObjects, streets[streetNo].buildings, playerno, streets[streetNo].length, cameraPos);
            // updateTime runs once per updateCharacter call, so in co-op the game clock runs twice
            // as fast.
            updateTime();

            if (canLeaveStreet())
            {
                characters[playerno].pos.X = MathHelper.Clamp(characters[playerno].pos.X, 0, streets[streetNo].length);
                leaveStreet();

            }


            enterBuilding(playerno);
            if (playerStats[playerno].actionButtonPressed(GameAction.useItem))
            {
                characters[playerno].useItem(streets[streetNo].zombies);
            }

            if (playerStats[playerno].actionButtonPressed(GameAction.pause))
            {
                Statistics.StoreStats();
                itemSelected = 0;
                gamePlayState = (playerno == 0) ? GamePlayState.paused1 : GamePlayState.paused2;
            }
            if (debug && playerStats[playerno].actionButtonPressed(GameAction.debug))
            {
                gamePlayState = GamePlayState.debug;
            }
            if (playerStats[playerno].actionButtonPressed(GameAction.cycleItemUp))
            {
                characters[playerno].cycleItems();
            }
            if (playerStats[playerno].actionButtonPressed(GameAction.cycleGrenadeUp))
            {
                characters[playerno].cycleGrenades();
            }
            if (playerStats[playerno].actionButtonPressed(GameAction.cycleWeaponUp))
            {
                characters[playerno].cycleWeapons(true);
            }
            if (playerStats[playerno].actionButtonPressed(GameAction.cycleWeaponDown))
            {
                characters[playerno].cycleWeapons(false);
            }
            if (playerStats[playerno].actionButtonPressed(GameAction.inventory))
            {
                if(playerno == 0)
                {
                    p1ExitInventory = false;
                }
                else
                {
                    p2ExitInventory = false;
                }

                // Both inventories are sorted by sell price, high first, even when only one player
                // opened the inventory.
                characters[0].inventory = sortInventory(characters[0].inventory, true);
                characters[1].inventory = sortInventory(characters[1].inventory, true);
                gamePlayState = GamePlayState.inventory;
            }



            if (gameMode == 1)
            {
                solution.orderingSystem[0].updateCrate(characters[0], streetNo,characters[1],coop);
                if (coop)
                {
                    solution.orderingSystem[1].updateCrate(characters[1], streetNo, characters[0], coop);
                }
            }



        }
        private void updateAlarm()
        {

            if (alarmCounter > 0)
            {
                alarmCounter--;
                foreach (Zombie z in streets[streetNo].zombies)
                {
                    z.makeAware();
                }
                Sound.alarm(true);
            }
            else
            {
                Sound.alarm(false);
            }

        }
        private void updateRain()
        {
            Random rnd = new Random();
            int count = 0;
            foreach (Vector2 p in rain)
            {
                rain[count] += new Vector2(-30, 30);

                if (rain[count].Y > 720)
                {
                    rain[count] = new Vector2(rnd.Next(0, 2000), rnd.Next(-100, 0));
                    rnd = new Random(rnd.Next(500, 500000));
                }

                count++;
            }
            foreach(Zombie z in streets[streetNo].zombies)
            {
                z.putFireOut();
            }
        }
        private void checkIfRain()
        {
            Random rnd = new Random();
            if (raining)
            {
                if (rnd.Next(0, 3) == 0)
                {
                    raining = false;
                }
            }
            else if (rnd.Next(0, 10) == 0)
            {
                raining = true;
            }
        }
        
        
        private bool canLeaveStreet()
        {
            if (gameMode == 2)
            {
                return false;
            }
            // Going back is checked before the solution-mode block below, so leaving backwards
            // always works. Going forward from the last solution street is blocked; the
            // headingBack cutscene handles that street.
            if (streetNo != 0 && (characters[0].pos.X < 250 || (coop && characters[1].pos.X < 250)))
            {
                return true;
            }
            if (gameMode == 1 && streetNo == targetStreet-1)
            {
                return false;
            }
            else
            {
                if (characters[0].pos.X > streets[streetNo].length - 250 || (coop && characters[1].pos.X > streets[streetNo].length - 250))
                {
                    return true;
                }
            }
            return false;
        }
        private void leaveStreet()
        {

            if (characters[0].pos.X < 250 || (coop && characters[1].pos.X < 250))
            {
                // A null entry means that street was discarded after the players moved two streets
                // past it, so going back is refused.
                if (streets[streetNo - 1] != null)
                {
                    changeType = StreetChange.back;
                    gamePlayState = GamePlayState.changeStreet;
                }
                else
                {
                    gamePlayState = GamePlayState.noWay;
                }
            }
            else if (director.hasBossZombie(streets[streetNo]))
            {
                gamePlayState = GamePlayState.baracade;
            }
            else
            {
                changeType = StreetChange.forward;
                director.judge(characters);
                // Streets are generated lazily, one past the furthest so far, and only while the
                // street-type table has entries left.
                if (streetNo + 1 == streets.Count() && streetNo + 1 < streettypes.Count())
                {
                    director.buildingPrecent(streetNo);
                    streets.Add(new Street(streetNo + 1, coop, streettypes, director, gameObjects,gameMode));
                }

                gamePlayState = GamePlayState.changeStreet;

            }
            // Starts the 45-frame wipe. The street-change screens wait for wipeInCounter to reach
            // 0 before taking input.
            wipeInCounter = 45;
        }



        private void enterBuilding(int playerNo)
        {
            // With both players alive, a building can be entered only when both stand at the same
            // enterable building.
            if (characters[0].alive && characters[1].alive && (!characters[0].canGoIn || !characters[1].canGoIn || characters[0].nearestBuilding != characters[1].nearestBuilding))
            {

                return;
            }
            if (characters[playerNo].canGoIn && playerStats[playerNo].actionButtonPressed(GameAction.interact))
            {
                //stops rain when entering house.
                if (raining && streets[streetNo].buildings[characters[playerNo].nearestBuilding].state != BuildingState.boardedUp && streets[streetNo].buildings[characters[playerNo].nearestBuilding].state != BuildingState.raided)
                {

                    Sound.startRain(false);
                }
                switch (streets[streetNo].buildings[characters[playerNo].nearestBuilding].state)
                {
                    case BuildingState.normal:
                        {
                            gamePlayState = GamePlayState.searchHouse;
                            buildingInside = characters[playerNo].nearestBuilding;
                            characters[0].clearCounters();
                            characters[1].clearCounters();
                            break;
                        }
                    case BuildingState.trader:
                        {
                            buildingInside = characters[playerNo].nearestBuilding;
                            streets[streetNo].buildings[characters[playerNo].nearestBuilding].traider.mainItemSelected[0] = 0;
                            streets[streetNo].buildings[characters[playerNo].nearestBuilding].traider.mainItemSelected[1] = 0;
                            gamePlayState = GamePlayState.store;
                            characters[0].inventory = sortInventory(characters[0].inventory, true);
                            characters[1].inventory = sortInventory(characters[1].inventory, true);
                            characters[0].clearCounters();
                            characters[1].clearCounters();

                            // Trader stock is sorted high-first, except in last stand (mode 2),
                            // where it is sorted low-first.
                            streets[streetNo].buildings[characters[playerNo].nearestBuilding].traider.inventory = sortInventory(streets[streetNo].buildings[characters[playerNo].nearestBuilding].traider.inventory, !(gameMode == 2));
                            break;
                        }
                }
            }
        }

        private void updateCamera()
        {

            int oldCameraPos = cameraPos;
            if (characters[0].alive && characters[1].alive)
            {
                // Centres the 1280-wide view on the midpoint of the live players. 640 is half the
                // screen width.
                cameraPos = ((int)characters[0].pos.X + (int)characters[1].pos.X) / 2 - 640;
            }
            if (characters[0].alive && !characters[1].alive)
            {
                cameraPos = (int)characters[0].pos.X - 640;
            }
            if (characters[1].alive && !characters[0].alive)
            {
                cameraPos = (int)characters[1].pos.X - 640;
            }
            if(gameMode == 2)
            {
                // In last-stand mode the camera is pulled 1/5 of the way toward the street centre.
                // Example: length 3280 gives a centre target of 1000; a player-based value of 0
                // becomes (0 + 1000) / 5 = 200.
                cameraPos = (cameraPos * 4 + (streets[streetNo].length-1280)/2)/5;
            }

            if (cameraPos < 0)
            {
                cameraPos = 0;
            }
            // Clamps the camera so the view never runs past the street's end. The street must be
            // at least 1280 long; otherwise this clamp goes negative and wins over the clamp at
            // zero.
            if (cameraPos > streets[streetNo].length - 1280)
            {
                cameraPos = streets[streetNo].length - 1280;
            }
            if (tutorial)
            {
                if(oldCameraPos < 150 && cameraPos > 150)
                {
                    Sound.playSound("undeath");
                }
                // In the tutorial each 250 px of camera travel is one message step. drawTutorial
                // uses the same cameraPos / 250 as the message index, and crossing a step makes
                // the text jump.
                if(oldCameraPos/250 != cameraPos/250)
                {
                    Sound.playSound("undeath");
                    tutorialBump = true;
                }
            }
            
        }

        private void updateControllerSelector()
        {
            if (coop)
            {
                if (!playerStats[0].padReady())
                {
                    controllerSelector(0);
                }
                else
                {
                    if (!playerStats[0].controlSelected)
                    {
                        if (coop)
                        {
                            playerStats[0].setScreen(12, 1);
                        }
                        else
                        {
                            playerStats[0].setScreen(12, 1);
                        }
                        playerStats[0].controlsSelected(playerStats[1].mouseDisabled);
                    }
                    if (playerStats[0].actionButtonPressed(GameAction.back))
                    {
                        playerStats[0].gameState = GameState.titleScreen;
                        Sound.stopMusic();
                        Sound.startMenuMusic();
                    }
                }
                //now check player 2.
                if (!playerStats[1].padReady())
                {
                    controllerSelector(1);
                    return;
                }
                if (!playerStats[1].controlSelected)
                {
                    playerStats[1].setScreen(12, 1);
                    playerStats[1].controlsSelected(playerStats[0].mouseDisabled);
                    return;
                }

            }
            else
            {
                if (!playerStats[0].padReady())
                {
                    controllerSelector(0);
                    return;
                }
                playerStats[1].setScreen(12, 0);
                if (!playerStats[0].controlSelected)
                {
                    playerStats[0].controlsSelected(true);
                }
            }

        }
        private void controllerSelector(int playerNo)
        {
            if (coop)
            {
                playerStats[playerNo].activatePad(playerStats[((playerNo == 0) ? 1 : 0)]);
            }
            else
            {
                playerStats[playerNo].activatePad();
            }
        }

        private void updateBaracade()
        {
            updateTime();
            Sound.stopRain();
            if (wipeInCounter != 0)
            {
                return;
            }
            playerStats[0].setScreen(-3);
            playerStats[1].setScreen(-3);
            if (playerStats[0].actionButtonPressed(GameAction.accept) || playerStats[1].actionButtonPressed(GameAction.accept))
            {
                characters[0].pos.X = streets[streetNo].length - 250;
                if (coop) { characters[1].pos.X = streets[streetNo].length - 250; }
                wipeOutCounter = 45;
                gamePlayState = GamePlayState.normal;
            }
        }
        private void updateNoWay()
        {
            updateTime();
            Sound.stopRain();
            if (wipeInCounter != 0)
            {
                return;
            }
            playerStats[0].setScreen(-3);
            playerStats[1].setScreen(-3);
            if (playerStats[0].actionButtonPressed(GameAction.accept) || playerStats[1].actionButtonPressed(GameAction.accept))
            {
                characters[0].pos.X = 250;
                if (coop) { characters[1].pos.X = 250; }
                wipeOutCounter = 45;
                gamePlayState = GamePlayState.normal;
            }
        }
        private void updateTime()
        {
            gameSeconds += 1;
            // The clock is one tick per call. 59 wraps to 0 and carries over, and hours wrap after
            // 23. The rooster plays at exactly 07:30:00.
            if (gameSeconds > 59)
            {
                gameSeconds = 0;
                gameMinutes++;
            }

            if (gameMinutes > 59)
            {
                gameMinutes = 0;
                gameHours++;
            }
            if (gameHours > 23)
            {
                gameHours = 0;
            }

            if(gameHours == 7 && gameMinutes == 30 && gameSeconds == 0)
            {
                Sound.playSound("rooster");
            }
        }
        private void updateStore()
        {
            if (!streets[streetNo].buildings[buildingInside].traider.update(characters, playerStats, coop))
            {
                gamePlayState = GamePlayState.normal;
                startRainSound();
            }
            updateAlarm();
        }
        private void updateSearchHouse()
        {
            if (streets[streetNo].buildings[buildingInside].alarmed)
            {
                director.spawnAmbush(characters, cameraPos, streets[streetNo].zombies, gameObjects);
                alarmCounter = 600;
                updateAlarm();
                streets[streetNo].buildings[buildingInside].alarmed = false;
            }
            if (streets[streetNo].buildings[buildingInside].updateInventory(characters, playerStats))
            {
                gamePlayState = GamePlayState.normal;
                startRainSound();
            }
        }
        private void updatePaused1()
        {
            Sound.stopRain();

            playerStats[0].setScreen((int)gamePlayState);
            if (playerStats[0].actionButtonPressed(GameAction.back) || playerStats[0].actionButtonPressed(GameAction.unpause))
            {
                startRainSound();
                gamePlayState = GamePlayState.normal;
            }

            int oldItemSelected = itemSelected;
            // Pause menu 1 has three entries (resume, options, exit), so it clamps to 0..2. Menu 2
            // has no options entry and clamps to 0..1.
            itemSelected = playerStats[0].pointerArea(itemSelected);
            itemSelected += playerStats[0].verticalMenuControl();
            itemSelected = MathHelper.Clamp(itemSelected, 0, 2);
            if (itemSelected != oldItemSelected)
            {
                Sound.playSound("cock");
            }
            if (playerStats[0].actionButtonPressed(GameAction.accept))
            {
                Sound.playSound("shot");

                switch (itemSelected)
                {
                    case 0:
                        startRainSound();
                        gamePlayState = GamePlayState.normal;
                        break;
                    case 1:
                        gamePlayState = GamePlayState.options;
                        break;
                    case 2:
                        exitGame();
                        break;
                }
            }

        }
        private void updatePaused2()
        {
            Sound.stopRain();

            playerStats[1].setScreen((int)gamePlayState);
            if (playerStats[1].actionButtonPressed(GameAction.back) || playerStats[1].actionButtonPressed(GameAction.unpause))
            {
                startRainSound();

                gamePlayState = GamePlayState.normal;
            }

            int oldItemSelected = itemSelected;
            itemSelected = itemSelected + playerStats[1].verticalMenuControl();
            itemSelected = playerStats[1].pointerArea(itemSelected);
            itemSelected = MathHelper.Clamp(itemSelected, 0, 1);
            if (itemSelected != oldItemSelected)
            {
                Sound.playSound("cock");
            }

            if (playerStats[1].actionButtonPressed(GameAction.accept))
            {
                Sound.playSound("shot");

                switch (itemSelected)
                {
                    case 0:
                        startRainSound();
                        gamePlayState = GamePlayState.normal;
                        break;
                    case 1:
                        exitGame();
                        break;
                }
            }

        }
        private void startRainSound()
        {
            if (raining)
            {
                // This also forces the state to normal, so callers rely on it being set even when
                // it is raining.
                gamePlayState = GamePlayState.normal;
                if (streets[streetNo].type == StreetType.mall || streets[streetNo].type == StreetType.lastStandMall || streets[streetNo].type == StreetType.tunnel || streets[streetNo].type == StreetType.powerPlant)
                {
                    Sound.startRain(false);
                }
                else
                {
                    Sound.startRain(true);
                }
            }
        }


        Dictionary<Item.Name, int>[] floor;
        bool p1ExitInventory = true;
        bool p2ExitInventory = true;


        private void updateInventory()
        {
            
            // p1ExitInventory true with the player alive is the intro screen: it waits for accept
            // or the inventory button, or jumps to the floor view if there are items on the floor.
            // false means the inventory is being edited.
            if (characters[0].alive && p1ExitInventory)
            {
                if (floor[0].Count > 0)
                {
                    p1ExitInventory = false;
                    characters[0].inventoryView = InventoryView.floor;
                }
                playerStats[0].setScreen(-3);
                if (playerStats[0].actionButtonPressed(GameAction.accept)|| playerStats[0].actionButtonPressed(GameAction.inventory))
                {
                    p1ExitInventory = false;
                    characters[0].inventoryView = InventoryView.main;
                }
            }
            else if (!p1ExitInventory && characters[0].alive)
            {  
                    p1ExitInventory = updateInventory(0);
            }
            else
            {
                p1ExitInventory = true;
            }
            if (characters[1].alive && p2ExitInventory)
            {
                if (floor[1].Count > 0)
                {
                    p2ExitInventory = false;
                    characters[1].inventoryView = InventoryView.floor;
                }
                playerStats[1].setScreen(-3);
                if (playerStats[1].actionButtonPressed(GameAction.accept) || playerStats[1].actionButtonPressed(GameAction.inventory))
                {
                    p2ExitInventory = false;
                    characters[1].inventoryView = InventoryView.main;
                }
            }
            else if (!p2ExitInventory && characters[1].alive)
            {
                p2ExitInventory = updateInventory(1);
            }
            else
            {
                p2ExitInventory = true;
            }
            if (!characters[0].alive)
            {
                if (floor[0].Count != 0)
                {
                    floor[0].Clear();
                }
            }
            if (!characters[1].alive)
            {
                if (floor[1].Count != 0)
                {
                    floor[1].Clear();
                }
            }
            // The inventory closes only when both players are done and both floor piles are empty.
            // Dead players count as done and their floors are cleared.
            if (p1ExitInventory && p2ExitInventory && floor[0].Count() == 0 && floor[1].Count() == 0)
            {
                gamePlayState = GamePlayState.normal;
                characters[0].inventoryView = InventoryView.main;
                characters[1].inventoryView = InventoryView.main;
                floor[0] = new Dictionary<Item.Name, int>();
                floor[1] = new Dictionary<Item.Name, int>();

            }
        }
        private bool updateInventory(int playerNo)
        {
            if (characters[playerNo].inventoryView == InventoryView.main)
            {
                if (playerStats[playerNo].actionButtonPressed(GameAction.back))
                {
                    return true;
                }
            }
            // The floor view closes by itself once the player has picked up everything.
            if (floor[playerNo].Count() == 0 && characters[playerNo].inventoryView == InventoryView.floor)
            {
                return true;
            }
            characters[playerNo].updateInventory(playerStats[playerNo],streets[streetNo].zombies,floor,playerNo);

            return false;
        }
        
        
        private void updateChangeStreet()
        {
            characters[0].canGoIn = false;
            characters[1].canGoIn = false;
            updateTime();
            Sound.stopRain();

            
            if (wipeInCounter != 0)
            {
                return;
            }

            // Story mode ends when moving forward from the last street. The cutscene number is a
            // difficulty offset (1, 4 or 7) plus the survivor case: 0 both alive, 1 only player 1,
            // 2 only player 2.
            if (gameMode == 0 && (streetNo >= targetStreet - 1) && changeType == StreetChange.forward)
            {
                gamePlayState = GamePlayState.endCutscene;
                int survivorCount = 1;
                int offset = 0;
                if(characters[0].alive && characters[1].alive)
                {
                    survivorCount = 0;
                }
                if(!characters[0].alive && characters[1].alive)
                {
                    survivorCount = 2;
                }
                switch (difficulty)
                {
                    case 0:
                        offset = 1;
                        break;
                    case 1:
                        offset = 4;
                        break;
                    case 2:
                    case 3:
                        offset = 7;
                        break;
                }
                if (gameMode == 0)
                {
                    cutscene = new CutScene(offset + survivorCount,gameMode);
                }
            }
            else
            {
                // The intermission is offered once per game, on the first street change past the
                // halfway street. Example: a target of 20 triggers it once streetNo > 9.
                if (intermissionToDo && Option.intermission && gameMode == 0 && streetNo > (targetStreet / 2) - 1)
                {
                    intermission = new Refreshments();
                    gamePlayState = GamePlayState.intermission;
                    intermissionToDo = false;
                }
                else
                {
                    playerStats[0].setScreen(-3);
                    playerStats[1].setScreen(-3);
                    if (playerStats[0].actionButtonPressed(GameAction.accept) || (coop && playerStats[1].actionButtonPressed(GameAction.accept)))
                    {


                        checkIfRain();
                        if (changeType == StreetChange.back)
                        {
                            if (characters[0].alive)
                            {
                                if (characters[0].encumbered)
                                {
                                    // OverEncumbered is awarded for being encumbered at the start
                                    // of two consecutive streets. Moving back, the tracked street
                                    // is stored as streetNo - 2 and checked against streetNo - 1.
                                    if (characters[0].encumberedAtBeginingOfstreet)
                                    {
                                        if (characters[0].encumberedSinceStreet == streetNo - 1)
                                        {
                                            Achievements.SetAchievement("OverEncumbered");
                                        }
                                        else
                                        {
                                            characters[0].encumberedAtBeginingOfstreet = true;
                                            characters[0].encumberedSinceStreet = streetNo - 2;
                                        }
                                    }
                                    else
                                    {
                                        characters[0].encumberedAtBeginingOfstreet = true;
                                        characters[0].encumberedSinceStreet = streetNo - 2;
                                    }
                                }
                            }
                            if (characters[1].alive)
                            {
                                if (characters[1].encumbered)
                                {
                                    if (characters[1].encumberedAtBeginingOfstreet)
                                    {
                                        if (characters[1].encumberedSinceStreet == streetNo - 1)
                                        {
                                            Achievements.SetAchievement("OverEncumbered");
                                        }
                                        else
                                        {
                                            characters[1].encumberedAtBeginingOfstreet = true;
                                            characters[1].encumberedSinceStreet = streetNo - 2;
                                        }
                                    }
                                    else
                                    {
                                        characters[1].encumberedAtBeginingOfstreet = true;
                                        characters[1].encumberedSinceStreet = streetNo - 2;
                                    }
                                }
                            }

                            if (streetNo != 0)
                            {
                                streetNo--;
                            }

                            characters[0].pos.X = streets[streetNo].length - 250;
                            if (coop) { characters[1].pos.X = streets[streetNo].length - 250; }
                            updateCamera();

                        }
                        else if (changeType == StreetChange.forward)
                        {
                            if (characters[0].alive)
                            {
                                if (characters[0].encumbered)
                                {
                                    if (characters[0].encumberedAtBeginingOfstreet)
                                    {
                                        // Forward version of the same check: streetNo + 2 is
                                        // stored now and compared with streetNo + 1 on the next
                                        // change.
                                        if (characters[0].encumberedSinceStreet == streetNo + 1)
                                        {
                                            Achievements.SetAchievement("OverEncumbered");
                                        }
                                        else
                                        {
                                            characters[0].encumberedAtBeginingOfstreet = true;
                                            characters[0].encumberedSinceStreet = streetNo + 2;
                                        }
                                    }
                                    else
                                    {
                                        characters[0].encumberedAtBeginingOfstreet = true;
                                        characters[0].encumberedSinceStreet = streetNo + 2;
                                    }
                                }
                            }
                            if (characters[1].alive)
                            {
                                if (characters[1].encumbered)
                                {
                                    if (characters[1].encumberedAtBeginingOfstreet)
                                    {
                                        if (characters[1].encumberedSinceStreet == streetNo + 1)
                                        {
                                            Achievements.SetAchievement("OverEncumbered");
                                        }
                                        else
                                        {
                                            characters[1].encumberedAtBeginingOfstreet = true;
                                            characters[1].encumberedSinceStreet = streetNo + 2;
                                        }
                                    }
                                    else
                                    {
                                        characters[1].encumberedAtBeginingOfstreet = true;
                                        characters[1].encumberedSinceStreet = streetNo + 2;
                                    }
                                }
                            }

                            streetNo++;
                            characters[0].pos.X = 250;
                            if (coop) { characters[1].pos.X = 250; }
                            updateCamera();
                            if (streetNo > 1 && gameMode == 0)
                            {
                                // Story mode keeps only the current street and the one before it.
                                // Streets two behind are set to null, and leaveStreet shows the
                                // "no way" screen when the previous slot is null. The saved street
                                // list stores these nulls in place.
                                streets[streetNo - 2] = null;
                            }
                        }
                        director.updateZombieTables(streetNo);




                        // Each street gets a fresh object list, so blood and effects from the
                        // previous street are dropped. The GC.Collect below runs at this break,
                        // not during play.
                        gameObjects = new List<GameObject>();
                        streets[streetNo].addObjects(gameObjects);

                        if (director.hasBossZombie(streets[streetNo]))
                        {
                            director.spawnRats(cameraPos, gameObjects);
                        }

                        gamePlayState = GamePlayState.normal;
                        // An autosave is requested on every street change. autoSave itself skips
                        // hardest difficulty and last stand.
                        playerStats[0].gameState = GameState.autosave;



                        wipeOutCounter = 45;
                        if (raining)
                        {
                            if (streets[streetNo].type == StreetType.mall || streets[streetNo].type == StreetType.lastStandMall || streets[streetNo].type == StreetType.tunnel || streets[streetNo].type == StreetType.powerPlant)
                            {
                                Sound.startRain(false);
                            }
                            else
                            {
                                Sound.startRain(true);
                            }
                        }
                        ambushpoint = director.ambushpoint(streets[streetNo].length, cameraPos);
                        System.GC.Collect();
                    }
                }
            }
        }

        private void updateDead()
        {
            if (gameMode != 2)
            {
                if (counter != 600)
                {
                    counter++;
                }
                playerStats[0].setScreen(-3);
                playerStats[1].setScreen(-3);
                if (playerStats[0].actionButtonPressed(GameAction.accept) || (coop && playerStats[1].actionButtonPressed(GameAction.accept)))
                {
                    playerStats[0].gameState = GameState.titleScreen;
                    Sound.stopDeath();
                    Sound.stopMusic();
                    Sound.startMenuMusic();
                    Sound.startMenuMusic();
                }
            }
            else
            {
                if (lastStand.updateEnd(playerStats,coop,characters))
                {
                    playerStats[0].gameState = GameState.menu;
                    Sound.stopDeath();
                    Sound.stopMusic();
                    Sound.startMenuMusic();
                    Sound.startMenuMusic();
                }
            }
        }

        private void updateScores()
        {
            playerStats[0].setScreen(-3);
            playerStats[1].setScreen(-3);
            if (playerStats[0].actionButtonPressed(GameAction.accept) || (coop && playerStats[1].actionButtonPressed(GameAction.accept)) || (playerStats[0].actionButtonPressed(GameAction.back) || (coop && playerStats[1].actionButtonPressed(GameAction.back))))
            {
                playerStats[0].gameState = GameState.titleScreen;
                Sound.stopDeath();
                Sound.stopMusic();
                Sound.startMenuMusic();
                Sound.startMenuMusic();
            }
        }

        private void updateEndCutscene()
        {
            cutscene.update(playerStats[0]);

            if (cutscene.finished == true)
            {
                Statistics.incrementStat("GamesFinished");
                if (coop)
                {
                    Statistics.incrementStat("CoopGamesFinished");
                    Achievements.SetAchievement("FinishCoopGame");
                }
                else
                {
                    Statistics.incrementStat("SinglePlayerGamesFinished");
                }
                if (gameMode == 0)
                {
                    if (!characters[1].housesRaided && !characters[0].housesRaided)
                    {
                        Achievements.SetAchievement("DontRaidBuildings");
                    }
                    // The difficulty achievements stack: finishing on a harder level also grants
                    // every easier one.
                    if (difficulty >= 0)
                    {
                        Achievements.SetAchievement("FinishGameEasy");
                    }
                    if (difficulty >= 1)
                    {
                        Achievements.SetAchievement("FinishGameNormal");
                    }
                    if (difficulty >= 2)
                    {
                        Achievements.SetAchievement("FinishGameOnHard");
                    }
                    if (difficulty == 3)
                    {
                        Achievements.SetAchievement("FinishGameOnHardest");
                    }
                }
                if (gameMode == 1)
                {
                    Achievements.SetAchievement("FinishSolution");
                }
                gamePlayState = GamePlayState.endMessage;
                Sound.stopMusic();
                Sound.startMenuMusic();
            }
        }
        private void updateMidCutscene()
        {
            cutscene.update(playerStats[0]);

            if (cutscene.finished == true)
            {
                gamePlayState = GamePlayState.normal;
            }
        }
        private void updateEndStats()
        {
            playerStats[0].setScreen(-3);
            playerStats[1].setScreen(-3);
            counter += 1;
            // End stats move on automatically once the scroll has passed: 50 frames per line plus
            // 720 frames.
            if (playerStats[0].actionButtonPressed(GameAction.accept) || (coop && playerStats[1].actionButtonPressed(GameAction.accept)) || (counter > scoreStatsdetails.Count() * 50 + (720)))
            {
                playerStats[0].gameState = GameState.credits;
                Sound.stopDeath();
            }
        }
        private void updateEndMessage()
        {
            playerStats[0].setScreen(-3);
            playerStats[1].setScreen(-3);
            if (playerStats[0].actionButtonPressed(GameAction.accept) || (coop && playerStats[1].actionButtonPressed(GameAction.accept)))
            {


                if (gameMode != 0)
                {
                    playerStats[0].gameState = GameState.credits;
                    Sound.stopDeath();
                }
                else
                {
                    gamePlayState = GamePlayState.endStats;
                    scoreStatsdetails = new List<TextLine>();
                    scoreStatsdetails.Add(new TextLine("------", Color.White));
                    scoreStatsdetails.Add(new TextLine("Zombies killed:", Color.White));
                    scoreStatsdetails.Add(new TextLine("" + characters[0].ZombiesKilled, Color.Green));
                    if (coop)
                    {
                        scoreStatsdetails.Add(new TextLine("" + characters[1].ZombiesKilled, Color.Red));
                    }
                    scoreStatsdetails.Add(new TextLine("------", Color.White));
                    scoreStatsdetails.Add(new TextLine("Favourite Weapon:", Color.White));

                    scoreStatsdetails.Add(new TextLine(Stats.item[highestItem(characters[0].weaponTime)].cleanName, Color.Green));
                    if (coop)
                    {
                        scoreStatsdetails.Add(new TextLine(Stats.item[highestItem(characters[1].weaponTime)].cleanName, Color.Red));
                    }

                    scoreStatsdetails.Add(new TextLine("Least favourite Weapon:", Color.White));

                    scoreStatsdetails.Add(new TextLine(Stats.item[lowestItem(characters[0].weaponTime)].cleanName, Color.Green));
                    if (coop)
                    {
                        scoreStatsdetails.Add(new TextLine(Stats.item[lowestItem(characters[1].weaponTime)].cleanName, Color.Red));
                    }
                    scoreStatsdetails.Add(new TextLine("Most Effective Weapon:", Color.White));

                    scoreStatsdetails.Add(new TextLine(((characters[0].weaponsKills.Count() != 0) ? Stats.item[highestItem(characters[0].weaponsKills)].cleanName : "XXX"), Color.Green));
                    if (coop)
                    {
                        scoreStatsdetails.Add(new TextLine(((characters[1].weaponsKills.Count() != 0) ? Stats.item[highestItem(characters[1].weaponsKills)].cleanName : "XXX"), Color.Red));
                    }

                    scoreStatsdetails.Add(new TextLine("------", Color.White));
                    scoreStatsdetails.Add(new TextLine("Max health lvl:", Color.White));
                    scoreStatsdetails.Add(new TextLine("lvl " + characters[0].healthLvl, Color.Green));
                    if (coop)
                    {
                        scoreStatsdetails.Add(new TextLine("lvl " + characters[1].healthLvl, Color.Red));
                    }

                    scoreStatsdetails.Add(new TextLine("Running speed lvl:", Color.White));
                    scoreStatsdetails.Add(new TextLine("lvl " + characters[0].speedLvl, Color.Green));
                    if (coop)
                    {
                        scoreStatsdetails.Add(new TextLine("lvl " + characters[1].speedLvl, Color.Red));
                    }
                    scoreStatsdetails.Add(new TextLine("Weapon skill lvl:", Color.White));
                    scoreStatsdetails.Add(new TextLine("lvl " + characters[0].gunSkillLvl, Color.Green));
                    if (coop)
                    {
                        scoreStatsdetails.Add(new TextLine("lvl " + characters[1].gunSkillLvl, Color.Red));
                    }
                    scoreStatsdetails.Add(new TextLine("Melee skill lvl:", Color.White));
                    scoreStatsdetails.Add(new TextLine("lvl " + characters[0].meleeSkillLvl, Color.Green));
                    if (coop)
                    {
                        scoreStatsdetails.Add(new TextLine("lvl " + characters[1].meleeSkillLvl, Color.Red));
                    }
                    scoreStatsdetails.Add(new TextLine("Strength lvl:", Color.White));
                    scoreStatsdetails.Add(new TextLine("lvl " + characters[0].loadLvl, Color.Green));
                    if (coop)
                    {
                        scoreStatsdetails.Add(new TextLine("lvl " + characters[1].loadLvl, Color.Red));
                    }
                    scoreStatsdetails.Add(new TextLine("Bargaining skill lvl:", Color.White));
                    scoreStatsdetails.Add(new TextLine("lvl " + characters[0].traderLvl, Color.Green));
                    if (coop)
                    {
                        scoreStatsdetails.Add(new TextLine("lvl " + characters[1].traderLvl, Color.Red));
                    }
                    scoreStatsdetails.Add(new TextLine("Luck lvl:", Color.White));
                    scoreStatsdetails.Add(new TextLine("lvl " + characters[0].luckLvl, Color.Green));
                    if (coop)
                    {
                        scoreStatsdetails.Add(new TextLine("lvl " + characters[1].luckLvl, Color.Red));
                    }

                }
            }
        }
        private void updateControls()
        {
            playerStats[0].setScreen(-3);
            playerStats[1].setScreen(-3);
            if (playerStats[0].actionButtonPressed(GameAction.accept) || playerStats[0].actionButtonPressed(GameAction.back))
            {
                gamePlayState = GamePlayState.paused1;
                Sound.playSound("shot");
            }
            if (playerStats[1].actionButtonPressed(GameAction.accept) || playerStats[1].actionButtonPressed(GameAction.back))
            {
                gamePlayState = GamePlayState.paused2;
                Sound.playSound("shot");
            }

        }
        private void updateOptions()
        {

            int oldItemSelected = Option.itemSelected;
            Option.itemSelected += playerStats[0].verticalMenuControl();
            playerStats[0].setScreen(-2);
            Option.itemSelected = playerStats[0].pointerArea(Option.itemSelected);
            Option.itemSelected = MathHelper.Clamp(Option.itemSelected, 0, 6);
            if (oldItemSelected != Option.itemSelected)
            {
                Sound.playSound("cock");
            }
            if (playerStats[0].actionButtonPressed(GameAction.back))
            {
                playerStats[0].gameState = GameState.midGameOptionSave;
                gamePlayState = GamePlayState.paused1;
                Option.itemSelected = 0;
            }
            if (playerStats[0].actionButtonPressed(GameAction.accept))
            {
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
                        gamePlayState = GamePlayState.hudControl;
                        break;
                    case 6:
                        gamePlayState = GamePlayState.paused1;
                        Option.itemSelected = 0;
                        playerStats[0].gameState = GameState.midGameOptionSave;
                        break;
                }

            }
        }
        private void exitGame()
        {
            playerStats[0].gameState = GameState.menu;
            Sound.stopMusic();
            Sound.startMenuMusic();
        }
        private void updateHudControl()
        {
            // Each menu step moves the HUD by 10 px, clamped to -60..30.
            Option.hudPos = MathHelper.Clamp(playerStats[0].verticalMenuControl() * 10 + Option.hudPos, -60, 30);
            playerStats[0].setScreen(-3);
            if (playerStats[0].actionButtonPressed(GameAction.back) || playerStats[0].actionButtonPressed(GameAction.accept))
            {
                gamePlayState = GamePlayState.options;
            }
         }

        public void draw()
        {
            if (!coop && (!playerStats[0].padReady() || !playerStats[0].controlSelected))
            {
                drawControllerSelect();
                return;
            }
            if (coop && (!playerStats[1].padReady() || !playerStats[1].controlSelected || !playerStats[0].padReady() || !playerStats[0].controlSelected))
            {
                drawControllerSelect();
                return;
            }
            switch (gamePlayState)
            {
                case GamePlayState.controllerSelector:
                    {
                        drawControllerSelect();
                        break;
                    }
                case GamePlayState.characterSelect:
                    {
                        solution.drawCharacterSelect(characters, playerStats, coop);
                        break;
                    }
                case GamePlayState.normal:
                case GamePlayState.saving:
                    {
                        drawNormal();
                        break;
                    }
                case GamePlayState.store:
                    {
                        drawStore();
                        break;
                    }
                case GamePlayState.inventory:
                    {
                        drawInventory();
                        break;
                    }
                case GamePlayState.paused1:
                    {
                        drawPaused1();
                        break;
                    }
                case GamePlayState.paused2:
                    {
                        drawPaused2();
                        break;
                    }
                case GamePlayState.changeStreet:
                    {
                        drawChangeStreet();
                        break;
                    }
                case GamePlayState.debug:
                    {
                        drawDebug();
                        break;
                    }
                case GamePlayState.searchHouse:
                    {
                        drawSearchHouse();
                        break;
                    }
                case GamePlayState.dead:
                    {
                        drawDead();
                        break;
                    }
                case GamePlayState.endStats:
                    {
                        drawEndStats();
                        break;
                    }
                case GamePlayState.endMessage:
                    {
                        drawEndMessage();
                        break;
                    }
                case GamePlayState.baracade:
                    {
                        drawBaracade();
                        break;
                    }
                case GamePlayState.noWay:
                    {
                        drawNoWay();
                        break;
                    }
                case GamePlayState.controls:
                    {
                        drawControls();
                        break;
                    }
                case GamePlayState.intermission:
                    {
                        intermission.draw();
                        break;
                    }
                case GamePlayState.endCutscene:
                    {
                        drawEndCutscene();
                        break;
                    }
                case GamePlayState.midCutscene:
                    {
                        drawMidCutscene();
                        break;
                    }
                case GamePlayState.options:
                    {
                        drawOptions();
                        break;
                    }
                case GamePlayState.orderingSystem1:
                    {
                        solution.drawOrderingSystem(characters[0], playerStats[0], 0, coop);
                        break;
                    }
                case GamePlayState.orderingSystem2:
                    {
                        solution.drawOrderingSystem(characters[1], playerStats[1], 1, coop);
                        break;
                    }
                case GamePlayState.hudControl:
                    {
                        drawHudControl();
                        break;
                    }
                case GamePlayState.wave:
                    {
                        drawNormal(true, false);
                        lastStand.drawWave(characters);
                        break;
                    }
                case GamePlayState.scores:
                    {
                        drawScores();
                        break;
                    }
            }
            if (gameMode == 1)
            {
                solution.draw(characters, playerStats);
            }
            if (playerStats[0].padNo == PlayerStats.playerPads.keyboard && gamePlayState != GamePlayState.normal && gamePlayState != GamePlayState.paused2 && gamePlayState != GamePlayState.orderingSystem2 && gamePlayState != GamePlayState.endCutscene && gamePlayState != GamePlayState.endMessage && gamePlayState != GamePlayState.endStats && gamePlayState != GamePlayState.midCutscene && gamePlayState != GamePlayState.intermission)
            {
                playerStats[0].drawMouse();

            }
            if (playerStats[1].padNo == PlayerStats.playerPads.keyboard && gamePlayState != GamePlayState.normal && gamePlayState != GamePlayState.paused1 && gamePlayState != GamePlayState.orderingSystem1 && gamePlayState != GamePlayState.endCutscene && gamePlayState != GamePlayState.endMessage && gamePlayState != GamePlayState.endStats && gamePlayState != GamePlayState.midCutscene && gamePlayState != GamePlayState.intermission)
            {
                playerStats[1].drawMouse();
            }
            drawWipe();
            Awards.draw();
            if (debug && playerStats[1].padNo == PlayerStats.playerPads.keyboard)
            {
                playerStats[1].drawMouseAreas();

                Sprite.drawText(new Vector2(0, 0), " X:" + PlayerStats.mousePos.X + "  Y:" + PlayerStats.mousePos.Y, 3, Color.Yellow);
            }
        }

        private void drawNormal()
        {
            drawNormal(!tutorial, true);
        }
        private void drawNormal(bool DrawHud, bool drawCrosshair)
        {
            //background
            if (gameHours == 7)
            {
                if (gameMinutes < 30)
                {
                    Sprite.batch.Draw(Sprite.cityDawn, new Rectangle(-(cameraPos / 40), 0, 5000, 290), Color.White);
                    Sprite.batch.Draw(Sprite.cityDawn, new Rectangle(-(cameraPos / 40) + 5000, 0, 5000, 290), Color.White);
                    Sprite.batch.Draw(Sprite.cityNight, new Rectangle(-(cameraPos / 40), 0, 5000, 290), Color.White * (1-((float)gameMinutes / 30)));
                    Sprite.batch.Draw(Sprite.cityNight, new Rectangle(-(cameraPos / 40) + 5000, 0, 5000, 290), Color.White * (1 - ((float)gameMinutes / 30)));
                }
                else
                {
                    Sprite.batch.Draw(Sprite.cityDay, new Rectangle(-(cameraPos / 40), 0, 5000, 290), Color.White);
                    Sprite.batch.Draw(Sprite.cityDay, new Rectangle(-(cameraPos / 40) + 5000, 0, 5000, 290), Color.White);
                    Sprite.batch.Draw(Sprite.cityDawn, new Rectangle(-(cameraPos / 40), 0, 5000, 290), Color.White * (1 - ((float)(gameMinutes-30) / 30)));
                    Sprite.batch.Draw(Sprite.cityDawn, new Rectangle(-(cameraPos / 40) + 5000, 0, 5000, 290), Color.White * (1 - ((float)(gameMinutes - 30) / 30)));
                }
            }
            if (gameHours == 20)
            {
                if (gameMinutes < 30)
                {
                    Sprite.batch.Draw(Sprite.cityDawn, new Rectangle(-(cameraPos / 40), 0, 5000, 290), Color.White);
                    Sprite.batch.Draw(Sprite.cityDawn, new Rectangle(-(cameraPos / 40) + 5000, 0, 5000, 290), Color.White);
                    Sprite.batch.Draw(Sprite.cityDay, new Rectangle(-(cameraPos / 40), 0, 5000, 290), Color.White * (1 - ((float)gameMinutes / 30)));
                    Sprite.batch.Draw(Sprite.cityDay, new Rectangle(-(cameraPos / 40) + 5000, 0, 5000, 290), Color.White * (1 - ((float)gameMinutes / 30)));
                }
                else
                {
                    Sprite.batch.Draw(Sprite.cityNight, new Rectangle(-(cameraPos / 40), 0, 5000, 290), Color.White);
                    Sprite.batch.Draw(Sprite.cityNight, new Rectangle(-(cameraPos / 40) + 5000, 0, 5000, 290), Color.White);
                    Sprite.batch.Draw(Sprite.cityDawn, new Rectangle(-(cameraPos / 40), 0, 5000, 290), Color.White * (1 - ((float)(gameMinutes - 30) / 30)));
                    Sprite.batch.Draw(Sprite.cityDawn, new Rectangle(-(cameraPos / 40) + 5000, 0, 5000, 290), Color.White * (1 - ((float)(gameMinutes - 30) / 30)));
                }
            }
            if (gameHours < 7 || gameHours > 20)
            {
                Sprite.batch.Draw(Sprite.cityNight, new Rectangle(-(cameraPos / 40), 0, 5000, 290), Color.White);
                Sprite.batch.Draw(Sprite.cityNight, new Rectangle(-(cameraPos / 40) + 5000, 0, 5000, 290), Color.White);
            }
            if (gameHours > 7 && gameHours < 20)
            {
                Sprite.batch.Draw(Sprite.cityDay, new Rectangle(-(cameraPos / 40), 0, 5000, 290), Color.White);
                Sprite.batch.Draw(Sprite.cityDay, new Rectangle(-(cameraPos / 40) + 5000, 0, 5000, 290), Color.White);
            }


            Sprite.batch.Draw(Sprite.backBuildings, new Rectangle(-(cameraPos / 2), 0, 6400, 300), Color.White);
            Sprite.batch.Draw(Sprite.backBuildings, new Rectangle(-(cameraPos / 2) + 6400, 0, 6400, 300), Color.White);


            int b = 0;
            int z = 0;
            int ZombCount = streets[streetNo].zombies.Count();
            int gameObjectsCount = gameObjects.Count();
            // Objects with Y == -1 are background objects. They come first in sort order and are
            // drawn before the road with 0.9 parallax.
            while (gameObjectsCount != z && (int)gameObjects[z].pos.Y == -1)
            {


                gameObjects[z].draw((int)(cameraPos * .90));

                z++;
            }
            //background


            drawRoad(cameraPos);


            // Painter's order by row: each Y from 0 to 749 draws its zombies, objects, grenades
            // and players, so lower rows overlap higher ones. This needs the sorts from
            // updateNormal.
            for (int i = 0; i < 750; i++)
            {
                if (i == 0)//buildings//
                {
                    streets[streetNo].drawbulidings(cameraPos);
                }
                while (ZombCount != b)
                {
                 
                    if(((int)streets[streetNo].zombies[b].pos.Y == i))
                {
                    streets[streetNo].zombies[b].draw(cameraPos);
                    b++;
                }
                    else
                {
                    break;
                }
                }


                while (gameObjectsCount != z && ((int)gameObjects[z].pos.Y == i))
                {


                    gameObjects[z].draw(cameraPos);

                    z++;
                }
                if (i == 0)
                {
                    BloodSplats.draw(cameraPos);
                }

               

                if (i == 1)
                {
                    //Road Edge
                    if (streets[streetNo].type == StreetType.lastStandMall)
                    {
                        Sprite.batch.Draw(Sprite.lastStandMallEdges, new Rectangle(1280 - (cameraPos % 1280), 0, 1280, 720), Color.White);
                        Sprite.batch.Draw(Sprite.lastStandMallEdges, new Rectangle(0 - (cameraPos % 1280), 0, 1280, 720), Color.White);

                    }
                    else if (streets[streetNo].type == StreetType.mall)
                    {
                        Sprite.batch.Draw(Sprite.mallEdge, new Rectangle(1280 - (cameraPos % 1280), 0, 1280, 720), Color.White);
                        Sprite.batch.Draw(Sprite.mallEdge, new Rectangle(0 - (cameraPos % 1280), 0, 1280, 720), Color.White);

                    }
                    else if (streets[streetNo].type == StreetType.tunnel)
                    {
                        Sprite.batch.Draw(Sprite.tunnelEdge, new Rectangle(1280 - (cameraPos % 1280), 0, 1280, 720), Color.White);
                        Sprite.batch.Draw(Sprite.tunnelEdge, new Rectangle(0 - (cameraPos % 1280), 0, 1280, 720), Color.White);

                    }
                    else if (streets[streetNo].type == StreetType.powerPlant)
                    {
                        Sprite.batch.Draw(Sprite.stationEdge, new Rectangle(1280 - (cameraPos % 1280), 0, 1280, 720), Color.White);
                        Sprite.batch.Draw(Sprite.stationEdge, new Rectangle(0 - (cameraPos % 1280), 0, 1280, 720), Color.White);

                    }
                    else
                    {
                        int offset = cameraPos % 1280;


                        Sprite.batch.Draw(Sprite.roadEdge, new Vector2(-offset, 300),
                         null, Color.White,
                      0, new Vector2(), 5, SpriteEffects.None,
                     0);
                        Sprite.batch.Draw(Sprite.roadEdge, new Vector2(1280 - offset, 300),
                        null, Color.White,
                     0, new Vector2(), 5, SpriteEffects.None,
                    0);
                    }

                }
                if ((int)characters[0].grenade.pos.Y == i)
                {
                    characters[0].grenade.draw(cameraPos);
                }
                if ((int)characters[1].grenade.pos.Y == i)
                {
                    characters[1].grenade.draw(cameraPos);
                }

                if ((int)characters[0].pos.Y == i)
                {

                    characters[0].draw(cameraPos);
                }

                if ((int)characters[1].pos.Y == i)
                {
                    characters[1].draw(cameraPos);

                }

                if (gameMode == 1)
                {
                    solution.orderingSystem[0].drawCrate(cameraPos,streetNo,i);
                    if (coop)
                    {
                        solution.orderingSystem[1].drawCrate(cameraPos,streetNo,i);
                    }
                }

            }
            // Objects left after row 749 are foreground and drawn with 1.25 parallax.
            int objectCount = gameObjects.Count();
            while (objectCount != z)
            {
                gameObjects[z].draw(cameraPos + (int)(cameraPos * .25f));
                z++;
            }

            lighting();

            if (tutorial && gameMode == 0)
            {
                drawTutorial();
            }


            if (DrawHud)
            {
                drawHud();
            }


            if (drawCrosshair)
            {
                if (playerStats[0].padNo == PlayerStats.playerPads.keyboard && !playerStats[0].mouseDisabled)
                {
                    Vector2 mouse = new Vector2(PlayerStats.mousePos.X, PlayerStats.mousePos.Y);
                    Sprite.batch.Draw(Sprite.crosshair, mouse, null, ((characters[0].reloadingCounter == 0) ? Color.Red : Color.White), 0, new Vector2(7, 7), 3, SpriteEffects.None, 1);
                }
                if (playerStats[1].padNo == PlayerStats.playerPads.keyboard && !playerStats[1].mouseDisabled)
                {
                    Vector2 mouse = new Vector2(PlayerStats.mousePos.X, PlayerStats.mousePos.Y);
                    Sprite.batch.Draw(Sprite.crosshair, mouse, null, ((characters[1].reloadingCounter == 0) ? Color.Red : Color.White), 0, new Vector2(7, 7), 3, SpriteEffects.None, 1);
                }
            }
        }

        private void drawTutorial()
        {
            Vector2 offset = new Vector2(0, 0);
            Random r = new Random();
            offset = new Vector2(r.Next(-2, 2), r.Next(-2, 2));
            int tutorialJump = 0;
            if (tutorialBump) { 
                tutorialJump = -50;
                tutorialBump = false;
            }
            Sprite.batch.Draw(Sprite.tutSplat, new Rectangle((int)offset.X, (int)offset.Y + tutorialJump, 1280, 720), Achievements.tutColor);
            // The message index comes from camera position. Example: cameraPos 760 shows message
            // 3. The index must stay below tutorialText.Length; tutorial mode switches off when
            // the last message is reached.
            int messageCount = cameraPos / 250;
            if (tutorialText.Count() - 1 == messageCount)
            {
                tutorial = false;
            }
            Sprite.drawText(new Vector2(640, 75 + tutorialJump) + offset, tutorialText[messageCount], 3, Color.White, Justification.centered, true, 950);

            if (cameraPos < 100)
            {
                Sprite.batch.Draw(Sprite.tutSplat, new Rectangle((int)offset.X, (int)offset.Y + 475 + tutorialJump, 1280, 720), Achievements.tutColor);
                Sprite.drawText(new Vector2(640, 550 + tutorialJump) + offset, "Move left and right to go through the tutorial messages.", 3, Color.White, Justification.centered, true, 950);


            }
            if (messageCount == 8 && playerStats[0].controlName == "360 Pad")
            {
                Sprite.batch.Draw(Sprite.tutSplat, new Rectangle((int)offset.X, (int)offset.Y + 150 + tutorialJump, 1280, 720), null, Achievements.tutColor, 0, new Vector2(), SpriteEffects.FlipHorizontally, 1);
                Sprite.batch.Draw(Sprite.tutSplat, new Rectangle((int)offset.X, (int)offset.Y + 100 + tutorialJump, 1280, 720), null, Achievements.tutColor, 0, new Vector2(), SpriteEffects.FlipHorizontally, 1);

                Sprite.batch.Draw(Sprite.dpad, new Vector2(640, 250) + offset, null, Color.White, 0, new Vector2(Sprite.dpad.Width / 2, Sprite.dpad.Height / 2), 5, SpriteEffects.None, 1);
                Sprite.drawText(new Vector2(420, 235 + tutorialJump) + offset, "Prev weapon", 3, Color.White, Justification.centered, true, 950);
                Sprite.drawText(new Vector2(860, 235 + tutorialJump) + offset, "Next weapon", 3, Color.White, Justification.centered, true, 950);
                Sprite.drawText(new Vector2(640, 160 + tutorialJump) + offset, "Switch item", 3, Color.White, Justification.centered, true, 950);
                Sprite.drawText(new Vector2(640, 300 + tutorialJump) + offset, "Switch grenade", 3, Color.White, Justification.centered, true, 950);
                Sprite.drawText(new Vector2(640, 900 + tutorialJump) + offset, "Prev weapon Next weapon. Switch grenade. Switch item.", 3, Color.White, Justification.centered, true, 950);

            }
        }


        private void drawRoad(int cameraPos)
        {
            int offset = cameraPos % 1280;
            switch (streets[streetNo].type)
            {
                case StreetType.lastStandMall:
                    Sprite.batch.Draw(Sprite.lastStandMall, new Rectangle(1280 - (cameraPos % 1280), 0, 1280, 720), Color.White);
                    Sprite.batch.Draw(Sprite.lastStandMall, new Rectangle(0 - (cameraPos % 1280), 0, 1280, 720), Color.White);
                    break;
                case StreetType.mall:
                    Sprite.batch.Draw(Sprite.mall, new Rectangle(1280 - (cameraPos % 1280), 0, 1280, 720), Color.White);
                    Sprite.batch.Draw(Sprite.mall, new Rectangle(0 - (cameraPos % 1280), 0, 1280, 720), Color.White);

                    break;
                case StreetType.tunnel:
                    Sprite.batch.Draw(Sprite.tunnel, new Rectangle(1280 - (cameraPos % 1280), 0, 1280, 720), Color.White);
                    Sprite.batch.Draw(Sprite.tunnel, new Rectangle(0 - (cameraPos % 1280), 0, 1280, 720), Color.White);

                    break;
                case StreetType.powerPlant:
                    Sprite.batch.Draw(Sprite.station, new Rectangle(1280 - (cameraPos % 1280), 0, 1280, 720), Color.White);
                    Sprite.batch.Draw(Sprite.station, new Rectangle(0 - (cameraPos % 1280), 0, 1280, 720), Color.White);

                    break;
                default:
                    Sprite.batch.Draw(Sprite.road, new Vector2(-offset, 300),
                        null, Color.White,
                     0, new Vector2(), 5, SpriteEffects.None,
                    0);
                    Sprite.batch.Draw(Sprite.road, new Vector2(1280 - offset, 300),
                        null, Color.White,
                     0, new Vector2(), 5, SpriteEffects.None,
                    0);
                    break;
            }
        }
        private void lighting()
        {
            // Without lighting, only rain is drawn. The screenshot tinting passes need lighting
            // enabled.
            if (!Option.config.lighting)
            {
                if (raining && streets[streetNo].type != StreetType.tunnel && streets[streetNo].type != StreetType.mall && streets[streetNo].type != StreetType.lastStandMall && streets[streetNo].type != StreetType.powerPlant)
                {

                    foreach (Vector2 v in rain)
                    {

                        Sprite.batch.Draw(Sprite.rain, v,
                        null, Color.White,
                     0, new Vector2(), 5, SpriteEffects.None,
                    1);
                    }
                }
                return;
            }

            Sprite.takeScreenShot();

            if (gameMode == 1 && streettypes[streetNo] == StreetType.powerPlant)
            {
                solution.lighting();

                Sprite.batch.End();




                // Ends the current batch and redraws the screenshot through each glow effect, then
                // reopens a plain batch so later draws still have an open batch.
                Sprite.batch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone, Sprite.eyesGlow, Sprite.SpriteScale);
                Sprite.batch.Draw(Sprite.screenshot, new Rectangle(0, 0, 1280, 720), Color.White);
                Sprite.batch.End();

                Sprite.batch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone, Sprite.shockGlow, Sprite.SpriteScale);
                Sprite.batch.Draw(Sprite.screenshot, new Rectangle(0, 0, 1280, 720), Color.White);
                Sprite.batch.End();

                Sprite.batch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone, Sprite.fireGlow, Sprite.SpriteScale);
                Sprite.batch.Draw(Sprite.screenshot, new Rectangle(0, 0, 1280, 720), Color.White);
                Sprite.batch.End();

                Sprite.batch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone, null, Sprite.SpriteScale);
                return;
            }



            Color lightcolor = Color.White;
            //color palates
            Color Dawn = new Color(163, 189, 255);
            Color Day = new Color(255, 223, 209);
            Color Night = new Color(255, 255, 240);
            Color sunFade = new Color(163, 189, 240);

            if (streets[streetNo].type == StreetType.mall || streets[streetNo].type == StreetType.lastStandMall || streets[streetNo].type == StreetType.tunnel)
            {
                Day = new Color(255, 255, 255);
            }
            if (raining)
            {
                Day = new Color(192, 192, 192);
                Night = new Color(192, 192, 192);

            }

            if (gameHours == 7)
            {
                if (gameMinutes < 30)
                {
                    lightcolor = Dawn;
                    Sprite.batch.Draw(Sprite.screenshot, new Rectangle(0, 0, 1280, 720), lightcolor);
                    lightcolor = Day * ((float)gameMinutes / 60) * 2;
                }
                else
                {
                    lightcolor = Day;
                    Sprite.batch.Draw(Sprite.screenshot, new Rectangle(0, 0, 1280, 720), lightcolor);
                    lightcolor = Night * (((float)gameMinutes - 30) / 60) * 2;


                }
            }
            if (gameHours == 20)
            {
                if (gameMinutes < 30)
                {
                    lightcolor = Night;
                    Sprite.batch.Draw(Sprite.screenshot, new Rectangle(0, 0, 1280, 720), lightcolor);
                    lightcolor = Day * ((float)gameMinutes / 60) * 2;
                }
                else
                {
                    lightcolor = Day;
                    Sprite.batch.Draw(Sprite.screenshot, new Rectangle(0, 0, 1280, 720), lightcolor);
                    lightcolor = Dawn * (((float)gameMinutes - 30) / 60) * 2;

                }
            }
            if (gameHours < 7 || gameHours > 20)
            {
                lightcolor = Dawn;
            }
            if (gameHours > 7 && gameHours < 20)
            {
                lightcolor = Night;
            }

            Sprite.batch.Draw(Sprite.screenshot, new Rectangle(0, 0, 1280, 720), lightcolor);
            {
                // Darkness overlay: none by day, ramping over the hours 7 and 20, full at night
                // and always full in tunnels.
                Color darkness = Color.White * 0;
                if (gameHours == 7)
                {
                    darkness = Color.Black * (1 - (float)gameMinutes / 60);
                }
                if (gameHours == 20)
                {
                    darkness = Color.Black * ((float)gameMinutes / 60);
                }
                if (gameHours < 7 || gameHours > 20)
                {
                    darkness = Color.Black;
                }
                if(streets[streetNo].type == StreetType.tunnel)
                {
                    darkness = Color.Black;
                }
                Sprite.batch.Draw(Sprite.dark, new Rectangle(0, 0, 1280, 720), darkness);
                Sprite.batch.End();




                Sprite.batch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone, Sprite.eyesGlow, Sprite.SpriteScale);
                Sprite.batch.Draw(Sprite.screenshot, new Rectangle(0, 0, 1280, 720), Color.White);
                Sprite.batch.End();

                Sprite.batch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone, Sprite.shockGlow, Sprite.SpriteScale);
                Sprite.batch.Draw(Sprite.screenshot, new Rectangle(0, 0, 1280, 720), Color.White);
                Sprite.batch.End();

                Sprite.batch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone, Sprite.fireGlow, Sprite.SpriteScale);
                Sprite.batch.Draw(Sprite.screenshot, new Rectangle(0, 0, 1280, 720), Color.White);
                Sprite.batch.End();


                Sprite.batch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone, null, Sprite.SpriteScale);
                if (raining && streets[streetNo].type != StreetType.tunnel && streets[streetNo].type != StreetType.mall && streets[streetNo].type != StreetType.lastStandMall && streets[streetNo].type != StreetType.powerPlant)
                {

                    foreach (Vector2 v in rain)
                    {

                        Sprite.batch.Draw(Sprite.rain, v,
                        null, Color.White,
                     0, new Vector2(), 5, SpriteEffects.None,
                    1);
                    }
                }
            }

        }

        private void drawControllerSelect()
        {


            if (coop)
            {

                Sprite.batch.Draw(Sprite.plainMenu, new Vector2(), Color.White);
                Sprite.batch.Draw(Sprite.colorChunk, new Vector2(), new Rectangle(0,0,637,720), Color.Green);
                Sprite.batch.Draw(Sprite.colorChunk, new Vector2(643,0), new Rectangle(643,0,637,720), Color.Red);
                Sprite.batch.Draw(Sprite.colorChunk, new Vector2(638,0), new Rectangle(638, 0, 4, 720), Color.Black);

                drawControlSelector(0, 320, true);
                drawControlSelector(1, 960, false);
                
                if (playerStats[0].padReady() && playerStats[1].padReady())
                {
                    if (playerStats[0].controlSelected && playerStats[1].controlSelected)
                    {
                        Sprite.drawText(new Vector2(640, 605), "Press a when ready", 3, Color.White, Justification.centered);
                        return;
                    }
                    else
                    {
                        if (!playerStats[0].controlSelected)
                        {
                            playerStats[0].drawControlSelector(new Vector2(128, 300));

                        }
                        if (!playerStats[1].controlSelected)
                        {
                            playerStats[1].drawControlSelector(new Vector2(768, 300));
                            return;
                        }
                    }
                }
                



            }
            else
            {
                Sprite.batch.Draw(Sprite.plainMenu, new Vector2(), Color.White);
                Sprite.batch.Draw(Sprite.colorChunk, new Vector2(), Color.Green);
                drawControlSelector(0, 640, false);

                if (playerStats[0].padReady())
                {
                    if (playerStats[0].controlSelected)
                    {
                        Sprite.drawText(new Vector2(640, 605), "Press a when ready", 3, Color.White, Justification.centered);
                        return;
                    }
                    else
                    {
                        playerStats[0].drawControlSelector(new Vector2(448, 300));

                    }
                }
            }
        }
        private void drawControlSelector(int playerno, int pos, bool canback)
        {
            Sprite.drawText(new Vector2(pos, 225), "Player " + (playerno + 1), 4, Color.White, Justification.centered);
            if (playerStats[playerno].controlSelected && playerStats[playerno].padNo != PlayerStats.playerPads.pad0)
            {
                if (playerStats[playerno].padNo == PlayerStats.playerPads.keyboard)
                {
                    Sprite.drawText(new Vector2(pos, 275), "Keyboard", 2, Color.White, Justification.centered);
                    Sprite.batch.Draw(Sprite.pad, new Vector2(pos, 310),
                        new Rectangle(0, 0, 43, 32), Color.White,
                     0, new Vector2(21.5f, 0), 5, SpriteEffects.None,
                    0);
                    Sprite.drawText(new Vector2(pos, 555), "Press Escape to exit", 2, Color.White, Justification.centered);

                }
                else
                {
                    if (playerStats[playerno].padDisconnected())
                    {
                        Sprite.drawText(new Vector2(pos, 275), "Pad Disconnected", 2, Color.White, Justification.centered);
                        Sprite.drawText(new Vector2(pos, 325), "Please reconnect and", 2, Color.White, Justification.centered);
                        Sprite.drawText(new Vector2(pos, 375), "press any button", 2, Color.White, Justification.centered);
                        return;
                    }

                    Sprite.drawText(new Vector2(pos, 275), "Controller", 2, Color.White, Justification.centered);
                    Sprite.batch.Draw(Sprite.pad, new Vector2(pos, 310),
                     new Rectangle(43, 0, 43, 32), Color.White,
                  0, new Vector2(21.5f, 0), 5, SpriteEffects.None,
                 0);
                    if (canback)
                    {

                        String[] b = playerStats[0].buttonNames(GameAction.back);
                        if (b != null)
                        {
                            Sprite.drawText(new Vector2(pos, 555), "Press " + b[0] + " to exit", 2, Color.White, Justification.centered);
                        }
                        else
                        {
                            Sprite.drawText(new Vector2(pos, 555), "Back button not Mapped!", 2, Color.White, Justification.centered);
                        }
                    }
                }
            }
            else
            {
                if (!playerStats[playerno].padReady())
                {
                    Sprite.drawText(new Vector2(pos, 425), "Please press any button", 2, Color.White, Justification.centered);
                }
            }


        }
        private void drawBaracade()
        {
            if (wipeInCounter != 0)
            {
                drawNormal(true,true);
                return;
            }
            Sprite.batch.Draw(Sprite.baracade, new Rectangle(0, 0, 1280, 720), Color.White);
            Sprite.drawText(new Vector2(640, 500), "\"Im sorry abut I cant let you through until you kill that beast back there.\"", 3, Color.White, Justification.centered, true, 1000);
        }
        private void drawNoWay()
        {
            if (wipeInCounter != 0)
            {
                drawNormal(true, true);
                return;
            }
            Sprite.batch.Draw(Sprite.cutScene[6], new Rectangle(0, 0, 1280, 720), Color.White);
            Sprite.drawText(new Vector2(640, 500), "It's too dangerous to go back!", 3, Color.White, Justification.centered, true, 1000);
        }
        private void drawStore()
        {
            drawNormal(false, true);
            streets[streetNo].buildings[buildingInside].traider.draw(characters, playerStats);
        }
        private void drawPaused1()
        {
            Sprite.batch.Draw(Sprite.plainMenu, new Vector2(), Color.White);
            Sprite.batch.Draw(Sprite.colorChunk, new Vector2(), Color.Green);
            Sprite.drawText(new Vector2(200, 180), "Player 1", 3, Color.White);
            Sprite.drawText(new Vector2(200, 220), "paused", 5, Color.White);
            int itemHeight = 200;


            Sprite.drawText(new Vector2((itemSelected == 0) ? 580 : 600, itemHeight), "Resume", ((itemSelected == 0) ? 6 : 4));
            itemHeight += (itemSelected == 0) ? 72 : 48;
            Sprite.drawText(new Vector2((itemSelected == 1) ? 580 : 600, itemHeight), "Options", ((itemSelected == 1) ? 6 : 4));
            itemHeight += (itemSelected == 1) ? 72 : 48;
            Sprite.drawText(new Vector2((itemSelected == 2) ? 580 : 600, itemHeight), "Exit", ((itemSelected == 2) ? 6 : 4));
            itemHeight += (itemSelected == 1) ? 72 : 48;




        }
        private void drawPaused2()
        {
            Sprite.batch.Draw(Sprite.plainMenu, new Vector2(), Color.White);
            Sprite.batch.Draw(Sprite.colorChunk, new Vector2(), Color.Red);
            Sprite.drawText(new Vector2(200, 180), "Player 2", 3, Color.White);
            Sprite.drawText(new Vector2(200, 220), "paused", 5, Color.White);
            int itemHeight = 200;

            Sprite.drawText(new Vector2((itemSelected == 0) ? 580 : 600, itemHeight), "Resume", ((itemSelected == 0) ? 6 : 4));
            itemHeight += (itemSelected == 0) ? 72 : 48;
            Sprite.drawText(new Vector2((itemSelected == 1) ? 580 : 600, itemHeight), "Exit", ((itemSelected == 1) ? 6 : 4));
            itemHeight += (itemSelected == 1) ? 72 : 48;




        }
        private void drawInventory()
        {
            string hours;
            if (gameHours < 10)
            {
                hours = "0" + gameHours;
            }
            else
            {
                hours = "" + gameHours;
            }
            string minutes;
            if (gameMinutes < 10)
            {
                minutes = "0" + gameMinutes;

            }
            else
            {
                minutes = "" + gameMinutes;

            }


            drawNormal(true, false);
            Sprite.takeScreenShot();
            if (coop)
            {
                Sprite.batch.Draw(Sprite.screenshot, new Rectangle(0, 0, 640, 720), new Rectangle(0, 0, 640, 720), Color.Green);
                Sprite.batch.Draw(Sprite.screenshot, new Rectangle(640, 0, 640, 720), new Rectangle(640, 0, 640, 720), Color.Red);

            }
            else
            {
                Sprite.batch.Draw(Sprite.screenshot, new Rectangle(0, 0, 1280, 720), Color.Green);
            }

            int streetsLeft = 0;
            switch (gameMode)
            {
                case 0:
                    streetsLeft = targetStreet - streetNo;
                    break;
                case 1:
                    if (solution.headingBack)
                    {
                        streetsLeft = streetNo + 1;
                    }
                    else
                    {
                        streetsLeft = targetStreet - streetNo;
                    }
                    break;
                case 2:
                    streetsLeft = lastStand.wave;
                    break;
            }

            if (!p2ExitInventory && characters[1].alive)
            {


                characters[1].drawInventory(645, hours + ":" + minutes, streets[streetNo].streetname, "" + streetsLeft, 1, floor[1], gameMode,playerStats[1]);
            }
            if (!p1ExitInventory && characters[0].alive)
            {
                if (!coop)
                {
                    characters[0].drawMiniStatus(new Vector2(128, 448));
                    characters[0].drawBigStatus(hours + ":" + minutes, streets[streetNo].streetname, "" + streetsLeft, gameMode);
                    characters[0].drawInventory(645, hours + ":" + minutes, streets[streetNo].streetname, "" + streetsLeft, 0, floor[0],gameMode,playerStats[0]);
                }
                else
                {

                    characters[0].drawInventory(120, hours + ":" + minutes, streets[streetNo].streetname, "" + streetsLeft, 0, floor[0], gameMode,playerStats[0]);
                }
            }


        }
        private void drawChangeStreet()
        {
            if (wipeInCounter != 0)
            {
                drawNormal(true, true);
                return;
            }
            String commandStreetName = "salvation";
            if (gameMode == 1)
            {
                if (solution.headingBack == false)
                {
                    commandStreetName = "target";
                }
                else
                {
                    commandStreetName = "rescue";
                }
            }
            Sprite.batch.Draw(Sprite.block, new Rectangle(0, 0, 1280, 720), Color.Black);
            if (gameMode == 1 && solution.headingBack)
            {
                switch (changeType)
                {
                    case StreetChange.back:
                        Sprite.drawText(new Vector2(640, 225), "" + (streetNo) + " street" + (((targetStreet - (streetNo - 1)) == 1) ? "" : "s") + " away from " + commandStreetName, 4, Color.White, Justification.centered);
                        Sprite.drawText(new Vector2(640, 300), "" + streets[streetNo - 1].streetname, 5, Color.White, Justification.centered);
                        break;
                    case StreetChange.forward:
                        Sprite.drawText(new Vector2(640, 225), "" + (streetNo + 2) + " street" + (((targetStreet - (streetNo + 1)) == 1) ? "" : "s") + " away from " + commandStreetName, 4, Color.White, Justification.centered);
                        Sprite.drawText(new Vector2(640, 300), "" + streets[streetNo + 1].streetname, 5, Color.White, Justification.centered);
                        break;
                }
            }
            else
            {
                switch (changeType)
                {
                    case StreetChange.back:
                        Sprite.drawText(new Vector2(640, 225), "" + (targetStreet - (streetNo - 1)) + " street" + (((targetStreet - (streetNo - 1)) == 1) ? "" : "s") + " away from " + commandStreetName, 4, Color.White, Justification.centered);
                        Sprite.drawText(new Vector2(640, 300), "" + streets[streetNo - 1].streetname, 5, Color.White, Justification.centered);
                        break;
                    case StreetChange.forward:
                        Sprite.drawText(new Vector2(640, 225), "" + (targetStreet - (streetNo + 1)) + " street" + (((targetStreet - (streetNo + 1)) == 1) ? "" : "s") + " away from " + commandStreetName, 4, Color.White, Justification.centered);
                        Sprite.drawText(new Vector2(640, 300), "" + streets[streetNo + 1].streetname, 5, Color.White, Justification.centered);
                        break;
                    case StreetChange.stay:
                        Sprite.drawText(new Vector2(640, 225), "" + (targetStreet - streetNo) + " street" + (((targetStreet - streetNo) == 1) ? "" : "s") + " away from " + commandStreetName, 4, Color.White, Justification.centered);
                        Sprite.drawText(new Vector2(640, 300), "" + streets[streetNo].streetname, 5, Color.White, Justification.centered);
                        break;
                }
            }
            string hours;
            if (gameHours < 10)
            {
                hours = "0" + gameHours;
            }
            else
            {
                hours = "" + gameHours;
            }
            string minutes;
            if (gameMinutes < 10)
            {
                minutes = "0" + gameMinutes;

            }
            else
            {
                minutes = "" + gameMinutes;

            }
            Sprite.drawText(new Vector2(640, 375), hours + ":" + minutes, 5, Color.White, Justification.centered);
            Sprite.drawText(new Vector2(640, 450), "Zombies killed:" + (characters[0].ZombiesKilled + characters[1].ZombiesKilled), 5, Color.White, Justification.centered);

            Sprite.batch.Draw(Sprite.dark, new Rectangle(0, 0, 1280, 720), Color.Black * .50f);

        }
        private void drawSearchHouse()
        {
            drawNormal(false, true);
            streets[streetNo].buildings[buildingInside].drawInventory(characters, playerStats, coop);
        }
        private void drawDead()
        {
            if (gameMode != 2)
            {

                drawNormal(false, false);
                Sprite.takeScreenShot();
                Sprite.batch.Draw(Sprite.screenshot, new Rectangle(0, 0, 1280, 720), Color.Red);
                Sprite.batch.Draw(Sprite.dark, new Rectangle(0, 0, 1280, 720), Color.Black);
                Sprite.batch.Draw(Sprite.dark, new Rectangle(0, 0, 1280, 720), Color.Black);
                Sprite.batch.Draw(Sprite.block, new Rectangle(0, 0, 1280, 720), Color.Black * ((float)counter / 600));


                Sprite.drawText(new Vector2(640, 280), "You have", 3, Color.White, true);
                Sprite.drawText(new Vector2(640, 320), "died", 6, Color.White, true);
            }
            else
            {
                lastStand.drawEnd(playerStats,characters,coop);
            }
        }

        private void drawScores()
        {
            drawNormal(false, false);
            Sprite.batch.Draw(Sprite.dark, new Rectangle(0, 0, 1280, 720), Color.Black);
            Sprite.batch.Draw(Sprite.dark, new Rectangle(0, 0, 1280, 720), Color.Black);
            Sprite.takeScreenShot();
            Sprite.batch.Draw(Sprite.screenshot, new Rectangle(0, 0, 1280, 720), Color.Red);
        }

        private void drawEndCutscene()
        {
            cutscene.draw();
        }
        private void drawMidCutscene()
        {
            cutscene.draw();
        }

        private void drawEndMessage()
        {
            drawNormal(false, false);
            Sprite.takeScreenShot();
            Sprite.batch.Draw(Sprite.screenshot, new Rectangle(0, 0, 1280, 720), new Color(13, 19, 0));
            Sprite.drawText(new Vector2(640, 150), "Congratualtions!", 5, Color.White, Justification.centered);



            Sprite.drawText(new Vector2(640, 225), "you reached salvation", 4, Color.White, Justification.centered);

            Sprite.drawText(new Vector2(640, 300), "Total playtime: " + playtime(), 4, Color.White, Justification.centered);
            Sprite.drawText(new Vector2(640, 375), "Zombies killed:" + (characters[0].ZombiesKilled + characters[1].ZombiesKilled), 4, Color.White, Justification.centered);





        }
        private void drawEndStats()
        {
            drawNormal(false, false);
            Sprite.takeScreenShot();
            Sprite.batch.Draw(Sprite.screenshot, new Rectangle(0, 0, 1280, 720), new Color(13, 19, 0));


            int count = 0;
            for (int i = 0; i < scoreStatsdetails.Count(); i++)
            {
                Sprite.drawText(new Vector2(640, 720 + count - (counter)), scoreStatsdetails[i].text, 4, scoreStatsdetails[i].color, true);
                count += 50;
            }
        }
        private void drawControls()
        {
            Sprite.batch.Draw(Sprite.controls, new Vector2(), Color.White);
        }


        private void drawWipe()
        {
            if (gameMode == 1)
            {
                solution.drawDoors(wipeInCounter,wipeOutCounter);
                return;
            }
            if (wipeInCounter != 0)
            {
               

                int wipePos = 2000;
                int even = 0;
                for (int i = 0; i < 45; i++)
                {
                    // The wipe-in reveals one more 50 px strip per frame. Example: with
                    // wipeInCounter 40, five strips are drawn.
                    if ((45 - wipeInCounter) >( even++)) 
                    {
                        Sprite.batch.Draw(Sprite.pixelWipe, new Vector2(wipePos -= 50, 720), null, Color.White, 3.1415927f, new Vector2(), 1, SpriteEffects.None, 0);

                    }
                }
            
            }
            if (wipeOutCounter != 0)
            {
                int wipePos = -750;
                int even = 45;
                for (int i = 0; i < 45; i++)
                {
                    if ((45 - wipeOutCounter) < (even--))
                    {
                        Sprite.batch.Draw(Sprite.pixelWipe, new Vector2(wipePos += 50, 0), Color.White);
                    }
                    
                }
            }



        }

        private void drawOptions()
        {
            Sprite.batch.Draw(Sprite.plainMenu, new Vector2(), Color.White);
            Sprite.batch.Draw(Sprite.colorChunk, new Vector2(), Color.Pink);
            Sprite.drawText(new Vector2(200, 130), "Options", 5, Color.White);
            int itemHeight = 220;

            Sprite.drawText(new Vector2((Option.itemSelected == 0) ? 380 : 400, itemHeight), "Music:" + ((Option.music) ? "on" : "Off"), ((Option.itemSelected == 0) ? 6 : 4));
            itemHeight += (Option.itemSelected == 0) ? 72 : 48;
            Sprite.drawText(new Vector2((Option.itemSelected == 1) ? 380 : 400, itemHeight), "Sound Effects:" + ((Option.soundEffects) ? "on" : "Off"), ((Option.itemSelected == 1) ? 6 : 4));
            itemHeight += (Option.itemSelected == 1) ? 72 : 48;
            Sprite.drawText(new Vector2((Option.itemSelected == 2) ? 380 : 400, itemHeight), "vibration:" + ((Option.vibration) ? "on" : "Off"), ((Option.itemSelected == 2) ? 6 : 4));
            itemHeight += (Option.itemSelected == 2) ? 72 : 48;
            Sprite.drawText(new Vector2((Option.itemSelected == 3) ? 380 : 400, itemHeight), "film grain:" + ((Option.grain) ? "on" : "Off"), ((Option.itemSelected == 3) ? 6 : 4));
            itemHeight += (Option.itemSelected == 3) ? 72 : 48;
            Sprite.drawText(new Vector2((Option.itemSelected == 4) ? 380 : 400, itemHeight), "intermission:" + ((Option.intermission) ? "on" : "Off"), ((Option.itemSelected == 4) ? 6 : 4));
            itemHeight += (Option.itemSelected == 4) ? 72 : 48;
            Sprite.drawText(new Vector2((Option.itemSelected == 5) ? 380 : 400, itemHeight), "Hud Placement", ((Option.itemSelected == 5) ? 6 : 4));
            itemHeight += (Option.itemSelected == 5) ? 72 : 48;
            Sprite.drawText(new Vector2((Option.itemSelected == 6) ? 380 : 400, itemHeight), "exit", ((Option.itemSelected == 6) ? 6 : 4));
            itemHeight += (Option.itemSelected == 2) ? 72 : 48;




        }
        private void drawHudControl()
        {
            drawNormal(true, false);
            Sprite.drawMsgbox(new Rectangle(290, 300, 700, 150));
            Sprite.drawText(new Vector2(640, 310), "Press up and down until you are happy with the HUD's position.", 3, Color.White, Justification.centered, true, 700);
        }
        private void drawGrain()
        {
            Random r = new Random();
            Sprite.batch.Draw(Sprite.grain, new Rectangle(0, 0, 1280, 720),
                new Rectangle(r.Next(0, 320), r.Next(0, 180), 256, 144), Color.Red);
            int smallCount = r.Next(-3, 3);
            for (int i = 0; i < smallCount; i++)
            {
                r = new Random(r.Next(0, 5000000));
                int imgNum = r.Next(0, 26);
                int subImgNum = r.Next(0, 5);
                Sprite.batch.Draw(Sprite.smallCuts, new Rectangle(r.Next(0, 256) * 5, r.Next(0, 144) * 5, 50, 50),
                    new Rectangle(imgNum * 10, subImgNum * 10, 10, 10), Color.Black);

            }
            int largeCount = r.Next(-6, 3);
            for (int i = 0; i < largeCount; i++)
            {
                r = new Random(r.Next(0, 5000000));
                int imgNum = r.Next(0, 26);
                int subImgNum = r.Next(0, 2);
                Sprite.batch.Draw(Sprite.LargeCuts, new Rectangle(r.Next(0, 256) * 5, r.Next(0, 144) * 5, 150, 150),
                    new Rectangle(imgNum * 30, subImgNum * 30, 30, 30), Color.Black);

            }
            if (r.Next(0, 300) == 0)
            {
                Sprite.batch.Draw(Sprite.block, new Rectangle(0, 0, 1280, 720), Color.Black * 0.25f);
            }
        }

        private void drawHud()
        {
            Texture2D constantLife;
            if (characters[0].alive)
            {
                if (coop)
                {
                    constantLife = Sprite.smallLifeSplat;
                }
                else
                {
                    constantLife = Sprite.lifeSplat;
                }
                if (characters[0].maxHealth >= 200)
                {
                    Sprite.batch.Draw(constantLife, new Vector2(220, Option.hudPos), null, Achievements.lifeColor, 0, new Vector2(), 5, SpriteEffects.None, 0);
                }
                Sprite.batch.Draw(constantLife, new Vector2(00, Option.hudPos), null, Achievements.lifeColor, 0, new Vector2(), 5, SpriteEffects.None, 0);
                if (!coop)
                {
                    if (characters[0].combo > 1)
                    {
                        Sprite.batch.Draw(Sprite.comboSplat, new Vector2(1280, Option.hudPos), null, Achievements.comboColor, 0, new Vector2(70, 0), 5, SpriteEffects.None, 0);
                    }
                }
                if (characters[0].getGrenades() != 0 || characters[0].getUsables() != 0)
                {
                    Sprite.batch.Draw(Sprite.itemSplat, new Vector2(0, 510 - Option.hudPos), null, Achievements.itemColor, 0, new Vector2(), 5, SpriteEffects.None, 0);

                }

            }

            if (characters[1].alive)
            {
                if (characters[1].maxHealth >= 200)
                {
                    Sprite.batch.Draw(Sprite.smallLifeSplat, new Vector2(1060, Option.hudPos), null, Achievements.lifeColor, 0, new Vector2(110, 0), 5, SpriteEffects.FlipHorizontally, 0);
                }
                Sprite.batch.Draw(Sprite.smallLifeSplat, new Vector2(1280, Option.hudPos), null, Achievements.lifeColor, 0, new Vector2(110, 0), 5, SpriteEffects.FlipHorizontally, 0);
                if (characters[1].getGrenades() != 0 || characters[1].getUsables() != 0)
                {
                    Sprite.batch.Draw(Sprite.itemSplat, new Vector2(1280, 510 - Option.hudPos), null, Achievements.itemColor, 0, new Vector2(110, 0), 5, SpriteEffects.FlipHorizontally, 0);

                }

            }
            if (characters[0].alive)
            {
                drawP1hud(coop);
            }
            if (characters[1].alive)
            {
                drawP2hud();
            }


            Vector2 offset = new Vector2(0, 0);
            Random r = new Random();
            offset = new Vector2(r.Next(-2, 2), r.Next(-2, 2));

            if ((characters[0].alive && characters[0].canGoIn && !characters[1].alive))
            {
                switch (streets[streetNo].buildings[characters[0].nearestBuilding].state)
                {
                    case BuildingState.boardedUp:
                        break;
                    case BuildingState.normal:
                        Sprite.batch.Draw(Sprite.contextSplat, new Vector2(characters[0].pos.X - cameraPos, 145) + offset, null, Achievements.contextColor, 0, new Vector2(35, 5), 5, SpriteEffects.None, 0);
                        Sprite.drawText(new Vector2(characters[0].pos.X - cameraPos, 145) + offset, "Search " + Stats.building[(streets[streetNo].buildings[characters[0].nearestBuilding].buildingNo)].type, 3, Color.White, true);
                        break;
                    case BuildingState.trader:
                        Sprite.batch.Draw(Sprite.contextSplat, new Vector2(characters[0].pos.X - cameraPos, 145) + offset, null, Achievements.contextColor, 0, new Vector2(35, 5), 5, SpriteEffects.None, 0);
                        Sprite.drawText(new Vector2(characters[0].pos.X - cameraPos, 145) + offset, "Enter trader", 3, Color.White, true);
                        break;
                }
            }

            if ((characters[1].alive && characters[1].canGoIn && !characters[0].alive))
            {
                switch (streets[streetNo].buildings[characters[1].nearestBuilding].state)
                {
                    case BuildingState.boardedUp:
                        break;
                    case BuildingState.normal:
                        Sprite.batch.Draw(Sprite.contextSplat, new Vector2(characters[1].pos.X - cameraPos, 145) + offset, null, Achievements.contextColor, 0, new Vector2(35, 5), 5, SpriteEffects.None, 0);
                        Sprite.drawText(new Vector2(characters[1].pos.X - cameraPos, 145) + offset, "Search " + Stats.building[(streets[streetNo].buildings[characters[1].nearestBuilding].buildingNo)].type, 3, Color.White, true);
                        break;
                    case BuildingState.trader:
                        Sprite.batch.Draw(Sprite.contextSplat, new Vector2(characters[1].pos.X - cameraPos, 145) + offset, null, Achievements.contextColor, 0, new Vector2(35, 5), 5, SpriteEffects.None, 0);
                        Sprite.drawText(new Vector2(characters[1].pos.X - cameraPos, 145) + offset, "Enter trader", 3, Color.White, true);
                        break;
                }

            }


            if ((characters[1].alive && characters[1].canGoIn && characters[0].alive && characters[0].canGoIn) && (characters[1].nearestBuilding == characters[0].nearestBuilding))
            {
                switch (streets[streetNo].buildings[characters[0].nearestBuilding].state)
                {
                    case BuildingState.normal:
                        Sprite.batch.Draw(Sprite.contextSplat, new Vector2(((characters[0].pos.X + characters[1].pos.X) / 2) - cameraPos, 145) + offset, null, Achievements.contextColor, 0, new Vector2(35, 5), 5, SpriteEffects.None, 0);
                        Sprite.drawText(new Vector2(((characters[0].pos.X + characters[1].pos.X) / 2) - cameraPos, 145) + offset, "Search " + Stats.building[(streets[streetNo].buildings[characters[1].nearestBuilding].buildingNo)].type, 3, Color.White, true);
                        break;
                    case BuildingState.trader:
                        Sprite.batch.Draw(Sprite.contextSplat, new Vector2(((characters[0].pos.X + characters[1].pos.X) / 2) - cameraPos, 145) + offset, null, Achievements.contextColor, 0, new Vector2(35, 5), 5, SpriteEffects.None, 0);
                        Sprite.drawText(new Vector2(((characters[0].pos.X + characters[1].pos.X) / 2) - cameraPos, 145) + offset, "Enter trader", 3, Color.White, true);
                        break;
                }
            }



            if (solution != null)
            {
                solution.drawTimer();
            }
            if (lastStand != null)
            {
                lastStand.drawhud(gamePlayState,coop);
            }

        }





        private void drawP1hud(bool coop)
        {

            if (!coop)
            {
                if (Option.grain && characters[0].health < 30)
                {
                    drawGrain();
                }
                if (characters[0].health < 30)
                {
                    Sprite.batch.Draw(Sprite.dark, new Rectangle(0, 0, 1280, 720), Color.DarkRed);
                }
                if (characters[0].hurtCounter != 10)
                {
                    Sprite.batch.Draw(Sprite.dark, new Rectangle(0, 0, 1280, 720), Color.DarkRed * ((10 - (float)characters[0].hurtCounter) / 10));
                }
            }


            int healthHeight = 130;
            if (!coop)
            {
                Sprite.drawText(new Vector2(130, 80 + Option.hudPos), "Life");
                healthHeight = 280;


            }
            int length = characters[0].maxHealth / 10;
            if (characters[0].maxHealth <= 200)
            {
                for (int i = 0; i < length; i++)
                {
                    Sprite.batch.Draw(Sprite.life, new Rectangle(healthHeight, 82 + Option.hudPos, 25, 40), Color.Black);
                    healthHeight += 20;
                }
            }
            else
            {
                for (int i = 0; i < length; i++)
                {
                    if (i == 20)
                    {
                        if (coop)
                        {
                            healthHeight = 130;
                        }
                        else
                        {
                            healthHeight = 280;
                        }
                    }
                    if (i < 20)
                    {
                        Sprite.batch.Draw(Sprite.life, new Rectangle(healthHeight, 65 + Option.hudPos, 25, 40), Color.Black);
                    }
                    else
                    {
                        Sprite.batch.Draw(Sprite.life, new Rectangle(healthHeight, 100 + Option.hudPos, 25, 40), Color.Black);
                    }
                    healthHeight += 20;

                }
            }
            if (coop)
            {
                healthHeight = 130;
            }
            else
            {
                healthHeight = 280;
            }
            length = characters[0].health / 10;
            if (characters[0].maxHealth <= 200)
            {

                for (int i = 0; i < length; i++)
                {
                    Sprite.batch.Draw(Sprite.life, new Rectangle(healthHeight, 82 + Option.hudPos, 25, 40), Color.White);
                    healthHeight += 20;
                }
            }
            else
            {
                for (int i = 0; i < length; i++)
                {
                    if (i == 20)
                    {
                        if (coop)
                        {
                            healthHeight = 130;
                        }
                        else
                        {
                            healthHeight = 280;
                        }
                    }
                    if (i < 20)
                    {
                        Sprite.batch.Draw(Sprite.life, new Rectangle(healthHeight, 65 + Option.hudPos, 25, 40), Color.White);
                    }
                    else
                    {
                        Sprite.batch.Draw(Sprite.life, new Rectangle(healthHeight, 100 + Option.hudPos, 25, 40), Color.White);
                    }
                    healthHeight += 20;

                }
            }

            drawAmmo(new Vector2(130, 150 + Option.hudPos), 0);
            drawStatus(new Vector2(130, 190 + Option.hudPos), 0);

            if (characters[0].encumbered && gameSeconds < 30)
            {
                Sprite.drawText(new Vector2(128, 550 - Option.hudPos), "over-encumbered", 3);
            }

            if (characters[0].getGrenades() != 0)
            {
                Sprite.drawText(new Vector2(drawGrenades(new Vector2(320, 0 - Option.hudPos), 0), 588 - Option.hudPos), "X" + characters[0].getGrenades());
            }

            if (characters[0].getUsables() != 0)
            {
                Sprite.drawText(new Vector2(drawItem(new Vector2(130, 0 - Option.hudPos), 0), 588 - Option.hudPos), "X" + characters[0].getUsables());

            }

            if (!coop)
            {
                if (characters[0].combo > 1)
                {
                    Vector2 offset = new Vector2(0, 0);
                    Random r = new Random();
                    offset = new Vector2(r.Next(-2, 2), r.Next(-2, 2));
                    if (characters[0].comboCounter > 270)
                    {
                        Sprite.drawNumber(new Vector2(1050, 145 + Option.hudPos) - offset, "" + characters[0].combo, 7, Color.White, true);
                    }
                    else
                    {
                        Sprite.drawNumber(new Vector2(1050, 145 + Option.hudPos), "" + characters[0].combo, 5, Color.White, true);
                    }
                    Sprite.drawText(new Vector2(1050, 80 + Option.hudPos), "Kill", 3, Color.White, true);
                    Sprite.drawText(new Vector2(1050, 110 + Option.hudPos), "Combo", 3, Color.White, true);

                }
            }
        }
        private void drawP2hud()
        {

            int healthHeight = 1150;
            int length = characters[1].maxHealth / 10;
            if (characters[1].maxHealth <= 200)
            {
                for (int i = 0; i < length; i++)
                {
                    Sprite.batch.Draw(Sprite.life, new Rectangle(healthHeight, 82 + Option.hudPos, 25, 40), null, Color.Black, 0, new Vector2(5, 0), SpriteEffects.None, 1);
                    healthHeight -= 20;
                }

            }
            else
            {
                for (int i = 0; i < length; i++)
                {
                    if (i == 20)
                    {
                        healthHeight = 1150;
                    }
                    if (i < 20)
                    {
                        Sprite.batch.Draw(Sprite.life, new Rectangle(healthHeight, 65 + Option.hudPos, 25, 40), null, Color.Black, 0, new Vector2(5, 0), SpriteEffects.None, 1);

                    }
                    else
                    {
                        Sprite.batch.Draw(Sprite.life, new Rectangle(healthHeight, 100 + Option.hudPos, 25, 40), null, Color.Black, 0, new Vector2(5, 0), SpriteEffects.None, 1);

                    }
                    healthHeight -= 20;

                }
            }
            healthHeight = 1150;
            length = characters[1].health / 10;
            if (characters[1].maxHealth <= 200)
            {
                for (int i = 0; i < length; i++)
                {
                    Sprite.batch.Draw(Sprite.life, new Rectangle(healthHeight, 82 + Option.hudPos, 25, 40), null, Color.Plum, 0, new Vector2(5, 0), SpriteEffects.None, 1);
                    healthHeight -= 20;
                }
            }
            else
            {
                for (int i = 0; i < length; i++)
                {
                    if (i == 20)
                    {
                        healthHeight = 1150;
                    }
                    if (i < 20)
                    {
                        Sprite.batch.Draw(Sprite.life, new Rectangle(healthHeight, 65 + Option.hudPos, 25, 40), null, Color.Plum, 0, new Vector2(5, 0), SpriteEffects.None, 1);
                    }
                    else
                    {
                        Sprite.batch.Draw(Sprite.life, new Rectangle(healthHeight, 100 + Option.hudPos, 25, 40), null, Color.Plum, 0, new Vector2(5, 0), SpriteEffects.None, 1);
                    }
                    healthHeight -= 20;

                }
            }

            drawAmmo(new Vector2(800, 150 + Option.hudPos), 1);
            drawStatus(new Vector2(800, 190 + Option.hudPos), 1);

            if (characters[1].encumbered && gameSeconds < 30)
            {
                Sprite.drawText(new Vector2(1152, 550 - Option.hudPos), "over-encumbered", 3, Color.White, Justification.right);
            }
            if (characters[1].getGrenades() != 0)
            {
                Sprite.drawText(new Vector2(drawGrenades(new Vector2(1000, 0 - Option.hudPos), 1), 588 - Option.hudPos), "X" + characters[1].getGrenades());
            }

            if (characters[1].getUsables() != 0)
            {
                Sprite.drawText(new Vector2(drawItem(new Vector2(810, 0 - Option.hudPos), 1), 588 - Option.hudPos), "X" + characters[1].getUsables());

            }
        }

        private void drawStatus(Vector2 pos, int playerNo)
        {


            int statusPosX = (int)pos.X;
            if (characters[playerNo].fireworkCounter != 0)
            {
                if (characters[playerNo].fireworkCounter > 60 || characters[playerNo].fireworkCounter % 20 < 10)
                {
                    Sprite.batch.Draw(Sprite.items, new Vector2(statusPosX, pos.Y), new Rectangle(0, 0, 5, 14), Color.White, 0, new Vector2(), 5, SpriteEffects.None, 0);
                }
                statusPosX += 35;
            }

            if (characters[playerNo].painkillerCounter != 0)
            {
                if (characters[playerNo].painkillerCounter > 60 || characters[playerNo].painkillerCounter % 20 < 10)
                {
                    Sprite.batch.Draw(Sprite.items, new Vector2(statusPosX, pos.Y), new Rectangle(5, 0, 5, 14), Color.White, 0, new Vector2(), 5, SpriteEffects.None, 0);
                }
                statusPosX += 35;
            }

            if (characters[playerNo].adrenilineCounter != 0)
            {
                if (characters[playerNo].adrenilineCounter > 60 || characters[playerNo].adrenilineCounter % 20 < 10)
                {
                    Sprite.batch.Draw(Sprite.items, new Vector2(statusPosX, pos.Y), new Rectangle(10, 0, 5, 14), Color.White, 0, new Vector2(), 5, SpriteEffects.None, 0);
                }
                statusPosX += 35;
            }
            if (characters[playerNo].oozeTimer != 0)
            {
                if (characters[playerNo].oozeTimer > 60 || characters[playerNo].oozeTimer % 20 < 10)
                {
                    Sprite.batch.Draw(Sprite.items, new Vector2(statusPosX, pos.Y), new Rectangle(18, 0, 9, 14), Color.White, 0, new Vector2(), 5, SpriteEffects.None, 0);
                }
                statusPosX += 35;
            }


        }
        private void drawAmmo(Vector2 pos, int playerNo)
        {
            if (Stats.weapon[characters[playerNo].equipedWeapon].ammoType == Item.Name.none)
            {
                return;
            }
            Texture2D ammoType;
            switch (Stats.weapon[characters[playerNo].equipedWeapon].ammoType)
            {
                case Item.Name.shotgunShells:
                    ammoType = Sprite.shotgunAmmo;
                    break;
                case Item.Name.nineMM:
                    ammoType = Sprite.nineMmAmmo;
                    break;
                case Item.Name.arrows:
                    ammoType = Sprite.arrowAmmo;
                    break;
                case Item.Name.gas:
                    ammoType = Sprite.gasAmmo;
                    break;
                case Item.Name.fivemm:
                    ammoType = Sprite.fiveMmAmmo;
                    break;
                case Item.Name.fiftyCaliber:
                    ammoType = Sprite.caliberyAmmo;
                    break;
                case Item.Name.liquidNitrogen:
                    ammoType = Sprite.nitrogenAmmo;
                    break;
                case Item.Name.energyUnits:
                    ammoType = Sprite.energyAmmo;
                    break;
                case Item.Name.canOfMysteryMeat:
                    ammoType = Sprite.tinAmmo;
                    break;
                case Item.Name.flare:
                    ammoType = Sprite.flare;
                    break;
                default:
                    ammoType = Sprite.defaultAmmo;
                    break;

            }
            Sprite.drawText(pos, "Ammo");
            if (characters[playerNo].getAmmo() == 0)
            {
                Sprite.batch.Draw(ammoType, new Rectangle((int)pos.X + 150, (int)pos.Y + 2, 25, 40), Color.White);
                Sprite.drawText(pos + new Vector2(150, 0), " X");
                Sprite.drawText(pos + new Vector2(190, 0), " 0");
            }
            else if (characters[playerNo].getAmmo() <= 10)
            {
                int startX = 150 + (int)pos.X;
                for (int i = 0; i < characters[playerNo].getAmmo(); i++)
                {
                    Sprite.batch.Draw(ammoType, new Rectangle(startX, (int)pos.Y + 2, 25, 40), Color.White);
                    startX += 20;
                }
            }
            else
            {
                Sprite.batch.Draw(ammoType, new Rectangle((int)pos.X + 150, (int)pos.Y + 2, 25, 40), Color.White);
                Sprite.drawText(pos + new Vector2(150, 0), " X ");
                Sprite.drawText(pos + new Vector2(190, 0), " " + characters[playerNo].getAmmo());

            }
        }
        private int drawGrenades(Vector2 drawpoint, int playerNo)
        {
            int scale;
            scale = 4;
            switch (characters[playerNo].equipedGrenade)
            {

                case Item.Name.grenade:
                    Sprite.batch.Draw(Sprite.items, new Vector2(drawpoint.X, 580 + drawpoint.Y), new Rectangle(79, 0, 9, 14), Color.White, 0, new Vector2(), scale, SpriteEffects.None, 0);
                    return (int)drawpoint.X + 9 * scale;
                case Item.Name.incendiaryGrenade:
                    Sprite.batch.Draw(Sprite.items, new Vector2(drawpoint.X, 580 + drawpoint.Y), new Rectangle(106, 0, 9, 14), Color.White, 0, new Vector2(), scale, SpriteEffects.None, 0);
                    return (int)drawpoint.X + 9 * scale;
                case Item.Name.tankGrenade:
                    Sprite.batch.Draw(Sprite.items, new Vector2(drawpoint.X, 580 + drawpoint.Y), new Rectangle(88, 0, 9, 14), Color.White, 0, new Vector2(), scale, SpriteEffects.None, 0);
                    return (int)drawpoint.X + 9 * scale;
                case Item.Name.shockGrenades:
                    Sprite.batch.Draw(Sprite.items, new Vector2(drawpoint.X, 580 + drawpoint.Y), new Rectangle(157, 0, 9, 14), Color.White, 0, new Vector2(), scale, SpriteEffects.None, 0);
                    return (int)drawpoint.X + 9 * scale;
                case Item.Name.freezeGrenades:
                    Sprite.batch.Draw(Sprite.items, new Vector2(drawpoint.X, 580 + drawpoint.Y), new Rectangle(166, 0, 9, 14), Color.White, 0, new Vector2(), scale, SpriteEffects.None, 0);
                    return (int)drawpoint.X + 9 * scale;
                case Item.Name.fragGrenade:
                    Sprite.batch.Draw(Sprite.items, new Vector2(drawpoint.X, 580 + drawpoint.Y), new Rectangle(97, 0, 9, 14), Color.White, 0, new Vector2(), scale, SpriteEffects.None, 0);
                    return (int)drawpoint.X + 9 * scale;
                case Item.Name.dynamite:
                    Sprite.batch.Draw(Sprite.items, new Vector2(drawpoint.X, 580 + drawpoint.Y), new Rectangle(115, 0, 7, 14), Color.White, 0, new Vector2(), scale, SpriteEffects.None, 0);
                    return (int)drawpoint.X + 7 * scale;
                case Item.Name.molotov:
                    Sprite.batch.Draw(Sprite.items, new Vector2(drawpoint.X, 580 + drawpoint.Y), new Rectangle(122, 0, 7, 14), Color.White, 0, new Vector2(), scale, SpriteEffects.None, 0);
                    return (int)drawpoint.X + 7 * scale;
                case Item.Name.pipebomb:
                    Sprite.batch.Draw(Sprite.items, new Vector2(drawpoint.X, 580 + drawpoint.Y), new Rectangle(129, 0, 4, 14), Color.White, 0, new Vector2(), scale, SpriteEffects.None, 0);
                    return (int)drawpoint.X + 4 * scale;
                case Item.Name.holyhandgrenade:
                    Sprite.batch.Draw(Sprite.items, new Vector2(drawpoint.X, 580 + drawpoint.Y), new Rectangle(133, 0, 8, 14), Color.White, 0, new Vector2(), scale, SpriteEffects.None, 0);
                    return (int)drawpoint.X + 8 * scale;
                case Item.Name.flare:
                    Sprite.batch.Draw(Sprite.items, new Vector2(drawpoint.X, 580 + drawpoint.Y), new Rectangle(141, 0, 4, 14), Color.White, 0, new Vector2(), scale, SpriteEffects.None, 0);
                    return (int)drawpoint.X + 4 * scale;
                default:
                    return 0;

            }
        }
        private int drawItem(Vector2 drawpoint, int playerNo)
        {
            int scale = 4;
            switch (characters[playerNo].equipedItem)
            {


                case Item.Name.smallMedKit:
                    Sprite.batch.Draw(Sprite.items, new Vector2(drawpoint.X, 580 + drawpoint.Y), new Rectangle(67, 0, 12, 14), Color.White, 0, new Vector2(), scale, SpriteEffects.None, 0);
                    return (int)drawpoint.X + 12 * scale;
                case Item.Name.mediumMedKit:
                    Sprite.batch.Draw(Sprite.items, new Vector2(drawpoint.X, 580 + drawpoint.Y), new Rectangle(49, 0, 18, 14), Color.White, 0, new Vector2(), scale, SpriteEffects.None, 0);
                    return (int)drawpoint.X + 18 * scale;
                case Item.Name.largeMedkit:
                    Sprite.batch.Draw(Sprite.items, new Vector2(drawpoint.X, 580 + drawpoint.Y), new Rectangle(27, 0, 22, 14), Color.White, 0, new Vector2(), scale, SpriteEffects.None, 0);
                    return (int)drawpoint.X + 22 * scale;
                case Item.Name.fireworks:
                    Sprite.batch.Draw(Sprite.items, new Vector2(drawpoint.X, 580 + drawpoint.Y), new Rectangle(0, 0, 5, 14), Color.White, 0, new Vector2(), scale, SpriteEffects.None, 0);
                    return (int)drawpoint.X + 5 * scale;
                case Item.Name.painkillers:
                    Sprite.batch.Draw(Sprite.items, new Vector2(drawpoint.X, 580 + drawpoint.Y), new Rectangle(5, 0, 5, 14), Color.White, 0, new Vector2(), scale, SpriteEffects.None, 0);
                    return (int)drawpoint.X + 5 * scale;
                case Item.Name.adrenilin:
                    Sprite.batch.Draw(Sprite.items, new Vector2(drawpoint.X, 580 + drawpoint.Y), new Rectangle(10, 0, 5, 14), Color.White, 0, new Vector2(), scale, SpriteEffects.None, 0);
                    return (int)drawpoint.X + 5 * scale;
                case Item.Name.oozeVile:
                    Sprite.batch.Draw(Sprite.items, new Vector2(drawpoint.X, 580 + drawpoint.Y), new Rectangle(15, 0, 3, 14), Color.White, 0, new Vector2(), scale, SpriteEffects.None, 0);
                    return (int)drawpoint.X + 3 * scale;
                case Item.Name.oozeJar:
                    Sprite.batch.Draw(Sprite.items, new Vector2(drawpoint.X, 580 + drawpoint.Y), new Rectangle(18, 0, 9, 14), Color.White, 0, new Vector2(), scale, SpriteEffects.None, 0);
                    return (int)drawpoint.X + 9 * scale;
                case Item.Name.usRadio:
                    Sprite.batch.Draw(Sprite.items, new Vector2(drawpoint.X, 580 + drawpoint.Y), new Rectangle(145, 0, 6, 14), Color.White, 0, new Vector2(), scale, SpriteEffects.None, 0);
                    return (int)drawpoint.X + 6 * scale;
                case Item.Name.inkRibbon:
                    Sprite.batch.Draw(Sprite.items, new Vector2(drawpoint.X, 580 + drawpoint.Y), new Rectangle(151, 0, 6, 14), Color.White, 0, new Vector2(), scale, SpriteEffects.None, 0);
                    return (int)drawpoint.X + 6 * scale;
                default:
                    return (int)drawpoint.X;

            }
        }
        private string playtime()
        {
            int HourCount = 0;
            int MinuteCount = 0;
            int SecondCount = 0;

            // gameplayTime is in frames at 60 per second, so 216000 frames is an hour and 3600
            // frames a minute. Example: 250000 frames gives 01:09:26.
            HourCount = (gameplayTime - (gameplayTime % 216000)) / 216000;
            MinuteCount = (gameplayTime - HourCount * 216000) / 3600;
            SecondCount = (gameplayTime - (HourCount * 216000 + MinuteCount * 3600)) / 60;

            return ((HourCount < 10) ? "0" : "") + HourCount + ":" + ((MinuteCount < 10) ? "0" : "") + MinuteCount + ":" + ((SecondCount < 10) ? "0" : "") + SecondCount;
        }

        //debug mode. or cheats if you perfer.
        private void updateDebug()
        {

            if (playerStats[0].actionButtonPressed(GameAction.back))
            {
                gamePlayState = GamePlayState.normal;
            }

            debug_ItemSelected += playerStats[0].verticalMenuControl();


            debug_ItemSelected = MathHelper.Clamp(debug_ItemSelected, 0, 13);
            switch (debug_ItemSelected)
            {
                case 0:
                    if (playerStats[0].actionButtonPressed(GameAction.accept))
                    {
                        characters[0].health = MathHelper.Clamp((characters[0].health += 25), 0, characters[0].maxHealth);
                    }
                    break;
                case 1:
                    if (playerStats[0].actionButtonPressed(GameAction.accept))
                    {
                        characters[0].modifyAmmo(25);
                    }
                    break;
                case 2:
                    if (playerStats[0].actionButtonPressed(GameAction.accept))
                    {
                        characters[0].money += 100;
                    }
                    break;
                case 3:
                    characters[0].healthLvl = MathHelper.Clamp(characters[0].healthLvl + playerStats[0].horizontalMenuControl(), 1, 4);
                    break;
                case 4:
                    characters[0].loadLvl = MathHelper.Clamp(characters[0].loadLvl + playerStats[0].horizontalMenuControl(), 1, 4);
                    break;
                case 5:
                    characters[0].speedLvl = MathHelper.Clamp(characters[0].speedLvl + playerStats[0].horizontalMenuControl(), 1, 4);
                    break;
                case 6:
                    characters[0].gunSkillLvl = MathHelper.Clamp(characters[0].gunSkillLvl + playerStats[0].horizontalMenuControl(), 1, 4);
                    break;
                case 7:
                    characters[0].meleeSkillLvl = MathHelper.Clamp(characters[0].meleeSkillLvl + playerStats[0].horizontalMenuControl(), 1, 4);
                    break;
                case 8:
                    // Stepping the street forward past the generated ones creates the next street,
                    // as leaveStreet does.
                    streetNo = MathHelper.Clamp(streetNo + playerStats[0].horizontalMenuControl(), 0, targetStreet - 1);
                    if (streetNo == streets.Count())
                    {
                        director.judge(characters);
                        director.buildingPrecent(streetNo);
                        streets.Add(new Street(streetNo, coop, streettypes, director, gameObjects,gameMode));
                    }
                    break;
                case 9:
                    characters[0].traderLvl = MathHelper.Clamp(characters[0].traderLvl + playerStats[0].horizontalMenuControl(), 1, 4);
                    break;
                case 10:
                    characters[0].luckLvl = MathHelper.Clamp(characters[0].luckLvl + playerStats[0].horizontalMenuControl(), 1, 4);
                    break;
                case 11:
                    if (playerStats[0].actionButtonPressed(GameAction.accept))
                    {
                        debug_AIoff = !debug_AIoff;
                    }
                    break;
                case 12:
                    if (playerStats[0].actionButtonPressed(GameAction.accept))
                    {
                        System.Console.WriteLine("Start Test Save");
                        playerStats[0].gameState = GameState.save;
                    }
                    break;
                case 13:
                    // Zombie types are clamped to enum values 0..19.
                    debug_Type = (ZombieType)MathHelper.Clamp((int)debug_Type + playerStats[0].horizontalMenuControl(), 0, 19);
                    if (playerStats[0].actionButtonPressed(GameAction.accept))
                    {
                        director.spawn(streets[streetNo], cameraPos, debug_Type, gameObjects);
                    }
                    break;
            }
            characters[0].upgradeUpdate();
        }
        private void drawDebug()
        {
            drawNormal(true, false);

            Sprite.takeScreenShot();
            Sprite.batch.Draw(Sprite.screenshot, new Rectangle(0, 0, 1280, 720), Color.Pink);
            Sprite.drawText(new Vector2(640, 0), "" + director.mode.ToString(), 6, Color.White, Justification.centered);
            Sprite.drawText(new Vector2(640, 100), "Debug", 6, Color.White, Justification.centered);
            Sprite.drawText(new Vector2(640, 160), "" + director.judgmentsToString(), 2, Color.White, Justification.centered);

            int selectHeight = 200;
            Sprite.drawText(new Vector2(640, selectHeight), "Health:" + characters[0].health + ".press A to add 25", 3, (debug_ItemSelected == 0 ? Color.Red : Color.White), Justification.centered);
            Sprite.drawText(new Vector2(640, selectHeight += 36), "Ammo:" + characters[0].getAmmo() + ".press A to add 25", 3, (debug_ItemSelected == 1 ? Color.Red : Color.White), Justification.centered);
            Sprite.drawText(new Vector2(640, selectHeight += 36), "Money:$" + characters[0].money + ".press A to add 100", 3, (debug_ItemSelected == 2 ? Color.Red : Color.White), Justification.centered);
            Sprite.drawText(new Vector2(640, selectHeight += 36), "Max Health:lvl" + characters[0].healthLvl, 3, (debug_ItemSelected == 3 ? Color.Red : Color.White), Justification.centered);
            Sprite.drawText(new Vector2(640, selectHeight += 36), "Max load:lvl" + characters[0].loadLvl, 3, (debug_ItemSelected == 4 ? Color.Red : Color.White), Justification.centered);
            Sprite.drawText(new Vector2(640, selectHeight += 36), "Speed:lvl" + characters[0].speedLvl, 3, (debug_ItemSelected == 5 ? Color.Red : Color.White), Justification.centered);
            Sprite.drawText(new Vector2(640, selectHeight += 36), "Gun Skill:lvl" + characters[0].gunSkillLvl, 3, (debug_ItemSelected == 6 ? Color.Red : Color.White), Justification.centered);
            Sprite.drawText(new Vector2(640, selectHeight += 36), "Melee Skill:lvl" + characters[0].meleeSkillLvl, 3, (debug_ItemSelected == 7 ? Color.Red : Color.White), Justification.centered);
            Sprite.drawText(new Vector2(640, selectHeight += 36), "Skip Street", 3, (debug_ItemSelected == 8 ? Color.Red : Color.White), Justification.centered);
            Sprite.drawText(new Vector2(640, selectHeight += 36), "Trader Discount:lvl" + characters[0].traderLvl, 3, (debug_ItemSelected == 9 ? Color.Red : Color.White), Justification.centered);
            Sprite.drawText(new Vector2(640, selectHeight += 36), "Luck:lvl" + characters[0].luckLvl, 3, (debug_ItemSelected == 10 ? Color.Red : Color.White), Justification.centered);
            Sprite.drawText(new Vector2(640, selectHeight += 36), "Zombie AI pause:" + debug_AIoff, 3, (debug_ItemSelected == 11 ? Color.Red : Color.White), Justification.centered);
            Sprite.drawText(new Vector2(640, selectHeight += 36), "test save", 3, (debug_ItemSelected == 12 ? Color.Red : Color.White), Justification.centered);
            Sprite.drawText(new Vector2(640, selectHeight += 36), "Spawn " + debug_Type.ToString(), 3, (debug_ItemSelected == 13 ? Color.Red : Color.White), Justification.centered);



        }
        /// <summary>
        /// Rebuilds the dictionary in sorted order. This relies on Dictionary enumerating entries
        /// in insertion order when nothing has been removed.
        /// </summary>
        private Dictionary<Item.Name,int> sortInventory(Dictionary<Item.Name,int> unsortedDictionary,bool moneyHigh)
        {
            Dictionary<Item.Name, int> SortedDictionary = new Dictionary<Item.Name, int>();
            List<KeyValuePair<Item.Name, int>> myStorage = new List<KeyValuePair<Item.Name, int>>(); 
            valueComparer Compare = new valueComparer(moneyHigh);

            foreach (KeyValuePair<Item.Name, int> i in unsortedDictionary) 
            { 
                myStorage.Add(i); 
            } 
            myStorage.Sort(Compare);

            foreach (KeyValuePair<Item.Name, int> i in myStorage)
            {
                SortedDictionary.Add(i.Key,i.Value);
            }
            return SortedDictionary;
        }

        private class valueComparer : IComparer<KeyValuePair<Item.Name, int>>
        {
            bool hightop;
            #region IComparer<Item.Name> Members

            public int Compare(KeyValuePair<Item.Name, int> x, KeyValuePair<Item.Name, int> y)
            {
                if (hightop)
                {
                    // hightop true sorts by sell price, highest first; false sorts lowest first.
                    // Equal prices have no fixed order, because List.Sort is not stable.
                    if (Stats.item[x.Key].sellPrice < Stats.item[y.Key].sellPrice)
                    {
                        return 1;
                    }
                    else if (Stats.item[x.Key].sellPrice == Stats.item[y.Key].sellPrice)
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    if (Stats.item[x.Key].sellPrice > Stats.item[y.Key].sellPrice)
                    {
                        return 1;
                    }
                    else if (Stats.item[x.Key].sellPrice == Stats.item[y.Key].sellPrice)
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }

            }

            #endregion

            public valueComparer(bool iHightop)
            {
                hightop = iHightop;
            }
        }
        private class NoComparer : IComparer<KeyValuePair<Item.Name, int>>
        {
            #region IComparer<Item.Name> Members

            /// <summary>
            /// Sorts by value, descending.
            /// </summary>
            public int Compare(KeyValuePair<Item.Name, int> x, KeyValuePair<Item.Name, int> y)
            {
                if (x.Value < y.Value)
                {
                    return 1;
                }
                else if (x.Value == y.Value)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }

            #endregion
        }
        private Item.Name highestItem(Dictionary<Item.Name, int> unsortedDictionary)
        {
            Dictionary<Item.Name, int> SortedDictionary = new Dictionary<Item.Name, int>();
            List<KeyValuePair<Item.Name, int>> myStorage = new List<KeyValuePair<Item.Name, int>>();
            NoComparer Compare = new NoComparer();

            foreach (KeyValuePair<Item.Name, int> i in unsortedDictionary)
            {
                myStorage.Add(i);
            }
            myStorage.Sort(Compare);
            // Throws on an empty dictionary; the weaponsKills caller checks Count first.
            return myStorage[0].Key;
        }
        private Item.Name lowestItem(Dictionary<Item.Name, int> unsortedDictionary)
        {
            Dictionary<Item.Name, int> SortedDictionary = new Dictionary<Item.Name, int>();
            List<KeyValuePair<Item.Name, int>> myStorage = new List<KeyValuePair<Item.Name, int>>();
            NoComparer Compare = new NoComparer();

            foreach (KeyValuePair<Item.Name, int> i in unsortedDictionary)
            {
                myStorage.Add(i);
            }
            myStorage.Sort(Compare);
            // The last entry after a descending sort is the smallest value.
            return myStorage[myStorage.Count-1].Key;
        }

        //save stuff
        readonly XmlSerializer writer = new XmlSerializer(typeof(SaveFile));
        public void save(int saveSlot)
        {
            Game1.saveCounter = 30;

            SaveFile saveFile = makeSaveFile();
            // Slots write to save<slot>.xml in the user's documents folder; autoSave always uses
            // save3.xml. The false argument overwrites any existing file.
            using (var file = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\save" + saveSlot + ".xml", false, Encoding.UTF8))
            {
                writer.Serialize(file, saveFile);
            }
        }
        public void autoSave()
        {
            if(difficulty == 3 || gameMode == 2)
            {
                return;
            }
            Game1.saveCounter = 30;

            SaveFile saveFile = makeSaveFile();
            using (var file = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\save3.xml", false, Encoding.UTF8))
            {
                writer.Serialize(file, saveFile);
            }
        }
        private SaveFile makeSaveFile()
        {
            SaveFile holder = new SaveFile();
            holder.gamerTag = "nolonger Used";
            DateTime date = DateTime.Now;
            holder.gamePlayState = gamePlayState;
            holder.gameMode = gameMode;
            holder.BlackAndWhite = Achievements.BlackAndWhite;
            holder.RunningZombies = Achievements.RunningZombies;
            holder.BigHead = Achievements.BigHead;
            holder.hyperCombat = Achievements.hyperCombat;
            holder.ColorfulBlood = Achievements.ColorfulBlood;

            holder.coop = coop;
            holder.dateTime = date.ToString();
            holder.difficulty = difficulty;
            holder.gameHours = gameHours;
            holder.gameMinutes = gameMinutes;
            holder.gameSeconds = gameSeconds;
            holder.streetNo = streetNo;
            holder.gameplayTime = gameplayTime;
            holder.buildingInside = buildingInside;
            holder.streetTypes = streettypes;
            holder.intermissionToDo = intermissionToDo;
            holder.AI_Director = director.seed;
            holder.character = characters[0].Save();
            holder.character2 = characters[1].Save();
            holder.judgments = director.judgmentsToString();
            holder.directorMode = director.mode;

            if (solution != null)
            {
                holder.theSolution = solution.Save();
            }

            if (coop)
            {
                holder.character2 = characters[1].Save();
            }
            // The array is sized to the list and indexed by each street's own number. Discarded
            // (null) streets stay null in the save, matching how the load constructor reads them.
            holder.streets = new SaveFile.saveStreet[streets.Count];
            foreach (Street s in streets)
            {
                if (s != null)
                {
                    holder.streets[s.streetNo] = s.Save();
                }
            }
            
            return holder;

        }
    }
}
