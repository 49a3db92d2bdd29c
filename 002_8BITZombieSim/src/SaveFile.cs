/*
 * Plain data holder for a saved game: only public fields and nested record classes, with no logic
 * beyond defaults and two constructors. A SaveFile holds the run's settings and clock, up to two
 * characters, the current street's building index, the solution-mode state and a copy of every
 * street with its zombies and buildings. The constructor creates only the first character, so
 * character2, streets, streetTypes and theSolution stay null until something assigns them.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using System.Xml.Serialization;

namespace _8_BIT_Zombie_Sim
{
    public class SaveFile
    {
        //game stats
        public bool housesRaided = true;
        public int directorMode;
        public bool coop;
        public string gamerTag;
        public string dateTime;
        public int streetNo;
        public int gameHours;
        public int gameMinutes;
        public int gameSeconds;
        public int difficulty;
        public int gameplayTime;

        //player
        public int buildingInside;
        public GamePlayState gamePlayState;
        /// <summary>
        /// Created by the constructor, so it is never null on a new SaveFile; character2 is not.
        /// </summary>
        public SaveCharacter character;
        //intermission
        public bool intermissionToDo;

        //solution
        public int AI_Director;
        public string judgments;
        public int gameMode;
        public SolutionSave theSolution;

        public bool BlackAndWhite;
        public bool RunningZombies;
        public bool BigHead;
        public bool hyperCombat;
        public bool ColorfulBlood;

        /// <summary>
        /// Left null by the constructor.
        /// </summary>
        public SaveCharacter character2;

        //copy of streets
        public saveStreet[] streets;
        public StreetType[] streetTypes;
        public SaveFile()
        {
            character = new SaveCharacter();
        }
        /// <summary>
        /// One saved street: its layout flags, name and number, plus the zombies and buildings on
        /// it.
        /// </summary>
        public class saveStreet
        {
            public StreetType type;
            public int length;
            public saveZombie[] zombies;
            public saveBuilding[] buildings;
            public string streetname;
            public int streetNo;
            public bool lampposts;
            public bool telegraphpoles;
            public bool baracades;
            public bool barriers;
            public bool plants;
        }
        public class saveZombie
        {
            /// <summary>
            /// A zombie loaded without a health value gets 50.
            /// </summary>
            public int health=50;
            public Vector2 pos;
            public bool aware;
            public ZombieType type;
        }
        public class saveBuilding
        {
            public int buildingNo;
            public BuildingState state;
            public SaveTrader traider;
            public bool alarmed;
            /// <summary>
            /// An array of dictionaries rather than a single one.
            /// </summary>
            public SerializableDictionary<int, int>[] inventory;
        }

        public class SaveTrader
        {
            public int traiderSpriteNo;
            public bool lightFlicker;
            public float discountPercentage;
            public Item.Name wanted;
            public SerializableDictionary<int, int> inventory;
        }

        /// <summary>
        /// Defaults give a new character 100 of 100 health, speed 3, melee range 120 and level 1 in
        /// every skill.
        /// </summary>
        public class SaveCharacter
        {   //player position on the street
            public bool housesRaided = true;
            public int encumberedSinceStreet;
            public bool encumberedAtBeginingOfstreet;
            public Vector2 pos;
            public Vector2 velocity;
            public int nearestBuilding;
            public int zombiesKilled;
            //stuff
            public int money;
            //stats
            public int health = 100;
            public float speed = 3;
            public int maxHealth = 100;
            public int meleeRange = 120;
            public int spriteNo;

            public int healthLvl = 1;
            public int loadLvl = 1;
            public int speedLvl = 1;
            public int gunSkillLvl = 1;
            public int meleeSkillLvl = 1;
            public int traderLvl = 1;
            public int luckLvl = 1;

            public SerializableDictionary<int, int> weaponStats;
            public SerializableDictionary<int, int> weaponKills;
            public SerializableDictionary<int, int> inventory;
            public Item.Name equipedWeapon;
            public Item.Name equipedGrenade;
            public Item.Name equipedItem;
        }
        #region solution store
        /// <summary>
        /// The constructor creates an empty inventory, so a new crate never has a null one.
        /// </summary>
        public class CrateSaves
        {
            public SerializableDictionary<int, int> inventory;
            public Vector2 pos;
            public int targetStreet;
            public CrateSaves()
            {
                inventory = new SerializableDictionary<int, int>();
            }
        }
        /// <summary>
        /// The two crate lists are not created here and stay null until assigned.
        /// </summary>
        public class SolutionSave
        {
            public bool headingBack;
            public List<CrateSaves> p1crates;
            public List<CrateSaves> p2crates;
            public bool timerOn;
            public int timer;
        }
        #endregion
    }
}
