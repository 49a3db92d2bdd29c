/*
 * Models one zombie on a side-scrolling street: seeded spawning, per-frame movement and attacks,
 * status effects, boss abilities, a timed death with a coin drop, and layered sprite drawing. The
 * public update is the per-frame driver. It advances the spit, blood and rising text, then either
 * plays the death sequence or, for a living zombie, applies fire, shock and stun ticks and hands
 * the closer living player to the private chase update. That update runs the boss ability first,
 * then chases and attacks if aware, or looks for the player and wanders. damageZombie and its
 * variants only change health and flags; the next update call turns health below 1 into the death
 * animation. Nested classes add a spit projectile and comparers that sort zombies by X or Y.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace _8_BIT_Zombie_Sim
{
    /// <summary>
    /// Besides the player, a zombie reads the shared zombie and game-object lists each frame: for
    /// collisions, for picking targets, and so boss types can change other zombies' fields
    /// directly.
    /// </summary>
    class Zombie
    {
        /// <summary>
        /// Set to true only by the constructor that restores a zombie from a save file; every other
        /// constructor leaves it false.
        /// </summary>
        public bool important = false;
        List<RisingScore> risingScore;
        /// <summary>
        /// Blood particles owned by this zombie. The same list is passed to Spit.update, so spit
        /// trails and splashes also live here and are drawn with this zombie's camera offset.
        /// </summary>
        List<Blood> blood;
        /// <summary>
        /// Chooses the coin made at deathFrame 30: money gives a money coin worth the rolled
        /// amount, any other value gives that kind of coin.
        /// </summary>
        public Coin.coinType droptype;
        /// <summary>
        /// Stays null until deathFrame reaches 30. Once undead is false, update and shouldBeDeleted
        /// use it without a null check; the death path always sets it before deathFrame 350.
        /// </summary>
        Coin coin;
        /// <summary>
        /// One-move speed boost, set by a nearby flayer or every frame while the RunningZombies
        /// achievement is on. The chase multiplies speed by 4 and wandering by 5, and each move
        /// clears the flag again.
        /// </summary>
        private bool speeded;
        private int money;
        private Gib gibChunk1;
        private Gib gibChunk2;
        private Gib gibChunk3;
        private bool gibbed;
        /// <summary>
        /// True while the zombie walks and through its death animation. It turns false at
        /// deathFrame 350; after that update parks the zombie at X -500 and only its coin keeps
        /// updating.
        /// </summary>
        public bool undead = true;
        private bool onFire = false;
        /// <summary>
        /// A number from 0 to 499 that putFireOut compares with a fresh roll in the same range, so
        /// each call has a 1 in 500 chance to put the fire out.
        /// </summary>
        private int fireSeed;
        /// <summary>
        /// Frame counter while burning. In update, once it passes 59 it deals 5 damage and resets,
        /// so a burning zombie takes a tick every 60 frames. draw also uses it to choose the flame
        /// frame.
        /// </summary>
        private int Firecounter;
        /// <summary>
        /// Frames since the last hit, capped at 10. At 0 update drops a blood splat, and while it
        /// is below 10 draw adds the hurt overlay.
        /// </summary>
        private int hurtCounter = 10;
        /// <summary>
        /// Index into the players array that is credited when fire damage kills; update indexes
        /// players with it directly, so it must be 0 or 1.
        /// </summary>
        int setOnFireBy;
        private bool shocked = false;
        private int shockSeed;
        private int shockcounter = 0;
        int shockedBy;
        /// <summary>
        /// Counts shock calls while shocked; update resets it to 0 on any frame the zombie is not
        /// shocked, and a count above 30 sets the zombie on fire.
        /// </summary>
        int shockTotal;
        /// <summary>
        /// Cleared in update as soon as stunnedCounter is below 1, so a freeze lasts only as long
        /// as some stun time.
        /// </summary>
        bool frozen = false;
        /// <summary>
        /// Cycles 0 to 59; it picks the walking sprite column (walkingFrame / 15) and the vertical
        /// bob in draw.
        /// </summary>
        int walkingFrame;
        private bool canSpit = false;
        /// <summary>
        /// At most one projectile exists at a time; attackplayer fires again only when it is null
        /// or no longer alive.
        /// </summary>
        Spit spit;
        private bool facingRight = false;
        /// <summary>
        /// The default of 50 is kept only by the (position, type) constructor; the others take
        /// health from Stats or from the save.
        /// </summary>
        public int health = 50;
        /// <summary>
        /// World position: X runs along the street, Y is depth and is clamped to 320..720 after
        /// each chase or wander move.
        /// </summary>
        public Vector2 pos;
        public Vector2 wanderPos;
        private bool aware = false;
        /// <summary>
        /// Frames left without movement. update zeroes velocity and counts it down by 1 each frame,
        /// and chasing is skipped while it is non-zero.
        /// </summary>
        private int stunnedCounter = 0;
        private int streetLength;
        /// <summary>
        /// Attack timer. 0 means idle. A melee attack counts 1 to 30 and lands its bite at 15. A
        /// spit sets it to 15, and it counts up to 60 as a cooldown. draw also uses it to choose
        /// the head sprite.
        /// </summary>
        private int meleeCounter;
        private Vector2 velocity;
        /// <summary>
        /// Random offset of -100..99 on each axis, added to the player's position while the zombie
        /// is more than 250 away, so a group spreads around the target instead of meeting at one
        /// point.
        /// </summary>
        private Vector2 playerSurroundOffset;
        /// <summary>
        /// Frames since health fell below 1. It drives coin creation (30), the sound (0), blinking
        /// (after 270) and the end of undead (350).
        /// </summary>
        private int deathFrame = 0;
        private int seed;
        /// <summary>
        /// Pending growl: set on waking or on a hit. The next update plays the sound and clears it,
        /// and until then draw shows the hurt overlay.
        /// </summary>
        private bool grown;
        /// <summary>
        /// Counts private update calls only, so it stops while the zombie is stunned or far from
        /// both players. Bosses use counter % 720 and counter % 60 as timers.
        /// </summary>
        public int counter = 0;
        public ZombieType type;

        /// <summary>
        /// Spawns a zombie whose type is drawn from rollTable; a type listed several times is
        /// picked more often. Random.Next excludes its upper bound, so money lies in [minMoney,
        /// maxMoney). The loop reseeds the generator on each try and keeps picking positions until
        /// spawnClear passes and X lies outside the open span (cameraPos, cameraPos + 1280).
        /// Because &amp;&amp; binds tighter than ||, a cameraPos of 2000 rejects any X from 2001 to
        /// 3279.
        /// </summary>
        public Zombie(int iStreetLength, int iSeed, int streetNo, List<Zombie> zombies, int cameraPos, ZombieType[] rollTable, List<GameObject> gameObjects)
        {

            seed = iSeed;

            Random r = new Random(seed);

            type = (rollTable[r.Next(0, rollTable.Count())]);
            money = r.Next(Stats.zombie[type].minMoney, Stats.zombie[type].maxMoney);
            playerSurroundOffset = new Vector2(r.Next(0, 200) - 100, r.Next(0, 200) - 100);

            // A random start frame keeps zombies spawned together from stepping in step.
            walkingFrame = r.Next(0, 60);

            streetLength = iStreetLength;

            risingScore = new List<RisingScore>();
            blood = new List<Blood>();

            health = Stats.zombie[type].health;
            canSpit = Stats.zombie[type].spitting;
            do
            {
                pos = new Vector2(r.Next(0, streetLength), r.Next(320, 720));
                r = new Random(r.Next(0, 500000));
            }
            while (!spawnClear(zombies, gameObjects) || pos.X > cameraPos && pos.X < cameraPos + 1280);

            // The wander target comes from the last reseeded generator, so it depends on how many
            // tries the spawn loop took.
            wanderPos = new Vector2(r.Next(0, streetLength), r.Next(320, 720));
        }
        /// <summary>
        /// Same spawn search as the roll-table constructor, but with a fixed type; the reseed range
        /// here is 0..49999.
        /// </summary>
        public Zombie(int iStreetLength, int iSeed, int streetNo, List<Zombie> zombies, int cameraPos, ZombieType iType, List<GameObject> gameObjects)
        {
            seed = iSeed;

            Random r = new Random(seed);

            type = iType;
            money = r.Next(Stats.zombie[type].minMoney, Stats.zombie[type].maxMoney);
            playerSurroundOffset = new Vector2(r.Next(0, 200) - 100, r.Next(0, 200) - 100);

            walkingFrame = r.Next(0, 60);

            streetLength = iStreetLength;

            risingScore = new List<RisingScore>();
            blood = new List<Blood>();

            health = Stats.zombie[type].health;
            canSpit = Stats.zombie[type].spitting;
            do
            {
                pos = new Vector2(r.Next(0, streetLength), r.Next(320, 720));
                r = new Random(r.Next(0, 50000));
            }
            while (!spawnClear(zombies, gameObjects) || pos.X > cameraPos && pos.X < cameraPos + 1280);

            wanderPos = new Vector2(r.Next(0, streetLength), r.Next(320, 720));
        }
        /// <summary>
        /// Places a zombie at a given spot with given money and skips the clear-spawn search. The
        /// first roll is drawn and thrown away, so the later rolls differ from those the other
        /// constructors make from the same seed.
        /// </summary>
        public Zombie(int iStreetLength, int iSeed, Vector2 iPos, int iMoney, ZombieType iType)
        {
            seed = iSeed;
            money = iMoney;

            Random r = new Random(seed);
            r.Next(0, 100);

            type = iType;
            playerSurroundOffset = new Vector2(r.Next(0, 200) - 100, r.Next(0, 200) - 100);

            walkingFrame = r.Next(0, 60);

            streetLength = iStreetLength;

            risingScore = new List<RisingScore>();
            blood = new List<Blood>();

            health = Stats.zombie[type].health;
            canSpit = Stats.zombie[type].spitting;

            pos = iPos;
            wanderPos = new Vector2(r.Next(0, streetLength), r.Next(320, 720));
        }
        /// <summary>
        /// Rebuilds a zombie from save data. Awareness, health, position and type come from the
        /// save, while money, the surround offset, the walking frame and the wander target are
        /// rolled again from seed. money reads save.type because type is not yet assigned at that
        /// point.
        /// </summary>
        public Zombie(SaveFile.saveZombie save, int seed, int iStreetLength)
        {

            Random r = new Random(seed);

            important = true;
            money = r.Next(Stats.zombie[save.type].minMoney, Stats.zombie[save.type].maxMoney);
            playerSurroundOffset = new Vector2(r.Next(0, 200) - 100, r.Next(0, 200) - 100);

            walkingFrame = r.Next(0, 60);

            streetLength = iStreetLength;

            risingScore = new List<RisingScore>();
            blood = new List<Blood>();

            aware = save.aware;
            health = save.health;
            pos = save.pos;
            type = save.type;

            canSpit = Stats.zombie[type].spitting;

            wanderPos = new Vector2(r.Next(0, streetLength), r.Next(320, 720));
        }
        /// <summary>
        /// Bare constructor that reads no Stats entry: health stays 50, streetLength stays 0,
        /// canSpit stays false and the zombie starts facing left.
        /// </summary>
        public Zombie(Vector2 iPos, ZombieType iType)
        {
            facingRight = false;

            risingScore = new List<RisingScore>();
            blood = new List<Blood>();

            pos = iPos;
            type = iType;
        }
        /// <summary>
        /// True only if no zombie is within 100 units and no game object reports a collision at
        /// pos. The check reads the field pos, so the constructors set pos before calling it.
        /// </summary>
        private bool spawnClear(List<Zombie> zombies, List<GameObject> gameObjects)
        {
            foreach (Zombie z in zombies)
            {
                if (Vector2.Distance(z.pos, pos) < 100)
                {
                    return false;
                }
            }
            foreach (GameObject g in gameObjects)
            {
                if (g.collide(pos))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Switches to a different type. The first generator is time-seeded; the loop reseeds it,
        /// draws a value from 0 to 19 and casts it, until the result differs from the old type.
        /// Crispy starts burning and every other type is put out.
        /// </summary>
        public void changeType()
        {
            ZombieType holder = type;
            Random r = new Random();
            do { 
            r = new Random(r.Next(0, 50000));
             type = (ZombieType)r.Next(0, 20); }
            while (holder == type);
            if (type == ZombieType.crispy)
            {
                onFire = true;
            }
            else
            {
                onFire = false;
            }
        }
        /// <summary>
        /// Per-frame entry point. It needs a players array with two entries, because both are read
        /// without a length check.
        /// </summary>
        public void update(Character[] players, List<Zombie> zombies, List<GameObject> gameObjects)
        {
            if (spit != null && spit.alive)
            { spit.update(blood, players, Stats.zombie[type].bloodColor); }
            foreach (RisingScore r in risingScore)
            {
                r.update(4);
            }
            // Dead particles are gathered in a second list and removed after the loop, because
            // removing from blood inside its foreach would throw.
            List<Blood> bloodToDelete = null;
            foreach (Blood b in blood)
            {
                b.update(pos.Y);
                if (!b.alive)
                {
                    if (bloodToDelete == null)
                    {
                        bloodToDelete = new List<Blood>();
                    }
                    bloodToDelete.Add(b);
                }
            }
            if (bloodToDelete != null)
            {
                foreach (Blood b in bloodToDelete)
                {
                    blood.Remove(b);
                }
            }
            // After the death sequence the zombie is moved off the street to X -500 on every
            // frame, and only its coin is updated, once for each player.
            if (!undead)
            {
                pos = new Vector2(-500, pos.Y);
                coin.update(players[0]);
                coin.update(players[1]);
            }
            else
            {
                // Health below 1 means dying. There are two timelines: gibbed (chunks flying,
                // shatter or undeath sound) or normal (body collapse); each ends undead at frame
                // 350.
                if (health < 1)
                {
                    if (gibbed)
                    {
                        // Time-seeded generator used for the blood offset and the bleeding rolls
                        // on this frame.
                        Random r = new Random();
                        if (deathFrame == 30)
                        {
                            // A droptype of money means a money coin worth the rolled amount; any
                            // other droptype drops that kind of coin instead.
                            if (droptype == Coin.coinType.money)
                            {
                                coin = new Coin(pos, money); ;
                            }
                            else
                            {
                                coin = new Coin(pos, droptype);
                            }
                        }
                        if (coin != null)
                        {
                            coin.update(players[0]);
                            coin.update(players[1]);
                        }
                        if (deathFrame == 0)
                        {
                            if (frozen)
                            {
                                Sound.playSound("shatter");
                            }
                            else
                            {
                                Sound.playSound("undeath");
                            }
                        }
                        deathFrame++;
                        if (deathFrame == 350)
                        {
                            undead = false;
                        }
                        gibChunk1.update(gameObjects, Stats.zombie[type].bloodColor);
                        gibChunk2.update(gameObjects, Stats.zombie[type].bloodColor);
                        gibChunk3.update(gameObjects, Stats.zombie[type].bloodColor);
                        // One random offset is shared by all three chunks this frame; halved and
                        // subtracted, it moves the blood by up to 5 units on X and 4.5 on Y.
                        Vector2 bloodRandom = new Vector2(r.Next(-10, 10), r.Next(-9, 9));
                        // Each live chunk bleeds at its own position. The three rolls each give
                        // about even odds.
                        if (gibChunk1.alive)
                        {
                            if (r.Next(0, 2) == 1)
                            {
                                blood.Add(new Blood(gibChunk1.pos - bloodRandom / 2, Stats.zombie[type].bloodColor));
                            }
                        }
                        if (gibChunk2.alive)
                        {
                            if (r.Next(1, 3) == 2)
                            {
                                blood.Add(new Blood(gibChunk2.pos - bloodRandom / 2, Stats.zombie[type].bloodColor));
                            }
                        }
                        if (gibChunk3.alive)
                        {
                            if (r.Next(2, 4) == 3)
                            {
                                blood.Add(new Blood(gibChunk3.pos - bloodRandom / 2, Stats.zombie[type].bloodColor));
                            }
                        }
                    }
                    else
                    {
                        // The normal death path also sends the kill to deathAchievement at frame
                        // 30, just before the coin appears.
                        if (deathFrame == 30)
                        {

                            deathAchievement();
                            if (droptype == Coin.coinType.money)
                            {
                                coin = new Coin(pos, money); ;
                            }
                            else
                            {
                                coin = new Coin(pos, droptype);
                            }
                        }
                        if (coin != null)
                        {
                            coin.update(players[0]);
                            coin.update(players[1]);
                        }
                        if (deathFrame == 0)
                        {
                            Sound.playSound("undeath");
                        }
                        deathFrame++;
                        if (deathFrame == 350)
                        {
                            undead = false;
                        }
                    }
                }
                else
                {
                    // Fire damage comes every 60 frames; crispy burns without taking damage. A
                    // true result from damageZombie means this tick killed the zombie, which
                    // credits the player stored in setOnFireBy.
                    if (onFire)
                    {
                        Firecounter++;
                        if (Firecounter > 59 && type != ZombieType.crispy)
                        {
                            if(damageZombie(5, 0, true))
                            {
                                players[setOnFireBy].ZombiesKilled += 1;
                            }
                            Firecounter = 0;
                        }
                    }
                    if (frozen && stunnedCounter < 1)
                    {
                        frozen = false;
                    }
                    // Shock deals damage only while stunnedCounter is positive. shock() adds no
                    // stun, so without stun time from elsewhere the effect ends on the next
                    // update.
                    if (shocked)
                    {
                        if (stunnedCounter < 1)
                        {
                            shocked = false;
                        }
                        else
                        {
                            shockcounter++;
                            if (shockcounter > 59)
                            {
                                // The fourth argument is gib, so a killing shock tick blows the
                                // zombie into chunks; the zap sound plays only if health is still
                                // above 1.
                                if (damageZombie(5, 0, true, true))
                                {
                                    players[shockedBy].ZombiesKilled += 1;
                                }
                                if (health > 1)
                                {
                                    Sound.playSound("zap");
                                }
                                shockcounter = 0;
                            }
                        }
                    }
                    else
                    {
                        shockTotal = 0;
                    }
                    // Zeroing velocity here also makes draw show the standing sprite while
                    // stunned.
                    if (stunnedCounter != 0)
                    {
                        velocity = new Vector2();
                        stunnedCounter--;
                    }
                    // Runs on the first update after a hit, because damage sets hurtCounter to 0
                    // and the counter is raised just below. With ColorfulBlood on, the splat gets
                    // a random color instead of the type's color.
                    if (hurtCounter == 0)
                    {

                        Random r = new Random();
                        Color randomer;
                        if (Achievements.ColorfulBlood)
                        {
                            randomer = Blood.randomColor();
                        }
                        else
                        {
                            randomer = Stats.zombie[type].bloodColor;
                        }
                        BloodSplats.add(pos, randomer);
                    }
                    if (hurtCounter < 10)
                    {
                        hurtCounter++;
                    }
                    if (grown)
                    {
                        growl(zombies);
                    }
                    // Chasing goes on if at least one player is within 3000; only when both are
                    // farther away does the zombie freeze in place.
                    if (!(Vector2.Distance(players[0].pos, pos) > 3000 && Vector2.Distance(players[1].pos, pos) > 3000))
                    {
                        if (stunnedCounter == 0)
                        {
                            // A living player is chosen over a dead one. If both are alive, or
                            // both dead, the closer one is chosen, and a tie goes to players[1].
                            if (players[0].alive && !players[1].alive)
                            {
                                update(players[0], zombies, gameObjects);
                            }
                            else if (players[1].alive && !players[0].alive)
                            {
                                update(players[1], zombies, gameObjects);
                            }
                            else if (Vector2.Distance(pos, players[0].pos) < Vector2.Distance(pos, players[1].pos))
                            {
                                update(players[0], zombies, gameObjects);
                            }
                            else
                            {
                                update(players[1], zombies, gameObjects);
                            }
                        }
                    }
                }
            }
        }
        private void deathAchievement()
        {
            if ((Global.GameMode == 0 && (type == ZombieType.character1 || type == ZombieType.character2)) || (Global.GameMode == 1 && (type == ZombieType.character3 || type == ZombieType.character4 || type == ZombieType.character5 || type == ZombieType.character6 || type == ZombieType.character7 || type == ZombieType.character8)) || (Global.GameMode == 2 && (type == ZombieType.character9 || type == ZombieType.character10)))
            {
                Achievements.SetAchievement("ZombiePlayer");
            }
            if (Global.GameMode == 0)
            {
                if (type == ZombieType.armyButcher)
                {
                    Achievements.SetAchievement("armyButcher");
                }
                if (type == ZombieType.boneJob)
                {
                    Achievements.SetAchievement("boneJob");
                }
                if (type == ZombieType.crispy)
                {
                    Achievements.SetAchievement("crispy");
                }
                if (type == ZombieType.culu)
                {
                    Achievements.SetAchievement("culu");
                }
                 if (type == ZombieType.flayer)
                {
                    Achievements.SetAchievement("flayer");
                }
                if (type == ZombieType.ted)
                {
                    Achievements.SetAchievement("ted");
                }
            }
        }
        /// <summary>
        /// Chase step against one player. bossAI runs first; when it returns true (a ted attacking
        /// another zombie), the rest is skipped, including the Y clamp at the end.
        /// </summary>
        private void update(Character player, List<Zombie> zombies, List<GameObject> gameObjects)
        {
            // With RunningZombies on, speeded is set again every frame, so the 4x chase speed
            // lasts.
            if (Achievements.RunningZombies)
            { speeded = true; }
            bool boss = false;
            counter++;
            boss = bossAI(zombies, player, gameObjects);
            walkingFrame++;
            if (walkingFrame == 60)
            {
                walkingFrame = 0;
            }
            if (!boss)
            {
                if (aware)
                {
                    if (canSpit)
                    {
                        if (meleeCounter != 0)
                        {
                            meleeCounter++;
                            if (meleeCounter >= 60)
                            {
                                meleeCounter = 0;
                            }
                        }
                        // While its spit is still in flight, a spitter returns here: it neither
                        // moves nor attacks until the spit lands or hits.
                        if (spit != null && spit.alive)
                        { return; }
                    }

                    // Far away, the zombie heads for the player plus its surround offset as a unit
                    // vector. Example: zombie at (600,480), player at (1000,500), offset (50,-20):
                    // the target is (1050,480), the difference is (450,0), the distance is 450,
                    // and the velocity is (1,0).
                    if (Vector2.Distance(player.pos, pos) > 250)
                    {
                        velocity = (player.pos + playerSurroundOffset - pos) / Vector2.Distance(player.pos + playerSurroundOffset, pos);
                    }
                    else
                    {
                        // Close in, the zombie aims for a spot 51 units beside the player on its
                        // own side, just outside the 50-unit stop radius in ZombieColides. It
                        // falls back to the player's own position if the player is moving toward
                        // that side or the spot is blocked.
                        Vector2 target = new Vector2();
                        Vector2 surrounder = new Vector2(51, 0);
                        if (player.pos.X < pos.X)
                        {
                            if (player.velocity.X <= 0 && !ZombieColides(player.pos + surrounder, zombies, gameObjects, player.pos))
                            {
                                target = player.pos + surrounder;
                            }
                            else
                            {
                                target = player.pos;
                            }
                        }
                        else
                        {
                            if (player.velocity.X >= 0 && !ZombieColides(player.pos - surrounder, zombies, gameObjects, player.pos))
                            {
                                target = player.pos - surrounder;
                            }
                            else
                            {
                                target = player.pos;
                            }
                        }
                        // Dividing by the distance to the player, not to the target, lets the
                        // speed fall as the zombie closes on the side spot. Example: 100 units
                        // right of the player, the target is 49 units away, so the X velocity is
                        // -49/100 = -0.49.
                        velocity = (target - pos) / Vector2.Distance(player.pos, pos);
                    }
                    // The velocity is scaled by the type's speed (x4 when speeded), then
                    // pushRoundObjects cuts it down to a move that does not run into scenery.
                    velocity = pushRoundObjects(gameObjects, velocity * (Stats.zombie[type].speed * (speeded ? 4 : 1)));
                    speeded = false;
                    // If the step would collide, the zombie stays put but still turns to face
                    // along velocity and still tries to attack.
                    if (!ZombieColides(pos + velocity, zombies, gameObjects, player.pos))
                    {
                        pos = pos + velocity;
                    }
                    if (velocity.X < 0)
                    {
                        facingRight = false;
                    }
                    if (velocity.X > 0)
                    {
                        facingRight = true;
                    }

                    attackplayer(player);
                }
                else
                {
                    // A player with a non-zero oozeTimer cannot be seen, but the zombie still
                    // wanders, and it can still be woken by shots, growls or damage.
                    if (player.oozeTimer == 0)
                    {
                        seeplayer(Vector2.Distance(pos, player.pos));
                    }
                    moveInRandomDirections(zombies, player.pos, gameObjects);
                }
                pos.Y = MathHelper.Clamp(pos.Y, 320, 720);
            }
        }

        /// <summary>
        /// Returns the first of these whose end point hits no game object: the full velocity, X
        /// only, Y only, otherwise zero. The flag named notClear holds true when nothing collided.
        /// </summary>
        private Vector2 pushRoundObjects(List<GameObject> gameObjects, Vector2 velocity)
        {
            bool notClear = true;
            foreach (GameObject g in gameObjects)
            {
                if (g.collide(pos + velocity))
                {
                    notClear = false;
                }
            }
            if (notClear)
            { return velocity; }
            notClear = true;
            foreach (GameObject g in gameObjects)
            {
                if (g.collide(pos + new Vector2(velocity.X, 0f)))
                {
                    notClear = false;
                }
            }
            if (notClear)
            { return new Vector2(velocity.X, 0f); }
            notClear = true;
            foreach (GameObject g in gameObjects)
            {
                if (g.collide(pos + new Vector2(0, velocity.Y)))
                {
                    notClear = false;
                }
            }
            if (notClear)
            { return new Vector2(0f, velocity.Y); }
            return new Vector2();
        }

        /// <summary>
        /// Type-specific boss ability, run each chase frame while health is at least 1. It returns
        /// true only for a ted that turns on another zombie, which tells the caller to skip normal
        /// movement.
        /// </summary>
        private bool bossAI(List<Zombie> zombies, Character character, List<GameObject> gameObjects)
        {
            if (health >= 1)
            {
                switch (type)
                {
                    // Every living zombie within 350 becomes a spitter, this culu included;
                    // makeSpitter shows "Mutate" only on the first change.
                    case ZombieType.culu:
                        {
                            foreach (Zombie z in zombies)
                            {
                                if (z.health > 0 && Vector2.Distance(z.pos, pos) < 350)
                                {
                                    z.makeSpitter();
                                }
                            }
                        }
                        break;
                    // Crispy relights itself unless frozen. While aware, every 720 counts it heals
                    // each living non-crispy zombie within 640 by 25.
                    case ZombieType.crispy:
                        {
                            if (!onFire && !frozen)
                            {
                                onFire = true;
                            }
                            if (aware)
                            {
                                if (counter % 720 == 0)
                                {
                                    foreach (Zombie z in zombies)
                                    {
                                        if (z.health > 0 && Vector2.Distance(z.pos, pos) < 640)
                                        {
                                            if (!(z.type == ZombieType.crispy))
                                            {
                                                z.health += 25;
                                                z.newRisingScore("+25", Color.LimeGreen);
                                            }
                                        }
                                    }
                                }
                            }           
                        }
                        break;
                    // The ted finds the nearest living zombie at a different position (its own
                    // entry is skipped because the positions match). The distance is truncated to
                    // int. If the player is farther away than that zombie, the ted attacks the
                    // zombie instead.
                    case ZombieType.ted:
                        {
                            Zombie closest = null;
                            int dist = 99999;
                            foreach (Zombie z in zombies)
                            {
                                if ((z.health > 0) && (pos != z.pos) && (Vector2.Distance(pos, z.pos) < dist))
                                {
                                    dist = (int)Vector2.Distance(pos, z.pos);
                                    closest = z;
                                }
                            }
                            if (Vector2.Distance(character.pos, pos) > dist)
                            { 
                                tedAttackZombie(closest, zombies, gameObjects); 
                                return true; 
                            }
                        }
                        break;
                    // Every 720 counts the army butcher plays the radio and wakes every living
                    // zombie within 640, itself included, then drops its own awareness.
                    case ZombieType.armyButcher:                    
                        {
                                if (counter % 720 == 0)
                                {
                                    Sound.playSound("radio");
                                    foreach (Zombie z in zombies)
                                    {
                                        if (z.health > 0 && Vector2.Distance(z.pos, pos) < 640)
                                        {
                                            z.makeAware();

                                        }
                                    }
                                    aware = false;
                                }
                        }
                        break;
                    // Bone job cannot be stunned, since its stun is zeroed every frame, and it
                    // loses awareness beyond 640. While aware it drains itself 15 health every 60
                    // counts; damageZombie turns incoming damage into 0 for this type, though
                    // critDamageZombie does not.
                    case ZombieType.boneJob:                    
                        {
                            stunnedCounter = 0;
                            if (aware && Vector2.Distance(character.pos, pos) > 640)
                            {
                                aware = false;
                            }
                            if (aware && counter % 60 == 0)
                            {
                                health -= 15;
                                newRisingScore("15");
                            }
                        }
                        break;
                    // Living zombies within 275, this one included, get the speed boost for their
                    // next move.
                    case ZombieType.flayer:
                        {
                            foreach (Zombie z in zombies)
                            {
                                if (z.health > 0 && Vector2.Distance(z.pos, pos) < 275)
                                {
                                    z.speeded = true;
                                }
                            }
                        }
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// The ted chases and bites another zombie the same way a zombie chases a player, passing
        /// the victim's position as playerPos, so it stops 50 units short of it. The bite lands on
        /// melee frame 15 if the victim is within 100 and within 40 on Y. A killing bite heals the
        /// ted 15.
        /// </summary>
        private void tedAttackZombie(Zombie zombie, List<Zombie> zombies, List<GameObject> gameObjects)
        {
            if (Vector2.Distance(zombie.pos, pos) > 250)
            {
                velocity = (zombie.pos + playerSurroundOffset - pos) / Vector2.Distance(zombie.pos + playerSurroundOffset, pos);
            }
            else
            {
                Vector2 target = new Vector2();
                Vector2 surrounder = new Vector2(51, 0);
                if (zombie.pos.X < pos.X)
                {
                    if (zombie.velocity.X <= 0 && !ZombieColides(zombie.pos + surrounder, zombies, gameObjects, zombie.pos))
                    {
                        target = zombie.pos + surrounder;
                    }
                    else
                    {
                        target = zombie.pos;
                    }
                }
                else
                {
                    if (zombie.velocity.X >= 0 && !ZombieColides(zombie.pos - surrounder, zombies, gameObjects, zombie.pos))
                    {
                        target = zombie.pos - surrounder;
                    }
                    else
                    {
                        target = zombie.pos;
                    }
                }
                velocity = (target - pos) / Vector2.Distance(zombie.pos, pos);
            }
            // The collision test and the move both use the type's speed, x4 when speeded; this
            // path does not go through pushRoundObjects.
            if (!ZombieColides(pos + velocity * (Stats.zombie[type].speed * (speeded? 4 : 1)), zombies, gameObjects, zombie.pos))
            {
                pos = pos + velocity * (Stats.zombie[type].speed * (speeded ? 4 : 1));
            }
            speeded = false;
            if (velocity.X < 0)
            {
                facingRight = false;
            }
            if (velocity.X > 0)
            {
                facingRight = true;
            }
            if (meleeCounter == 0)
            {
                if (Vector2.Distance(pos, zombie.pos) < 100f)
                {
                    meleeCounter = 1;
                }
            }
            else
            {
                meleeCounter++;
                if (meleeCounter == 15)
                {
                    if (Vector2.Distance(pos, zombie.pos) < 100 && Math.Abs(zombie.pos.Y - pos.Y) < 40)
                    {
                        // The direction flag is true when the ted stands right of its victim; the
                        // heal needs both a kill and a victim that is not the ted itself.
                        if (zombie.damageZombie(Stats.zombie[type].strengh, 0, (pos.X > zombie.pos.X ? 1 : 0) == 1) && !(zombie == this))
                        {
                            newRisingScore("+15", Color.LimeGreen);
                            health += 15;
                        }
                    }
                }
                if (meleeCounter == 30)
                {
                    meleeCounter = 0;
                }
            }
        }

        /// <summary>
        /// Walk-in-place step: faces right and sets velocity to (1,0) so draw picks the walking
        /// sprite, and advances the walking and fire counters without moving.
        /// </summary>
        public void update()
        {
            facingRight = true;
            velocity = new Vector2(1,0);
            walkingFrame++;
            if (onFire)
            {
                Firecounter++;
            }
            if (walkingFrame == 60)
            {
                walkingFrame = 0;
            }
        }
        /// <summary>
        /// Plays one growl (or a crack when frozen) and clears the pending flag, so each wake or
        /// hit makes one sound.
        /// </summary>
        private void growl(List<Zombie> zombies)
        {
            if (frozen)
            {
                Sound.playSound("crack");
            }
            else
            {
                Sound.playSound("growl");
            }
            grown = false;
        }
        /// <summary>
        /// Also true above the street (Y below 320) and within 50 of the target, so zombies stop
        /// short of players. The zombie loop skips any zombie at the same position, which covers
        /// self.
        /// </summary>
        private bool ZombieColides(Vector2 newPos, List<Zombie> zombies, List<GameObject> gameObjects, Vector2 playerPos)
        {
            if (newPos.Y < 320)
            { return true; }
            if (Vector2.Distance(newPos, playerPos) < 50)
            { return true; }
            foreach (Zombie z in zombies)
            {
                // Only living zombies block, so dying bodies and their gibs can be walked over; 45
                // is the spacing between walkers, tighter than the 100 used at spawn.
                if (!(pos == z.pos) && z.health > 0 && Vector2.Distance(newPos, z.pos) < 45)
                {
                    return true;
                }
            }
            foreach (GameObject g in gameObjects)
            {
                if (g.collide(newPos))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Wandering: within 100 of the wander point, a new point and a new surround offset are
        /// rolled; otherwise the zombie steps toward the point at the type's speed (x5 when
        /// speeded), after pushRoundObjects. When blocked, the wander point is set to the current
        /// position, so the next call picks a new one.
        /// </summary>
        private void moveInRandomDirections(List<Zombie> zombies, Vector2 playerPos, List<GameObject> gameObjects)
        {
            if (Vector2.Distance(wanderPos, pos) < 100)
            {
                Random r = new Random();
                wanderPos = new Vector2(r.Next(0, streetLength), r.Next(320, 720));
                playerSurroundOffset = new Vector2(r.Next(-100, 100), r.Next(-100, 100));
            }
            else
            {
                velocity = ((wanderPos - pos) / Vector2.Distance(wanderPos, pos));
                velocity = pushRoundObjects(gameObjects, velocity * (Stats.zombie[type].speed * (speeded ? 5 : 1)));
                if (!ZombieColides(pos + velocity * (Stats.zombie[type].speed * (speeded ? 5 : 1)), zombies, gameObjects, playerPos))
                {
                    pos = pos + velocity;
                }
                else
                {
                    wanderPos = pos;
                }
                if (velocity.X < 0)
                {
                    facingRight = false;
                }
                if (velocity.X > 0)
                {
                    facingRight = true;
                }
                speeded = false;
            }
        }
        /// <summary>
        /// A spitter fires when the player is within 500 and less than 15 apart on Y, with no live
        /// spit. Setting meleeCounter to 15 gives 45 more frames of cooldown before it reaches 60.
        /// A melee zombie starts its swing within 100 and bites on frame 15 only if the player is
        /// still within 100 and within 40 on Y; the swing resets at 30.
        /// </summary>
        private void attackplayer(Character player)
        {
            if (canSpit)
            {
                if (Vector2.Distance(pos, player.pos) < 500)
                {
                    if (meleeCounter == 0)
                    {
                        if (pos.Y + 15 > player.pos.Y && pos.Y - 15 < player.pos.Y && ( spit == null || !spit.alive))
                        {
                            meleeCounter = 15;
                            Sound.playSound("spit");
                            spit = new Spit(pos, facingRight, Stats.zombie[type].spittingDamage);
                        }
                    }
                    else
                    {
                        meleeCounter++;
                        if (meleeCounter >= 60)
                        {
                            meleeCounter = 0;
                        }
                    }
                }

            }
            else
            {
                if (meleeCounter == 0)
                {
                    if (Vector2.Distance(pos, player.pos) < 100f)
                    {
                        meleeCounter = 1;
                    }
                }
                else
                {
                    meleeCounter++;
                    if (meleeCounter == 15)
                    {
                        if (Vector2.Distance(pos, player.pos) < 100 && Math.Abs(player.pos.Y - pos.Y) < 40)
                        {
                            player.takeDamage(Stats.zombie[type].strengh);
                            Sound.playSound("bite");
                        }
                    }
                    if (meleeCounter >= 30)
                    {
                        meleeCounter = 0;
                    }
                }
            }
        }
        /// <summary>
        /// Draws at the default scale of 5.
        /// </summary>
        public void draw(int cameraPos)
        {
            draw(cameraPos, 5);
        }
        public void draw(int cameraPos, float scale)
        {
            // X subtracts the camera. Y gives a bob from integer division: frames 0..30 give
            // -(f/10), so frame 25 draws 2 units lower; frames above 30 give -3 + f/10, so frame
            // 45 draws 1 unit higher.
            Vector2 walkingAdj = new Vector2(cameraPos, walkingFrame > 30 ? -3 + (walkingFrame / 10) : -(walkingFrame / 10));
            if (spit != null && spit.alive)
            {
                spit.draw(Sprite.Zombies[type], cameraPos);
            }
            foreach(Blood b in blood)
            {
                if(b.alive)
                {
                    Sprite.batch.Draw(Sprite.block, b.pos - walkingAdj, null, b.color, 0, new Vector2(0, 0), scale, SpriteEffects.None, 0);
                }
            }
            // Everything below, except spit and blood, is drawn only while X lies from 100 left of
            // the camera to 100 past its 1280-wide view.
            if(pos.X >= cameraPos -100 && pos.X <= cameraPos + 1380)
            {

            foreach (RisingScore r in risingScore)
            {
                r.draw(cameraPos);
            }

            if (coin != null)
            { coin.draw(walkingAdj); }
            // Until deathFrame 270 the sprite is always drawn; after that it shows only when
            // deathFrame / 5 is even. Frames 270..274 are shown, 275..279 hidden, and so on, a
            // blink up to removal at 350.
            if (deathFrame <= 270 || (deathFrame / 5) % 2 == 0)
            {
                if (health < 1)
                {
                    // The gibbed sprite is a leftover body piece plus the three chunks, overlaid
                    // by six burst frames. Each burst frame lasts 12 frames, and each starts 3
                    // frames after the last, so the burst is over by frame 27.
                    if (gibbed == true)
                    {
                        Sprite.batch.Draw(Sprite.Zombies[type], pos - walkingAdj, new Rectangle(90, 60, 30, 30), Color.White, 0, new Vector2(15, 30), scale, facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
                        gibChunk1.draw(walkingAdj);
                        gibChunk2.draw(walkingAdj);
                        gibChunk3.draw(walkingAdj);
                        if (deathFrame >= 0 && deathFrame < 12)
                        {
                            Sprite.batch.Draw(Sprite.Zombies[type], pos - walkingAdj, new Rectangle(120, 0, 30, 30), Color.White, 0, new Vector2(15, 30), scale, facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
                        }
                        if (deathFrame >= 3 && deathFrame < 15)
                        {
                            Sprite.batch.Draw(Sprite.Zombies[type], pos - walkingAdj, new Rectangle(150, 0, 30, 30), Color.White, 0, new Vector2(15, 30), scale, facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
                        }
                        if (deathFrame >= 6 && deathFrame < 18)
                        {
                            Sprite.batch.Draw(Sprite.Zombies[type], pos - walkingAdj, new Rectangle(120, 30, 30, 30), Color.White, 0, new Vector2(15, 30), scale, facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
                        }
                        if (deathFrame >= 9 && deathFrame < 21)
                        {
                            Sprite.batch.Draw(Sprite.Zombies[type], pos - walkingAdj, new Rectangle(150, 30, 30, 30), Color.White, 0, new Vector2(15, 30), scale, facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
                        }
                        if (deathFrame >= 12 && deathFrame < 24)
                        {
                            Sprite.batch.Draw(Sprite.Zombies[type], pos - walkingAdj, new Rectangle(120, 60, 30, 30), Color.White, 0, new Vector2(15, 30), scale, facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
                        }
                        if (deathFrame >= 15 && deathFrame < 27)
                        {
                            Sprite.batch.Draw(Sprite.Zombies[type], pos - walkingAdj, new Rectangle(150, 60, 30, 30), Color.White, 0, new Vector2(15, 30), scale, facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
                        }
                    }
                    else
                    {
                        // In the normal collapse, frames 0..10 step through sheet columns; then
                        // the rectangles (90,90) until frame 29, (120,90) until 44 and (150,90)
                        // until 54 are shown. After that a 60-wide corpse is drawn, with its
                        // origin moved when facing left so the flipped image lines up.
                        if (deathFrame > 10)
                        {
                            if (deathFrame < 30)
                            {
                                Sprite.batch.Draw(Sprite.Zombies[type], pos - walkingAdj, new Rectangle(90, 90, 30, 30), Color.White, 0, new Vector2(15, 30), scale, facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
                            }
                            else
                            {
                                if (deathFrame < 45)
                                {
                                    Sprite.batch.Draw(Sprite.Zombies[type], pos - walkingAdj, new Rectangle(120, 90, 30, 30), Color.White, 0, new Vector2(15, 30), scale, facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
                                }
                                else
                                {
                                    if (deathFrame < 55)
                                    {
                                        Sprite.batch.Draw(Sprite.Zombies[type], pos - walkingAdj, new Rectangle(150, 90, 30, 30), Color.White, 0, new Vector2(15, 30), scale, facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
                                    }
                                    else
                                    {
                                        Sprite.batch.Draw(Sprite.Zombies[type], pos - walkingAdj, new Rectangle(180, 90, 60, 30), Color.White, 0, new Vector2(facingRight ? 15 : 45, 30), scale, facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // 30 * (deathFrame / 3) moves one column every 3 frames: X 0 for
                            // frames 0..2, then 30, 60 and 90 by frame 10.
                            Sprite.batch.Draw(Sprite.Zombies[type], pos - walkingAdj, new Rectangle(30 * (deathFrame / 3), 90, 30, 30), Color.White, 0, new Vector2(15, 30), scale, facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
                        }
                    }
                }
                else
                {
                    // Layers for a living zombie, back to front: flames behind, body, head, hurt
                    // overlay, then front flames, ice and shock.
                    if (onFire)
                    {
                        // Firecounter % 9 / 3 gives flame frames 0, 1, 2, each held for 3 counts.
                        int fireFrame = Firecounter % 9 / 3;
                        Sprite.batch.Draw(Sprite.fire, pos - walkingAdj, new Rectangle(fireFrame * 30, 0, 30, 30), Color.White, 0, new Vector2(15, 30), scale, facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
                    }
                    // Any non-zero velocity picks the walking row, one of four columns from
                    // walkingFrame / 15; zero velocity, as when stunned, picks the standing
                    // sprite.
                    if (velocity != new Vector2(0, 0))
                    {
                        Sprite.batch.Draw(Sprite.Zombies[type], pos - walkingAdj, new Rectangle((walkingFrame / 15) * 30, 30, 30, 30), Color.White, 0, new Vector2(15, 30), scale, facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
                    }
                    else
                    {
                        Sprite.batch.Draw(Sprite.Zombies[type], pos - walkingAdj, new Rectangle(0, 60, 30, 30), Color.White, 0, new Vector2(15, 30), scale, facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
                    }
                    // Head sprite: idle, with separate faces for unaware and aware, or during an
                    // attack, a wind-up face up to 15 and then the biting face.
                    if (meleeCounter == 0)
                    {
                        if (!aware)
                        {
                            Sprite.batch.Draw(Sprite.Zombies[type], pos - walkingAdj, new Rectangle(0, 0, 30, 30), Color.White, 0, new Vector2(15, 30), scale, facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
                        }
                        else
                        {
                            Sprite.batch.Draw(Sprite.Zombies[type], pos - walkingAdj, new Rectangle(30, 0, 30, 30), Color.White, 0, new Vector2(15, 30), scale, facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
                        }
                    }
                    else
                    {
                            if (meleeCounter <= 15)
                            {
                                Sprite.batch.Draw(Sprite.Zombies[type], pos - walkingAdj, new Rectangle(30, 0, 30, 30), Color.White, 0, new Vector2(15, 30), scale, facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
                            }
                            else
                            {
                                Sprite.batch.Draw(Sprite.Zombies[type], pos - walkingAdj, new Rectangle(60, 0, 30, 30), Color.White, 0, new Vector2(15, 30), scale, facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
                            }
                    }
                    // The hurt face shows for the 10 frames after a hit and while a growl is
                    // pending.
                    if (hurtCounter != 10 || grown)
                    {
                        Sprite.batch.Draw(Sprite.Zombies[type], pos - walkingAdj, new Rectangle(90, 0, 30, 30), Color.White, 0, new Vector2(15, 30), scale, facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
                    }
                    {
                        if (onFire)
                        {
                            int fireFrame = Firecounter % 9 / 3;
                            Sprite.batch.Draw(Sprite.fire2, pos - walkingAdj, new Rectangle(fireFrame * 30, 0, 30, 30), Color.White, 0, new Vector2(15, 30), scale, facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
                        }
                        if (frozen)
                        {
                            Sprite.batch.Draw(Sprite.ice, pos - walkingAdj, new Rectangle(0, 0, 30, 30), Color.White, 0, new Vector2(15, 30), scale, facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
                        }
                        if (shocked)
                        {
                            int fireFrame = shockcounter % 9 / 3;
                            Sprite.batch.Draw(Sprite.shock2, pos - walkingAdj, new Rectangle(fireFrame * 30, 0, 30, 30), Color.White, 0, new Vector2(15, 30), scale, facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
                        }
                    }
                }
            }
        }
    }
        /// <summary>
        /// Floating text 50 units above the zombie, in white, or in the given color with the second
        /// overload.
        /// </summary>
        private void newRisingScore(string text)
        {
            risingScore.Add(new RisingScore(text, pos.X, pos.Y - 50f, Color.White));
        }
        private void newRisingScore(string text, Color color)
        {
            risingScore.Add(new RisingScore(text, pos.X, pos.Y - 50f, color));
        }

        public void makeSpitter()
        {
            if (!canSpit)
            {
                newRisingScore("Mutate", Color.LimeGreen);
                canSpit = true;
            }
        }
        public void makeUnaware()
        {
            aware = false;
        }
        /// <summary>
        /// Stunning always wakes the zombie, and makeAware adds 30 frames if it was unaware. The
        /// amount is added only while the counter is below 3600, so the last add can go past it:
        /// 3590 + 100 gives 3690.
        /// </summary>
        public void stun(int ammount)
        {
            makeAware();
            if (stunnedCounter < 3600)
            {
                stunnedCounter += ammount;
            }
        }
        /// <summary>
        /// Only the change from unaware to aware adds the 30-frame pause, queues a growl and shows
        /// "!"; a call on an aware zombie changes nothing.
        /// </summary>
        public void makeAware()
        {
            if (!aware)
            {
                stunnedCounter += 30;
                grown = true;
                newRisingScore("!");
            }
            aware = true;
        }
        /// <summary>
        /// Sight range is the type's sight value times 120; a sight of 3 wakes the zombie at any
        /// distance under 360.
        /// </summary>
        public void seeplayer(float distance)
        {
            if (distance < Stats.zombie[type].sight * 120)
            {
                makeAware();
            }
        }
        /// <summary>
        /// Hearing range is hearing x gunVolume x 3; with hearing 2 and volume 50, shots closer
        /// than 300 wake the zombie.
        /// </summary>
        public void gunshot(float distanace, int gunVolume)
        {
            if (distanace < Stats.zombie[type].hearing * gunVolume * 3)
            {
                makeAware();
            }
        }
        /// <summary>
        /// A growl carries hearing x the growler's awareVolume x 10, so a loud type wakes listeners
        /// farther away.
        /// </summary>
        public void hearGrowl(float distanace, ZombieType growlType)
        {
            if (distanace < Stats.zombie[type].hearing * Stats.zombie[growlType].awareVolume  * 10 )
            {
                makeAware();
            }
        }
        /// <summary>
        /// Plain hit with no gibbing; returns true only when this hit kills.
        /// </summary>
        public bool damageZombie(int damageDone, int stuntime, bool right)
        {
            if (damageZombie(damageDone, stuntime, right, false)) { return true; }
            return false;
        }
        /// <summary>
        /// Hit with knockback. Bone job takes 0 and shows "0". pushback is negated when not hitting
        /// rightward, and the zombie is moved by the first of (pushback, pushback/3), (pushback, 0)
        /// or (0, pushback/3) that does not collide; pushback 10 gives a diagonal of (10, 3) by
        /// integer division.
        /// </summary>
        public bool damageZombie(int damageDone, int stuntime, bool right, int pushback, List<Zombie> zombies, Vector2 playerPos, List<GameObject> gameObjects, bool gib)
        {
            if (type == ZombieType.boneJob)
            {
                damageDone = 0;
                newRisingScore(damageDone.ToString());
            }
            if (health > 0 && damageDone >= 1)
            {
                pushback = right ? pushback : -pushback;
                if (!ZombieColides(pos + new Vector2(pushback, pushback / 3), zombies, gameObjects, playerPos))
                {
                    pos += new Vector2(pushback, pushback / 3);
                }
                else
                {
                    if (!ZombieColides(pos + new Vector2(pushback, 0), zombies, gameObjects, playerPos))
                    {
                        pos += new Vector2(pushback, 0);
                    }
                    else
                    {
                        if (!ZombieColides(pos + new Vector2(0, pushback / 3), zombies, gameObjects, playerPos))
                        {
                            pos += new Vector2(0, pushback / 3);
                        }
                    }
                }
                if (damageZombie(damageDone, stuntime, right, gib))
                { 
                    return true; 
                }
            }
            return false;
        }
        /// <summary>
        /// Core hit: it wakes the zombie, queues a growl, subtracts health, shows the number, adds
        /// stun and restarts the hurt timer. It returns true only on the hit that takes health
        /// below 1; later hits on a dying zombie fail the health &gt; 0 test and return false, so a
        /// kill is counted once.
        /// </summary>
        public bool damageZombie(int damageDone, int stuntime, bool right, bool gib)
        {
            if (type == ZombieType.boneJob)
            {
                damageDone = 0;
                newRisingScore(damageDone.ToString());
            }
            if (health > 0 && damageDone >= 1)
            {
                grown = true;
                makeAware();
                health -= damageDone;
                newRisingScore(damageDone.ToString());
                stun(stuntime);
                hurtCounter = 0;
                if (health < 1)
                {
                    splatterBlood(right, Stats.zombie[type].bloodColor);
                    if (gib)
                    { gibZombie(); }
                    return true;
                }
            }
            return false;   
        }

        /// <summary>
        /// The first ignition counts a statistic and thaws a frozen zombie, clearing its stun. The
        /// seeded Firecounter makes the first burn tick come within 60 frames. The igniting player
        /// is recorded on every call, so the last one gets kill credit.
        /// </summary>
        public void setOnfire(int playerno)
        {
            if (!onFire)
            {
                Statistics.incrementStat("ZombiesSetOnFire");
                if (frozen)
                {
                    frozen = false;
                    stunnedCounter = 0;
                }
                onFire = true;
                Random r = new Random(seed);
                Firecounter = r.Next(0, 60);
                fireSeed = r.Next(0, 500);
            }
            setOnFireBy = playerno;
        }

        /// <summary>
        /// Starting a shock counts a statistic and rolls a start point for shockcounter. Every call
        /// raises shockTotal, and past 30 calls in one shock the zombie catches fire. The player
        /// index is stored for both shock and fire credit.
        /// </summary>
        public void shock(int playerno)
        {
            if (!shocked)
            {
                Statistics.incrementStat("ZombiesKilledWithShockDamage");
                shocked = true;
                Random r = new Random(seed);
                shockcounter = r.Next(0, 60);
                shockSeed = r.Next(0, 500);
            }
            shockedBy = playerno;
            shockTotal++;
            if (shockTotal > 30)
            {
                setOnfire(playerno);
            }
            setOnFireBy = playerno;
        }

        /// <summary>
        /// Puts out any fire and freezes; the statistic counts only the change from unfrozen to
        /// frozen.
        /// </summary>
        public void freeze(int playerno)
        {
            if (!frozen)
            {
                Statistics.incrementStat("ZombiesFrozen");
            }
            onFire = false;
            frozen = true;
        }

        /// <summary>
        /// Each call while burning has a 1 in 500 chance, since the roll must equal fireSeed, from
        /// the same 0..499 range.
        /// </summary>
        public void putFireOut()
        {
            if (onFire)
            {
                Random r = new Random();
                if (r.Next(0, 500) == fireSeed)
                {
                    onFire = false;
                }
            }
        }

        /// <summary>
        /// Critical hit: double damage shown in orange as "crit N". Unlike damageZombie it has no
        /// bone job exception, and it adds stuntime straight to stunnedCounter without stun's 3600
        /// check.
        /// </summary>
        public bool critDamageZombie(int damageDone, int stuntime, bool right, bool gib)
        {
            if (health > 0 && damageDone >= 1)
            {
                grown = true;
                makeAware();
                health -= damageDone * 2;
                newRisingScore("crit " + (damageDone * 2).ToString(), Color.Orange);
                stunnedCounter += stuntime;
                hurtCounter = 0;
                if (health < 1)
                {
                    splatterBlood(right, Stats.zombie[type].bloodColor);
                    if (gib)
                    { gibZombie(); }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Three chunks from consecutive seeds, so one zombie always breaks up the same way; update
        /// and draw use them once gibbed is set.
        /// </summary>
        public void gibZombie()
        {
            gibbed = true;
            gibChunk1 = new Gib(pos, type, seed, 1);
            gibChunk2 = new Gib(pos, type, seed + 1, 2);
            gibChunk3 = new Gib(pos, type, seed + 2, 3);
        }
        /// <summary>
        /// Sprays 10..19 drops in the hit direction and 0..9 backward, starting 100 above the feet.
        /// X speeds are 2 to under 5 forward and -3 to under -1 backward, with Y from -1 to under
        /// 2; r.Next gives the integer part and NextDouble adds a fraction. The generator is
        /// reseeded after each drop.
        /// </summary>
        private void splatterBlood(bool right, Color color)
        {
            Random r = new Random();
            Vector2 bloodPos = new Vector2(pos.X, pos.Y - 100);
            int rand = r.Next(10, 20);
            int rand2 = r.Next(0, 10);


            if (right)
            {
                for (int i = 0; i < rand; i++)
                {
                    blood.Add(new Blood(bloodPos, new Vector2(r.Next(2, 5) + (float)r.NextDouble(), r.Next(-1, 2) + (float)r.NextDouble()), color));
                    r = new Random(r.Next(0, 50000));
                }
                for (int i = 0; i < rand2; i++)
                {
                    blood.Add(new Blood(bloodPos, new Vector2(r.Next(-3, -1) + (float)r.NextDouble(), r.Next(-1, 2) + (float)r.NextDouble()), color));
                    r = new Random(r.Next(0, 50000));
                }
            }
            else
            {
                for (int i = 0; i < rand; i++)
                {
                    blood.Add(new Blood(bloodPos, new Vector2(r.Next(-5, -2) + (float)r.NextDouble(), r.Next(-1, 2) + (float)r.NextDouble()), color));
                    r = new Random(r.Next(0, 50000));
                }
                for (int i = 0; i < rand2; i++)
                {
                    blood.Add(new Blood(bloodPos, new Vector2(r.Next(1, 3) + (float)r.NextDouble(), r.Next(-1, 2) + (float)r.NextDouble()), color));
                    r = new Random(r.Next(0, 50000));
                }
            }
        }
        /// <summary>
        /// The same six types that have a case in bossAI.
        /// </summary>
        public bool isBoss()
        {
            if (type == ZombieType.boneJob || type == ZombieType.crispy || type == ZombieType.armyButcher || type == ZombieType.culu || type == ZombieType.flayer || type == ZombieType.ted)
            { return true; }
            return false;
        }

        #region Saving

        /// <summary>
        /// Only awareness, health, position and type are saved; money, status effects and timers
        /// are rolled again or reset by the restore constructor.
        /// </summary>
        public SaveFile.saveZombie Save()
        {
            return new SaveFile.saveZombie()
            {
                aware = aware,
                health = health,
                pos = pos,
                type = type
            };
        }

        #endregion

        #region Deleting   

        /// <summary>
        /// Deletable only once the death sequence has finished and the dropped coin is no longer
        /// alive.
        /// </summary>
        public bool shouldBeDeleted()
        {
            if (!undead && !coin.alive)
            {
                return true;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Sorts by X, smallest first; equal X compares as equal.
        /// </summary>
        public class ZombieLeftToRightComparer : IComparer<Zombie>
        {
            public int Compare(Zombie x, Zombie y)
            {
                if (x.pos.X > y.pos.X)
                {
                    return 1;
                }
                if (x.pos.X == y.pos.X)
                {
                    return 0;
                }
                return -1;
            }
        }

        /// <summary>
        /// Sorts by X, largest first.
        /// </summary>
        public class ZombieRightToLeftComparer : IComparer<Zombie>
        {
            public int Compare(Zombie x, Zombie y)
            {
                if (x.pos.X < y.pos.X)
                {
                    return 1;
                }
                if (x.pos.X == y.pos.X)
                {
                    return 0;
                }
                return -1;
            }
        }

        /// <summary>
        /// Sorts by Y depth, smallest first.
        /// </summary>
        public class ZombieHeightComparer : IComparer<Zombie>
        {
            public int Compare(Zombie x, Zombie y)
            {
                if (x.pos.Y > y.pos.Y)
                {
                    return 1;
                }
                if (x.pos.Y == y.pos.Y)
                {
                    return 0;
                }
                return -1;
            }
        }

        /// <summary>
        /// A spitter's projectile that flies level along the street while falling from a height of
        /// 70. Its ground position is used for hits, while the height lifts only its drawing and
        /// trail.
        /// </summary>
        public class Spit
        {
            public float height;
            public Vector2 pos;
            public bool alive;
            private bool goingRight;
            private int damage;
            public Spit(Vector2 iPos, bool facingRight, int iDamage)
            {
                alive = true;
                // Height falls 0.6 per frame, so the spit lands after 117 frames (70 / 0.6 is
                // about 116.7), about 702 units away at 6 per frame.
                height = 70;
                goingRight = facingRight;
                pos = iPos;
                damage = iDamage;
            }
            public void update(List<Blood> blood, Character[] characters, Color color)
            {
                if (alive)
                {
                    if (goingRight)
                    {
                        pos.X += 6f;
                    }
                    else
                    {
                        pos.X -= 6f;
                    }
                    height -= 0.6f;
                    Random r = new Random();
                    // On about half the frames four drops are added around the drawn point, each
                    // with a downward velocity, leaving a trail.
                    if (r.Next(0, 2) == 1)
                    {
                        blood.Add(new Blood(new Vector2(pos.X, pos.Y - height) + new Vector2(r.Next(-5, 5), r.Next(-5, 6)), new Vector2(0, 1), color));
                        blood.Add(new Blood(new Vector2(pos.X, pos.Y - height) + new Vector2(r.Next(-5, 6), r.Next(-5, 5)), new Vector2(0, 1), color));
                        blood.Add(new Blood(new Vector2(pos.X, pos.Y - height) + new Vector2(r.Next(-10, 10), r.Next(-10, 11)), new Vector2(0, 1), color));
                        blood.Add(new Blood(new Vector2(pos.X, pos.Y - height) + new Vector2(r.Next(-10, 11), r.Next(-10, 10)), new Vector2(0, 1), color));
                    }
                    // A hit counts within 50 units of a living player's ground position. Both
                    // players can be hit on the same frame, and each hit bursts blood both ways.
                    if (characters[0].alive && Vector2.Distance(pos, characters[0].pos) < 50)
                    {
                        characters[0].takeDamage(damage);
                        splatterBlood(true, new Vector2(pos.X, pos.Y - height), blood, color);
                        splatterBlood(false, new Vector2(pos.X, pos.Y - height), blood, color);
                        alive = false;
                    }
                    if (characters[1].alive && Vector2.Distance(pos, characters[1].pos) < 50)
                    {
                        characters[1].takeDamage(damage);
                        splatterBlood(true, new Vector2(pos.X, pos.Y - height), blood, color);
                        splatterBlood(false, new Vector2(pos.X, pos.Y - height), blood, color);
                        alive = false;
                    }
                    // On landing it bursts 15 units above the drawn point and dies.
                    if (height < 0)
                    {
                        alive = false;
                        splatterBlood(true, new Vector2(pos.X, pos.Y - height - 15), blood, color);
                        splatterBlood(false, new Vector2(pos.X, pos.Y - height - 15), blood, color);                    
                    }
                }
            }
            /// <summary>
            /// Drawn from the zombie's own sheet at a fixed scale of 5, lifted by the current
            /// height.
            /// </summary>
            public void draw(Texture2D texture, int camerapos)
            {
                if (alive)
                {
                    Sprite.batch.Draw(texture, pos - new Vector2(camerapos, height), new Rectangle(210, 60, 30, 30), Color.White, 0, new Vector2(15, 15), 5, SpriteEffects.None, 0);
                }
            }
            /// <summary>
            /// The same spray pattern as the zombie's splatterBlood, but at a given point and into
            /// the list passed in.
            /// </summary>
            private void splatterBlood(bool right, Vector2 iPos, List<Blood> blood, Color color)
            {
                Random r = new Random();


                Vector2 bloodPos = iPos;
                int rand = r.Next(10, 20);
                int rand2 = r.Next(0, 10);


                if (right)
                {
                    for (int i = 0; i < rand; i++)
                    {
                        blood.Add(new Blood(bloodPos, new Vector2(r.Next(2, 5) + (float)r.NextDouble(), r.Next(-1, 2) + (float)r.NextDouble()), color));
                        r = new Random(r.Next(0, 50000));
                    }
                    for (int i = 0; i < rand2; i++)
                    {
                        blood.Add(new Blood(bloodPos, new Vector2(r.Next(-3, -1) + (float)r.NextDouble(), r.Next(-1, 2) + (float)r.NextDouble()), color));
                        r = new Random(r.Next(0, 50000));
                    }
                }
                else
                {
                    for (int i = 0; i < rand; i++)
                    {
                        blood.Add(new Blood(bloodPos, new Vector2(r.Next(-5, -2) + (float)r.NextDouble(), r.Next(-1, 2) + (float)r.NextDouble()), color));
                        r = new Random(r.Next(0, 50000));
                    }
                    for (int i = 0; i < rand2; i++)
                    {
                        blood.Add(new Blood(bloodPos, new Vector2(r.Next(1, 3) + (float)r.NextDouble(), r.Next(-1, 2) + (float)r.NextDouble()), color));
                        r = new Random(r.Next(0, 50000));
                    }
                }
            }
        }
    }
}
