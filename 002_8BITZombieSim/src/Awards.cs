using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace _8_BIT_Zombie_Sim
{
    /// <summary>
    /// The "achievement unlocked" notice. Achievements can unlock outside gameplay and several in
    /// one frame, so the names wait in a queue and show one at a time while gameplay runs.
    /// </summary>
    static class Awards
    {
        static List<string> awards = new List<string>();
        static int counter;
        /// <summary>
        /// Each notice stays for 300 updates, sliding in over the first 30 and out over the last 30.
        /// </summary>
        const int displayTime = 300;

        public static void awardUnloacked(string name)
        {
            awards.Add(name);
        }

        public static void update()
        {
            if (awards.Count == 0)
            {
                return;
            }
            counter++;
            if (counter == displayTime)
            {
                awards.RemoveAt(0);
                counter = 0;
            }
        }

        /// <summary>
        /// Draws into Sprite.batch, which the caller has already begun.
        /// </summary>
        public static void draw()
        {
            if (awards.Count == 0)
            {
                return;
            }
            int y = -100 + 4 * Math.Min(30, Math.Min(counter, displayTime - counter));
            Sprite.drawMsgbox(new Rectangle(290, y, 700, 100));
            Sprite.drawText(new Vector2(640, y + 15), "Achievement unlocked", 3, Color.Yellow, Justification.centered);
            Sprite.drawText(new Vector2(640, y + 60), awards[0], 2, Color.White, Justification.centered);
        }
    }
}
