/*
 * Runs a timed intermission: update swaps the sounds on its first call and returns true once
 * either player presses accept or 2080 calls pass, while draw picks a picture from the same
 * counter.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace _8_BIT_Zombie_Sim
{
    class Refreshments
    {
        private bool exit = false;

        public bool update(PlayerStats[] playerStats)
        {
            // Counter is still 0 only on the first call, so the other sounds are stopped and the
            // intermission sound started just once.
            if (counter == 0)
            {
                Sound.stopRain();
                Sound.stopDeath();
                Sound.stopMusic();
                Sound.startIntermission();
            }
            counter++;
            if (playerStats[0].actionButtonPressed(GameAction.accept, true) || playerStats[1].actionButtonPressed(GameAction.accept, true))
            {
                endIntermission(playerStats);
            }
            // Tested after the increment, so the 2080th call ends the intermission without input.
            if (counter == 2080)
            {
                endIntermission(playerStats);
            }
            return exit;
        }
        private int counter = 0;
        private void endIntermission(PlayerStats[] playerStats)
        {
            Sound.stopIntermission();
            exit = true;
        }

        public void draw()
        {
            Texture2D screen = Sprite.intermission;
            // Later checks override earlier ones; e.g. counter 1200 passes 360, 900 and 1120, so
            // pizza shows.
            if (counter > 360)
            {
                screen = Sprite.stall;
            }
            if (counter > 900)
            {
                screen = Sprite.sandwich;
            }
            if (counter > 1120)
            {
                screen = Sprite.pizza;
            }
            if (counter > 1380)
            {
                screen = Sprite.hotdog;
            }
            if (counter > 1740)
            {
                screen = Sprite.stall;
            }
            if (counter > 1980)
            {
                screen = Sprite.back;
            }

            Sprite.batch.Draw(screen, Vector2.Zero, Color.White);
        }
    }
}
