/*
 * Keeps a static registry of achievements and the list of keys the player has unlocked. The static
 * constructor registers each achievement by a short key, some with a statistic name and a target.
 * Update is called repeatedly: it compares Statistics values with hard-coded thresholds and
 * unlocks entries through SetAchievement, which also reports each unlock to Awards. The unlocked
 * list is null until loadAchievements supplies one, and until then nothing can be unlocked and
 * every query reads as locked. It also holds the mode toggles, some of which block unlocking, and
 * the ColorfulBlood setting with the UI colors it drives.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Microsoft.Xna.Framework;

namespace _8_BIT_Zombie_Sim
{
    static class Achievements
    {
        /// <summary>
        /// Null until loadAchievements runs. Every member that touches it checks for null first and
        /// then acts as if nothing is unlocked.
        /// </summary>
        private static List<string> unlockedAchievements;

        public static bool BlackAndWhite;
        /// <summary>
        /// RunningZombies and hyperCombat each make UnlockableOn true, which blocks every unlock.
        /// Grenade also reads hyperCombat to double its flight speed.
        /// </summary>
        public static bool RunningZombies;
        public static bool BigHead;
        public static bool hyperCombat;

        /// <summary>
        /// Keyed by the short achievement key. Field initializers run before the static constructor
        /// body, so the dictionary already exists when addAchievement runs. Dictionary.Add throws
        /// on a repeated key, which would make the type fail to initialize.
        /// </summary>
        public static Dictionary<string, AchievementDetails> achievementDetails = new Dictionary<string, AchievementDetails>();

        static Achievements()
        {
            // Goes through the ColorfulBlood setter, so all five UI colors start as DarkRed.
            ColorfulBlood = false;

            // complete acievements
            addAchievement( "FinishGameEasy", "Ankle deep in the dead.", "Finish the Dead Pixels on Easy or higher.");
            addAchievement("FinishGameNormal", "Waist deep in the dead.", "Finish the Dead Pixels on Normal or higher.");
            addAchievement("FinishGameOnHard", "Shoulder deep in the dead.", "Finish the Dead Pixels On Hard or higher.");
            addAchievement("FinishGameOnHardest", "Buried in the dead.", "Finish the Dead Pixels on Hardest.");

            // Entries given a statistic name and target feed getPercent. The target here must
            // match the threshold that Update checks, because that threshold is written out
            // separately.
            addAchievement("Combo3", "Bloodbath", "Reach a kill combo of 40.", "HighestCombo", 40);
            addAchievement("1968Kills", "It's a beginning.", "Get 1968 kills.", "TotalZombieskilled", 1968);

            // style points
            addAchievement("10Grenade", "Chunks of zombies everywhere!", "Kill 10 zombies with a grenade.");
            addAchievement("Shock", "50,000 volts.", "Shock 150 zombies.", "ZombiesKilledWithShockDamage", 150);
            addAchievement("Fire", "Kill it with fire.", "Set 150 zombies on fire.", "ZombiesSetOnFire", 150);
            addAchievement("Freeze", "Corpsicles", "Freeze 100 zombies.", "ZombiesFrozen", 100);
            addAchievement("Melee", "Saving ammo.", "Kill 60 zombies with melee attacks.", "MeleeKills", 60);
            addAchievement("OneShotZombiesKill", "Nice shot.", "Kill 5 zombies with one shot.");

            // The only hidden entry: its name and description read as question marks until it is
            // unlocked.
            addAchievement("ZombiePlayer", "It's the humane thing to do.", "Kill a Zombie Player", true);
            addAchievement("RaidBuildings", "Picked clean", "Empty 300 buildings of items.", "BuildingEmptied", 300);
            addAchievement("DontRaidBuildings", "It don't belong to me.", "Complete a game without raiding a building.");
            addAchievement("FinishCoopGame", "Two against the world.", "Finish a co-op game on any difficulty.");
            addAchievement("FinishSolution", "True ending.", "Finish the solution game mode on any difficulty.");
            addAchievement("Skill1", "Master of one skill.", "Max level a skill.");
            addAchievement("SkillAll", "Master of all skills.", "Max level all skills.");
            addAchievement("Wanted", "Supply and demand", "Sell a wanted item to a trader");
            addAchievement("StoreOneMillion", "If you've got the cash.", "Spend over a million dollars in trader stores.", "CashSpent", 1000000);
            addAchievement("OverEncumbered", "Pack mule.", "Walk across an entire street over encumbered.");
            addAchievement("ResurrectPlayer", "Back from the dead, but in a good way.", "Resurrect a player in coop.");

            addAchievement("armyButcher", "The Sergeant.", "Kill the ex-army sergent in the orginal game mode.");
            addAchievement("boneJob", "The Experiment.", "See the medical experiment die in the orginal game mode.");
            addAchievement("crispy", "The Husk.", "Kill the burning husk in the orginal game mode.");
            addAchievement("culu", "The Queen.", "Kill the Queen of spitters in the orginal game mode.");
            addAchievement("flayer", "The Fiend.", "Kill the clawed fiend in the orginal game mode.");
            addAchievement("ted", "The Infected.", "Kill the infected survivor in the orginal game mode.");

            addAchievement("10Waves", "Better than the guy that made the game.", "Survive 10 waves in the Last Stand Survival mode.");
            addAchievement("speedRun", "Time attack", "Complete a Last Stand time attack game.");


            
        }

        /// <summary>
        /// The overloads differ only in which details they pass on. Omitted details keep their
        /// defaults, so hidden is false and a target of 0 makes hasTarget false.
        /// </summary>
        private static void addAchievement(string name, string fullName, string description)
        {
            achievementDetails.Add(name, new AchievementDetails(name, fullName, description));
        }

        private static void addAchievement(string name, string fullName, string description, bool hidden)
        {
            achievementDetails.Add(name, new AchievementDetails(name, fullName, description, hidden));
        }

        private static void addAchievement(string name, string fullName, string description, string statName, int target)
        {
            achievementDetails.Add(name, new AchievementDetails(name, fullName, description, false, statName, target));
        }

        private static void addAchievement(string name, string fullName, string description, bool hidden, string statName, int target)
        {
            achievementDetails.Add(name, new AchievementDetails(name, fullName, description, hidden, statName, target));
        }


        /// <summary>
        /// Display data for one achievement. The public fullName and description getters hide the
        /// text of a hidden entry until its key is unlocked, and they check Achievements again on
        /// every read.
        /// </summary>
        public class AchievementDetails
        {
            string FullName;
            string Description;
            string name;
            bool hidden;

            /// <summary>
            /// statName is the Statistics key that getPercent reads, and target is the value
            /// counted as 100 percent.
            /// </summary>
            public string statName;
            public int target;

            public string description
            {
                get
                {
                    if (hidden && !Achievements.GetAchievement(name))
                    {
                        return "?????";
                    }
                    else
                    {
                        return Description;
                    }
                }
            }

            public string fullName
            {
                get
                {
                    if (hidden && !Achievements.GetAchievement(name))
                    {
                        return "?";
                    }
                    else
                    {
                        return FullName;
                    }
                }
            }

            /// <summary>
            /// A target of 0 is the default for entries without a statistic, and it also keeps
            /// getPercent from dividing by zero.
            /// </summary>
            public bool hasTarget
            {
                get
                {
                    return target != 0;
                }
            }

            public AchievementDetails(string name, string fullName, string description)
            {
                this.name = name;
                this.Description = description;
                this.FullName = fullName;
            }

            public AchievementDetails(string name, string fullName, string description, bool hidden)
            {
                this.name = name;
                this.Description = description;
                this.FullName = fullName;
                this.hidden = hidden;
            }

            public AchievementDetails(string name, string fullName, string description, bool hidden, string statName, int target)
            {
                this.name = name;
                this.Description = description;
                this.FullName = fullName;
                this.hidden = hidden;
                this.statName = statName;
                this.target = target;
            }
        }


        /// <summary>
        /// These colors are DarkRed while ColorfulBlood is off and random picks from
        /// Blood.randomColor while it is on.
        /// </summary>
        private static bool privateColorfulBlood;
        public static Color comboColor;
        public static Color lifeColor;
        public static Color itemColor;
        public static Color contextColor;
        public static Color tutColor;
        public static bool ColorfulBlood
        {
            get
            {
                return privateColorfulBlood;
            }
            // Setting true, even when it is already true, picks new random colors for all five.
            set
            {
                privateColorfulBlood = value;
                if (value)
                {
                    comboColor = Blood.randomColor();
                    lifeColor = Blood.randomColor();
                    itemColor = Blood.randomColor();
                    contextColor = Blood.randomColor();
                    tutColor = Blood.randomColor();
                }
                else
                {
                    comboColor = Color.DarkRed;
                    lifeColor = Color.DarkRed;
                    itemColor = Color.DarkRed;
                    contextColor = Color.DarkRed;
                    tutColor = Color.DarkRed;
                }
            }
        }

        /// <summary>
        /// Rerolls four of the colors and leaves tutColor as it is. It does not check
        /// ColorfulBlood, so calling it while the setting is off also replaces the DarkRed values.
        /// </summary>
        public static void regenerateColors()
        {
            comboColor = Blood.randomColor();
            lifeColor = Blood.randomColor();
            itemColor = Blood.randomColor();
            contextColor = Blood.randomColor();
        }


        /// <summary>
        /// Counts every registered achievement, hidden ones included.
        /// </summary>
        public static int noOfAchievements()
        {
            return achievementDetails.Count();
        }

        /// <summary>
        /// True while RunningZombies or hyperCombat is set. SetAchievement then refuses every
        /// unlock.
        /// </summary>
        public static bool UnlockableOn
        {
            get
            {
                if (RunningZombies || hyperCombat)
                {
                    return true;
                }
                return false;
            }
        }




        static bool flag;
        /// <summary>
        /// Each call re-checks the statistic thresholds, which equal the targets registered in the
        /// constructor. It then retries any keys queued in recentAchievments. Keys that are already
        /// unlocked are marked for removal; the others go through SetAchievement, which marks them
        /// for removal itself on success.
        /// </summary>
        public static void Update()
        {
            flag = false;
            if (Statistics.getStat("HighestCombo") >= 40)  // after killing this many in a row, there is an achievement
            {
                SetAchievement("Combo3");
                flag = true;
            }

            if (Statistics.getStat("ZombiesFrozen") >= 100)
            {
                SetAchievement("Freeze");
                flag = true;
            }
            if (Statistics.getStat("ZombiesSetOnFire") >= 150)
            {
                SetAchievement("Fire");
                flag = true;
            }
            if (Statistics.getStat("ZombiesKilledWithShockDamage") >= 150)
            {
                SetAchievement("Shock");
                flag = true;
            }
            if (Statistics.getStat("MeleeKills") >= 60)
            {
                SetAchievement("Melee");
                flag = true;
            }
            if (Statistics.getStat("TotalZombieskilled") >= 1968)
            {
                SetAchievement("1968Kills");
                flag = true;
            }
            if (Statistics.getStat("CashSpent") >= 1000000)
            {
                SetAchievement("StoreOneMillion");
                flag = true;
            }
            if (Statistics.getStat("BuildingEmptied") >= 300)
            {
                SetAchievement("RaidBuildings");
                flag = true;
            }

            
            foreach (string recentAchievment in recentAchievments)
            {
                if (GetAchievement(recentAchievment))
                {
                    recentAchievmentsToDelete.Add(recentAchievment);
                }
                else
                {
                    SetAchievement(recentAchievment);
                }
            }

            // Removal happens here rather than inside the loop above, because changing a List
            // while foreach enumerates it throws. The helper list is then cleared so the next call
            // starts empty.
            foreach (string s in recentAchievmentsToDelete)
            {
                recentAchievments.Remove(s);
            }
            recentAchievmentsToDelete.Clear();
        }

        static List<string> recentAchievments = new List<string>();
        static List<string> recentAchievmentsToDelete = new List<string>();
        /// <summary>
        /// Unlocks a key once. It returns early under UnlockableOn, debug or mod, and does nothing
        /// while the unlocked list is not loaded. The key is added before its name is read, so a
        /// hidden entry reports its real name to Awards. A key missing from the registry is still
        /// recorded, and Awards receives "Error" as its name.
        /// </summary>
        public static void SetAchievement(string pchName)
        {
            if (UnlockableOn || Global.debug || Global.mod)
            {
                return;
            }
            if (GetAchievement(pchName) == false)
            {
                if (unlockedAchievements != null)
                {
                    unlockedAchievements.Add(pchName);

                    AchievementDetails achievementDetails;
                    string achievementName;
                    if (Achievements.achievementDetails.TryGetValue(pchName, out achievementDetails))
                    {
                        achievementName = achievementDetails.fullName;
                    }
                    else
                    {
                        achievementName = "Error";
                    }
                    Awards.awardUnloacked(achievementName);

                    // Marks the key so that the next Update drops it from recentAchievments if it
                    // was waiting there.
                    recentAchievmentsToDelete.Add(pchName);
                }
            }
        }

        /// <summary>
        /// Returns false both for a locked key and before loadAchievements has run.
        /// </summary>
        public static bool GetAchievement(string pchName)
        {
            if (unlockedAchievements == null)
            {
                return false;
            }
            return unlockedAchievements.Contains(pchName);
        }



        /// <summary>
        /// Re-locks one key. It does nothing while no list is loaded or when the key is absent.
        /// </summary>
        public static void ClearAchievement(string pchName)
        {
            if (unlockedAchievements != null)
            {
                unlockedAchievements.Remove(pchName);
            }
        }

        /// <summary>
        /// Progress toward a targeted achievement as a whole percent. The statistic is clamped to
        /// 0..target, scaled by 100/target and truncated. With target 150 and stat 75 the result is
        /// 50; a stat of 400 clamps to 150 and gives 100. Entries without a target give 0, and an
        /// unregistered key throws KeyNotFoundException.
        /// </summary>
        public static int getPercent(string name)
        {
            if (achievementDetails[name].hasTarget)
            {
                return (int)(100f / achievementDetails[name].target * MathHelper.Clamp(Statistics.getStat(achievementDetails[name].statName), 0, achievementDetails[name].target));
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Works like getPercent but scales to value instead of 100. For example, value 200, target
        /// 40 and stat 20 give 200 / 40 * 20 = 100.
        /// </summary>
        public static int getPercent(string name, int value)
        {
            if (achievementDetails[name].hasTarget)
            {
                return (int)(((float)value / achievementDetails[name].target) * MathHelper.Clamp(Statistics.getStat(achievementDetails[name].statName), 0, achievementDetails[name].target));
            }
            else
            {
                return 0;
            }
        }


        /// <summary>
        /// Keeps the given list itself rather than a copy, so later unlocks are added to the
        /// caller's list. Passing null disables unlocking again.
        /// </summary>
        public static void loadAchievements(List<string> file)
        {
            unlockedAchievements = file;
        }

        /// <summary>
        /// Returns the same list object that SetAchievement and ClearAchievement change, or null if
        /// nothing was loaded.
        /// </summary>
        public static List<string> saveAchievements()
        {
            return unlockedAchievements;
        }










    }

}
