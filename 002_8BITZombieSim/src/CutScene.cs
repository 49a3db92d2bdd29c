/*
 * Plays one numbered cutscene for a game mode as a run of scenes read from Stats.cutScene under
 * the key (gameMode, cutscene). update moves to the next scene every 300 ticks or when accept is
 * pressed. It ends the cutscene after the last scene or on skip. draw renders the current scene
 * with fades, effect-specific motion and optional film grain. startpoint is shared by all three:
 * update resets it per scene, draw nudges it, and drawScene uses it as the image's vertical
 * offset.
 */
namespace _8_BIT_Zombie_Sim
{
    using System.Linq;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using System;

    internal class CutScene
    {
        private int scratch1pos;

        private int scratch1Life;

        private int scratch2pos;

        private int scratch2Life;

        private int scratch3pos;

        private int scratch3Life;

        public enum Effect
        {
            none,

            fadeTitleOut,

            fadeTitleIn,

            breakFilm,

            moveUpIntoshot,

            moveDownIntoshot,

            lowQuallity,
            zoom,
            message
        }

        private int counter;

        private int scene;

        private int noOfScenes;

        private int cutscene;

        private int gameMode;

        public bool finished;

        private int startpoint;

        public CutScene(int cutSceneNo, int gameModeNo)
        {
            counter = 0;
            scene = 0;
            cutscene = cutSceneNo;
            gameMode = gameModeNo;
            finished = false;
            noOfScenes = Stats.cutScene[new Point(gameMode, cutscene)].Count();
        }

        public void update(PlayerStats playerStats)
        {
            if (finished)
            {
                return;
            }

            playerStats.setScreen(-3);
            // The 300-tick scene length matches drawScene's fades, in over the first 30 ticks and
            // out over the last 30.
            if (counter == 300 || playerStats.actionButtonPressed(GameAction.accept))
            {
                // The effect is read before scene++, so the scratch sound marks leaving a
                // breakFilm scene.
                if (Option.grain && Stats.cutScene[new Point(gameMode, cutscene)][scene].effect == Effect.breakFilm)
                {
                    Sound.playSound("scratch");
                }

                scene++;
                counter = 0;
                startpoint = 0;
            }
            else
            {
                counter++;
            }

            // scene is tested right after the increment and reset to 0 in the same call, so
            // drawScene never indexes past the last scene.
            if (scene == noOfScenes || playerStats.actionButtonPressed(GameAction.skip))
            {
                // Only cutscene 0, or cutscene 1 in game mode 2, switches to gamePlay. Other
                // cutscenes just set finished.
                if (cutscene == 0)
                {
                    playerStats.gameState = GameState.gamePlay;
                }

                if (cutscene == 1 && gameMode == 2)
                {
                    playerStats.gameState = GameState.gamePlay;
                }

                finished = true;
                scene = 0;
                counter = 0;
                startpoint = 0;
            }
        }

        public void draw()
        {
            // Each frame with grain on, there is a 1-in-10 chance each to jolt startpoint to -1 or
            // 1. If both fire, 1 wins.
            if (Option.grain)
            {
                var random = new Random();
                if (random.Next(0, 10) == 0)
                {
                    startpoint = -1;
                }

                if (random.Next(0, 10) == 0)
                {
                    startpoint = 1;
                }
            }

            drawScene();
        }

        private void drawScene()
        {
            int image = Stats.cutScene[new Point(gameMode, cutscene)][scene].image;
            string text = Stats.cutScene[new Point(gameMode, cutscene)][scene].text;
            float alpha = 1;
            int x = 0;
            int w = 1280;
            int h = 720;

            // Example: counter 285 gives (300-285)/30 = 0.5, and counter 10 gives 10/30 ≈ 0.33.
            if (counter > 270)
            {
                alpha = (300 - counter) / 30f;
            }

            if (counter < 30)
            {
                alpha = counter / 30f;
            }

            Sprite.batch.Draw(Sprite.block, new Rectangle(0, 0, 1280, 720), Color.Black);

            switch (Stats.cutScene[new Point(gameMode, cutscene)][scene].effect)
            {
                case Effect.breakFilm:
                    // startpoint grows by counter every frame, so the roll speeds up as the scene
                    // runs. It wraps at 720, and a second copy drawn 720 higher fills the gap. For
                    // example, 700 plus counter 30 gives 730, which wraps to 10.
                    startpoint = startpoint + counter;
                    if (startpoint > 720)
                    {
                        startpoint = startpoint - 720;
                    }

                    Sprite.batch.Draw(Sprite.cutScene[image], new Rectangle(0, startpoint - 720, 1280, 720), Color.White);
                    Sprite.drawText(new Vector2(640, startpoint + 500 - 720), text, 3, Color.White * alpha, Justification.centered, true, 1000, false);
                    break;

                case Effect.moveUpIntoshot:
                    // Slides up from y=720. At counter 299 it reaches 720-717 = 3.
                    startpoint = 720 - (int)(counter * 2.4);
                    break;

                case Effect.zoom:
                    // Grows a 16:9 rectangle out from screen centre. At counter 150 this gives
                    // x=325, y=180, w=639, h=360.
                    startpoint = (int)(360 - counter * 1.2);
                    x = (int)(640 - (counter * 2.1));
                    w = (int)(counter * 4.26);
                    h = (int)(counter * 2.4);
                    break;

                case Effect.message:
                    // Message scenes keep their text fully opaque instead of fading.
                    alpha = 1;
                    break;
            }

            Sprite.batch.Draw(Sprite.cutScene[image], new Rectangle(x, startpoint, w, h), Color.White);
            Sprite.drawText(new Vector2(640f, startpoint + 500f), text, 3, Color.White * alpha, Justification.centered, true, 1000, false);

            if (Stats.cutScene[new Point(gameMode, cutscene)][scene].effect == Effect.fadeTitleIn)
            {
                // The logo reaches full strength at counter 150 when fading in. The fade-out
                // formula reaches zero at counter 200.
                Sprite.batch.Draw(Sprite.logoSubtitle, new Rectangle(0, startpoint, 1280, 720), Color.White * (counter / 150f));
            }

            if (Stats.cutScene[new Point(gameMode, cutscene)][scene].effect == Effect.fadeTitleOut)
            {
                Sprite.batch.Draw(Sprite.logoSubtitle, new Rectangle(0, startpoint, 1280, 720), Color.White * (1 - counter / 200f));
            }

            if (Option.grain)
            {
                // Grain is drawn only over lowQuallity and breakFilm scenes, tinted yellow.
                if (Stats.cutScene[new Point(gameMode, cutscene)][scene].effect == Effect.lowQuallity || Stats.cutScene[new Point(gameMode, cutscene)][scene].effect == Effect.breakFilm)
                {
                    drawGrain(Color.Yellow);
                }
            }
        }

