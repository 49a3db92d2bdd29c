/*
 * Keeps at most one blood splat per 50 by 25 grid cell, keyed by the cell's snapped corner, so
 * repeated hits in one spot draw one sprite. add fills the static dictionary, update drops cells
 * outside a horizontal window around the camera, and draw renders the rest shifted by the camera.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using _8_BIT_Zombie_Sim;

namespace _8_BIT_Zombie_Sim
{
    /// <summary>
    /// Class to store blood splats and optimize the draw process.
    /// </summary>
    static class BloodSplats
    {
        const int size = 50;
        static Dictionary<Point, Splat> splats;
        static List<Point> splatsToDelete;
        static BloodSplats()
        {
            splats = new Dictionary<Point, Splat>();
            splatsToDelete = new List<Point>();
        }

        class Splat
        {
            public bool bigSplat;
            public Point offset;
            public Color color;
            public int splatNo;
            public Splat(Color color)
            {
                this.color = color;
                // splatNo picks one of ten 25-pixel frames; offsets fall in -2..1 and -1..2 since
                // Next excludes its upper bound.
                Random splatOffset = new Random();
                splatNo = splatOffset.Next(0, 10);
                offset = new Point(splatOffset.Next(-2, 2), splatOffset.Next(-1, 3));
            }
        }

        /// <summary>
        /// Adds a blood splat.
        /// </summary>
        /// <param name="pos">Position to add blood splat at.</param>
        /// <param name="color">Color of blood splat.</param>
        public static void add(Vector2 pos, Color color)
        {
            Random random = new Random();
            // About one call in ten adds nothing.
            if (random.Next(0, 10) == 0) return;
            // Integer division snaps to the cell: (137, 61) becomes (100, 50).
            Point iPos = new Point((int)pos.X / size * size, (int)pos.Y / (size / 2) * (size / 2));
            Splat temp;
            // A hit on an occupied cell recolours it and promotes it to a big splat.
            if (splats.TryGetValue(iPos, out temp))
            {
                temp.color = color;
                temp.bigSplat = true;
            }
            else
            {
                splats.Add(iPos, new Splat(color));
            }
        }

        /// <summary>
        /// Rempove old blood splats.
        /// </summary>
        public static void update(int cameraPos)
        {
            foreach (KeyValuePair<Point, Splat> kvp in splats)
            {
                // Keeps cells from 100 units left of cameraPos to 1380 right of it.
                if (kvp.Key.X < cameraPos - 100 || kvp.Key.X > cameraPos + 1380) splatsToDelete.Add(kvp.Key);
            }
            // Keys are removed after enumeration because changing a Dictionary while enumerating
            // it throws.
            foreach (Point key in splatsToDelete)
            {
                splats.Remove(key);
            }
            splatsToDelete.Clear();
        }

        public static void draw(int cameraPos)
        {
            foreach (KeyValuePair<Point, Splat> kvp in splats)
            {
                if (!kvp.Value.bigSplat)
                {
                    // Only X follows the camera; origin (12.5, 12.5) centres the frame, and scale
                    // 5 makes it 125 pixels and turns each offset step into 5.
                    Sprite.batch.Draw(Sprite.splat,
                        new Vector2(kvp.Key.X + kvp.Value.offset.X * 5 - cameraPos, kvp.Key.Y + kvp.Value.offset.Y * 5),
                        new Rectangle(kvp.Value.splatNo * 25, 0, 25, 25), kvp.Value.color, 0f, new Vector2(12.5f, 12.5f), 5f, SpriteEffects.None, 0f);
                }
                else
                {
                    Sprite.batch.Draw(Sprite.bigSplat,
                        new Vector2(kvp.Key.X + kvp.Value.offset.X * 5 - cameraPos, kvp.Key.Y + kvp.Value.offset.Y * 5),
                        new Rectangle(kvp.Value.splatNo * 25, 0, 25, 25), kvp.Value.color, 0f, new Vector2(12.5f, 12.5f), 5f, SpriteEffects.None, 0f);
                }
            }
        }
    }
}
