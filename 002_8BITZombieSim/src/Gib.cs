/*
 * Simulates one chunk of a zombie flung upward from a seeded random start. The chunk falls under
 * gravity until it reaches the ground line it started from, where it leaves a blood splat and
 * stops drawing.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace _8_BIT_Zombie_Sim
{
    class Gib
    {
        public Vector2 pos;
        public Vector2 velocity;

        ZombieType type;
        Rectangle rectangle;
        public bool alive = true;

        float rotation;
        /// <summary>
        /// Y of the spawn point, used as the ground the gib lands on; the gib starts 50 pixels
        /// above it.
        /// </summary>
        float zombieHeight;
        bool turnRight;

        public Gib(Vector2 iPos, ZombieType iType, int seed, int gibChunk)
        {
            Random r = new Random(seed);
            turnRight = r.Next(0, 2) == 0;
            type = iType;
            pos = iPos + new Vector2(0, -50);
            zombieHeight = iPos.Y;
            // X speed falls in [-4, 4) and Y speed in [-10, -6), since each Next returns an
            // integer below its upper bound and NextDouble adds a fraction before the result is
            // doubled.
            velocity = (new Vector2(r.Next(-2, 2) + (float)r.NextDouble(), r.Next(-5, -3) + (float)r.NextDouble())) * 2f;
            // Chunks 1 to 6 pick 30x30 cells from two columns at x 180 and 210, three rows deep;
            // other values leave the rectangle empty.
            switch (gibChunk)
            {
                case 1: rectangle = new Rectangle(180, 0, 30, 30); break;
                case 2: rectangle = new Rectangle(210, 0, 30, 30); break;
                case 3: rectangle = new Rectangle(180, 30, 30, 30); break;
                case 4: rectangle = new Rectangle(210, 30, 30, 30); break;
                case 5: rectangle = new Rectangle(180, 60, 30, 30); break;
                case 6: rectangle = new Rectangle(210, 60, 30, 30); break;
            }
        }

        public void update(List<GameObject> gameObjects, Color color)
        {
            if (!alive)
                return;

            velocity.Y += .25f;
            pos += velocity;
            // The gib lands once it falls back to within 5 pixels of the ground line.
            if (pos.Y > zombieHeight - 5)
            {
                alive = false;
                if (Achievements.ColorfulBlood)
                    color = Blood.randomColor();
                BloodSplats.add(pos, color);
            }
            rotation += turnRight ? .01f : -.01f;
        }

        public void draw(Vector2 cameraOffset)
        {
            if (alive)
                Sprite.batch.Draw(Sprite.Zombies[type], pos - cameraOffset, rectangle, Color.White, rotation, new Vector2(15, 15), 5, SpriteEffects.None, 0f);
        }
    }
}
