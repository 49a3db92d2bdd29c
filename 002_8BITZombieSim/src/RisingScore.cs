/*
 * A floating text label that rises for 40 frames, then stops and is drawn larger for 10 more
 * frames, and marks itself dead after 50 frames. update advances the shared frame count that draw
 * reads.
 */
using Microsoft.Xna.Framework;

namespace _8_BIT_Zombie_Sim
{
    class RisingScore
    {
        string text;
        float height;
        float posX;
        Color color;
        int count;
        public bool alive;

        public RisingScore(string iText, float iPosX, float iHeight, Color iColor)
        {
            this.posX = iPosX;
            text = iText;
            height = iHeight;
            color = iColor;
            alive = true;
        }

        public void draw(int cameraPos)
        {
            if (count < 40)
            {
                Sprite.drawText(new Vector2(posX-cameraPos, height), text, 3, color, true);
            }
            else if (count < 50)
            {
                Sprite.drawText(new Vector2(posX - cameraPos, height), text, 5, color, true);
            }
        }

        public void update(float speed)
        {
            count++;
            if (count < 40)
            {
                height -= speed;
            }
            // At count 50 nothing is drawn, but alive stays true until the next update.
            if (count > 50)
            {
                alive = false;
            }
        }
    }
}
