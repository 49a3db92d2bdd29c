/*
 * A single blood particle that falls under gravity and, when it leaves its vertical band, becomes
 * a splat through BloodSplats.add. Its color comes from the caller unless
 * Achievements.ColorfulBlood is on; then randomColor picks one of five fixed colors. The same
 * method also supplies the UI colors in Achievements.
 */
using System;
using Microsoft.Xna.Framework;

namespace _8_BIT_Zombie_Sim
{
    class Blood
    {
        public bool alive = true;
        public Vector2 pos;
        Vector2 velocity;
        bool slime;
        public Color color;

        public Blood(Vector2 iPos, Vector2 iVelocity, Color iColor)
        {
            slime = false;
            pos = iPos;
            velocity = iVelocity;
            // A starting velocity of exactly (0, 1) marks the particle as slime.
            if (velocity == new Vector2(0, 1))
            {
                slime = true;
            }
            color = iColor;
            if (Achievements.ColorfulBlood)
            {
                color = randomColor();
            }
        }

        public Blood(Vector2 iPos, Color iColor)
        {
            slime = true;
            pos = iPos;
            velocity = new Vector2(0, 4);
            color = iColor;
            if (Achievements.ColorfulBlood)
            {
                color = randomColor();
            }
        }
        static int seed;
        /// <summary>
        /// Each call seeds a new Random from a counter that then advances, so consecutive calls
        /// differ but the sequence repeats on every run. Next(0, 5) yields 0 to 4, and 4 falls to
        /// the default case.
        /// </summary>
        public static Color randomColor()
        {
            Random r = new Random(seed);
            seed++;
            int i = r.Next(0, 5);
            switch (i)
            {
                case 0: return new Color(255, 56, 162);
                case 1: return new Color(255, 214, 53);
                case 2: return new Color(50, 166, 255);
                case 3: return new Color(63, 255, 38);
                
                default: return new Color(95, 56, 255);
            }

        }

        public void update(float zombiepos)
        {
            if (alive)
            {
                // A zero velocity gets no gravity, so a particle created at rest stays in place.
                if (velocity != new Vector2())
                {
                    velocity.Y += 0.05f;
                }

                pos += velocity;

                // The particle ends once it is lower than 5 units above the given Y, or once it
                // goes above the top (negative Y). It leaves a splat where it stopped.
                if (pos.Y > zombiepos - 5 || pos.Y < 0)
                {
                    alive = false;
                    BloodSplats.add(pos, color);
                }
            }
        }

    }
}
