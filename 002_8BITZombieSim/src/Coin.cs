/*
 * A pickup at a world position that hands the player money, ammo or health when they come within
 * 70 units, then plays a matching sound and dies. update must run once per frame: it advances
 * counter, which is the coin's lifetime, and frame, which drives both the bounce and the sprite
 * cell that draw uses. Once alive is false, update does nothing and draw shows nothing.
 */
namespace _8_BIT_Zombie_Sim
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    internal class Coin
    {
        public enum coinType
        {
            money,

            health,

            ammo
        }

        private coinType type;

        private int moneyValue;

        private int counter;

        private Vector2 pos;

        private int frame;

        public bool alive = true;

        public Coin(Vector2 iPos, int iMoneyValue)
        {
            pos = iPos;
            moneyValue = iMoneyValue;
            type = coinType.money;
        }

        /// <summary>
        /// moneyValue stays 0 here, so draw first tints the coin brown, but the ammo and health
        /// cases reset the colour to white.
        /// </summary>
        public Coin(Vector2 iPos, coinType iType)
        {
            pos = iPos;
            type = iType;
        }

        public void update(Character player)
        {
            if (!alive)
            {
                return;
            }

            // The coin is collected before the expiry check, so it can still be picked up on the
            // update where it would expire.
            if (Vector2.Distance(player.pos, pos) < 70)
            {
                switch (type)
                {
                    case coinType.money:
                        player.receveMoney(moneyValue);
                        Sound.playSound("coin");
                        break;

                    case coinType.ammo:
                        player.modifyAmmo(10);
                        Sound.playSound("equip");
                        break;

                    case coinType.health:
                        player.modifyHealth(25);
                        Sound.playSound("heal");
                        break;
                }

                alive = false;
            }

            counter++;
            frame++;
            // frame cycles through 0..70, which is 71 values.
            if (frame > 70)
            {
                frame = 0;
            }

            // counter reaches 721 on the 721st update, so a coin lasts 720 updates.
            if (counter > 720)
            {
                alive = false;
            }
        }

        public void draw(Vector2 cameraOffset)
        {
            // Blinks near the end of its life: from counter 601 it is hidden whenever counter/5 is
            // odd. For example, 605–609 are hidden and 610–614 are shown.
            if (counter > 600 && counter / 5 % 2 == 1)
            {
                return;
            }

            Color color = Color.White;
            if (moneyValue < 30)
            {
                color = Color.Brown;
            }

            if (moneyValue > 60)
            {
                color = Color.Yellow;
            }

            if (!alive)
            {
                return;
            }

            int bounce;
            // Worked range: frame 0..34 gives 0 to -34 and frame 35..70 gives -35 back to 0. After
            // doubling and subtracting 5, the offset runs from -5 up to -75 (frame 35) and back.
            if (frame < 35)
            {
                bounce = -frame;
            }
            else
            {
                bounce = -35 + (frame - 35);
            }

            bounce *= 2;
            bounce -= 5;

            Texture2D texture = Sprite.coin;
            switch (type)
            {
                case coinType.ammo:
                    texture = Sprite.ammo;
                    color = Color.White;
                    break;

                case coinType.health:
                    texture = Sprite.health;
                    color = Color.White;
                    break;
            }

            // frame/10 picks a 9x9 cell from 0 to 7. The origin (5,9) anchors the bottom of the
            // sprite, which is scaled five times.
            Sprite.batch.Draw(texture, pos - cameraOffset + new Vector2(0, bounce), new Rectangle(9 * (frame / 10), 0, 9, 9), color, 0f, new Vector2(5, 9), 5f, SpriteEffects.None, 0f);
        }
    }
}
