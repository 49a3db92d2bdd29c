/*
 * A thrown grenade owned by one player and reused across throws. throwGrenade arms it; update
 * moves it along an arc each frame and detonates it when it reaches the thrower's starting height
 * or comes near a living zombie. draw shows it spinning in flight or, for a few frames after
 * detonation, exploding. Detonation damages zombies with linear falloff over distance, applies the
 * weapon's fire, shock and freeze effects, may add flames to the given object list, and reports
 * kills through update's return value.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace _8_BIT_Zombie_Sim
{
    class Grenade
    {
        Item.Name type;
        public Vector2 pos;
        Vector2 velocity;
        int height;
        public bool alive;
        /// <summary>
        /// Counts frames since detonation. update increments it while the grenade is not alive, and
        /// draw reads it.
        /// </summary>
        int exlopsionCounter;
        int kills;
        float rotation;
        int playerNo;


        public Grenade(int iPlayerNo)
        {
            alive = false;
            playerNo = iPlayerNo;
        }

        public void throwGrenade(bool facingRight, Vector2 playerPos, Item.Name iType)
        {
            // Starts 50 units ahead of the player on the facing side and 65 above, moving 6
            // sideways and 3 upward per step. height keeps the player's Y as the ground line where
            // the grenade detonates.
            pos = playerPos + (facingRight ? new Vector2(50, -65) : new Vector2(-50, -65));
            velocity = facingRight ? new Vector2(6, -3) : new Vector2(-6, -3);
            type = iType;
            height = (int)playerPos.Y;
            alive = true;
            exlopsionCounter = 0;
        }

        /// <summary>
        /// Returns only the kills made during this call, since the count is reset first. The result
        /// is non-zero only on the frame of detonation.
        /// </summary>
        public int update(List<Zombie> zombies, List<GameObject> gameobjects)
        {
            kills = 0;
            if (alive)
            {
                rotation += 0.05f;
                
                pos += velocity;
                // Gravity of 0.15 per step bends the upward start into an arc. Under hyperCombat
                // the step runs twice per call, so the grenade covers its arc at double speed.
                velocity += new Vector2(0, 0.15f);
                if (Achievements.hyperCombat)
                {
                    pos += velocity;
                    velocity += new Vector2(0, 0.15f);
                }

                // Detonates once it drops below the Y it was thrown from.
                if (pos.Y > height)
                {
                    Sound.playSound(Stats.weapon[type].Sound);
                    detonate(zombies, gameobjects);
                    return kills;
                }

                foreach (Zombie z in zombies)
                {
                    // A zombie with health left within 20 units also sets it off, and the first
                    // such zombie ends the check.
                    if ((Vector2.Distance(z.pos, pos) < 20 && z.health > 0))
                    {
                        Sound.playSound(Stats.weapon[type].Sound);
                        detonate(zombies, gameobjects);
                        return kills;
                    }
                }
                
            }
            else
            {
                // Explosion frames are counted here, so draw stops showing the blast after five
                // updates.
                exlopsionCounter++;
                return kills;
            }

            return kills;
        }

        private void detonate(List<Zombie> zombies, List<GameObject> gameobjects)
        {
            // Damage per unit of blast width, so damage falls linearly from the full weapon damage
            // at the center to zero at the edge. For damage 100, width 200 and a zombie 50 away:
            // 0.5 * (200 - 50) = 75.
            float percntDmg = (float)Stats.weapon[type].damage / Stats.weapon[type].width;
            alive = false;
            foreach (Zombie z in zombies)
            {
                float dist = System.Math.Abs(Vector2.Distance(z.pos, pos));
                // Every zombie hears the blast, whether it is in range or not.
                z.gunshot(dist, Stats.weapon[type].vol);
                if (dist < Stats.weapon[type].width)
                {
                    if (Stats.weapon[type].fire)
                    {
                        z.setOnfire(playerNo);
                    }

                    if (Stats.weapon[type].shock)
                    {
                        z.shock(playerNo);
                    }

                    if (Stats.weapon[type].frozen)
                    {
                        z.freeze(playerNo);
                    }

                    // Both branches deal the same damage. They differ only in the last argument to
                    // damageZombie, which is true for zombies within half the blast width.
                    if (dist < Stats.weapon[type].width / 2)
                    {
                        
                        if (z.damageZombie((int)((Stats.weapon[type].width - dist) * percntDmg), Stats.weapon[type].stunTime, true, true))
                        {
                            kills++;
                        }
                    }
                    else
                    {
                        if (z.damageZombie((int)((Stats.weapon[type].width - dist) * percntDmg), Stats.weapon[type].stunTime, true, false))
                        {
                            kills++;
                        }
                    }
                }
            }

            if (Stats.weapon[type].fire)
            {
                System.Random rg = new System.Random();
                // Spawns ten to twenty-nine flames, scattered up to half the width sideways and
                // 0.35 of the width vertically. The generator is reseeded from its own output
                // after each flame.
                int flameCount = rg.Next(10, 30);
                for (int t = 0; t < flameCount; t++)
                {
                    Vector2 flameLoc = new Vector2(pos.X + rg.Next(-Stats.weapon[type].width, Stats.weapon[type].width) / 2, pos.Y + rg.Next(-Stats.weapon[type].width, Stats.weapon[type].width) * 0.35f);
                    int rand = rg.Next(0, 11);
                    gameobjects.Add(new GameObject(new Vector4(flameLoc, 0, 0), Sprite.flames, new Vector4(0, 0, 0, 0), rg.Next(2,12), new Rectangle(0,0,15,30)));
                    rg = new System.Random(rg.Next(0, 500000));
                }
            }

            // Counts only the kills from this one blast.
            if (kills >= 10)
            {
                Achievements.SetAchievement("10Grenade");
            }
        }

        public void draw(float cameraPos)
        {

            // An item type of none is never drawn, whether in flight or exploding.
            if (type == Item.Name.none)
            {
                return;
            }

            Vector2 camera = new Vector2(cameraPos, 0);

            if (!alive)
            {
                // The blast shows while fewer than five updates have passed since detonation.
                if (exlopsionCounter < 5)
                {
                    Sprite.batch.Draw(Sprite.exsplosion[Stats.weapon[type].blastSprite], pos - camera, null, Color.White, 0, new Vector2(50,59), 5, SpriteEffects.None, 0);
                }
            }
            else
            {
                Texture2D text = Sprite.grenades[type];
                // Drawn at five times its size around the texture center, turned by the
                // accumulated rotation.
                Sprite.batch.Draw(text, pos - camera, null, Color.White, rotation, new Vector2(text.Width / 2, text.Height / 2), 5, SpriteEffects.None, 0);
            }

        }

    }
}
