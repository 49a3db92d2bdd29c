/*
 * Runs the front-end menu as a state machine. update() and draw() both switch on menuState and
 * hand off to one handler per screen. Each update handler reads input through the shared
 * PlayerStats, moves the shared itemSelected cursor, and either changes menuState or sets
 * playerStats.gameState to leave the menu. Starting a game walks gamemode, coop, then difficulty,
 * or lastStandMode when gametype is 2. The choices are left in the public fields gametype, coop,
 * difficulty and timed before gameState becomes cutScene. update returns true only when the exit
 * prompt is accepted.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Nuclex.Input;
using System.Diagnostics;
namespace _8_BIT_Zombie_Sim
{
    class Menu
    {
        private const string achivmentName = "Achievements";
        /// <summary>
        /// One value per screen, and both switches dispatch on it. options and load have no case in
        /// either switch, so with those values the menu draws only the tinted background and update
        /// does nothing. This class never sets dlc, note or missingReel itself; they are reached
        /// only when another class writes the public menuState.
        /// </summary>
        public enum MenuState
        {
            main,
            options,
            load,
            exit,
            missingReel,
            note,
            difficulty,
            dlc,
            buy,
            coop,
            gamemode,
            highscores,
            selectControlConfig,
            lastStandMode,
            unlockables,
            achievements,
        }
        private bool loadingSite = false;
        /// <summary>
        /// Index chosen on the game-mode screen: 0 to 2 are modes and 3 is that screen's Back
        /// entry. It indexes Sprite.poster, which is why the draw methods skip the poster when it
        /// is 3. It is also passed to Sound.startIntroMusic and Sound.startMusic.
        /// </summary>
        public int gametype;
        /// <summary>
        /// Set to 0 to 3 on the difficulty screen. The last stand path always forces it to 3.
        /// </summary>
        public int difficulty;
        /// <summary>
        /// Set on the coop screen. updateDifficulty uses it to choose which started-game counter to
        /// increment.
        /// </summary>
        public bool coop = false;
        /// <summary>
        /// Cursor shared by every screen; its meaning depends on menuState. On the main screen,
        /// drawMain treats 10 and 11 as the two social icons. On the achievements screen it is the
        /// index of the first entry on the current page. Every screen change resets or seeds it for
        /// the next screen.
        /// </summary>
        private int itemSelected;
        public MenuState menuState;
        /// <summary>
        /// Tint drawn over Sprite.plainMenu through Sprite.colorChunk. It is replaced by
        /// newBackgroundColor whenever a cursor or board selection changes.
        /// </summary>
        private Color backgroundColor;
        private PlayerStats playerStats;
        /// <summary>
        /// Menu mascot drawn by drawMain. Its type changes on every background change, and several
        /// update handlers advance it each frame.
        /// </summary>
        private Zombie menuZombie;
        private string version;
        /// <summary>
        /// True when Time attack is chosen on the last stand screen, false for Survival.
        /// </summary>
        public bool timed = false;
        /// <summary>
        /// Drives the buy screen: updateBuy stays on that screen while buy.buy returns true.
        /// </summary>
        private BuyGame buy = new BuyGame();
        /// <summary>
        /// Board shown on the highscores screen. updateHighscores steps it with wraparound, and
        /// updateMain fetches its scores when the screen is entered.
        /// </summary>
        private ScoreBoard scoreBoard = ScoreBoard.localCoopSurvival;
        /// <summary>
        /// Second highscores selector, cycled by switchScores from top up to the value before size,
        /// then back to top.
        /// </summary>
        private SteamType steamType = SteamType.top;
        /// <summary>
        /// menuZombie must exist before newBackgroundColor runs, because that method calls
        /// menuZombie.changeType.
        /// </summary>
        public Menu(PlayerStats iPlayerStats, string iVersion)
        {
            playerStats = iPlayerStats;
            menuZombie = new Zombie(new Vector2(300, 500), ZombieType.decayed);
            newBackgroundColor();
            version = "version: " + iVersion;
        }
        /// <summary>
        /// Picks one of seven fixed colors that differs from the current one, so every call visibly
        /// changes the tint. The very first call starts from the default Color, which equals none
        /// of the seven, so its loop exits after one pass. Each pass reseeds a new Random from the
        /// previous generator's output, then draws 0 to 6.
        /// </summary>
        void newBackgroundColor()
        {
            // The zombie's type changes with every background change, so moving the cursor changes
            // both the tint and the mascot.
            menuZombie.changeType();
            Color oldColor = this.backgroundColor;
            Random ran = new Random();
            do
            {
                ran = new Random(ran.Next(0, 50000));
		switch (ran.Next(0,7)){	case 0: this.backgroundColor = new Color(255, 187, 0); break;case 1: this.backgroundColor = new Color(87, 129, 158); break;case 2: this.backgroundColor = new Color(175, 0, 0); break;case 3:this.backgroundColor = new Color(79, 168,  35); break;case 4: this.backgroundColor = new Color(158, 49, 127); break;case 5: this.backgroundColor = new Color(88, 91, 88); break;case 6: this.backgroundColor = new Color(145, 39, 20); break;	}
            }
            while (oldColor == this.backgroundColor);
        }
        /// <summary>
        /// Only the main and exit branches can return a value, and updateMain always returns false.
        /// So true comes only from a confirmed exit, and the caller can use it to quit.
        /// </summary>
        public bool update()
        {
            switch (menuState)
            {
                case MenuState.selectControlConfig: updateControlSelector(); break;
                case MenuState.main:
                    if (updateMain())
                        return true;
                    break;
                case MenuState.difficulty: updateDifficulty(); break;
                case MenuState.missingReel: updateMissingReel(); break;
                case MenuState.exit:
                    if (updateExit())
                        return true;
                    break;
                case MenuState.note: updateNote(); break;
                case MenuState.dlc: updateDLC(); break;
                case MenuState.buy: updateBuy(); break;
                case MenuState.coop: updateCoop(); break;
                case MenuState.gamemode: updateGameMode(); break;
                case MenuState.highscores: updateHighscores(); break;
                case MenuState.unlockables: updateUnlockables(); break;
                case MenuState.lastStandMode: updateLastStandMode(); break;
                case MenuState.achievements: updateAchievements(); break;
            }
            return false;
        }
        /// <summary>
        /// Moves by whole pages: horizontalMenuControl times 3 steps itemSelected between page
        /// starts, because drawAchievements shows three entries from itemSelected on. For example,
        /// with 10 achievements and the page at 6, one step left gives 3 and one step right gives
        /// 9.
        /// </summary>
        void updateAchievements()
        {
            playerStats.setScreen(-1, (int)menuState);
            if (playerStats.actionButtonPressed(GameAction.back))
            {
                itemSelected = 0;
                menuState = MenuState.main;
            }
            // The upper bound is the first index of the last page, count - 1 - (count - 1) % 3. With
            // 10 achievements it is 9, giving pages 0, 3, 6 and 9. With 9 it is 6. drawAchievements
            // hides "next>" at this same bound, so the two expressions must stay identical.
            itemSelected = MathHelper.Clamp(itemSelected + (playerStats.horizontalMenuControl() * 3), 0, Achievements.noOfAchievements() - 1 - ((Achievements.noOfAchievements() - 1) % 3));
        }
        /// <summary>
        /// updateMain sends the menu here until a control config is chosen. Once
        /// playerStats.controlSelected turns true, the menu returns to main.
        /// </summary>
        void updateControlSelector()
        {
            playerStats.setScreen(12, 0);
            playerStats.controlsSelected();
            if (playerStats.controlSelected)
                menuState = MenuState.main;
        }
        void updateBuy()
        {
            if (!buy.buy(playerStats))
                menuState = MenuState.main;
        }
        /// <summary>
        /// Main list with eight entries, 0 to 7. It redirects to the control selector first if none
        /// is chosen. Keyboard movement is clamped before pointerArea runs, so the pointer can put
        /// itemSelected above 7. drawMain renders 10 and 11 as the social icons. On the next frame
        /// the clamp pulls such a value back to 7 before pointerArea runs again.
        /// </summary>
        bool updateMain()
        {
            if (!playerStats.controlSelected)
            {
                menuState = MenuState.selectControlConfig;
                return false;
            }
            int oldItem = itemSelected;
            itemSelected += playerStats.verticalMenuControl();
            itemSelected = MathHelper.Clamp(itemSelected, 0, 7);
            playerStats.setScreen(-1, (int)menuState);
            itemSelected = playerStats.pointerArea(itemSelected);
            // The under-10 checks keep the click sound and color change for the list entries only;
            // hovering onto or off the social icons is silent.
            if (oldItem != itemSelected && itemSelected < 10 && oldItem < 10)
            {
                Sound.playSound("cock");
                newBackgroundColor();
            }
            if (playerStats.actionButtonPressed(GameAction.twitter))
            {
                // Opening the page runs on a new thread, so this update returns without waiting
                // for Process.Start.
                playerStats.loadInPad();
                Thread thread = new Thread(new ThreadStart(twitter));
                thread.Start();
            }
            if (playerStats.actionButtonPressed(GameAction.facebook))
            {
                playerStats.loadInPad();
                Thread thread = new Thread(new ThreadStart(facebook));
                thread.Start();
            }
            if (playerStats.actionButtonPressed(GameAction.back))
                playerStats.gameState = GameState.titleScreen;
            if (playerStats.actionButtonPressed(GameAction.accept))
            {
                Sound.playSound("shot");
                switch (itemSelected)
                {
                    case 0:
                        menuState = MenuState.gamemode;
                        itemSelected = 0;
                        break;
                    case 1:
                        playerStats.gameState = GameState.load;
                        break;
                    case 2:
                        menuState = MenuState.highscores;
                        // Scores are requested for the current board when the highscores screen is
                        // entered. On that screen, only Scores.update and Scores.draw see later
                        // board changes.
                        Scores.getScores(scoreBoard, playerStats);
                        break;
                    case 3:
                        menuState = MenuState.achievements;
                        itemSelected = 0;
                        break;
                    case 4:
                        menuState = MenuState.unlockables;
                        itemSelected = 0;
                        break;
                    case 5:
                        playerStats.gameState = GameState.options;
                        break;
                    case 6:
                        playerStats.gameState = GameState.credits;
                        break;
                    case 7:
                        menuState = MenuState.exit;
                        break;
                }
            }
            menuZombie.update();
            return false;
        }
        /// <summary>
        /// UseShellExecute must be true for Process.Start to open a URL with the system's default
        /// handler on .NET Core and later.
        /// </summary>
        private void twitter()
        {
            Process.Start(new ProcessStartInfo("http://twitter.com/example_studio") { UseShellExecute = true });
        }
        private void facebook()
        {
            Process.Start(new ProcessStartInfo("http://www.facebook.com/ExampleGamePage") { UseShellExecute = true });
        }
        /// <summary>
        /// Used only by updateDLC's website action.
        /// </summary>
        private void website()
        {
            Process.Start(new ProcessStartInfo("http://studio.example") { UseShellExecute = true });
        }
        /// <summary>
        /// Five entries: 0 to 3 set difficulty to the same number and 4 is Back. Unlike main, the
        /// clamp here runs after pointerArea, so the pointer cannot leave the 0 to 4 range.
        /// </summary>
        void updateDifficulty()
        {
            int oldItem = itemSelected;
            itemSelected += playerStats.verticalMenuControl();
            playerStats.setScreen(-1, -1);
            itemSelected = playerStats.pointerArea(itemSelected);
            itemSelected = MathHelper.Clamp(itemSelected, 0, 4);
            if (oldItem != itemSelected)
                Sound.playSound("cock");
            if (playerStats.actionButtonPressed(GameAction.back))
            {
                itemSelected = 0;
                menuState = MenuState.coop;
            }
            if (playerStats.actionButtonPressed(GameAction.accept))
            {
                Sound.playSound("shot");
                switch (itemSelected)
                {
                    // Each difficulty case does the same hand-off: gameState becomes cutScene,
                    // menu music stops, intro music for gametype starts, and the menu resets to
                    // main with item 0. The next visit to the menu therefore starts on the main
                    // list.
                    case 0:
                        difficulty = 0;
                        playerStats.gameState = GameState.cutScene;
                        Sound.stopMenuMusic();
                        Sound.startIntroMusic(gametype);
                        menuState = MenuState.main;
                        itemSelected = 0;
                        break;
                    case 1:
                        difficulty = 1;
                        playerStats.gameState = GameState.cutScene;
                        Sound.stopMenuMusic();
                        Sound.startIntroMusic(gametype);
                        menuState = MenuState.main;
                        itemSelected = 0;
                        break;
                    case 2:
                        difficulty = 2;
                        playerStats.gameState = GameState.cutScene;
                        Sound.stopMenuMusic();
                        Sound.startIntroMusic(gametype);
                        menuState = MenuState.main;
                        itemSelected = 0;
                        break;
                    case 3:
                        difficulty = 3;
                        playerStats.gameState = GameState.cutScene;
                        Sound.stopMenuMusic();
                        Sound.startIntroMusic(gametype);
                        menuState = MenuState.main;
                        itemSelected = 0;
                        break;
                    case 4:
                        itemSelected = 0;
                        menuState = MenuState.coop;
                        break;
                }

                // These counters count a started game; Back (case 4) leaves for the coop screen.
                if (menuState == MenuState.main)
                {
                    Statistics.incrementStat("GamesStarted");
                    if (coop)
                        Statistics.incrementStat("CoopGamesStarted");
                    else
                        Statistics.incrementStat("SinglePlayerGamesStarted");
                }


            }
            menuZombie.update();
        }
        /// <summary>
        /// Accept and Back both lead to the buy screen.
        /// </summary>
        void updateMissingReel()
        {
            if (playerStats.actionButtonPressed(GameAction.accept) || playerStats.actionButtonPressed(GameAction.back))
                menuState = MenuState.buy;
        }
        /// <summary>
        /// Game-mode list: 0 to 2 go on to the coop screen and 3 returns to main. The background
        /// changes on every cursor move and whenever this screen is left through Back.
        /// </summary>
        void updateGameMode()
        {
            int oldItem = itemSelected;
            itemSelected += playerStats.verticalMenuControl();
            playerStats.setScreen(-1, -1);
            itemSelected = playerStats.pointerArea(itemSelected);
            itemSelected = MathHelper.Clamp(itemSelected, 0, 3);
            if (oldItem != itemSelected)
            {
                Sound.playSound("cock");
                newBackgroundColor();
            }
            if (playerStats.actionButtonPressed(GameAction.back))
            {
                itemSelected = 0;
                newBackgroundColor();
                menuState = MenuState.main;
            }
            // gametype follows the highlighted entry every frame, including 3 while Back is
            // highlighted. When Back was pressed this frame, itemSelected is already 0, so
            // gametype becomes 0.
            gametype = itemSelected;
            if (playerStats.actionButtonPressed(GameAction.accept))
            {
                Sound.playSound("shot");
                switch (itemSelected)
                {
                    case 0:
                    case 1:
                    case 2:
                        itemSelected = 0;
                        menuState = MenuState.coop;
                        break;
                    case 3:
                        itemSelected = 0;
                        menuState = MenuState.main;
                        newBackgroundColor();
                        break;
                }
            }
            menuZombie.update();
        }

        /// <summary>
        /// Single player or local co-op choice. Back returns to the game-mode screen with the
        /// cursor on the current gametype. Both play choices open the difficulty screen with the
        /// cursor on Normal (1).
        /// </summary>
        void updateCoop()
        {
            int oldItem = itemSelected;
            itemSelected += playerStats.verticalMenuControl();
            playerStats.setScreen(-1, -1);
            itemSelected = playerStats.pointerArea(itemSelected);
            itemSelected = MathHelper.Clamp(itemSelected, 0, 2);
            if (oldItem != itemSelected)
                Sound.playSound("cock");
            if (playerStats.actionButtonPressed(GameAction.back))
            {
                itemSelected = gametype;
                menuState = MenuState.gamemode;
            }
            if (playerStats.actionButtonPressed(GameAction.accept))
            {
                Sound.playSound("shot");
                switch (itemSelected)
                {
                    case 0:
                        coop = false;
                        itemSelected = 1;
                        menuState = MenuState.difficulty;
                        break;
                    case 1:
                        coop = true;
                        itemSelected = 1;
                        menuState = MenuState.difficulty;
                        break;
                    case 2:
                        itemSelected = gametype;
                        menuState = MenuState.gamemode;
                        break;
                }
                // Last stand (gametype 2) skips the difficulty screen. For example, with gametype
                // 2, choosing Local Co-op sets coop true and itemSelected 1, then this block moves
                // to lastStandMode with item 0. Choosing Back sets itemSelected to gametype, which
                // is 2, so the condition fails and the game-mode screen stays.
                if (gametype == 2 && itemSelected != 2)
                {
                    itemSelected = gametype;
                    menuState = MenuState.lastStandMode;
                    itemSelected = 0;
                }
            }
            menuZombie.update();
        }
        /// <summary>
        /// Accept starts play: gameState becomes gamePlay and the in-game music for gametype
        /// starts. This class never sets the note state.
        /// </summary>
        void updateNote()
        {
            if (playerStats.actionButtonPressed(GameAction.accept))
            {
                playerStats.gameState = GameState.gamePlay;
                Sound.startMusic(gametype);
            }
        }
        /// <summary>
        /// The else-if chain handles at most one action per frame, checked in order: twitter,
        /// facebook, website, then back or accept. itemSelected is updated from pointerArea, but
        /// drawDLC's highlights test the mouse position directly.
        /// </summary>
        void updateDLC()
        {
            playerStats.setScreen(-1, (int)menuState);
            itemSelected = playerStats.pointerArea(itemSelected);
            if (playerStats.actionButtonPressed(GameAction.twitter))
            {
                playerStats.loadInPad();
                Thread thread = new Thread(new ThreadStart(twitter));
                thread.Start();
            }
            else if (playerStats.actionButtonPressed(GameAction.facebook))
            {
                playerStats.loadInPad();
                Thread thread = new Thread(new ThreadStart(facebook));
                thread.Start();
            }
            else if (playerStats.actionButtonPressed(GameAction.website))
            {
                playerStats.loadInPad();
                Thread thread = new Thread(new ThreadStart(website));
                thread.Start();
            }
            else if (playerStats.actionButtonPressed(GameAction.back) || playerStats.actionButtonPressed(GameAction.accept))
            {
                menuState = MenuState.main;
                Sound.playSound("shot");
            }
        }
        /// <summary>
        /// Accept returns true through update. Back returns to main without touching itemSelected,
        /// so the cursor stays on Exit (7).
        /// </summary>
        bool updateExit()
        {
            playerStats.setScreen(-1, (int)menuState);
            if (playerStats.actionButtonPressed(GameAction.accept))
                return true;
            if (playerStats.actionButtonPressed(GameAction.back))
                menuState = MenuState.main;
            return false;
        }
        /// <summary>
        /// Scores.update receives the current board and type every frame. Back returns to main
        /// while the rest of this method still runs for this frame.
        /// </summary>
        void updateHighscores()
        {
            Scores.update(scoreBoard, steamType);

            if (playerStats.actionButtonPressed(GameAction.back))
            {
                menuState = MenuState.main;
                Sound.playSound("shot");
            }
            // Single-argument setScreen overload, unlike the two-argument form used by the other
            // screens.
            playerStats.setScreen(-5);
            if (playerStats.actionButtonPressed(GameAction.menuRight))
            {
                // Right steps forward through the ScoreBoard enum. Reaching onlineSize wraps to
                // localSingleSurvival.
                scoreBoard++;
                if (scoreBoard == ScoreBoard.onlineSize)
                    scoreBoard = ScoreBoard.localSingleSurvival;
                Sound.playSound("cock");
                newBackgroundColor();
            }
            if (playerStats.actionButtonPressed(GameAction.menuLeft))
            {
                // Left steps backward. Going below localSingleSurvival wraps to localCoopTimed.
                scoreBoard--;
                if (scoreBoard == ScoreBoard.localSingleSurvival - 1)
                    scoreBoard = ScoreBoard.localCoopTimed;
                Sound.playSound("cock");
                newBackgroundColor();
            }
            if (playerStats.actionButtonPressed(GameAction.switchScores))
            {
                steamType++;
                if (steamType == SteamType.size)
                    steamType = SteamType.top;
                Sound.playSound("cock");
                newBackgroundColor();
            }
        }
        /// <summary>
        /// Toggles the cheat modes. Each toggle works only if its linked achievement is earned;
        /// otherwise accept just plays the sound.
        /// </summary>
        void updateUnlockables()
        {
            if (playerStats.actionButtonPressed(GameAction.back))
                menuState = MenuState.main;
            int oldItem = itemSelected;
            itemSelected += playerStats.verticalMenuControl();
            itemSelected = MathHelper.Clamp(itemSelected, 0, 5);
            playerStats.setScreen(-1, (int)menuState);
            itemSelected = playerStats.pointerArea(itemSelected);
            if (oldItem != itemSelected && itemSelected < 10 && oldItem < 10)
            {
                Sound.playSound("cock");
                newBackgroundColor();
            }
            if (playerStats.actionButtonPressed(GameAction.accept))
            {
                Sound.playSound("shot");
                switch (itemSelected)
                {
                    case 0:
                        if (Achievements.GetAchievement("FinishGameNormal"))
                            Achievements.BigHead = !Achievements.BigHead;
                        break;
                    case 1:
                        if (Achievements.GetAchievement("1968Kills"))
                        {
                            // Black and white and colorful blood exclude each other: toggling one
                            // forces the other off. For example, with colorful blood on, accepting
                            // item 1 sets ColorfulBlood false and turns BlackAndWhite on.
                            Achievements.ColorfulBlood = false;
                            Achievements.BlackAndWhite = !Achievements.BlackAndWhite;
                        }
                        break;
                    case 2:
                        if (Achievements.GetAchievement("10Grenade"))
                        {
                            Achievements.BlackAndWhite = false;
                            Achievements.ColorfulBlood = !Achievements.ColorfulBlood;
                        }
                        break;
                    case 3:
                        if (Achievements.GetAchievement("Combo3"))
                            Achievements.hyperCombat = !Achievements.hyperCombat;
                        break;
                    case 4:
                        if (Achievements.GetAchievement("OverEncumbered"))
                            Achievements.RunningZombies = !Achievements.RunningZombies;
                        break;
                    case 5:
                        // Returning with itemSelected 3 puts the main-list cursor on the
                        // Achievements entry.
                        itemSelected = 3;
                        menuState = MenuState.main;
                        Sound.playSound("shot");
                        break;
                }
            }
            // This second Back check sets the main-list cursor and plays the sound. The earlier
            // check at the top only switches the state.
            if (playerStats.actionButtonPressed(GameAction.back))
            {
                itemSelected = 3;
                menuState = MenuState.main;
                Sound.playSound("shot");
            }
        }
        /// <summary>
        /// Time attack sets timed true and Survival sets it false; both then take the shared start
        /// block below. Back returns to the coop screen with itemSelected set to gametype. When
        /// this screen is reached from updateCoop, gametype is 2, which is the coop screen's Back
        /// entry.
        /// </summary>
        void updateLastStandMode()
        {
            int oldItem = itemSelected;
            itemSelected += playerStats.verticalMenuControl();
            playerStats.setScreen(-1, -1);
            itemSelected = playerStats.pointerArea(itemSelected);
            itemSelected = MathHelper.Clamp(itemSelected, 0, 2);
            if (oldItem != itemSelected)
                Sound.playSound("cock");
            if (playerStats.actionButtonPressed(GameAction.back))
            {
                itemSelected = gametype;
                menuState = MenuState.coop;
            }
            if (playerStats.actionButtonPressed(GameAction.accept))
            {
                Sound.playSound("shot");
                switch (itemSelected)
                {
                    case 0:
                        timed = true;
                        playerStats.gameState = GameState.cutScene;
                        break;
                    case 1:
                        timed = false;
                        playerStats.gameState = GameState.cutScene;
                        break;
                    case 2:
                        itemSelected = gametype;
                        menuState = MenuState.coop;
                        break;
                }
                // A start is recognized by gameState having just become cutScene. Last stand
                // always uses difficulty 3 and intro music 2. The early return skips the zombie
                // update on the frame the menu is left.
                if (playerStats.gameState == GameState.cutScene)
                {
                    difficulty = 3;
                    playerStats.gameState = GameState.cutScene;
                    Sound.stopMenuMusic();
                    Sound.startIntroMusic(2);
                    menuState = MenuState.main;
                    itemSelected = 0;
                    return;
                }
            }
            menuZombie.update();
        }

        /// <summary>
        /// Draws the base image and the tinted overlay, then the current screen. buy shares
        /// drawMain, so the buy flow shows the main list behind it. The SpriteBatch must already be
        /// begun by the caller; the lighting branch ends and restarts it, and leaves it begun for
        /// the caller.
        /// </summary>
        public void draw()
        {
            Sprite.batch.Draw(Sprite.plainMenu, default(Vector2), Color.White);
            Sprite.batch.Draw(Sprite.colorChunk, default(Vector2), this.backgroundColor);
            switch (menuState)
            {
                case MenuState.selectControlConfig: drawControlSelector(); break;
                case MenuState.main:
                case MenuState.buy: drawMain(); break;
                case MenuState.exit: drawExit(); break;
                case MenuState.difficulty: drawDifficulty(); break;
                case MenuState.note: drawNote(); break;
                case MenuState.missingReel: drawMissingReel(); break;
                case MenuState.dlc: drawDLC(); break;
                case MenuState.coop: drawCoOp(); break;
                case MenuState.gamemode: drawGameMode(); break;
                case MenuState.highscores: drawHighscores(); break;
                case MenuState.unlockables: drawUnlockables(); break;
                case MenuState.lastStandMode: drawLastStandMode(); break;
                case MenuState.achievements: drawAchievements(); break;
            }
            if(Option.config.lighting)
            {
                // With lighting on, the frame drawn so far is captured and drawn back. The batch
                // is then restarted with the eyesGlow effect to draw the capture again, and
                // restarted once more with no effect so later draws are plain.
                Sprite.takeScreenShot();
                Sprite.batch.Draw(Sprite.screenshot, new Rectangle(0, 0, 1280, 720), Color.White);
                Sprite.batch.End();
                Sprite.batch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone, Sprite.eyesGlow, Sprite.SpriteScale);
                Sprite.batch.Draw(Sprite.screenshot, new Rectangle(0, 0, 1280, 720), Color.White);
                Sprite.batch.End();
                Sprite.batch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone, null, Sprite.SpriteScale);
            }
            // The mouse cursor is drawn last, so it sits above the menu and the lighting pass.
            if (playerStats.padNo == PlayerStats.playerPads.keyboard && playerStats.gameState != GameState.gamePlay)
                playerStats.drawMouse();
        }
	
        void drawAchievements()
        {
            int y = 90;
            int itemsOnScreen = 0;
            int count = 0;
            bool locked;
            // Walks the entries in the collection's enumeration order, skipping those before
            // itemSelected and stopping after three. For example, with itemSelected 3, entries 3,
            // 4 and 5 are drawn at y 90, 240 and 390.
            foreach (KeyValuePair<string, Achievements.AchievementDetails> i in Achievements.achievementDetails){
                if (count >= itemSelected)
                {
                    if (itemsOnScreen > 2)
                        break;
                    locked = true;
                    //player has got achievment, highlight it
                    if (Achievements.GetAchievement(i.Key))
                        locked = false;
                    // Earned entries use the normal sheet and white text; others use the locked
                    // sheet and gray text. Icons are drawn at scale 2.
                    Sprite.batch.Draw((locked) ? Sprite.LockedAchievementSheet : Sprite.AchievementSheet, new Vector2(125, y - 10), Sprite.AchievementSheetData.getSpriteLocation(i.Key), Color.White, 0f, default(Vector2), 2f, SpriteEffects.None, 0f);
                    Sprite.drawText(new Vector2(275, y), i.Value.fullName, 3, (locked) ? Color.Gray : Color.White);
                    Sprite.drawText(new Vector2(275, y+50), i.Value.description, 2, (locked) ? Color.Gray : Color.White);
                    if (i.Value.hasTarget)
                    {
                        // Progress bar for entries with a target: a black 410 by 20 frame, and a
                        // yellow fill inset 5 pixels. The fill width is getPercent scaled to at
                        // most 400.
                        Sprite.batch.Draw(Sprite.block, new Rectangle(275, y + 80, 410, 20), Color.Black);
                        Sprite.batch.Draw(Sprite.block, new Rectangle(280, y + 85, Achievements.getPercent(i.Key, 400), 10), Color.Yellow);
                    }
                    y += 150;
                    itemsOnScreen++;
                }
                count++;
            }
            Color c = Color.White;
            // <Previous is hidden on the first page. next> is hidden on the last page, found with
            // the same expression that bounds the cursor in updateAchievements. Each label turns
            // yellow while the mouse is over its hit rectangle.
            if (itemSelected != 0)
            {
                if (new Rectangle(130, 560, 220, 35).Contains(PlayerStats.mousePos))
                {
                    c = Color.Yellow;
                }
                Sprite.drawText(new Vector2(130, 560), "<Previous", 3, c);
            }
            if (itemSelected != (Achievements.noOfAchievements() - 1 - ((Achievements.noOfAchievements() - 1) % 3)))
            {
                c = Color.White;
                if (new Rectangle(930, 560, 220, 35).Contains(PlayerStats.mousePos))
                {
                    c = Color.Yellow;
                }
                Sprite.drawText(new Vector2(1150, 560), "next>", 3, c, Justification.right);
            }
            // The clickable Back label is shown only for keyboard players with the mouse enabled.
            if (playerStats.padNo == PlayerStats.playerPads.keyboard)
            {
                if (!playerStats.mouseDisabled)
                {
                    c = Color.White;
                    if (new Rectangle(530, 600, 220, 45).Contains(PlayerStats.mousePos))
                    {
                        c = Color.Yellow;
                    }
                    Sprite.drawText(new Vector2(640, 600), "Back", 4, c, Justification.centered);
                }

            }

        }
        void drawControlSelector()
        {
            Sprite.drawText(new Vector2(50, 128), "Choose control config");
            playerStats.drawControlSelector(new Vector2(448, 250));
        }
        /// <summary>
        /// Draws the game-mode list over a green burn overlay, with the poster for gametype except
        /// on Back (3).
        /// </summary>
        void drawGameMode()
        {
            Sprite.batch.Draw(Sprite.burn, default(Vector2), Color.Green);
            if (gametype != 3)
                Sprite.batch.Draw(Sprite.poster[gametype], new Vector2(300, 350), null, Color.White, 0f,
                        new Vector2(Sprite.poster[gametype].Width / 2, Sprite.poster[gametype].Height / 2), .75f,
                        SpriteEffects.None, 1);

            int y = 200;
            // Shared list layout: the selected entry moves 20 pixels left and is drawn at scale 6
            // instead of 4. The gap after an entry is 72 when it is selected and 48 otherwise, so
            // the larger text has room. For example, with itemSelected 1 the rows are at y 200,
            // 248, 320 and 368.
            Sprite.drawText(new Vector2((itemSelected == 0) ? 580 : 600, y), "Dead Pixels", (itemSelected == 0) ? 6 : 4);
            Sprite.drawText(new Vector2((itemSelected == 1) ? 580 : 600, y += ((itemSelected == 0) ? 72 : 48)), "The solution", (itemSelected == 1) ? 6 : 4);
            Sprite.drawText(new Vector2((itemSelected == 2) ? 580 : 600, y += ((itemSelected == 1) ? 72 : 48)), "Last Stand", (itemSelected == 2) ? 6 : 4);
            Sprite.drawText(new Vector2((itemSelected == 3) ? 580 : 600, y += ((itemSelected == 2) ? 72 : 48)), "Back", (itemSelected == 3) ? 6 : 4);
            // The hint line under the list appears only for entries 0 to 2; Back has none.
            switch (itemSelected)
            {
                default: break;
                case 0: Sprite.drawText(new Vector2(640, 600), "Play original Dead Pixels", 2.5f, Color.White, true); break;
                case 1: Sprite.drawText(new Vector2(640, 600), "Every Problem has a solution", 2.5f, Color.White, true); break;
                case 2: Sprite.drawText(new Vector2(640, 600), "Make a stand", 2.5f, Color.White, true); break;
            }
        }
        /// <summary>
        /// Same list layout as drawGameMode, with entries matching updateLastStandMode: time
        /// attack, survival, back. Hints are shown for the first two.
        /// </summary>
        void drawLastStandMode()
        {
            if (gametype != 3)
                Sprite.batch.Draw(Sprite.poster[gametype], new Vector2(300, 350), null, Color.White, 0f,
                        new Vector2(Sprite.poster[gametype].Width / 2, Sprite.poster[gametype].Height / 2), .75f,
                        SpriteEffects.None, 1);

            int y = 200;
            Sprite.drawText(new Vector2((itemSelected == 0) ? 580 : 600, y), "Time attack", (itemSelected == 0) ? 6 : 4);
            Sprite.drawText(new Vector2((itemSelected == 1) ? 580 : 600, y += ((itemSelected == 0) ? 72 : 48)), "Survival", (itemSelected == 1) ? 6 : 4);
            Sprite.drawText(new Vector2((itemSelected == 2) ? 580 : 600, y += ((itemSelected == 1) ? 72 : 48)), "Back", (itemSelected == 2) ? 6 : 4);
            if (itemSelected == 0)
                Sprite.drawText(new Vector2(640, 600), "Fight through 6 waves as fast as you can.", 2.5f, Color.White, true);
            if (itemSelected == 1)
                Sprite.drawText(new Vector2(640, 600), "Survive as long as long as you can.", 2.5f, Color.White, true);
        }
        /// <summary>
        /// Same list layout, with entries in the order updateCoop handles them: single player,
        /// local co-op, back.
        /// </summary>
        void drawCoOp()
        {

            if (gametype != 3)
                Sprite.batch.Draw(Sprite.poster[gametype], new Vector2(300, 350), null, Color.White, 0f,
                        new Vector2(Sprite.poster[gametype].Width / 2, Sprite.poster[gametype].Height / 2), .75f,
                        SpriteEffects.None, 1);

            int y = 200;
            Sprite.drawText(new Vector2((itemSelected == 0) ? 580 : 600, y), "Single player", (itemSelected == 0) ? 6 : 4);
            Sprite.drawText(new Vector2((itemSelected == 1) ? 580 : 600, y += ((itemSelected == 0) ? 72 : 48)), "Local Co-op", (itemSelected == 1) ? 6 : 4);
            Sprite.drawText(new Vector2((itemSelected == 2) ? 580 : 600, y += ((itemSelected == 1) ? 72 : 48)), "Back", (itemSelected == 2) ? 6 : 4);
            if (itemSelected == 0)
                Sprite.drawText(new Vector2(640, 600), "Play Dead Pixels by yourself", 2.5f, Color.White, true);
            if (itemSelected == 1)
                Sprite.drawText(new Vector2(640, 600), "Play Dead Pixels with a friend using a Game Pad.", 2.5f, Color.White, true);
        }
        /// <summary>
        /// Keyboard players get clickable social icons, drawn at full opacity when itemSelected is
        /// 10 or 11 and at 75 percent otherwise. Pad players see plain text instead. The eight list
        /// entries follow updateMain's switch order, 0 to 7.
        /// </summary>
        void drawMain()
        {
            menuZombie.draw(0, 12.5f);
            if (playerStats.padNo == PlayerStats.playerPads.keyboard)
            {
                if (itemSelected == 10)
                    Sprite.batch.Draw(Sprite.facebook, new Vector2(128, 568), Color.White);
                else
                    Sprite.batch.Draw(Sprite.facebook, new Vector2(128, 568), Color.White * .75f);
                if (itemSelected == 11)
                    Sprite.batch.Draw(Sprite.twitter, new Vector2(128, 608), Color.White);
                else
                    Sprite.batch.Draw(Sprite.twitter, new Vector2(128, 608), Color.White * .75f);
            }
            else
            {
                Sprite.drawText(new Vector2(128, 568), "@Example_Studio", 2.5f, Color.Black, Justification.left, false);
                Sprite.drawText(new Vector2(128, 608), "facebook.com/ExampleGamePage", 2.5f, Color.Black, Justification.left, false);
            }
            Sprite.drawText(new Vector2(1255, 670), version, 2, Color.White, Justification.right);
            int y = 200;
            Sprite.drawText(new Vector2((itemSelected == 0) ? 580 : 600, y), "New game", (itemSelected == 0) ? 6 : 4);
            Sprite.drawText(new Vector2((itemSelected == 1) ? 580 : 600, y += ((itemSelected == 0) ? 72 : 48)), "Continue game", (itemSelected == 1) ? 6 : 4);
            Sprite.drawText(new Vector2((itemSelected == 2) ? 580 : 600, y += ((itemSelected == 1) ? 72 : 48)), "HighScores", (itemSelected == 2) ? 6 : 4);
            Sprite.drawText(new Vector2((itemSelected == 3) ? 580 : 600, y += ((itemSelected == 2) ? 72 : 48)), achivmentName, (itemSelected == 3) ? 6 : 4);
            Sprite.drawText(new Vector2((itemSelected == 4) ? 580 : 600, y += ((itemSelected == 3) ? 72 : 48)), "Unlockables", (itemSelected == 4) ? 6 : 4);
            Sprite.drawText(new Vector2((itemSelected == 5) ? 580 : 600, y += ((itemSelected == 4) ? 72 : 48)), "Options", (itemSelected == 5) ? 6 : 4);
            Sprite.drawText(new Vector2((itemSelected == 6) ? 580 : 600, y += ((itemSelected == 5) ? 72 : 48)), "Credits", (itemSelected == 6) ? 6 : 4);
            Sprite.drawText(new Vector2((itemSelected == 7) ? 580 : 600, y += ((itemSelected == 6) ? 72 : 48)), "Exit", (itemSelected == 7) ? 6 : 4);

        }
        /// <summary>
        /// Five entries in updateDifficulty's order. The hint for the hardest setting takes two
        /// lines.
        /// </summary>
        void drawDifficulty()
        {
            if (gametype != 3)
                Sprite.batch.Draw(Sprite.poster[gametype], new Vector2(300, 350), null, Color.White, 0f,
                        new Vector2(Sprite.poster[gametype].Width / 2, Sprite.poster[gametype].Height / 2), .75f,
                        SpriteEffects.None, 1);

            int y = 200;
            Sprite.drawText(new Vector2((itemSelected == 0) ? 580 : 600, y), "Easy", (itemSelected == 0) ? 6 : 4);
            Sprite.drawText(new Vector2((itemSelected == 1) ? 580 : 600, y += ((itemSelected == 0) ? 72 : 48)), "Normal", (itemSelected == 1) ? 6 : 4);
            Sprite.drawText(new Vector2((itemSelected == 2) ? 580 : 600, y += ((itemSelected == 1) ? 72 : 48)), "hard", (itemSelected == 2) ? 6 : 4);
            Sprite.drawText(new Vector2((itemSelected == 3) ? 580 : 600, y += ((itemSelected == 2) ? 72 : 48)), "hardest", (itemSelected == 3) ? 6 : 4);
            Sprite.drawText(new Vector2((itemSelected == 4) ? 580 : 600, y += ((itemSelected == 3) ? 72 : 48)), "back", (itemSelected == 4) ? 6 : 4);
            switch (itemSelected)
            { 
                default: break;
                case 0: Sprite.drawText(new Vector2(640, 600), "10 streets to salvation", 2.5f, Color.White, true); break;
                case 1: Sprite.drawText(new Vector2(640, 600), "20 streets to salvation", 2.5f, Color.White, true); break;
                case 2: Sprite.drawText(new Vector2(640, 600), "30 streets to salvation", 2.5f, Color.White, true); break;
                case 3: Sprite.drawText(new Vector2(640, 600), "30 streets to salvation, no autosaves,", 2.5f, Color.White, true);
                    Sprite.drawText(new Vector2(640, 625), "and the AI director hates you.", 2.5f, Color.White, true);break;
            }
        }
        /// <summary>
        /// A full-screen dark block covers the tinted background before the centered text.
        /// </summary>
        void drawMissingReel()
        {
            Sprite.batch.Draw(Sprite.block, new Rectangle(0, 0, 1280, 720), new Color(13, 19, 0));
            Sprite.drawText(new Vector2(640, 300), "Not in Demo", 7, Color.White, Justification.centered, false);
            Sprite.drawText(new Vector2(640, 500), "Buy the game to unlock", 2, Color.White, Justification.centered, false);
        }
        void drawNote()
        {
            Sprite.batch.Draw(Sprite.block, new Rectangle(0, 0, 1280, 720), new Color(13, 19, 0));
            Sprite.drawText(new Vector2(640, 300), "1st of June 1983", 2, Color.White, Justification.centered, false);
            Sprite.drawText(new Vector2(640, 350), "A toxic waste spill causes the dead to rise", 2, Color.White, Justification.centered, false);
            Sprite.drawText(new Vector2(640, 400), "29th of June", 2, Color.White, Justification.centered, false);
            Sprite.drawText(new Vector2(640, 450), "95 percent of the population are now walking corpses", 2, Color.White, Justification.centered, false);
            Sprite.drawText(new Vector2(640, 500), "Its time to leave the city!", 2, Color.White, Justification.centered, false);
        }

        /// <summary>
        /// Labels show the on or off state only for earned unlocks; the rest read Locked and are
        /// drawn gray. The list layout uses x 160 or 200, scale 5 or 4 and gaps of 60 or 48. The
        /// order matches updateUnlockables' cases, with Back at 5.
        /// </summary>
        void drawUnlockables()
        {

            int y = 200;
            string[] unlocks = new string[] 
            {   (Achievements.GetAchievement("FinishGameNormal")) ? "Big head mode:" + onOff(Achievements.BigHead) : "Locked",
                (Achievements.GetAchievement("1968Kills")) ? "Black and White mode:" + onOff(Achievements.BlackAndWhite) : "Locked",
                (Achievements.GetAchievement("10Grenade")) ? "Colorful blood mode:" + onOff(Achievements.ColorfulBlood) : "Locked",
                (Achievements.GetAchievement("Combo3")) ? "Hyper Combat mode:" + onOff(Achievements.hyperCombat) : "Locked",
                (Achievements.GetAchievement("OverEncumbered")) ? "Running zombies:" + onOff(Achievements.RunningZombies) : "Locked"};

            Sprite.drawText(new Vector2((itemSelected == 0) ? 160 : 200, y), unlocks[0], (itemSelected == 0) ? 5 : 4, (Achievements.GetAchievement("FinishGameNormal")) ? Color.White : Color.Gray);
            Sprite.drawText(new Vector2((itemSelected == 1) ? 160 : 200, y += ((itemSelected == 0) ? 60 : 48)), unlocks[1], (itemSelected == 1) ? 5 : 4, (Achievements.GetAchievement("1968Kills")) ? Color.White : Color.Gray);
            Sprite.drawText(new Vector2((itemSelected == 2) ? 160 : 200, y += ((itemSelected == 1) ? 60 : 48)), unlocks[2], (itemSelected == 2) ? 5 : 4, (Achievements.GetAchievement("10Grenade")) ? Color.White : Color.Gray);
            Sprite.drawText(new Vector2((itemSelected == 3) ? 160 : 200, y += ((itemSelected == 2) ? 60 : 48)), unlocks[3], (itemSelected == 3) ? 5 : 4, (Achievements.GetAchievement("Combo3")) ? Color.White : Color.Gray);
            Sprite.drawText(new Vector2((itemSelected == 4) ? 160 : 200, y += ((itemSelected == 3) ? 60 : 48)), unlocks[4], (itemSelected == 4) ? 5 : 4, (Achievements.GetAchievement("OverEncumbered")) ? Color.White : Color.Gray);
            Sprite.drawText(new Vector2((itemSelected == 5) ? 160 : 200, y += ((itemSelected == 4) ? 60 : 48)), "Back", (itemSelected == 5) ? 5 : 4);

            // The warning appears while Achievements.UnlockableOn is true.
            if (Achievements.UnlockableOn)
            {
                Sprite.drawText(new Vector2(160, 570), "Achievements + leaderboards", 4, Color.Yellow);
                Sprite.drawText(new Vector2(160, 620), "Disabled!", 4, Color.Yellow);
            }
        }
        string onOff(bool b)
        {
            if (b)
                return "On";
            return "Off";
        }
        /// <summary>
        /// Draws the preview image. While the mouse is over one of three screen areas, the matching
        /// strip of previewLinks is drawn over that area as a highlight.
        /// </summary>
        void drawDLC()
        {
            Sprite.batch.Draw(Sprite.preview, default(Vector2), Color.White);
            if (new Rectangle(533, 544, 287, 34).Contains(PlayerStats.mousePos))
                Sprite.batch.Draw(Sprite.previewLinks, new Rectangle(533, 544, 287, 38), new Rectangle(53, 44, 287, 38), Color.White);
            if (new Rectangle(485, 582, 668, 37).Contains(PlayerStats.mousePos))
                Sprite.batch.Draw(Sprite.previewLinks, new Rectangle(485, 582, 668, 40), new Rectangle(5, 82, 668, 40), Color.White);
            if (new Rectangle(519, 630, 354, 36).Contains(PlayerStats.mousePos))
                Sprite.batch.Draw(Sprite.previewLinks, new Rectangle(519, 630, 354, 36), new Rectangle(39, 130, 354, 36), Color.White);
        }

        /// <summary>
        /// Draws the main list underneath, then the confirmation box. The accept button sits beside
        /// Yes and the back button beside No, matching updateExit.
        /// </summary>
        void drawExit()
        {
            drawMain();
            Sprite.drawMsgbox(new Rectangle(290, 300, 700, 220));
            Sprite.drawText(new Vector2(640, 310), "Are You sure?", 5, Color.White, Justification.centered);
            playerStats.drawbutton(GameAction.back, new Rectangle(500, 450, 50, 50), Color.White);
            playerStats.drawbutton(GameAction.accept, new Rectangle(500, 380, 50, 50), Color.White);
            Sprite.drawText(new Vector2(640, 370), "Yes", 5, Color.White, Justification.centered);
            Sprite.drawText(new Vector2(640, 440), "No", 5, Color.White, Justification.centered);
        }
		
        /// <summary>
        /// Scores.draw renders the board and type chosen in updateHighscores. Both arrow labels are
        /// always shown because the board cycle wraps in both directions.
        /// </summary>
        void drawHighscores() {

            Scores.draw(playerStats, scoreBoard, steamType);
            Color c = Color.White;
            if (new Rectangle(130, 560, 220, 35).Contains(PlayerStats.mousePos))
                c = Color.Yellow;
            Sprite.drawText(new Vector2(130, 560), "<Previous", 3, c);
            c = Color.White;
            if (new Rectangle(930, 560, 220, 35).Contains(PlayerStats.mousePos))
                c = Color.Yellow;
            Sprite.drawText(new Vector2(1150, 560), "next>", 3, c, Justification.right);

        }

    }

}