        private void drawGrain(Color scratchColor)
        {
            var random = new Random();
            // Every call creates a fresh generator and reseeds it from that generator's first
            // value.
            random = new Random(random.Next(0, 5000000));

           // Two 5-pixel-wide full-height streaks take their colour from one random grain texel.
           // The white streak can be anywhere, and the black one falls between x 256 and 755.
           Sprite.batch.Draw(Sprite.grain, new Rectangle(random.Next(0, 1280), 0, 5, 720), new Rectangle(random.Next(0, 320), random.Next(0, 180), 1, 1), Color.White);
           Sprite.batch.Draw(Sprite.grain, new Rectangle(random.Next(0, 500) + 256, 0, 5, 720), new Rectangle(random.Next(0, 320), random.Next(0, 180), 1, 1), Color.Black);

            // i comes from -3..1, so at most one small cut is drawn, with a chance of 1 in 5.
            // Positions snap to 5-pixel steps.
            for (int i = random.Next(-3, 2), j = 0; j < i; j++)
            {
                random = new Random(random.Next(0, 5000000));
                int number = random.Next(0, 26);
                int row = random.Next(0, 5);

                Sprite.batch.Draw(Sprite.smallCuts, new Rectangle(random.Next(0, 256) * 5, random.Next(0, 144) * 5, 50, 50), new Rectangle(number * 10, row * 10, 10, 10), scratchColor);
            }

            // i comes from -6..1, so one large cut appears with a chance of 1 in 8.
            for (int i = random.Next(-6, 2), j = 0; j < i; j++)
            {
                random = new Random(random.Next(0, 5000000));
                int number = random.Next(0, 26);
                int row = random.Next(0, 2);

                Sprite.batch.Draw(Sprite.LargeCuts, new Rectangle(random.Next(0, 256) * 5, random.Next(0, 144) * 5, 150, 150), new Rectangle(number * 30, row * 30, 30, 30), scratchColor);
            }

            // Three scratches keep their state across frames. While its life is 0, a scratch
            // starts with roughly a 1-in-2000 chance at a random x, with 10 to about 500 frames of
            // life. While it lives, it drifts -1, 0 or +1 pixel per frame. A random 144-pixel
            // strip of the scratch texture is stretched over the screen height.
            if (scratch1Life == 0)
            {
                if (random.Next(0, 2000) == 0)
                {
                    scratch1pos = random.Next(0, 1280);
                    scratch1Life = random.Next(10, 500);
                }
            }
            else
            {
                scratch1Life--;
                scratch1pos = scratch1pos + random.Next(-1, 2);
                Sprite.batch.Draw(Sprite.scratch, new Rectangle(scratch1pos, 0, 1, 720), new Rectangle(0, random.Next(0, 576), 1, 144), scratchColor);
            }

            if (scratch2Life == 0)
            {
                if (random.Next(0, 2001) == 0)
                {
                    scratch2pos = random.Next(0, 1280);
                    scratch2Life = random.Next(10, 501);
                }
            }
            else
            {
                scratch2Life--;
                scratch2pos = scratch2pos + random.Next(-1, 2);
                Sprite.batch.Draw(Sprite.scratch, new Rectangle(scratch2pos, 0, 1, 720), new Rectangle(0, random.Next(0, 576), 1, 144), scratchColor);
            }

            if (scratch3Life == 0)
            {
                if (random.Next(0, 2002) == 0)
                {
                    scratch3pos = random.Next(0, 1280);
                    scratch3Life = random.Next(10, 502);
                }
            }
            else
            {
                scratch3Life--;
                scratch3pos = scratch3pos + random.Next(-1, 2);
                Sprite.batch.Draw(Sprite.scratch, new Rectangle(scratch3pos, 0, 1, 720), new Rectangle(0, random.Next(0, 576), 1, 144), scratchColor);
            }
        }
    }
}
