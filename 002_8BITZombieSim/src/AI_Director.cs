using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace _8_BIT_Zombie_Sim
{
    /// <summary>
    /// Keeps a running pressure level in the mode field and uses it to steer the game. The level
    /// rises or falls with a score computed from each player's health, inventory and skill levels.
    /// From it the class sets building odds and trader counts, ambush chance and layout, and the
    /// zombie population target. It also tracks seed, the score history and the roll table.
    /// regenerate has to run before updateZombieTables, and updateZombieTables before
    /// updateZombies, because updateZombies passes on the roll table and target that
    /// updateZombieTables builds.
    /// </summary>
    class AI_Director
    {
        public const int ambushNo = 30;

        /// <summary>
        /// spawnAmbush(int, ...) and spawnBoss each seed a Random from this value and replace it
        /// with that Random's first draw. The same starting seed therefore always produces the same
        /// chain of ambush and boss seeds. spawnAmbush also adds one to it for each zombie it tries
        /// to place.
        /// </summary>
        public int seed;

        /// <summary>
        /// Read by judge to pick the clamp range (3 means 3 to 5, anything else 0 to 4) and by
        /// updateZombieTables to choose the base population and the heading-back level.
        /// </summary>
        int difficulty;
        /// <summary>
        /// Compared against 0, 1 and 2 throughout. 0 enables boss streets, 1 is marked heading back
        /// and removes traders, and 2 is marked last stand and forces boarded buildings with no
        /// spawning. It also indexes each zombie type's chance entry in generateZombieRollTable.
        /// </summary>
        int gameType;
        /// <summary>
        /// Pressure level, normally kept within 0 to 4 by judge, or 3 to 5 at difficulty 3.
        /// buildingPrecent, ambushpoint, the judging spawnAmbush overload and ZombieOffset each
        /// branch on it. regenerate can set any value, and it is only clamped the next time judge
        /// runs.
        /// </summary>
        public int mode;

        /// <summary>
        /// One integer score per judge call, oldest first. judge compares the last three entries,
        /// lastJudgment reads the newest, and judgmentsToString and regenerate save and restore the
        /// list as dot-separated text.
        /// </summary>
        List<int> previousJudgments;

        /// <summary>
        /// These three percentages and noOfTraders are written only by buildingPrecent, for the
        /// current mode and game type, and are read by callers.
        /// </summary>
        public int chanceOfboarded;
        public int chanceOfRaided;
        public int chanceOfNormal;
        public int noOfTraders;

        /// <summary>
        /// Built by generateZombieRollTable, with each eligible type repeated as many times as its
        /// chance value. It is handed as-is to each Zombie that updateZombies creates.
        /// </summary>
        ZombieType[] zombieRollTable;

        /// <summary>
        /// Population cap set in updateZombieTables. updateZombies adds at most one zombie per call
        /// while the street holds fewer than this.
        /// </summary>
        int targetNoOfZombies;

        /// <summary>
        /// Only read in updateZombieTables when gameType is 1. The default constructor stores null
        /// here, but it also uses gameType 0, so that read is not reached.
        /// </summary>
        TheSolution solution;
        /// <summary>
        /// Only read in updateZombies when gameType is 2, where its timer decides whether the
        /// method stops after cleanup.
        /// </summary>
        LastStand lastStand;

        /// <summary>
        /// When set, judge scores characters[0] and characters[1] and averages them, so the array
        /// must then hold at least two entries.
        /// </summary>
        bool coop;

        /// <summary>
        /// Starts a single-player, gameType 0 director with a random seed in 0 to 499999 and an
        /// empty score history.
        /// </summary>
        public AI_Director()
        {
            Random random = new Random();
            // The difficulty field is still its default 0 when it is passed as the mode argument
            // here, so a new director starts at mode 0 with difficulty 0.
            regenerate(random.Next(0, 500000), 0, 0, false, "", difficulty, null, null);
        }

        /// <summary>
        /// Resets all run state from saved values or new-game settings. judgments uses the
        /// dot-separated form written by judgmentsToString, such as "4.11.-2.". The trailing dot
        /// gives an empty piece that RemoveEmptyEntries drops. An entry Convert.ToInt32 cannot
        /// parse throws FormatException, and in that case the fields below are left unchanged.
        /// </summary>
        public void regenerate(int iSeed, int iDifficulty, int iGameType, bool iCoop, String judgments, int iMode, TheSolution iSolution, LastStand iLastStand)
        {
            // The history is replaced rather than cleared, so scores from an earlier run never
            // carry over.
            previousJudgments = new List<int>();

            // An empty string skips parsing and leaves the history empty. lastJudgment would then
            // throw until judge has added a score.
            if (judgments != "")
            {
                String[] individualjudgments = judgments.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (String judgment in individualjudgments)
                {
                    previousJudgments.Add(Convert.ToInt32(judgment));
                }
            }

            gameType = iGameType;
            seed = iSeed;
            difficulty = iDifficulty;
            coop = iCoop;
            mode = iMode;
            // Runs after gameType and mode are assigned because it reads both. Street 0 is passed,
            // so the street test inside mode 5 never matches here.
            buildingPrecent(0);
            solution = iSolution;

            lastStand = iLastStand;
        }

        /// <summary>
        /// Adds one score to the history, then moves mode by the trend of the last scores. With at
        /// least three scores, a newest score equal to or above the previous one raises mode by 1,
        /// or by 2 when the rise is more than 3. With at least four scores, two drops in a row
        /// lower it by 1. For example, scores 4, 6, 11 rise by 5 and add 2 to mode, while 9, 7, 5,
        /// 2 lower it by 1.
        /// </summary>
        public void judge(Character[] characters)
        {
            int judgment = 0;
            if (coop)
            {
                // Integer division truncates the average. Player scores 7 and 4 give 11 / 2 = 5.
                judgment += (judgePlayer(characters[0]) + judgePlayer(characters[1])) / 2;
            }
            else
            {
                judgment += judgePlayer(characters[0]);
            }
            previousJudgments.Add(judgment);
            // The first two scores never move mode, because a trend needs a third entry to
            // compare.
            if (previousJudgments.Count > 2)
            {
                // Equal scores count as a rise, so a player whose score holds steady keeps pushing
                // mode up by 1 per judge call until the clamp stops it.
                if (previousJudgments[previousJudgments.Count - 2] <= previousJudgments[previousJudgments.Count - 1])
                {
                    mode++;
                    if (previousJudgments[previousJudgments.Count - 1] - previousJudgments[previousJudgments.Count - 2] > 3)
                        mode++;
                }
                else if (((previousJudgments[previousJudgments.Count - 2] > previousJudgments[previousJudgments.Count - 1])) && previousJudgments.Count > 3
                    && previousJudgments[previousJudgments.Count - 3] > previousJudgments[previousJudgments.Count - 2])
                    mode--;
            }

            // The clamp can also raise mode. At difficulty 3, a mode of 0 restored through
            // regenerate becomes 3 on the first judge, so mode 5 is only reachable at difficulty
            // 3.
            if (difficulty == 3)
                mode = MathHelper.Clamp(mode, 3, 5);
            else
                mode = MathHelper.Clamp(mode, 0, 4);
        }

        /// <summary>
        /// Sums a float score from health bands, inventory counts, skill levels and penalties, then
        /// truncates it to int. The (int) cast drops the fraction toward zero, so 12.75 gives 12
        /// and -2.5 gives -2.
        /// </summary>
        int judgePlayer(Character player)
        {
            float judgment = 0;
            // Health bands stack. Health 250 passes the 100 and 200 tests for +2. The fourth point
            // needs exactly 400, so health 401 scores 3.
            if (player.health > 100)
                judgment++;
            if (player.health > 200)
                judgment++;
            if (player.health > 300)
                judgment++;
            if (player.health == 400)
                judgment++;

            int itemCount;
            if (player.inventory.TryGetValue(Item.Name.smallMedKit, out itemCount))
                judgment += itemCount * 0.5f;
            if (player.inventory.TryGetValue(Item.Name.smallMedKit, out itemCount))
                judgment += itemCount * 0.5f;
            // Each medium kit adds 1 and each large kit adds 2, so two large kits and one medium
            // kit add 5.
            if (player.inventory.TryGetValue(Item.Name.mediumMedKit, out itemCount))
                judgment += itemCount * 1.0f;
            if (player.inventory.TryGetValue(Item.Name.largeMedkit, out itemCount))
                judgment += itemCount * 2.0f;

            // Jars weigh 0.75 and viles 0.5 each, so three jars add 2.25 before the final
            // truncation.
            if (player.inventory.TryGetValue(Item.Name.oozeJar, out itemCount))
                judgment += itemCount * 0.75f;
            if (player.inventory.TryGetValue(Item.Name.oozeVile, out itemCount))
                judgment += itemCount * 0.5f;

            if (player.inventory.TryGetValue(Item.Name.fireworks, out itemCount))
                judgment += itemCount * 1.0f;
            if (player.inventory.TryGetValue(Item.Name.fireworks, out itemCount))
                judgment += itemCount * 1.0f;

            if (player.inventory.TryGetValue(Item.Name.painkillers, out itemCount))
                judgment += itemCount * 0.5f;
            if (player.inventory.TryGetValue(Item.Name.adrenilin, out itemCount))
                judgment += itemCount * 0.25f;

            // The three groups of ammo checks form independent tiers that stack. Gas over 1000,
            // 2000 and 4500 each add 2, so 2500 gas earns +4. Shotgun shells and five-mm use 50,
            // 100 and 150, and nine-mm uses 150, 300 and 450.
            if (player.inventory.TryGetValue(Item.Name.gas, out itemCount) && itemCount > 2000)
                judgment += 2.0f;
            if (player.inventory.TryGetValue(Item.Name.shotgunShells, out itemCount) && itemCount > 100)
                judgment += 2.0f;
            if (player.inventory.TryGetValue(Item.Name.fivemm, out itemCount) && itemCount > 100)
                judgment += 2.0f;
            if (player.inventory.TryGetValue(Item.Name.nineMM, out itemCount) && itemCount > 300)
                judgment += 2.0f;

            if (player.inventory.TryGetValue(Item.Name.gas, out itemCount) && itemCount > 1000)
                judgment += 2.0f;
            if (player.inventory.TryGetValue(Item.Name.shotgunShells, out itemCount) && itemCount > 50)
                judgment += 2.0f;
            if (player.inventory.TryGetValue(Item.Name.fivemm, out itemCount) && itemCount > 50)
                judgment += 2.0f;
            if (player.inventory.TryGetValue(Item.Name.nineMM, out itemCount) && itemCount > 150)
                judgment += 2.0f;

            if (player.inventory.TryGetValue(Item.Name.gas, out itemCount) && itemCount > 4500)
                judgment += 2.0f;
            if (player.inventory.TryGetValue(Item.Name.shotgunShells, out itemCount) && itemCount > 150)
                judgment += 2.0f;
            if (player.inventory.TryGetValue(Item.Name.fivemm, out itemCount) && itemCount > 150)
                judgment += 2.0f;
            if (player.inventory.TryGetValue(Item.Name.nineMM, out itemCount) && itemCount > 450)
                judgment += 2.0f;

            // Dynamite and the grenade types only count when more than one is held. Three molotovs
            // add 0.75, while a single one adds nothing.
            if (player.inventory.TryGetValue(Item.Name.dynamite, out itemCount) && itemCount > 1)
                judgment += itemCount * 0.25f;

            // Flares need five or more. Five flares add 0.5 and four add nothing.
            if (player.inventory.TryGetValue(Item.Name.flare, out itemCount) && itemCount > 4)
                judgment += itemCount * 0.1f;
            if (player.inventory.TryGetValue(Item.Name.fragGrenade, out itemCount) && itemCount > 1)
                judgment += itemCount * 0.25f;
            if (player.inventory.TryGetValue(Item.Name.grenade, out itemCount) && itemCount > 1)
                judgment += itemCount * 0.25f;

            if (player.inventory.TryGetValue(Item.Name.incendiaryGrenade, out itemCount) && itemCount > 1)
                judgment += itemCount * 0.25f;
            if (player.inventory.TryGetValue(Item.Name.molotov, out itemCount) && itemCount > 1)
                judgment += itemCount * 0.25f;
            if (player.inventory.TryGetValue(Item.Name.pipebomb, out itemCount) && itemCount > 1)
                judgment += itemCount * 0.25f;
            if (player.inventory.TryGetValue(Item.Name.tankGrenade, out itemCount) && itemCount > 1)
                judgment += itemCount * 0.25f;

            // Health, gun skill, luck and speed levels weigh 2 per level, while load, melee and
            // trader levels weigh 1. A player with level 3 in gun skill and level 2 in melee gains
            // 6 + 2 = 8.
            judgment += player.healthLvl * 2;
            judgment += player.gunSkillLvl * 2;
            judgment += player.loadLvl * 1;
            judgment += player.luckLvl * 2;
            judgment += player.meleeSkillLvl * 1;
            judgment += player.speedLvl * 2;
            judgment += player.traderLvl * 1;

            // The two low-health penalties stack. Health 35 costs 1 and health 25 costs 2.
            if (player.health < 40)
                judgment -= 1;
            if (player.health < 30)
                judgment -= 1;

            // A dead player loses 10. In co-op this pulls down the shared average that judge
            // compares.
            if (!player.alive)
                judgment -= 10;

            // The -8 applies only when none of the four ammo keys is found. The test is whether
            // the key is present, so a stored count of zero still avoids the penalty.
            if (!player.inventory.TryGetValue(Item.Name.gas, out itemCount) && !player.inventory.TryGetValue(Item.Name.shotgunShells, out itemCount)
                   && !player.inventory.TryGetValue(Item.Name.fivemm, out itemCount) && !player.inventory.TryGetValue(Item.Name.nineMM, out itemCount))
            {
                judgment -= 8;
            }


            return (int)judgment;
        }

        /// <summary>
        /// Sets building odds and trader count for the next street from gameType and mode. A mode
        /// outside 0 to 5 matches no case and leaves the previous values in place. The street
        /// argument is only read in case 5.
        /// </summary>
        public void buildingPrecent(int street)
        {
            // Last stand overrides mode entirely: every building is boarded and there are no
            // traders.
            if (gameType == 2)//last stand always forces board ups
            {
                noOfTraders = 0;
                chanceOfboarded = 100;
                chanceOfRaided = 0;
                chanceOfNormal = 0;
            }
            else
            {
                // Higher modes move weight from normal buildings toward raided ones and reduce
                // traders from 2 (modes 0 to 2) to 1 (modes 3 and 4) and 0 (mode 5).
                switch (mode)
                {
                    case 0:
                        noOfTraders = 2;
                        chanceOfboarded = 30;
                        chanceOfRaided = 25;
                        chanceOfNormal = 50;
                        break;
                    case 1:
                        noOfTraders = 2;
                        chanceOfboarded = 35;
                        chanceOfRaided = 25;
                        chanceOfNormal = 45;
                        break;
                    case 2:
                        noOfTraders = 2;
                        chanceOfboarded = 35;
                        chanceOfRaided = 30;
                        chanceOfNormal = 40;
                        break;
                    case 3:
                        noOfTraders = 1;
                        chanceOfboarded = 30;
                        chanceOfRaided = 35;
                        chanceOfNormal = 30;
                        break;
                    case 4:
                        noOfTraders = 1;
                        chanceOfboarded = 35;
                        chanceOfRaided = 40;
                        chanceOfNormal = 20;
                        break;
                    case 5:
                        if (street == 9 || street == 19 || street == 29)
                            noOfTraders = 0;
                        noOfTraders = 0;
                        chanceOfboarded = 35;
                        chanceOfRaided = 40;
                        chanceOfNormal = 20;
                        break;
                }
                // Heading back keeps the mode-based building odds but always removes traders,
                // after the switch has set them.
                if (gameType == 1)
                    noOfTraders = 0;
            }
        }

        /// <summary>
        /// Returns the newest score. An empty history makes the list indexer throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public int lastJudgment
        {
            get { return previousJudgments[previousJudgments.Count - 1]; }
        }

        /// <summary>
        /// Writes every score followed by a dot, so [4, 11, -2] becomes "4.11.-2.". regenerate
        /// reads this form back, and the minus sign survives because only '.' separates entries.
        /// </summary>
        public String judgmentsToString()
        {
            String returnString = "";
            foreach (int judgment in previousJudgments)
            {
                returnString += judgment.ToString() + '.';
            }
            return returnString;
        }

        /// <summary>
        /// Returns 0 for no ambush, otherwise a street position from cameraPos + 1500 up to, but
        /// not including, streetLength. The 3000 guard keeps that range non-empty. For example,
        /// streetLength 10000 and cameraPos 6000 leave 4000, so the point falls in 7500 to 9999,
        /// while cameraPos 7500 leaves 2500 and returns 0.
        /// </summary>
        public int ambushpoint(int streetLength, int cameraPos)
        {
            if (streetLength - cameraPos < 3000)
                return 0;
            else
            {
                // An unseeded Random is used, so whether an ambush happens and where is not
                // repeatable from the seed field.
                Random random = new Random();
                // A higher mode makes an ambush more likely. At mode 2 the draw is 0 to 4, so
                // draws 0 and 1 give an ambush (2 in 5), at mode 4 it is 4 in 5, and mode 0 never
                // gets one.
                if (random.Next(0, 5) >= mode)
                    return 0;
                else return random.Next((cameraPos + 1500), streetLength);
            }   
        }

        /// <summary>
        /// Places one of seventeen fixed layouts (0 to 16) around cameraPos. Offsets written
        /// cameraPos + 1280 + n lie ahead of the camera and cameraPos - n lie behind it, always on
        /// the same four heights. Any other number only plays the sound. This ambushNo parameter
        /// hides the class constant of the same name inside the method.
        /// </summary>
        public void spawnAmbush(int ambushNo, int cameraPos, List<Zombie> zombies, List<GameObject> gameobjects)
        {
            // Reseeding from the field and storing the first draw makes the chain repeatable. Each
            // spawn below then takes seed++, so zombies get consecutive seeds s, s+1, ... and the
            // field ends past the last one. A spawn that spawnIfclear skips still uses up its
            // number.
            Random random = new Random(seed);
            seed = random.Next(0, 500000);
            // The ambush sound plays before the layout switch, so it also plays when ambushNo
            // matches no case.
            Sound.playSound("ambush");
            switch (ambushNo)
            {
                // Nine rats are added behind the camera using the ratR sprite and +10 in the first
                // velocity component, then fourteen R zombies further back. The rats are already
                // in gameobjects when the zombies are placed, so spawnIfclear's collide check sees
                // them.
                case 1:
                    Sound.playSound("rats");
                    gameobjects.Add(new GameObject(new Vector4(cameraPos - 130, 332, 0, 0), Sprite.ratR, new Vector4(10, 0, 0, 0), true));
                    gameobjects.Add(new GameObject(new Vector4(cameraPos - 84, 407, 0, 0), Sprite.ratR, new Vector4(10, 0, 0, 0), true));
                    gameobjects.Add(new GameObject(new Vector4(cameraPos - 184, 420, 0, 0), Sprite.ratR, new Vector4(10, 0, 0, 0), true));
                    gameobjects.Add(new GameObject(new Vector4(cameraPos - 124, 490, 0, 0), Sprite.ratR, new Vector4(10, 0, 0, 0), true));
                    gameobjects.Add(new GameObject(new Vector4(cameraPos - 186, 540, 0, 0), Sprite.ratR, new Vector4(10, 0, 0, 0), true));
                    gameobjects.Add(new GameObject(new Vector4(cameraPos - 44, 560, 0, 0), Sprite.ratR, new Vector4(10, 0, 0, 0), true));
                    gameobjects.Add(new GameObject(new Vector4(cameraPos - 133, 613, 0, 0), Sprite.ratR, new Vector4(10, 0, 0, 0), true));
                    gameobjects.Add(new GameObject(new Vector4(cameraPos - 170, 674, 0, 0), Sprite.ratR, new Vector4(10, 0, 0, 0), true));
                    gameobjects.Add(new GameObject(new Vector4(cameraPos - 60, 680, 0, 0), Sprite.ratR, new Vector4(10, 0, 0, 0), true));
                    spawnIfclear(new Vector2(cameraPos - 310, 333), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 515, 333), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 414, 365), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 630, 365), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 310, 435), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 515, 435), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 414, 490), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 630, 490), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 310, 540), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 515, 540), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 414, 620), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 630, 620), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 310, 670), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 515, 670), zombies, gameobjects, ZombieType.R, seed++);
                    break; 
                // Mirror of layout 1 ahead of the camera. The rats use ratL and -10 in the first
                // component, and the offsets are the same ones, added after the extra 1280.
                case 2:
                    Sound.playSound("rats");
                    gameobjects.Add(new GameObject(new Vector4(cameraPos + 1280 + 130, 332, 0, 0), Sprite.ratL, new Vector4(-10, 0, 0, 0), true));
                    gameobjects.Add(new GameObject(new Vector4(cameraPos + 1280 + 84, 407, 0, 0), Sprite.ratL, new Vector4(-10, 0, 0, 0), true));
                    gameobjects.Add(new GameObject(new Vector4(cameraPos + 1280 + 184, 420, 0, 0), Sprite.ratL, new Vector4(-10, 0, 0, 0), true));
                    gameobjects.Add(new GameObject(new Vector4(cameraPos + 1280 + 124, 490, 0, 0), Sprite.ratL, new Vector4(-10, 0, 0, 0), true));
                    gameobjects.Add(new GameObject(new Vector4(cameraPos + 1280 + 186, 540, 0, 0), Sprite.ratL, new Vector4(-10, 0, 0, 0), true));
                    gameobjects.Add(new GameObject(new Vector4(cameraPos + 1280 + 44, 560, 0, 0), Sprite.ratL, new Vector4(-10, 0, 0, 0), true));
                    gameobjects.Add(new GameObject(new Vector4(cameraPos + 1280 + 133, 613, 0, 0), Sprite.ratL, new Vector4(-10, 0, 0, 0), true));
                    gameobjects.Add(new GameObject(new Vector4(cameraPos + 1280 + 170, 674, 0, 0), Sprite.ratL, new Vector4(-10, 0, 0, 0), true));
                    gameobjects.Add(new GameObject(new Vector4(cameraPos + 1280 + 60, 680, 0, 0), Sprite.ratL, new Vector4(-10, 0, 0, 0), true));
                    spawnIfclear(new Vector2(cameraPos + 1280 + 310, 333), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 515, 333), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 414, 365), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 630, 365), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 310, 435), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 515, 435), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 414, 490), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 630, 490), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 310, 540), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 515, 540), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 414, 620), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 630, 620), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 310, 670), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 515, 670), zombies, gameobjects, ZombieType.R, seed++);
                    break;
                // Eight boarders ahead in two columns 205 apart, and four R zombies behind.
                // Columns at 110 and 315 and rows at least 102 apart keep each spawn more than 100
                // units from its neighbours, so the layout does not block itself.
                case 8:
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 333), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 315, 333), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 435), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 315, 435), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 540), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 315, 540), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 670), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 315, 670), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 333), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 435), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 540), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 670), zombies, gameobjects, ZombieType.R, seed++);
                    break;
                // Same shape as layout 8, but the back group is one mama on the top row and three
                // boarders.
                case 4:
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 333), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 315, 333), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 435), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 315, 435), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 540), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 315, 540), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 670), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 315, 670), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 333), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 435), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 540), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 670), zombies, gameobjects, ZombieType.boarder, seed++);
                    break;
                // Eight catalysts ahead and four brutes behind.
                case 5:
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 333), zombies, gameobjects, ZombieType.catalyst, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 315, 333), zombies, gameobjects, ZombieType.catalyst, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 435), zombies, gameobjects, ZombieType.catalyst, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 315, 435), zombies, gameobjects, ZombieType.catalyst, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 540), zombies, gameobjects, ZombieType.catalyst, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 315, 540), zombies, gameobjects, ZombieType.catalyst, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 670), zombies, gameobjects, ZombieType.catalyst, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 315, 670), zombies, gameobjects, ZombieType.catalyst, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 333), zombies, gameobjects, ZombieType.brute, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 435), zombies, gameobjects, ZombieType.brute, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 540), zombies, gameobjects, ZombieType.brute, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 670), zombies, gameobjects, ZombieType.brute, seed++);
                    break;
                // Small layout of six spawns: two licker mutants ahead on the top rows and four
                // hounds behind.
                case 9:
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 333), zombies, gameobjects, ZombieType.lickerMutant, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 435), zombies, gameobjects, ZombieType.lickerMutant, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 333), zombies, gameobjects, ZombieType.hound, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 435), zombies, gameobjects, ZombieType.hound, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 540), zombies, gameobjects, ZombieType.hound, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 670), zombies, gameobjects, ZombieType.hound, seed++);
                    break;
                // The only layout with nothing behind the camera: four hunters, with four hounds
                // 100 units further ahead. Columns exactly 100 apart do not block each other,
                // because spawnIfclear only rejects distances strictly below 100.
                case 10:
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 333), zombies, gameobjects, ZombieType.hunter, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 435), zombies, gameobjects, ZombieType.hunter, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 540), zombies, gameobjects, ZombieType.hunter, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 670), zombies, gameobjects, ZombieType.hunter, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 333), zombies, gameobjects, ZombieType.hound, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 435), zombies, gameobjects, ZombieType.hound, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 540), zombies, gameobjects, ZombieType.hound, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 670), zombies, gameobjects, ZombieType.hound, seed++);
                    break;
                // Sixteen spawns: eight licker mutants in two columns ahead and eight R zombies in
                // two columns behind.
                case 11:
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 333), zombies, gameobjects, ZombieType.lickerMutant, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 435), zombies, gameobjects, ZombieType.lickerMutant, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 540), zombies, gameobjects, ZombieType.lickerMutant, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 670), zombies, gameobjects, ZombieType.lickerMutant, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 333), zombies, gameobjects, ZombieType.lickerMutant, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 435), zombies, gameobjects, ZombieType.lickerMutant, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 540), zombies, gameobjects, ZombieType.lickerMutant, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 670), zombies, gameobjects, ZombieType.lickerMutant, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 333), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 435), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 540), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 670), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 333), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 435), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 540), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 670), zombies, gameobjects, ZombieType.R, seed++);
                    break;
                // Five protector mutants ahead, four in one column plus one on the top row of the
                // second, and the same five-position pattern of R zombies behind.
                case 3:
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 333), zombies, gameobjects, ZombieType.protecterMutant, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 435), zombies, gameobjects, ZombieType.protecterMutant, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 540), zombies, gameobjects, ZombieType.protecterMutant, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 670), zombies, gameobjects, ZombieType.protecterMutant, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 333), zombies, gameobjects, ZombieType.protecterMutant, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 333), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 435), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 540), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 670), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 333), zombies, gameobjects, ZombieType.R, seed++);
                    break;
                // Thirteen spawns: boarders and mamas in two columns ahead, and four boarders plus
                // one mama behind.
                case 0:
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 333), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 435), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 540), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 670), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 333), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 435), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 540), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 670), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 333), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 435), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 540), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 670), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 333), zombies, gameobjects, ZombieType.mama, seed++);
                    break;
                // Sixteen spawns with the same mix on both sides: a column of catalysts and a
                // column of mamas.
                case 7:
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 333), zombies, gameobjects, ZombieType.catalyst, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 435), zombies, gameobjects, ZombieType.catalyst, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 540), zombies, gameobjects, ZombieType.catalyst, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 670), zombies, gameobjects, ZombieType.catalyst, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 333), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 435), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 540), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 670), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 333), zombies, gameobjects, ZombieType.catalyst, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 435), zombies, gameobjects, ZombieType.catalyst, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 540), zombies, gameobjects, ZombieType.catalyst, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 670), zombies, gameobjects, ZombieType.catalyst, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 333), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 435), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 540), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 670), zombies, gameobjects, ZombieType.mama, seed++);
                    break;
                // Eight brutes in two columns ahead and eight catalysts in two columns behind.
                case 6:
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 333), zombies, gameobjects, ZombieType.brute, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 435), zombies, gameobjects, ZombieType.brute, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 540), zombies, gameobjects, ZombieType.brute, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 670), zombies, gameobjects, ZombieType.brute, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 333), zombies, gameobjects, ZombieType.brute, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 435), zombies, gameobjects, ZombieType.brute, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 540), zombies, gameobjects, ZombieType.brute, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 670), zombies, gameobjects, ZombieType.brute, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 333), zombies, gameobjects, ZombieType.catalyst, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 435), zombies, gameobjects, ZombieType.catalyst, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 540), zombies, gameobjects, ZombieType.catalyst, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 670), zombies, gameobjects, ZombieType.catalyst, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 333), zombies, gameobjects, ZombieType.catalyst, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 435), zombies, gameobjects, ZombieType.catalyst, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 540), zombies, gameobjects, ZombieType.catalyst, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 670), zombies, gameobjects, ZombieType.catalyst, seed++);
                    break;
                // Eight licker mutants ahead and eight hounds behind, all in two full columns.
                case 12:
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 333), zombies, gameobjects, ZombieType.lickerMutant, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 435), zombies, gameobjects, ZombieType.lickerMutant, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 540), zombies, gameobjects, ZombieType.lickerMutant, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 670), zombies, gameobjects, ZombieType.lickerMutant, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 333), zombies, gameobjects, ZombieType.lickerMutant, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 435), zombies, gameobjects, ZombieType.lickerMutant, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 540), zombies, gameobjects, ZombieType.lickerMutant, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 670), zombies, gameobjects, ZombieType.lickerMutant, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 333), zombies, gameobjects, ZombieType.hound, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 435), zombies, gameobjects, ZombieType.hound, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 540), zombies, gameobjects, ZombieType.hound, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 670), zombies, gameobjects, ZombieType.hound, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 333), zombies, gameobjects, ZombieType.hound, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 435), zombies, gameobjects, ZombieType.hound, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 540), zombies, gameobjects, ZombieType.hound, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 670), zombies, gameobjects, ZombieType.hound, seed++);
                    break;
                // Four mamas and one brute ahead, and five R zombies behind.
                case 13:
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 333), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 435), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 540), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 670), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 333), zombies, gameobjects, ZombieType.brute, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 333), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 435), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 540), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 670), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 333), zombies, gameobjects, ZombieType.R, seed++);
                    break;
                // Boarders and mamas ahead, and eight crackers filling both columns behind the
                // camera.
                case 14:
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 333), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 435), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 540), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 670), zombies, gameobjects, ZombieType.boarder, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 333), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 435), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 540), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 670), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 333), zombies, gameobjects, ZombieType.cracker, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 333), zombies, gameobjects, ZombieType.cracker, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 435), zombies, gameobjects, ZombieType.cracker, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 540), zombies, gameobjects, ZombieType.cracker, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 670), zombies, gameobjects, ZombieType.cracker, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 435), zombies, gameobjects, ZombieType.cracker, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 540), zombies, gameobjects, ZombieType.cracker, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 670), zombies, gameobjects, ZombieType.cracker, seed++);
                    break;
                // Four mamas and one licker mutant ahead, and five catalysts behind.
                case 15:
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 333), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 435), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 540), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 670), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 333), zombies, gameobjects, ZombieType.lickerMutant, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 333), zombies, gameobjects, ZombieType.catalyst, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 435), zombies, gameobjects, ZombieType.catalyst, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 540), zombies, gameobjects, ZombieType.catalyst, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 670), zombies, gameobjects, ZombieType.catalyst, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 333), zombies, gameobjects, ZombieType.catalyst, seed++);
                    break;
                // Four mamas and one protector mutant ahead, and eight R zombies in two columns
                // behind.
                case 16:
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 333), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 435), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 540), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 110, 670), zombies, gameobjects, ZombieType.mama, seed++);
                    spawnIfclear(new Vector2(cameraPos + 1280 + 210, 333), zombies, gameobjects, ZombieType.protecterMutant, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 333), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 435), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 540), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 110, 670), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 333), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 435), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 540), zombies, gameobjects, ZombieType.R, seed++);
                    spawnIfclear(new Vector2(cameraPos - 210, 670), zombies, gameobjects, ZombieType.R, seed++);
                    break;
                
            }
        }

        /// <summary>
        /// Judges first, so this call's score already counts in the mode that picks the layout.
        /// Mode 0 returns with no sound or spawn. Modes 1 to 4 draw from the first 3, 5, 8 or 11
        /// layouts. Mode 5 has no case, so ambush stays 0 and layout 0 is used. Layouts 11 to 16
        /// are only reachable by calling the numbered overload directly.
        /// </summary>
        public void spawnAmbush(Character[] characters, int cameraPos, List<Zombie> zombies, List<GameObject> gameobjects)
        {
            judge(characters);
            int ambush = 0;
            // The layout choice uses an unseeded Random, while the zombies inside the chosen
            // layout still take their seeds from the seed field.
            Random random = new Random();
            switch (mode)
            {
                case 0:
                    return;
                case 1:
                    ambush = random.Next(0, 3);
                    break;
                case 2:
                    ambush = random.Next(0, 5);
                    break;
                case 3:
                    ambush = random.Next(0, 8);
                    break;
                case 4:
                    ambush = random.Next(0, 11);
                    break;
            }
            spawnAmbush(ambush, cameraPos, zombies, gameobjects);
        }

        /// <summary>
        /// The same nine-rat run ahead of the camera as layout 2, without zombies and without the
        /// ambush sound.
        /// </summary>
        public void spawnRats(int cameraPos, List<GameObject> gameobjects)
        {
            Sound.playSound("rats");
            gameobjects.Add(new GameObject(new Vector4(cameraPos + 1280 + 130, 332, 0, 0), Sprite.ratL, new Vector4(-10, 0, 0, 0), true));
            gameobjects.Add(new GameObject(new Vector4(cameraPos + 1280 + 84, 407, 0, 0), Sprite.ratL, new Vector4(-10, 0, 0, 0), true));
            gameobjects.Add(new GameObject(new Vector4(cameraPos + 1280 + 184, 420, 0, 0), Sprite.ratL, new Vector4(-10, 0, 0, 0), true));
            gameobjects.Add(new GameObject(new Vector4(cameraPos + 1280 + 124, 490, 0, 0), Sprite.ratL, new Vector4(-10, 0, 0, 0), true));
            gameobjects.Add(new GameObject(new Vector4(cameraPos + 1280 + 186, 540, 0, 0), Sprite.ratL, new Vector4(-10, 0, 0, 0), true));
            gameobjects.Add(new GameObject(new Vector4(cameraPos + 1280 + 44, 560, 0, 0), Sprite.ratL, new Vector4(-10, 0, 0, 0), true));
            gameobjects.Add(new GameObject(new Vector4(cameraPos + 1280 + 133, 613, 0, 0), Sprite.ratL, new Vector4(-10, 0, 0, 0), true));
            gameobjects.Add(new GameObject(new Vector4(cameraPos + 1280 + 170, 674, 0, 0), Sprite.ratL, new Vector4(-10, 0, 0, 0), true));
            gameobjects.Add(new GameObject(new Vector4(cameraPos + 1280 + 60, 680, 0, 0), Sprite.ratL, new Vector4(-10, 0, 0, 0), true));
        }

        /// <summary>
        /// Adds an aware zombie at pos unless the spot is taken. A living zombie closer than 100
        /// units blocks it, but a zombie with health 0 or less in range does not. Any game object
        /// whose collide accepts pos also blocks it. Zombies added by earlier calls in the same
        /// layout are already in the list, so they count too. The seed parameter hides the field of
        /// the same name.
        /// </summary>
        private void spawnIfclear(Vector2 pos, List<Zombie> zombies, List<GameObject> gameObjects, ZombieType type, int seed)
        {
            foreach(Zombie zombie in zombies)
            {
                if(Vector2.Distance(pos, zombie.pos) < 100 && zombie.health > 0)
                    return;
            }
            foreach (GameObject gameobject in gameObjects)
            {
                if(gameobject.collide(pos))
                    return;
            }
            // makeAware is called on the last list element, which is the zombie just added on this
            // line.
            zombies.Add(new Zombie(15000, seed, pos, 50, type));
            zombies[zombies.Count() - 1].makeAware();
        }

        /// <summary>
        /// Returns -10 at mode 0, +10 at mode 4 and 0 for modes 1 to 3. Mode 5 has no case and also
        /// gives 0. updateZombieTables adds this to the population target and, when heading back,
        /// to the roll-table level.
        /// </summary>
        public int ZombieOffset()
        {
            int offset = 0;
            switch (mode)
            {
                case 0:
                    offset -= 10;
                    break;
                case 1:
                case 2:
                case 3:
                    offset += 0;
                    break;
                case 4:
                    offset += 10;
                    break;
            }
            return offset;
        }

        /// <summary>
        /// Called repeatedly. Each call first removes zombies flagged for deletion and then adds at
        /// most one new zombie. Removal is collected into a separate list first, because removing
        /// from street.zombies inside its own foreach would throw InvalidOperationException.
        /// </summary>
        public void updateZombies(Street street, int streetNo, int cameraPos, List<GameObject> gameObjects, GamePlayState gamestate)
        {
            List<Zombie> removal = new List<Zombie>();
            foreach (Zombie zombie in street.zombies)
            {
                if (zombie.shouldBeDeleted())
                    removal.Add(zombie);
            }

            foreach (Zombie zombie in removal)
                street.zombies.Remove(zombie);
            removal.Clear();

            // In last stand the method stops after cleanup while the last stand timer is non-zero
            // or the play state is not normal.
            if (gameType == 2)
            {
                if (lastStand.timer != 0 || gamestate != GamePlayState.normal)
                    return;
            }

            // The street grows by one zombie per call until it reaches targetNoOfZombies. With a
            // target of 29 and 28 present, one is added; at 29 none is. A boss on a gameType 0
            // street pauses spawning, and gameType 2 never spawns here. The new zombie chooses
            // from zombieRollTable, so updateZombieTables must have run first.
            if (!hasBossZombie(street) && gameType != 2 && street.zombies.Count() < targetNoOfZombies)
            {
                Random random = new Random();
                street.zombies.Add(new Zombie(street.length, random.Next(0, 50000), streetNo, street.zombies, cameraPos, zombieRollTable, gameObjects));
            }
        }

        /// <summary>
        /// Sets targetNoOfZombies and rebuilds the roll table for a street's enemy level. The
        /// target is baseLevel + 3 × enemyLevel + ZombieOffset(). For example, difficulty 1,
        /// enemyLevel 4 and mode 4 give 25 + 12 + 10 = 47. A difficulty outside 0 to 3 keeps the
        /// starting base of 20.
        /// </summary>
        public void updateZombieTables(int enemyLevel)
        {
            int baseLevel = 20;
            switch (difficulty)
            {
                case 0:
                    baseLevel = 20;
                    break;
                case 1:
                    baseLevel = 25;
                    break;
                case 2:
                    baseLevel = 30;
                    break;
                case 3:
                    baseLevel = 50;
                    break;
            }
            targetNoOfZombies = baseLevel + enemyLevel * 3 + ZombieOffset();
            // When heading back, only the roll-table level changes, because the target was already
            // computed from the original enemyLevel. The level becomes levelToUse - enemyLevel + 3
            // × levelToUse + baseLevel + offset. At difficulty 0 with enemyLevel 3 and mode 2,
            // that is 5 - 3 + 15 + 20 + 0 = 37.
            if (gameType == 1)//heading back
            {
                if (solution.headingBack)
                {
                    int levelToUse = 0;
                    switch (difficulty)
                    {
                        case 0:
                            levelToUse = 5;
                            break;
                        case 1:
                            levelToUse = 10;
                            break;
                        case 2:
                        case 3:
                            levelToUse = 15;
                            break;
                    }
                    enemyLevel = levelToUse - enemyLevel + levelToUse * 3 + baseLevel + ZombieOffset();
                }
            }
            // Last stand sets no population target and builds the table for level 0. Spawns here
            // come through spawn rather than updateZombies.
            if (gameType == 2)//lastStand
            {
                enemyLevel = 0;
                targetNoOfZombies = 0;
            }
            zombieRollTable = generateZombieRollTable(enemyLevel);
        }

        /// <summary>
        /// Builds a weighted table. A type is eligible when its level for this gameType is at most
        /// streetNo + 1 and its maxLevel is at least streetNo + 1. It is then added chance times,
        /// so chance 3 gives three entries. Eligible types with chance 0 are logged but add
        /// nothing, and if no type qualifies the returned array is empty.
        /// </summary>
        private ZombieType[] generateZombieRollTable(int streetNo)
        {
            List<ZombieType> table = new List<ZombieType>();

            Console.WriteLine("-Zombie Roll table----------------");

            int i;
            foreach (KeyValuePair<ZombieType, Stats.ZombieStats> pair in Stats.zombie)
            {
                if (pair.Value.chance[gameType].level <= streetNo + 1 && pair.Value.chance[gameType].maxLevel >= streetNo + 1)
                {
                    // i is declared outside the loop so that after the loop it holds the number of
                    // entries added, which the log line prints.
                    for (i = 0; i < pair.Value.chance[gameType].chance; i ++ )
                    {
                        table.Add(pair.Key);
                    }
                    Console.WriteLine("-" + pair.Key + ": " + i);
                }
            }
            Console.WriteLine("----------------------------------");
            return table.ToArray();
        }

        /// <summary>
        /// On gameType 0, streets numbered 9, 19, 24 and 29 get a boss added on each call. Every
        /// other street and game type adds none.
        /// </summary>
        public void testIfSpawnBoss(Street street, List<GameObject> gameObjects)
        {
            if (gameType == 0)
            {
                if (street.streetNo == 9 || street.streetNo == 19 || street.streetNo == 24 || street.streetNo == 29)
                {
                    spawnBoss(street, gameObjects);
                }
            }
        }

        /// <summary>
        /// Adds one zombie of a chosen type, using an unseeded Random for its seed, so these spawns
        /// are not tied to the seed field.
        /// </summary>
        public void spawn(Street street, int cameraPos, ZombieType type, List<GameObject> gameObjects)
        {
            Random random = new Random();
            street.zombies.Add(new Zombie(street.length, random.Next(0, 50000), street.streetNo, street.zombies, cameraPos, type, gameObjects));
        }

        /// <summary>
        /// Builds one boss from the seed chain. The new seed, drawn here from a range up to
        /// 4,999,999, is also the boss's own seed. The next draw from the same Random picks the
        /// type as one of the enum values numbered 0 to 5. The boss is placed at the street's
        /// middle at height 680, whatever position the constructor gave it.
        /// </summary>
        private void spawnBoss(Street street, List<GameObject> gameObjects)
        {
            Console.WriteLine("Generating Boss");
            Random random = new Random(seed);
            seed = random.Next(0, 5000000);
            ZombieType type = (ZombieType)random.Next(0, 6);
            Console.WriteLine("-Boss type: " + type);
            Zombie boss = new Zombie(street.length, seed, street.streetNo, street.zombies, 0, type, gameObjects);
            boss.pos = new Vector2(street.length / 2, 680);
            // Health scales with street number divided by 10 and is truncated to int. On street 9
            // it is 0.9 times the base, and on street 19 a base of 1000 becomes 1900.
            boss.health = (int)(boss.health * (street.streetNo / 10f));
            Console.WriteLine("-Boss health: " + boss.health);
            boss.important = true;

            street.zombies.Add(boss);
        }

        /// <summary>
        /// Only gameType 0 looks for a boss. Every other game type returns false, so updateZombies
        /// never pauses spawning for a boss outside gameType 0.
        /// </summary>
        public bool hasBossZombie(Street street)
        {
            if (gameType == 0)
            {
                foreach (Zombie zombie in street.zombies)
                {
                    if (zombie.isBoss())
                        return true;
                }
            }
            return false;
        }
    }
}
