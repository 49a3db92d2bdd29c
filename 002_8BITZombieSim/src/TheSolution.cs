/*
 * Runs the supply-drop side of the game: a countdown timer, two-player character select,
 * ink-ribbon save prompts, door wipes, lighting overlays, and one OrderingSystem per player that
 * turns radio orders into crates dropped on a nearby street. updateGameplayState is consulted each
 * update to pick the next GamePlayState from the characters' radio and ink-ribbon use, and it
 * ticks the timer only in normal play. updateOrder drives each player's ordering menu as a state
 * machine over inventoryView, and drawOrder and drawCart read the same fields to render it.
 * Confirmed crates wait in a list until updateCrate hands their contents to a player who reaches
 * them, and drawCrate then drops them. Save and the save-file constructors round-trip the timer,
 * the headingBack flag and the placed crates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace _8_BIT_Zombie_Sim {
    class TheSolution {
        /// <summary>
        /// Countdown value that updateTimer lowers by one per call; drawTimer reads it as seconds,
        /// so the default 18000 shows 05:00:00, and difficulty can pick a smaller start.
        /// </summary>
        public int timer = 18000;
        /// <summary>
        /// Gates both ticking in updateGameplayState and display in drawTimer; it starts false and
        /// is only set here when restored from a save.
        /// </summary>
        public bool timerOn;

        /// <summary>
        /// Always two entries, indexed by player number, created even when only one player plays.
        /// </summary>
        public OrderingSystem[]     orderingSystem;

        /// <summary>
        /// Set when a player accepts a character on the select screen and cleared by back; in coop
        /// both flags must be set to leave the screen, while solo play needs only p1Locked.
        /// </summary>
        public bool p1Locked;
        public bool p2Locked;

        /// <summary>
        /// Switches lighting from the random flicker to the pulsing red overlay and, together with
        /// the powerplant flag, feeds Sound.SolutionUpdate.
        /// </summary>
        public bool headingBack;

        public bool tutorialDone;
        /// <summary>
        /// Once true, updateGameplayState stops returning characterSelect; set when the last needed
        /// player locks in or when loading a save.
        /// </summary>
        private bool characterSelected;

        /// <summary>
        /// Shared frame counter for lighting: it counts down to a random reset during the normal
        /// flicker, and cycles upward from 0 to 198 in steps of 2 while heading back.
        /// </summary>
        private int flickerCounter;

        /// <summary>
        /// Starting time by difficulty: 0 gives 18000 (5 hours on the timer display), 1 gives 14400
        /// (4 hours), and 2 and 3 give 10800 (3 hours); any other value keeps the field's 18000.
        /// Both ordering systems start with no crates.
        /// </summary>
        public TheSolution(int difficulty) {
            switch (difficulty) {
                case 0: timer = 18000; break;
                case 1: timer = 14400; break;
                case 2: timer = 10800; break;
                case 3: timer = 10800; break;
            }

            characterSelected = false;

            orderingSystem = new OrderingSystem[2];
            orderingSystem[0] = new OrderingSystem(0);
            orderingSystem[1] = new OrderingSystem(1);
        }

        /// <summary>
        /// Restores from a save: selection, tutorial and both locks count as done, so play resumes
        /// past character select, and each player's placed crates are rebuilt from the saved lists.
        /// </summary>
        public TheSolution(SaveFile.SolutionSave savefile) {
            characterSelected = true;
            tutorialDone = true;
            p1Locked = true;
            p2Locked = true;

            headingBack = savefile.headingBack;
            orderingSystem = new OrderingSystem[2];
            orderingSystem[0] = new OrderingSystem(0, savefile.p1crates);
            orderingSystem[1] = new OrderingSystem(1, savefile.p2crates);
            timerOn = savefile.timerOn;
            timer = savefile.timer;
        }

        /// <summary>
        /// Called each update to choose the next gameplay state. The order of checks sets priority:
        /// no selection yet forces characterSelect, player 1's radio beats player 2's, either radio
        /// beats an ink ribbon, and the timer ticks only when none of those apply, the state is
        /// normal and timerOn is set. Otherwise the incoming state is returned unchanged.
        /// </summary>
        public GamePlayState updateGameplayState(GamePlayState gameplayState, Character[] characters, PlayerStats[] playerStats, bool powerplant) {
            // Runs before any early return so audio follows the state every call; the second flag
            // is true while either player's ordering screen is open.
            Sound.SolutionUpdate((headingBack && powerplant), gameplayState == GamePlayState.orderingSystem1 || gameplayState == GamePlayState.orderingSystem2);

            if (!characterSelected) {
                return GamePlayState.characterSelect;
            }

            if (characters[0].usingRadio) {
                return GamePlayState.orderingSystem1;
            } else if (characters[1].usingRadio) {
                return GamePlayState.orderingSystem2;
            } else if (characters[1].usingInkRibbon || characters[0].usingInkRibbon) {
                return GamePlayState.saving;
            } else if (gameplayState == GamePlayState.normal && timerOn) {
                updateTimer();
            }

            return gameplayState;
        }

        /// <summary>
        /// Draws the ink-ribbon confirmation box for each player who is using one. Both share the
        /// same rectangle, so if both are active, player 1's box, drawn second, covers player 2's.
        /// The accept button sits beside Yes and back beside No, drawn with that player's own
        /// bindings.
        /// </summary>
        public void draw(Character[] characters, PlayerStats[] playerStats) {
            if (characters[1].usingInkRibbon) {
                Sprite.drawMsgbox(new Rectangle(290, 230, 700, 300));
                Sprite.drawText(new Vector2(640, 220), "player 2", 3f, Color.White, Justification.centered);
                Sprite.drawText(new Vector2(640, 260), "Are You sure you want", 3f, Color.White, Justification.centered);
                Sprite.drawText(new Vector2(640, 300), "to use an ink ribbon?", 3f, Color.White, Justification.centered);

                playerStats[1].drawbutton(GameAction.back, new Rectangle(500, 450, 50, 50), Color.White);
                playerStats[1].drawbutton(GameAction.accept, new Rectangle(500, 380, 50, 50), Color.White);

                Sprite.drawText(new Vector2(640, 370), "Yes", 5f, Color.White, Justification.centered);
                Sprite.drawText(new Vector2(640, 440), "No", 5f, Color.White, Justification.centered);
            }

            if (characters[0].usingInkRibbon) {
                Sprite.drawMsgbox(new Rectangle(290, 230, 700, 300));
                Sprite.drawText(new Vector2(640, 220), "Player 1", 3f, Color.White, Justification.centered);
                Sprite.drawText(new Vector2(640, 260), "Are You sure you want", 3f, Color.White, Justification.centered);
                Sprite.drawText(new Vector2(640, 300), "to use an ink ribbon?", 3f, Color.White, Justification.centered);

                playerStats[0].drawbutton(GameAction.back, new Rectangle(500, 450, 50, 50), Color.White);
                playerStats[0].drawbutton(GameAction.accept, new Rectangle(500, 380, 50, 50), Color.White);

                Sprite.drawText(new Vector2(640, 370), "Yes", 5f, Color.White, Justification.centered);
                Sprite.drawText(new Vector2(640, 440), "No", 5f, Color.White, Justification.centered);
            }
        }

        /// <summary>
        /// Runs one frame of character select. Each unlocked player steps spriteNo through 2 to 7
        /// with wrap-around, so 7 plus 1 becomes 2 and 2 minus 1 becomes 7. In coop, a step that
        /// lands on the other player's choice steps once more the same way: with player 1 on 3,
        /// player 2 on 4 and a +1 press, player 1 ends on 5. Accept locks and back unlocks. When
        /// every needed player is locked, the state becomes midCutscene and the starting kit is
        /// handed out in the same call.
        /// </summary>
        public GamePlayState updateCharacterSelect(Character[] characters, PlayerStats[] playerStats, bool coop) {
            // Applied to both players every call, including player 2 in solo play.
            playerStats[0].setScreen(24);
            playerStats[1].setScreen(24);

            GamePlayState returnState = GamePlayState.characterSelect;
            if (!p1Locked) {
                int change = playerStats[0].horizontalMenuControl();
                if (change != 0) {
                    Sound.playSound("cock");
                }

                // The change and the stats refresh run every frame while unlocked, even when
                // change is 0, so the previewed stats follow spriteNo.
                characters[0].spriteNo += change;
                if (characters[0].spriteNo > 7) {
                    characters[0].spriteNo = 2;
                }
                if (characters[0].spriteNo < 2) {
                    characters[0].spriteNo = 7;
                }

                if (coop) {
                    // Compared with player 2's current choice whether or not player 2 is locked,
                    // so a character already taken cannot be picked.
                    if (characters[0].spriteNo == characters[1].spriteNo) {
                        characters[0].spriteNo += change;
                        if (characters[0].spriteNo > 7) {
                            characters[0].spriteNo = 2;
                        }
                        if (characters[0].spriteNo < 2) {
                            characters[0].spriteNo = 7;
                        }
                    }
                }

                characters[0].updateCharactersStats();

                if (playerStats[0].actionButtonPressed(GameAction.accept, true)) {
                    p1Locked = true;
                }
            } else {
                // While locked, only back is read, so the choice cannot change until it is
                // unlocked.
                if (playerStats[0].actionButtonPressed(GameAction.back, true)) {
                    p1Locked = false;
                }
            }

            if (coop) {
                if (!p2Locked) {
                    int change = playerStats[1].horizontalMenuControl();
                    if (change != 0) {
                        Sound.playSound("cock");
                    }

                    characters[1].spriteNo += change;
                    if (characters[1].spriteNo > 7) {
                        characters[1].spriteNo = 2;
                    }
                    if (characters[1].spriteNo < 2) {
                        characters[1].spriteNo = 7;
                    }

                    if (characters[1].spriteNo == characters[0].spriteNo) {
                        characters[1].spriteNo += change;
                        if (characters[1].spriteNo > 7) {
                            characters[1].spriteNo = 2;
                        }
                        if (characters[1].spriteNo < 2) {
                            characters[1].spriteNo = 7;
                        }
                    }

                    characters[1].updateCharactersStats();

                    if (playerStats[1].actionButtonPressed(GameAction.accept, true)) {
                        p2Locked = true;
                    }
                } else {
                    if (playerStats[1].actionButtonPressed(GameAction.back, true)) {
                        p2Locked = false;
                    }
                }

                // Both flags must be set on the same call; if either player presses back first,
                // the screen stays open.
                if (p1Locked && p2Locked) {
                    returnState = GamePlayState.midCutscene;
                }
            }
            else {
                if (p1Locked) {
                    returnState = GamePlayState.midCutscene;
                }
            }

            // characterSelected is set here so updateGameplayState leaves character select from
            // its next call. Each chosen character gets upgradeUpdate, 400 through modifyHealth,
            // five ink ribbons, four radios with the radio equipped, and clearRising; player 2
            // gets this only in coop.
            if (returnState == GamePlayState.midCutscene) {
                characterSelected = true;

                characters[0].upgradeUpdate();
                characters[0].modifyHealth(400);
                characters[0].inventory.Add(Item.Name.inkRibbon, 5);
                characters[0].inventory.Add(Item.Name.usRadio, 4);
                characters[0].equipedItem = Item.Name.usRadio;
                characters[0].clearRising();

                if (coop) {
                    characters[1].upgradeUpdate();
                    characters[1].modifyHealth(400);
                    characters[1].inventory.Add(Item.Name.inkRibbon, 5);
                    characters[1].inventory.Add(Item.Name.usRadio, 4);
                    characters[1].equipedItem = Item.Name.usRadio;
                    characters[1].clearRising();
                }
            }
            return returnState;
        }

        /// <summary>
        /// Draws one player's ordering screen: that player's door backdrop fills the screen, the
        /// mini status sits centre-bottom, the cart is on the right half and the order menu on the
        /// left. drawOrder slides its submenus in from the left because its x of 100 is under 640.
        /// </summary>
        public void drawOrderingSystem(Character character, PlayerStats playerStats, int playerNo, bool coop) {
            Sprite.batch.Draw(Sprite.doors[playerNo], new Rectangle(0, 0, 1280, 720), Color.White);

            character.drawMiniStatus(new Vector2(640, 448));

            orderingSystem[playerNo].drawCart(new Vector2(633, 72));
            orderingSystem[playerNo].drawOrder(new Vector2(100, 72), true, playerNo, coop, character, playerStats);
        }

        /// <summary>
        /// Draws character select with player 1 on the left half. The right half shows player 2 in
        /// coop, or in solo a closed panel with player 1's name, crime and sentence. Stat rows sit
        /// 30 pixels apart from y 433, with labels at 31 + xMove and bars 200 pixels further right;
        /// xMove is 200 for player 1 and 840 for player 2. The strength row shows loadLvl and the
        /// Bargaining row shows traderLvl.
        /// </summary>
        public void drawCharacterSelect(Character[] characters, PlayerStats[] playerStats, bool coop) {
            Sprite.batch.Draw(Sprite.characterSelect, new Rectangle(0, 0, 1280, 720), Color.White);

            int xMove = 200;
            characters[0].drawStill(new Vector2(245, 100), Color.White);
            // The left arrow uses source x 0 with its origin at its right edge, so at scale 5 it
            // spans x 210 to 265; the right arrow uses source x 11 and spans 385 to 440. These
            // spans match the mouse hit rectangles below.
            Sprite.batch.Draw(Sprite.selector, new Vector2(265, 160), new Rectangle(0, 0, 11, 18), Color.Green, 0, new Vector2(11, 0), 5, SpriteEffects.None, 1);
            Sprite.batch.Draw(Sprite.selector, new Vector2(385, 160), new Rectangle(11, 0, 11, 18), Color.Green, 0, new Vector2(0, 0), 5, SpriteEffects.None, 1);

            Sprite.drawText(new Vector2(320, 250), Stats.characters[characters[0].spriteNo].name, 4f, Color.White, true);
            
            // Mouse-hover highlights and the on-screen Ready button are drawn only for the
            // keyboard player; pad players see just the green arrows.
            if (playerStats[0].padNo == PlayerStats.playerPads.keyboard) {
                if (new Rectangle(210, 160, 55, 90).Contains(PlayerStats.mousePos)) {
                    Sprite.batch.Draw(Sprite.selector, new Vector2(265, 160), new Rectangle(0, 0, 11, 18), Color.Yellow, 0, new Vector2(11, 0), 5, SpriteEffects.None, 1);
                }
                if (new Rectangle(385, 160, 55, 90).Contains(PlayerStats.mousePos)) {
                    Sprite.batch.Draw(Sprite.selector, new Vector2(385, 160), new Rectangle(11, 0, 11, 18), Color.Yellow, 0, new Vector2(0, 0), 5, SpriteEffects.None, 1);
                }

                playerStats[0].drawbutton(GameAction.accept, new Vector2(150, 340), 2, new Vector2(24 / 2f, 25 / 2f), Color.White);
                Sprite.drawMsgbox(new Rectangle(230, 300, 180, 70), Color.Green);
                Sprite.drawText(new Vector2(320, 310), "Ready", 4f, Color.White, true);
            }

            Sprite.drawText(new Vector2(31 + xMove, 433), "gunskill:", 2f);
            drawSkillBar(characters[0].gunSkillLvl, new Vector2(231 + xMove, 433));

            Sprite.drawText(new Vector2(31 + xMove, 463), "health:", 2f);
            drawSkillBar(characters[0].healthLvl, new Vector2(231 + xMove, 463));

            Sprite.drawText(new Vector2(31 + xMove, 493), "strength:", 2f);
            drawSkillBar(characters[0].loadLvl, new Vector2(231 + xMove, 493));
            
            Sprite.drawText(new Vector2(31 + xMove, 523), "luck:", 2f);
            drawSkillBar(characters[0].luckLvl, new Vector2(231 + xMove, 523));

            Sprite.drawText(new Vector2(31 + xMove, 553), "melee:", 2f);
            drawSkillBar(characters[0].meleeSkillLvl, new Vector2(231 + xMove, 553));
            
            Sprite.drawText(new Vector2(31 + xMove, 583), "speed:", 2f);
            drawSkillBar(characters[0].speedLvl, new Vector2(231 + xMove, 583));

            Sprite.drawText(new Vector2(31 + xMove, 613), "Bargaining:", 2f);
            drawSkillBar(characters[0].traderLvl, new Vector2(231 + xMove, 613));

            // The closed overlay covers the top-left 640 by 380 pixels, hiding the portrait,
            // arrows and name of a locked player while leaving the stat rows below y 380 visible.
            if (p1Locked) {
                Sprite.batch.Draw(Sprite.characterSelectClosed, new Rectangle(0, 0, 640, 380), Color.White);
            }

            if (coop) {
                xMove = 840;
                characters[1].drawStill(new Vector2(885, 100), Color.White);
                Sprite.batch.Draw(Sprite.selector, new Vector2(905, 160), new Rectangle(0, 0, 11, 18), Color.DarkRed, 0, new Vector2(11, 0), 5, SpriteEffects.None, 1);
                Sprite.batch.Draw(Sprite.selector, new Vector2(1025, 160), new Rectangle(11, 0, 11, 18), Color.DarkRed, 0, new Vector2(0, 0), 5, SpriteEffects.None, 1);

                Sprite.drawText(new Vector2(960, 250), Stats.characters[characters[1].spriteNo].name, 4f, Color.White, true);
                
                if (playerStats[1].padNo == PlayerStats.playerPads.keyboard) {
                    if (new Rectangle(850, 160, 55, 90).Contains(PlayerStats.mousePos)) {
                        Sprite.batch.Draw(Sprite.selector, new Vector2(905, 160), new Rectangle(0, 0, 11, 18), Color.Red, 0, new Vector2(11, 0), 5, SpriteEffects.None, 1);
                    }
                    if (new Rectangle(1025, 160, 55, 90).Contains(PlayerStats.mousePos)) {
                        Sprite.batch.Draw(Sprite.selector, new Vector2(1025, 160), new Rectangle(11, 0, 11, 18), Color.Red, 0, new Vector2(0, 0), 5, SpriteEffects.None, 1);
                    }

                    playerStats[1].drawbutton(GameAction.accept, new Vector2(790, 340), 2, new Vector2(24 / 2f, 25 / 2f), Color.White);
                    Sprite.drawMsgbox(new Rectangle(870, 300, 180, 70), Color.Red);
                    Sprite.drawText(new Vector2(960, 310), "Ready", 4f, Color.White, true);
                }

                Sprite.drawText(new Vector2(31 + xMove, 433), "gunskill:", 2f);
                drawSkillBar(characters[1].gunSkillLvl, new Vector2(231 + xMove, 433));

                Sprite.drawText(new Vector2(31 + xMove, 463), "health:", 2f);
                drawSkillBar(characters[1].healthLvl, new Vector2(231 + xMove, 463));

                Sprite.drawText(new Vector2(31 + xMove, 493), "strength:", 2f);
                drawSkillBar(characters[1].loadLvl, new Vector2(231 + xMove, 493));
                
                Sprite.drawText(new Vector2(31 + xMove, 523), "luck:", 2f);
                drawSkillBar(characters[1].luckLvl, new Vector2(231 + xMove, 523));

                Sprite.drawText(new Vector2(31 + xMove, 553), "melee:", 2f);
                drawSkillBar(characters[1].meleeSkillLvl, new Vector2(231 + xMove, 553));
                
                Sprite.drawText(new Vector2(31 + xMove, 583), "speed:", 2f);
                drawSkillBar(characters[1].speedLvl, new Vector2(231 + xMove, 583));

                Sprite.drawText(new Vector2(31 + xMove, 613), "Bargaining:", 2f);
                drawSkillBar(characters[1].traderLvl, new Vector2(231 + xMove, 613));

                if (p2Locked) {
                    Sprite.batch.Draw(Sprite.characterSelectClosed, new Rectangle(640, 0, 640, 380), Color.White);
                }
            } else {
                // In solo play the right panel is always closed and carries player 1's background
                // text.
                Sprite.batch.Draw(Sprite.characterSelectClosed, new Rectangle(640, 0, 640, 380), Color.White);
                Sprite.drawText(new Vector2(800, 200), "Name:" + Stats.characters[characters[0].spriteNo].name, 2f);
                Sprite.drawText(new Vector2(800, 240), "Crime:" + Stats.characters[characters[0].spriteNo].crime, 2f);
                Sprite.drawText(new Vector2(800, 280), "Sentence:" + Stats.characters[characters[0].spriteNo].sentance, 2f);
            }

            Sprite.drawText(new Vector2(640, 60), "Character Select", 5f, Color.White, true);
        }

        /// <summary>
        /// Draws a 65 by 25 black backdrop with six slots 5 pixels wide, spaced 10 apart and
        /// starting 5 pixels in. The first lvl slots are red and the rest dark grey, so lvl 3 gives
        /// three red then three grey. The counter i carries over, so the grey loop starts where the
        /// red one stopped, and the sixth slot ends at x 60 inside the 65-pixel backdrop.
        /// </summary>
        private void drawSkillBar(int lvl, Vector2 pos) {
            Sprite.batch.Draw(Sprite.block, new Rectangle((int)pos.X, (int)pos.Y, 65, 25), Color.Black);
            pos.Y += 5;
            pos.X += 5;
            int i = 0;
            for (; i < lvl; i++) {
                Sprite.batch.Draw(Sprite.block, new Rectangle((int)pos.X, (int)pos.Y, 5, 15), Color.Red);
                pos.X += 10;
            }
            for (; i < 6; i++) {
                Sprite.batch.Draw(Sprite.block, new Rectangle((int)pos.X, (int)pos.Y, 5, 15), new Color(25, 25, 25));
                pos.X += 10;
            }
        }

        /// <summary>
        /// One tick per call; it is called only from updateGameplayState during normal play with
        /// timerOn set.
        /// </summary>
        private void updateTimer() {
            timer--;
        }

        /// <summary>
        /// Formats timer as hh:mm:ss by treating it as seconds: 3725 gives 1 hour, (3725 - 3600) /
        /// 60 = 2 minutes and 3725 % 60 = 5 seconds, shown as 01:02:05. The text is yellow above
        /// 3600 and red from 3600 down.
        /// </summary>
        public void drawTimer() {
            if (!timerOn) {
                return;
            }

            string timeLeft = "";
            int hours = timer / (60 * 60);
            int mins = (timer - (hours * 60 *60)) / 60;
            int secs = timer % 60;
            timeLeft = pad(hours, 2) + ":" + pad(mins, 2) + ":" + pad(secs, 2);
            Sprite.drawText(new Vector2(640, 280), timeLeft, 5f, (timer > 60 * 60 ? Color.Yellow : Color.Red), true);
        }

        /// <summary>
        /// Left-pads with zeros to digets characters: pad(5, 2) gives "05". A number already that
        /// long or longer, such as 123, comes back unchanged, because gap is 0 or negative and the
        /// loop does not run.
        /// </summary>
        private string pad(int number, int digets) {
            int gap = digets - number.ToString().Count();
            string result = "";
            for (int i = 0; i < gap; i++) {
                result += "0";
            }
            result += number.ToString();
            return result;
        }

        /// <summary>
        /// Draws the screenshot texture tinted to fake lighting. Heading out, flickerCounter counts
        /// down and, on reaching 0, resets to a random 10 to 179, since Next excludes its upper
        /// bound. Only counts 5 down to 1 show the dark tint plus the dark overlay, giving a brief
        /// flicker at random intervals. Heading back, the counter climbs by 2 and wraps after 199,
        /// and a red layer's opacity follows a triangle wave: 1 - c/100 up to 100, then (c -
        /// 100)/100.
        /// </summary>
        public void lighting() {
            Color original = Color.LightYellow;
            Color dark = new Color(63, 89, 155);
            Color red = Color.Red;
            if (!headingBack) {
                flickerCounter--;
                if (flickerCounter < 1) {
                    Random rend = new Random();
                    flickerCounter = rend.Next(10, 180);
                }
                if (flickerCounter > 5) {
                    Sprite.batch.Draw(Sprite.screenshot, new Rectangle(0, 0, 1280, 720), original);
                }
                else {
                    Sprite.batch.Draw(Sprite.screenshot, new Rectangle(0, 0, 1280, 720), dark);
                    Sprite.batch.Draw(Sprite.dark, new Rectangle(0, 0, 1280, 720), Color.Black);
                }
            } else {
                flickerCounter+=2;
                if (flickerCounter > 199) {
                    flickerCounter = 0;
                }
                // Example: c = 150 gives red at 0.5 opacity and c = 40 gives 0.6; both branches
                // lay the dark tint first so the red sits on top.
                if (flickerCounter > 100) {
                    Sprite.batch.Draw(Sprite.screenshot, new Rectangle(0, 0, 1280, 720), dark);
                    Sprite.batch.Draw(Sprite.dark, new Rectangle(0, 0, 1280, 720), Color.Black);
                    Sprite.batch.Draw(Sprite.screenshot, new Rectangle(0, 0, 1280, 720), red * ((flickerCounter - 100) / 100f));
                } else {
                    Sprite.batch.Draw(Sprite.screenshot, new Rectangle(0, 0, 1280, 720), dark);
                    Sprite.batch.Draw(Sprite.dark, new Rectangle(0, 0, 1280, 720), Color.Black);
                    Sprite.batch.Draw(Sprite.screenshot, new Rectangle(0, 0, 1280, 720), red * (1f - (flickerCounter / 100f)));
                }
            }
        }

        /// <summary>
        /// Draws the door wipe for each non-zero counter, using doors[0] for wipe-in and doors[1]
        /// for wipe-out. The top half is source rows 0 to 75 scaled 5 times to 380 pixels, and the
        /// bottom half is rows 75 to 143 scaled to 345 pixels. When closed (offset 380), the top
        /// spans y 0 to 380 and the bottom starts at 375, overlapping on the shared row 75.
        /// Counters 1 to 20 set the offset to counter × 19 and 21 to 25 show the full closed image.
        /// Above 25 the offset is (45 - counter) × 19, so 26 gives 361 and 45 leaves both halves
        /// off-screen.
        /// </summary>
        public void drawDoors(int wipeInCounter, int wipeOutCounter) {
            if (wipeInCounter != 0) {
                if (wipeInCounter > 20 + 5) {
                    int offsetV = ((20 - (wipeInCounter - 25))) * 19;
                    
                    Sprite.batch.Draw(Sprite.doors[0], new Rectangle(0, -380 + offsetV, 1280, 380), new Rectangle(0, 0, 256, 76), Color.White);
                    Sprite.batch.Draw(Sprite.doors[0], new Rectangle(0, 755 - offsetV, 1280, 345), new Rectangle(0, 75, 256, 69), Color.White);

                } else if (wipeInCounter > 20) {
                    Sprite.batch.Draw(Sprite.doors[0], new Rectangle(0, 0, 1280, 720), null, Color.White);
                } else {
                    int offsetV = (wipeInCounter) * 19;
                    
                    Sprite.batch.Draw(Sprite.block, new Rectangle(0, 0, 1280, 720), new Rectangle(0, 0, 0, 0), Color.Black);
                    Sprite.batch.Draw(Sprite.doors[0], new Rectangle(0, -380 + offsetV, 1280, 380), new Rectangle(0, 0, 256, 76), Color.White);
                    Sprite.batch.Draw(Sprite.doors[0], new Rectangle(0, 755 - offsetV, 1280, 345), new Rectangle(0, 75, 256, 69), Color.White);
                }
            }

            if (wipeOutCounter != 0) {
                if (wipeOutCounter > 20 + 5) {
                    Sprite.batch.Draw(Sprite.block, new Rectangle(0, 0, 1280, 720), new Rectangle(0, 0, 0, 0), Color.Black);
                    int offsetV = ((20 - (wipeOutCounter - 25)))*19;

                    Sprite.batch.Draw(Sprite.doors[1], new Rectangle(0, -380 + offsetV, 1280, 380), new Rectangle(0, 0, 256, 76), Color.White);
                    Sprite.batch.Draw(Sprite.doors[1], new Rectangle(0, 755 - offsetV, 1280, 345), new Rectangle(0, 75, 256, 69), Color.White);
                } else if (wipeOutCounter > 20) {
                    Sprite.batch.Draw(Sprite.doors[1], new Rectangle(0, 0, 1280, 720), null, Color.White);
                } else {
                    int offsetV = wipeOutCounter * 19;
                    Sprite.batch.Draw(Sprite.doors[1], new Rectangle(0, -380 + offsetV, 1280, 380), new Rectangle(0, 0, 256, 76), Color.White);
                    Sprite.batch.Draw(Sprite.doors[1], new Rectangle(0, 755 - offsetV, 1280, 345), new Rectangle(0, 75, 256, 69), Color.White);
                }
            }
        }

        /// <summary>
        /// Captures what the save constructor restores: timer, timerOn, headingBack and each
        /// player's placed crates. The crate being filled and the menu positions are not written,
        /// and selection and locks are set to done on load.
        /// </summary>
        public SaveFile.SolutionSave Save() {
            SaveFile.SolutionSave savefile = new SaveFile.SolutionSave();
            savefile.headingBack = headingBack;
            savefile.p1crates = orderingSystem[0].save();
            savefile.p2crates = orderingSystem[1].save();
            savefile.timerOn = timerOn;
            savefile.timer = timer;
            return savefile;
        }

        /// <summary>
        /// One player's supply shop. A fresh currentCrate collects purchases while updateOrder
        /// walks inventoryView through prevpackages, dropPoint, main, items, detailed and confirm.
        /// Confirming moves the crate into crates with a random position on its target street.
        /// Money is taken at each purchase, and prevMoney keeps the balance from the order's start
        /// so that cancel can restore it.
        /// </summary>
        public class OrderingSystem {
            /// <summary>
            /// Placed orders waiting on their streets; dead crates stay in the list until drawCrate
            /// removes them.
            /// </summary>
            private List<Crate> crates;
            private Crate currentCrate;
            /// <summary>
            /// Shop catalogue: every item listed in additems, each with 999. It filters the
            /// category lists and is passed to the list drawers; buying does not lower these
            /// counts.
            /// </summary>
            private Dictionary<Item.Name, int> stock;
            /// <summary>
            /// Catalogue items of the current category, rebuilt by filterBuying when a category is
            /// picked; the items and detailed views index into it.
            /// </summary>
            private List<Item.Name> itemlist;
            /// <summary>
            /// Item read from itemlist at listItemSelected; buy and the price check in the detailed
            /// view use it.
            /// </summary>
            private Item.Name selectedItemType;
            private int playerNo;

            //Crates
            private Item.Name[] cartlist;

            //ordering system
            private InventoryView inventoryView;
            /// <summary>
            /// Highlighted row of the four-entry category menu, from 0 for Weapons to 3 for Ammo;
            /// reset to 0 when an order is confirmed or cancelled.
            /// </summary>
            private int subItemSelected;
            /// <summary>
            /// Category chosen from the main menu; filterBuying keeps only catalogue items of this
            /// type.
            /// </summary>
            private Item.Type inentoryType;
            /// <summary>
            /// Slide-in progress for the items and detailed views: it counts from 0 to 15, input is
            /// ignored until it reaches 15, and drawOrder offsets the panel by 600 - 40 ×
            /// menuCounter, which is 0 at 15.
            /// </summary>
            private int menuCounter;
            /// <summary>
            /// Row in itemlist; moved by vertical input and clamped every frame in the items and
            /// detailed views.
            /// </summary>
            private int listItemSelected;
            /// <summary>
            /// Street the player is on, stored by resetStore and used by drawOrder to work out the
            /// drop-point distance.
            /// </summary>
            private int streetNo;

            /// <summary>
            /// Money at the start of the current order. A value of 0 means not yet recorded, so
            /// updateOrder reads the balance again while it is 0, and cancel writes it back.
            /// </summary>
            public int prevMoney;

            /// <summary>
            /// Load constructor: rebuilds each saved crate, stocks the catalogue and opens on
            /// prevpackages. cartlist is left unset; drawCart reads it only when currentCrate holds
            /// items, and currentCrate starts empty.
            /// </summary>
            public OrderingSystem(int iPlayerNo, List<SaveFile.CrateSaves> crateSaves) {
                playerNo = iPlayerNo;
                currentCrate = new Crate();
                crates = new List<Crate>();
                foreach (SaveFile.CrateSaves c in crateSaves) {
                    crates.Add(new Crate(c));
                }

                stock = new Dictionary<Item.Name, int>();
                additems();

                inventoryView = InventoryView.prevpackages;
            }

            /// <summary>
            /// New-game constructor: empty crate list and full catalogue. The menu opens on
            /// prevpackages, which updateOrder leaves on its first call when there are no crates.
            /// </summary>
            public OrderingSystem(int iPlayerNo) {
                playerNo = iPlayerNo;
                currentCrate = new Crate();

                crates = new List<Crate>();

                stock = new Dictionary<Item.Name, int>();
                additems();
                
                inventoryView = InventoryView.prevpackages;
            }

            /// <summary>
            /// Every item the shop offers, each with 999 in stock; an item left out of this list
            /// does not appear in any category.
            /// </summary>
            private void additems() {
                stock.Add(Item.Name.adrenilin, 999);
                stock.Add(Item.Name.assultRifle4, 999);
                stock.Add(Item.Name.boltAction5, 999);
                stock.Add(Item.Name.boomstick, 999);
                stock.Add(Item.Name.boxOf100ninemm, 999);
                stock.Add(Item.Name.boxOf10fivemm, 999);
                stock.Add(Item.Name.boxOf12Shells, 999);
                stock.Add(Item.Name.carbine4, 999);
                stock.Add(Item.Name.Double4, 999);
                stock.Add(Item.Name.dynamite, 999);
                stock.Add(Item.Name.flamethrower, 999);
                stock.Add(Item.Name.fragGrenade, 999);
                stock.Add(Item.Name.grenade, 999);
                stock.Add(Item.Name.handGun4, 999);
                stock.Add(Item.Name.incendiaryGrenade, 999);
                stock.Add(Item.Name.largeMedkit, 999);
                stock.Add(Item.Name.mediumMedKit, 999);
                stock.Add(Item.Name.minigun, 999);
                stock.Add(Item.Name.painkillers, 999);
                stock.Add(Item.Name.pipebomb, 999);
                stock.Add(Item.Name.quadBarrelled, 999);
                stock.Add(Item.Name.SawnOff4, 999);
                stock.Add(Item.Name.Shotgun4, 999);
                stock.Add(Item.Name.smallGas, 999);
                stock.Add(Item.Name.freezeGrenades, 999);
                stock.Add(Item.Name.shockGrenades, 999);
                stock.Add(Item.Name.uzi4, 999);
                stock.Add(Item.Name.arcCannon, 999);
                stock.Add(Item.Name.teslaRifle, 999);
                stock.Add(Item.Name.stunGun, 999);
                stock.Add(Item.Name.elephantRifle, 999);
                stock.Add(Item.Name.infernoRifle, 999);
                stock.Add(Item.Name.freezer, 999);
                stock.Add(Item.Name.experimentalRifle, 999);
                stock.Add(Item.Name.chainsaw2, 999);
                stock.Add(Item.Name.crossbow, 999);
                stock.Add(Item.Name.liquidNitrogenTank, 999);
                stock.Add(Item.Name.energycell, 999);
                stock.Add(Item.Name.packOfArrows, 999);
            }

            /// <summary>
            /// Chooses the drop street for the crate being filled. Heading out, it takes the first
            /// street past the current one that is not a mall, power plant or tunnel; from the last
            /// street it targets the one before it. Heading back, it takes the nearest such street
            /// behind, and from street 0 it targets 1. If a backward search finds no match, the
            /// previous target is kept. Example: with types normal, mall, normal, from street 0
            /// heading out, the mall is skipped and the target is 2.
            /// </summary>
            public void resetStore(StreetType[] streettypes, int iStreetNo, bool headingback) {
                streetNo = iStreetNo;
                if (!headingback) {
                    if (streetNo == streettypes.Count()-1) {
                        currentCrate.targetStreet = streettypes.Count() - 2;
                    } else {
                        for (int i = streetNo + 1; i < streettypes.Count(); i++) {
                            if (streettypes[i] != StreetType.mall && streettypes[i] != StreetType.powerPlant && streettypes[i] != StreetType.tunnel) {
                                currentCrate.targetStreet = i;
                                break;
                            } else if (i == streettypes.Count()-1) {//if there are not more streets
                                // Reached only when the last street is itself excluded, since any
                                // match breaks out first. The rerun searches behind the current
                                // street, and the loop then ends because i is already at the last
                                // index.
                                resetStore(streettypes, streetNo, true);
                            }
                        }
                    }
                } else {
                    if (streetNo == 0) {
                        currentCrate.targetStreet = 1;
                    } else {
                        for (int i = streetNo - 1; i >= 0; i--) {
                            if (streettypes[i] != StreetType.mall && streettypes[i] != StreetType.powerPlant && streettypes[i] != StreetType.tunnel) {
                                currentCrate.targetStreet = i;
                                break;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Runs one frame of the ordering menu and returns true only when the order ends by
            /// confirming or cancelling. resetStore runs every frame, so the drop street follows
            /// the player's current street. Arrow movement is applied before the view logic, so the
            /// clamps further down correct any overshoot in the same frame. prevpackages, dropPoint
            /// and confirm return right after switching view, so one press cannot carry through to
            /// the next view in the same frame.
            /// </summary>
            public bool updateOrder(PlayerStats playerStats, GamePlayState gamePlaystate, Character character, StreetType[] streettypes, int streetNo, bool headingback) {
                if (prevMoney == 0) {
                    prevMoney = character.money;
                }

                resetStore(streettypes, streetNo, headingback);

                int before;
                switch (inventoryView) {
                    case InventoryView.main:
                        before = subItemSelected;
                        subItemSelected += playerStats.verticalMenuControl();
                        if (before != subItemSelected) {
                            Sound.playSound("move");
                        }
                        break;
                    case InventoryView.items:
                        before = listItemSelected;
                        listItemSelected += playerStats.verticalMenuControl();
                        if (before != listItemSelected) {
                            Sound.playSound("move");
                        }
                        break;
                }

                //prevpackages
                if (inventoryView == InventoryView.prevpackages) {
                    // Shown only while crates are waiting: any accept or back press moves on, and
                    // with no crates the view is left on the first frame.
                    playerStats.setScreen(-3);
                    if (playerStats.actionButtonPressed(GameAction.accept, true) || playerStats.actionButtonPressed(GameAction.back, true)) {
                        inventoryView = InventoryView.dropPoint;
                        return false;
                    }
                    if (crates.Count() == 0) {
                        inventoryView = InventoryView.dropPoint;
                        return false;
                    }
                }

                //dropPoint
                if (inventoryView == InventoryView.dropPoint) {
                    // The drop-point notice always comes before the category menu, so each order
                    // shows where its crate will land.
                    playerStats.setScreen(-3);
                    if (playerStats.actionButtonPressed(GameAction.accept, true) || playerStats.actionButtonPressed(GameAction.back, true)) {
                        inventoryView = InventoryView.main;
                        return false;
                    }
                }

                // This check sits before main, so main's back press, which switches to confirm, is
                // first handled here on the next frame.
                if (inventoryView == InventoryView.confirm) {
                    playerStats.setScreen(23, 6);
                    
                    if (playerStats.actionButtonPressed(GameAction.accept, true)) {
                        // An empty cart closes without dropping a crate or using a radio, but it
                        // still ends the order. A filled cart gets a random spot, with x from 1400
                        // to 5999 and y from 320 to 499, joins crates, and a fresh crate replaces
                        // it.
                        if (currentCrate.inventory.Count != 0) {
                            Random rend = new Random();
                            currentCrate.pos = new Vector2(rend.Next(1400, 6000), rend.Next(320, 500));
                            crates.Add(currentCrate);
                            currentCrate = new Crate();

                            // One radio is used per dropped crate; clearEmptyItems is called right
                            // after the decrement, which can bring the radio count to 0.
                            character.inventory[Item.Name.usRadio]--;
                            character.clearEmptyItems();
                        }
                        // Cleared so the next order records a fresh starting balance.
                        prevMoney = 0;
                        subItemSelected = 0;

                        inventoryView = InventoryView.prevpackages;

                        return true;
                    }
                    if (playerStats.actionButtonPressed(GameAction.back, true)) {
                        inventoryView = InventoryView.main;
                        return false;
                    }
                    // Cancel discards the cart and restores money to the balance recorded at the
                    // order's start, undoing every purchase in it.
                    if (playerStats.actionButtonPressed(GameAction.cancelOrder, true)) {
                        currentCrate = new Crate();

                        character.money = prevMoney;
                        prevMoney = 0;

                        subItemSelected = 0;

                        inventoryView = InventoryView.prevpackages;

                        return true;
                    }
                }

                //main
                if (inventoryView == InventoryView.main) {
                    playerStats.setScreen(23, 0);
                    // Clamped to the four categories before pointerArea, whose result then
                    // replaces the row.
                    subItemSelected = MathHelper.Clamp(subItemSelected, 0, 3);
                    subItemSelected = playerStats.pointerArea(subItemSelected);

                    if (playerStats.actionButtonPressed(GameAction.back, true)) {
                        inventoryView = InventoryView.confirm;
                    }

                    if (playerStats.actionButtonPressed(GameAction.accept, true)) {
                        // Each category opens the same items view with its own type; setting
                        // menuCounter to 0 starts the slide-in.
                        switch (subItemSelected) {
                            case 0:
                                inventoryView = InventoryView.items;
                                inentoryType = Item.Type.weapon;
                                filterBuying();
                                menuCounter = 0;
                                break;
                            case 1:
                                inventoryView = InventoryView.items;
                                inentoryType = Item.Type.throwable;
                                filterBuying();
                                menuCounter = 0;
                                break;
                            case 2:
                                inventoryView = InventoryView.items;
                                inentoryType = Item.Type.usable;
                                filterBuying();
                                menuCounter = 0;
                                break;
                            case 3:
                                inventoryView = InventoryView.items;
                                inentoryType = Item.Type.ammo;
                                filterBuying();
                                menuCounter = 0;
                                break;
                        }
                    }
                    return false;
                }

                //items
                if (inventoryView == InventoryView.items) {
                    playerStats.setScreen(23, 1);
                    // Keyboard play keeps the row between 3 and Count - 4 and adds pointerArea's
                    // offset on accept; pads use the full range from 0 to Count - 1.
                    if (playerStats.padNo == PlayerStats.playerPads.keyboard) {
                        listItemSelected = MathHelper.Clamp(listItemSelected, 3, itemlist.Count - 4);
                    } else {
                        listItemSelected = MathHelper.Clamp(listItemSelected, 0, itemlist.Count() - 1);
                    }

                    // Input waits 15 frames for the slide-in, and selectedItemType is not updated
                    // until it ends.
                    if (menuCounter != 15) {
                        menuCounter++;
                        return false;
                    }
                    selectedItemType = itemlist[listItemSelected];

                    if (playerStats.actionButtonPressed(GameAction.back, true)) {
                        listItemSelected = 0;
                        inventoryView = InventoryView.main;
                    }
                    if (playerStats.actionButtonPressed(GameAction.accept, true)) {
                        if (playerStats.padNo == PlayerStats.playerPads.keyboard) {
                            // The offset can move listItemSelected outside the keyboard range,
                            // which is why the detailed view clamps to the full list again before
                            // indexing.
                            listItemSelected += playerStats.pointerArea();
                        }
                        inventoryView = InventoryView.detailed;
                        menuCounter = 0;
                    }
                    return false;
                }

                //detailed
                if (inventoryView == InventoryView.detailed) {
                    playerStats.setScreen(23, 2);
                    if (menuCounter != 15) {
                        menuCounter++;
                        return false;
                    }
                    listItemSelected = MathHelper.Clamp(listItemSelected, 0, itemlist.Count() - 1);
                    selectedItemType = itemlist[listItemSelected];

                    if (playerStats.actionButtonPressed(GameAction.back, true)) {
                        inventoryView = InventoryView.items;
                    }
                    if (playerStats.actionButtonPressed(GameAction.accept, true)) {
                        // A purchase goes through only when the discounted price fits the current
                        // money; otherwise the press does nothing.
                        if (itemBuyPrice(character, Stats.item[selectedItemType].buyPrice) <= character.money) {
                            buy(character);
                        }
                    }
                }
                return false;
            }

            /// <summary>
            /// Adds one of selectedItemType to the cart and charges the same discounted price the
            /// detailed view checked. It then rebuilds cartlist so that drawCart's indices match
            /// the cart's keys.
            /// </summary>
            private void buy(Character character) {
                int count;
                if (currentCrate.inventory.TryGetValue(selectedItemType, out count)) {
                    currentCrate.inventory[selectedItemType]++;
                } else {
                    currentCrate.inventory.Add(selectedItemType, 1);
                }
                Sound.playSound("cash");
                character.money -= itemBuyPrice(character, Stats.item[selectedItemType].buyPrice);
                makeCartList();
            }

            /// <summary>
            /// Applies the bargaining margin, then halves. traderLvl 0 adds 5%, level 1 changes
            /// nothing, levels 2 to 4 take off 5, 10 and 20%, and any other level changes nothing.
            /// The float is cast to int before the integer division by 2, so price 100 at level 2
            /// gives 95 and then 47, and at level 0 gives 105 and then 52.
            /// </summary>
            public int itemBuyPrice(Character character, int price) {
                float margin = 0;
                switch (character.traderLvl) {
                    case 0: margin = -5; break;
                    case 1: margin = 0; break;
                    case 2: margin = 5; break;
                    case 3: margin = 10; break;
                    case 4: margin = 20; break;
                }
                float newPrice = price / 100f * (100f - margin);
                return (int)newPrice / 2;
            }

            /// <summary>
            /// Rebuilds itemlist from the stock keys whose item type matches the chosen category,
            /// in the dictionary's enumeration order.
            /// </summary>
            private void filterBuying() {
                itemlist = new List<Item.Name>();
                foreach (KeyValuePair<Item.Name, int> pair in stock) {
                    if (Stats.item[pair.Key].type == inentoryType) {
                        itemlist.Add(pair.Key);
                    }
                }
            }

            /// <summary>
            /// Draws the order menu. Text colour is green for player 0 and red otherwise. Submenus
            /// slide in from the left when pos.X is under 640 and from the right otherwise,
            /// starting 600 pixels out at menuCounter 0. The category highlight moves 72 pixels per
            /// row to line up with the labels at h 78, 150, 222 and 294. The drop-point text says
            /// west when the target street is lower than the current one and east otherwise, so
            /// target 2 from street 5 gives 3 streets west.
            /// </summary>
            public void drawOrder(Vector2 pos, bool fromRight, int playerNo, bool coop, Character character, PlayerStats playerStats) {
                Color textcolor;
                if (playerNo == 0) {
                    textcolor = Color.Green;
                } else {
                    textcolor = Color.Red;
                }

                int new_menuX = 0;
                if (pos.X < 640) {
                    new_menuX = -(600 - (menuCounter * 40));
                } else {
                    new_menuX = (600 - (menuCounter * 40));
                }

                int h = 78;

                Sprite.drawMsgbox(new Rectangle((int)pos.X + 7, (int)pos.Y + 7, 507 , 576));

                Sprite.drawText(pos + new Vector2(260, 10), "How may I help you?", 3f, Color.White, Justification.centered);

                Sprite.drawMsgbox(new Rectangle((int)pos.X + 18, (int)pos.Y + 60 + (subItemSelected * 72), 490, 80), textcolor);
                
                Sprite.drawText(pos + new Vector2(28, h), "Weapons", 3f);
                Sprite.drawText(pos + new Vector2(28, h += 72), "Throwable Weapons", 3f);
                Sprite.drawText(pos + new Vector2(28, h += 72), "Items", 3f);
                Sprite.drawText(pos + new Vector2(28, h += 72), "Ammo", 3f);

                Sprite.batch.Draw(Sprite.emilyRadio, new Rectangle((int)pos.X + 30, (int)pos.Y + 378, 195, 185), Color.White);

                string streetdistance;
                if (currentCrate.targetStreet < streetNo) {
                    streetdistance = (streetNo - currentCrate.targetStreet) + " street" + ((streetNo - currentCrate.targetStreet) == 1 ? "":"s") + " west";
                } else {
                    streetdistance = (currentCrate.targetStreet - streetNo) + " street" + ((currentCrate.targetStreet - streetNo) == 1 ? "" : "s") + " east";
                }


                // pos.Y appears in both the base and the offset, so with pos (100, 72) this first
                // line lands at (350, 434).
                Sprite.drawText(pos + new Vector2(250, pos.Y + 290), "----------------", 2f);
                Sprite.drawText(pos + new Vector2(250, pos.Y + 320), "Helicopter is", 2f);
                Sprite.drawText(pos + new Vector2(250, pos.Y + 350), "fueled and ready", 2f);
                Sprite.drawText(pos + new Vector2(250, pos.Y + 380), "to go.", 2f);
                Sprite.drawText(pos + new Vector2(250, pos.Y + 410), "----------------", 2f);
                Sprite.drawText(pos + new Vector2(250, pos.Y + 440), "Next Drop point:", 2f);
                Sprite.drawText(pos + new Vector2(250, pos.Y + 470), streetdistance, 2f);

                switch (inventoryView) {
                    case InventoryView.items:
                        Vector2 pos2 = pos + new Vector2(14 + new_menuX, 14);
                        List<Item.Name> itemList = itemlist;
                        Character itemListCharacter = character;
                        PlayerStats itemListPlayer = playerStats;
                        int itemListItem = listItemSelected;
                        OrderingSystem itemListOrder = this;
                        bool keyboard;

                        // Drawlist gets true for pads and false for keyboard.
                        if (playerStats.padNo == PlayerStats.playerPads.keyboard) {
                            keyboard = (false);
                        } else {
                            keyboard = (true);
                        }

                        InGameMenu.Drawlist(pos2, itemList, itemListCharacter, itemListPlayer, itemListItem, itemListOrder, keyboard, stock, MenuType.buying, playerNo, true);

                        break;
                    case InventoryView.detailed:
                        // The list is redrawn underneath without the slide, so the detail panel
                        // slides in over a still list; 999 is passed as the available count.
                        InGameMenu.Drawlist(pos + new Vector2(14, 14), itemlist, character, playerStats, listItemSelected, this, false, stock, MenuType.buying, playerNo, false);
                        InGameMenu.DrawDetailed(pos + new Vector2(21 + new_menuX, 128), character, playerStats, itemlist[listItemSelected], itemBuyPrice(character, Stats.item[selectedItemType].buyPrice), 999, MenuType.orderSystem);
                        break;
                    case InventoryView.confirm:
                        Sprite.drawMsgbox(new Rectangle(290, 300, 700, 310));
                        Sprite.drawText(new Vector2(640, 310), "Is that everything?", 3f, Color.White, Justification.centered);
                        playerStats.drawbutton(GameAction.back, new Rectangle(320, 425, 50, 50), Color.White);
                        playerStats.drawbutton(GameAction.accept, new Rectangle(320, 355, 50, 50), Color.White);
                        playerStats.drawbutton(GameAction.cancelOrder, new Rectangle(320, 495, 50, 50), Color.White);
                        Sprite.drawText(new Vector2(640, 360), "Confim order", 3f, Color.White, Justification.centered);
                        Sprite.drawText(new Vector2(640, 430), "Back", 3f, Color.White, Justification.centered);
                        Sprite.drawText(new Vector2(640, 500), "Cancel order", 3f, Color.White, Justification.centered);
                        break;
                    case InventoryView.prevpackages:
                        Sprite.drawMsgbox(new Rectangle(290, 300, 700, 310));
                        Sprite.drawText(new Vector2(640, 310), "You still have a crate waiting for you to collect it.", 3f, Color.White, Justification.centered, true, 700, false);
                        break;
                    case InventoryView.dropPoint:
                        Sprite.drawMsgbox(new Rectangle(290, 300, 700, 310));
                        Sprite.drawText(new Vector2(640, 340), "The next drop point is "+streetdistance, 3f, Color.White, Justification.centered, true, 700, false);
                        Sprite.drawText(new Vector2(640, 490), "West <-----> East", 3f, Color.White, Justification.centered, true, 700, false);
                        break;
                }

                // Keyboard players get an on-screen Back label; its button glyph is left out in
                // the confirm view, which draws its own buttons.
                if (playerStats.padNo == PlayerStats.playerPads.keyboard) {
                    if (inventoryView != InventoryView.confirm) {
                        playerStats.drawbutton(GameAction.back, pos + new Vector2(340f, 573), 2, Vector2.Zero, Color.White);
                    }
                    Sprite.drawText(pos + new Vector2(400, 580), "Back", 3f);
                }
            }

            /// <summary>
            /// Lists the cart from the end of cartlist backward, 40 pixels apart from y 45, and
            /// stops after six rows (at index Count - 7) or after index 0. With 9 entries it shows
            /// indices 8 down to 3, and a ~ row then marks the hidden rest.
            /// </summary>
            public void drawCart(Vector2 pos) {
                Sprite.drawMsgbox(new Rectangle((int)pos.X + 7, (int)pos.Y + 7, 507, 350 ));


                Sprite.drawText(pos + new Vector2(260, 10), "shopping cart", 3f, Color.White, Justification.centered);

                int h = 45;
                if (currentCrate.inventory.Count > 0) {
                    for (int i = currentCrate.inventory.Count - 1; i > -1 && i != currentCrate.inventory.Count - 7; i--) {
                        Color color = InGameMenu.textColor(cartlist[i]);
                        Sprite.drawText(pos + new Vector2(20, h), currentCrate.inventory[cartlist[i]] + "X " + Stats.item[cartlist[i]].cleanName, 3f, color, Justification.left, true, 490, true);
                        h += 40;
                    }
                }
                if (currentCrate.inventory.Count > 6) {
                    Sprite.drawText(pos + new Vector2(20, h), "~", 3f, Color.White);
                }
            }

            /// <summary>
            /// Snapshot of the cart's keys as an array so drawCart can index rows; it must be
            /// rebuilt after each change to the cart, as buy does.
            /// </summary>
            private void makeCartList() {
                cartlist = new Item.Name[currentCrate.inventory.Count];
                int g = 0;
                foreach (KeyValuePair<Item.Name, int> pair in currentCrate.inventory) {
                    cartlist[g] = pair.Key;
                    g++;
                }
            }

            /// <summary>
            /// Draws this player's live crates that are on the current street and whose Y equals
            /// cameraPosV, shifted by the camera and anchored bottom-centre at scale 5. Dead crates
            /// are collected and removed after the loop, because removing from a List during
            /// foreach throws; a crate picked up in updateCrate therefore disappears on the next
            /// draw.
            /// </summary>
            public void drawCrate(int cameraPos, int streetno, int cameraPosV) {
                List<Crate> delete = new List<Crate>();
                foreach (Crate c in crates) {
                    if (c.alive && streetno == c.targetStreet && cameraPosV == c.pos.Y) {
                        Sprite.batch.Draw(Sprite.crate[playerNo], c.pos - new Vector2(cameraPos,0), null, Color.White, 0, new Vector2(Sprite.crate[playerNo].Width/2, Sprite.crate[playerNo].Height), 5, SpriteEffects.None, 0);
                    }
                    if (!c.alive) {
                        delete.Add(c);
                    }
                }
                foreach (Crate c in delete) {
                    crates.Remove(c);
                }
            }

            /// <summary>
            /// A placed order: its items, target street, world position and whether it still waits
            /// to be picked up.
            /// </summary>
            public class Crate {
                public Vector2 pos;
                public bool alive;
                public Dictionary<Item.Name, int> inventory;

                public int targetStreet;
                public Crate() {
                    inventory = new Dictionary<Item.Name, int>();
                    alive = true;
                }

                /// <summary>
                /// Converts saved int keys back to Item.Name; a loaded crate is restored as alive.
                /// </summary>
                public Crate(SaveFile.CrateSaves crateSave) {
                    inventory = new Dictionary<Item.Name, int>();

                    foreach (KeyValuePair<int, int> pair in crateSave.inventory) {
                        inventory.Add((Item.Name)pair.Key, pair.Value);
                    }

                    alive = true;
                    pos = crateSave.pos;
                    targetStreet = crateSave.targetStreet;
                }

                /// <summary>
                /// Stores the items with int keys in a SerializableDictionary; alive is not
                /// written.
                /// </summary>
                public SaveFile.CrateSaves save() {
                    SaveFile.CrateSaves savefile = new SaveFile.CrateSaves();
                    savefile.pos = pos;
                    savefile.targetStreet = targetStreet;

                    savefile.inventory = new SerializableDictionary<int, int>();
                    foreach(KeyValuePair<Item.Name, int> pair in inventory) {
                        savefile.inventory.Add((int)pair.Key, pair.Value);
                    }
                    return savefile;
                }
            }
            
            /// <summary>
            /// Hands a crate's contents to character when they are on its target street and within
            /// 50 units of its position. Counts add onto existing stacks, so 10 owned plus 5 in the
            /// crate gives 15. The crate is only marked dead here, and drawCrate removes it later.
            /// In coop, picking up a crate also revives a dead partner at full health at the
            /// picker's position.
            /// </summary>
            public void updateCrate(Character character, int streetNo, Character otherCharacter, bool coop) {
                foreach (Crate c in crates) {
                    if (c.alive && streetNo == c.targetStreet) {
                        if (Vector2.Distance(character.pos, c.pos) < 50f) {
                            foreach (KeyValuePair<Item.Name, int> pair in c.inventory) {
                                int count;
                                if (character.inventory.TryGetValue(pair.Key, out count)) {
                                    character.inventory[pair.Key] += pair.Value;
                                } else {
                                    character.inventory.Add(pair.Key, pair.Value);
                                }
                            }
                            c.alive = false;
                            character.addRisingMessage("+stuff!", Color.White);
                            character.sortAmmo();
                            if (coop) {
                                if (otherCharacter.alive == false) {
                                    otherCharacter.alive = true;
                                    otherCharacter.health = otherCharacter.maxHealth;
                                    otherCharacter.pos = character.pos;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Saves every crate still in the list, including any marked dead but not yet removed
            /// by drawCrate.
            /// </summary>
            public List<SaveFile.CrateSaves> save() {
                List<SaveFile.CrateSaves> savefile = new List<SaveFile.CrateSaves>();
                foreach (Crate c in crates) {
                    savefile.Add(c.save());
                }
                return savefile;
            }
        }
    }
}
