using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
#if WINDOWS
using System.Windows.Forms;
#endif
using System.Globalization;

namespace _8_BIT_Zombie_Sim
{
    /// <summary>
    /// Holds the game's data tables as static fields, filled once by Load from CSV text rows and
    /// string arrays before anything reads them.
    /// </summary>
    static class Stats
    {
        static public Dictionary<ZombieType, ZombieStats> zombie;
        static public Dictionary<Item.Name, ItemStats> item;
        static public Dictionary<Item.Name, WeaponStats> weapon;
        static public CharacterStats[] characters;
        static public BuildingStats[] building;
        static public int[] streetRollTable;
        static public int[] mallRollTable;
        static public int[] tunnelRollTable;

        static public string[] streetNameTable;
        static public string[] mallNameTable;
        static public string[] tunnelNameTable;

        static public string[] xboxTutorialText;
        static public string[] psxTutorialText;
        static public string[] keyboardTutorialText;
        static public string[] defaultTutorialText;

        static public Dictionary<Point, List<CutSceneStats>> cutScene;
        /// <summary>
        /// Every CSV list skips its first row as a header, so a list with only a header gives an
        /// empty table. A malformed row throws: missing columns raise IndexOutOfRange, bad numbers
        /// raise FormatException, unknown enum names raise ArgumentException, and a repeated zombie
        /// or item name makes Dictionary.Add throw.
        /// </summary>
        public static void Load(List<string> iItemStats, List<string> iZombieStats, List<string> iweaponStats, List<string> iCharacterStats, List<string> iBuildingStats, int[] iStreetRollTable, int[] iMallRollTableList, int[] iTunnelRollTableList, string[] streetNames, string[] mallNames, string[] tunnelNames, string[] _xboxTutorialText, string[] _keyboardTutorialtext, string[] _psxTutorialtext, string[] _defaultTutorialtext, string[] iCutSceneStats)
        {            
            //first time to get stuff
            zombie = new Dictionary<ZombieType, ZombieStats>();
            bool first = true;
            foreach (string stats in iZombieStats)
            {
                if (first == false)
                {
                    // A plain comma split, so text in these columns must not contain commas; only
                    // the cut scene rows go through splitString, which honours quotes.
                    string[] characteristics = stats.Split(Convert.ToChar(","));
                    zombie.Add((ZombieType)Enum.Parse(typeof(ZombieType), characteristics[0], true),//name
                        new ZombieStats(
                        characteristics[ 1] == "TRUE" ? true : false, //spitting
                        Convert.ToInt32(characteristics[ 2]), //spittingDamage
                        float.Parse(characteristics[ 3], CultureInfo.InvariantCulture), //speed
                        Convert.ToInt32(characteristics[ 4]), //health
                        Convert.ToInt32(characteristics[ 5]), //strengh
                        Convert.ToInt32(characteristics[ 6]), //sight
                        Convert.ToInt32(characteristics[ 7]), //hearing
                        Convert.ToInt32(characteristics[ 8]), //awareVolume
                        Convert.ToInt32(characteristics[ 9]), //damageVolume
                        Convert.ToInt32(characteristics[10]), //maxMoney
                        Convert.ToInt32(characteristics[11]), //minMoney
                        new Color(Convert.ToInt32(characteristics[12]), Convert.ToInt32(characteristics[13]), Convert.ToInt32(characteristics[14])),
                        new ZombieStats.Chance(Convert.ToInt32(characteristics[15]), Convert.ToInt32(characteristics[16]), Convert.ToInt32(characteristics[17])),
                        new ZombieStats.Chance(Convert.ToInt32(characteristics[18]), Convert.ToInt32(characteristics[19]), Convert.ToInt32(characteristics[20])),
                        new ZombieStats.Chance(Convert.ToInt32(characteristics[21]), Convert.ToInt32(characteristics[22]), Convert.ToInt32(characteristics[23]))));
                }
                else
                {
                    first = false;
                }

            }
            //first time to get stuff
            item = new Dictionary<Item.Name, ItemStats>();

            first = true;
            foreach (string stats in iItemStats)
            {
                if (first == false)
                {
                    string[] characteristics = stats.Split(Convert.ToChar(","));
                    item.Add((Item.Name)Enum.Parse(typeof(Item.Name), characteristics[0], true),
                        new ItemStats(
                        characteristics[1],
                        characteristics[2],
                        Convert.ToInt32(characteristics[3]),
                        Convert.ToInt32(characteristics[4]),
                        Convert.ToInt32(characteristics[5]),
                        (Item.Type)Enum.Parse(typeof(Item.Type), characteristics[6], true),
                        Convert.ToInt32(characteristics[7]),
                        Convert.ToInt32(characteristics[8]),
                        Convert.ToInt32(characteristics[9]),
                        Convert.ToInt32(characteristics[10])));
                }
                else
                {
                    first = false;
                }
            }

            //first time to get stuff
            weapon = new Dictionary<Item.Name, WeaponStats>();
            first = true;
            foreach (string stats in iweaponStats)
            {
                if (first == false)
                {
                    string[] characteristics = stats.Split(Convert.ToChar(","));
                    // The column order follows the WeaponStats constructor, not its field order.
                    // For example, column 9 is vol, while the flags in columns 16 to 18 are fire,
                    // frozen, shock.
                    weapon.Add((Item.Name)Enum.Parse(typeof(Item.Name), characteristics[0], true),
                        new WeaponStats(
                        Convert.ToInt32(characteristics[ 1]),
                        float.Parse(characteristics[ 2], CultureInfo.InvariantCulture),
                        Convert.ToInt32(characteristics[ 3]),
                        Convert.ToInt32(characteristics[ 4]),
                        Convert.ToInt32(characteristics[ 5]),
                        (Item.Name)Enum.Parse(typeof(Item.Name), characteristics[ 6], true),
                        Convert.ToInt32(characteristics[ 7]),
                        Convert.ToInt32(characteristics[ 8]),
                        Convert.ToInt32(characteristics[9]),
                        Convert.ToInt32(characteristics[10]),
                        Convert.ToInt32(characteristics[11]),
                        characteristics[12] == "TRUE" ? true : false,
                        characteristics[13],
                        characteristics[14],
                        Convert.ToInt32(characteristics[15]),
                        characteristics[16]=="TRUE"?true:false,
                        characteristics[17]=="TRUE"?true:false,
                        characteristics[18]=="TRUE"?true:false));
                }
                else
                {
                    first = false;
                }
            }

            //character
             List<CharacterStats> tempCharacters = new List<CharacterStats>();
            first = true;
            foreach (string stats in iCharacterStats)
            {
                if (first == false)
                {
                    string[] characteristics = stats.Split(Convert.ToChar(","));
                    tempCharacters.Add(
                        new CharacterStats(
                        characteristics[0],
                        characteristics[1],
                        characteristics[2],
                        Convert.ToInt32(characteristics[3]),
                        Convert.ToInt32(characteristics[4]),
                        Convert.ToInt32(characteristics[5]),
                        Convert.ToInt32(characteristics[6]),
                        Convert.ToInt32(characteristics[7]),
                        Convert.ToInt32(characteristics[8]),
                        Convert.ToInt32(characteristics[9])
                        ));
                }
                else
                {
                    first = false;
                }
            }
            // Characters are kept in file row order, so the array index is the row number minus
            // one for the header.
            characters = tempCharacters.ToArray();

            //building
             List<BuildingStats> tempBuilding = new List<BuildingStats>();
            first = true;
            foreach (string stats in iBuildingStats)
            {
                if (first == false)
                {
                    string[] characteristics = stats.Split(Convert.ToChar(","));
                    tempBuilding.Add(
                        new BuildingStats(
                        Convert.ToInt32(characteristics[0]),
                        Convert.ToInt32(characteristics[1]),
                        Convert.ToInt32(characteristics[2]),
                        Convert.ToInt32(characteristics[3]),
                        characteristics[4],
                        Convert.ToInt32(characteristics[5])
                        ));
                }
                else
                {
                    first = false;
                }
            }
            // Buildings are also kept in row order, so other code can refer to a building by its
            // array index.
            building = tempBuilding.ToArray();

            //cutscenes


            Dictionary<Point, List<CutSceneStats>> temp = new Dictionary<Point, List<CutSceneStats>>();
            first = true;
            foreach (string stats in iCutSceneStats)
            {
                if (first == false)
                {
                    // Cut scene text may contain commas, so these rows use the quote-aware
                    // splitter.
                    string[] characteristics = splitString(stats);
                    // Columns 0 and 1 form the key. Rows with the same pair are collected into one
                    // list in file order, which keeps a scene's frames in sequence.
                    Point myPoint = new Point(Convert.ToInt32(characteristics[0]), Convert.ToInt32(characteristics[1]));
                    List<CutSceneStats> listCheck;
                    if (temp.TryGetValue(myPoint, out listCheck) == false)
                    {
                        temp.Add(myPoint, new List<CutSceneStats>());
                    }
                    // The text is column 2 and the image number is column 3, the reverse of the
                    // CutSceneStats constructor's argument order.
                    temp[myPoint].Add(new CutSceneStats(Convert.ToInt32(characteristics[3]), characteristics[2], (CutScene.Effect)Enum.Parse(typeof(CutScene.Effect), characteristics[4], true)));
                }
                else
                {
                    first = false;
                }
            }
            cutScene = temp;


            // The arrays below are kept by reference, not copied, so later changes by the caller
            // show through these fields.
            streetRollTable = iStreetRollTable;
            mallRollTable = iMallRollTableList;
            tunnelRollTable = iTunnelRollTableList;

            streetNameTable = streetNames;
            mallNameTable = mallNames;
            tunnelNameTable = tunnelNames;

            xboxTutorialText = _xboxTutorialText;
            psxTutorialText = _psxTutorialtext;
            keyboardTutorialText = _keyboardTutorialtext;
            defaultTutorialText = _defaultTutorialtext;
        }
        /// <summary>
        /// Splits one CSV row on commas that are outside double quotes. Quote characters are
        /// dropped from the output. For example, 1,2,"Hi, you",3 becomes ["1","2","Hi, you","3"].
        /// </summary>
        private static string[] splitString(string statSheet)
        {
            List<string> output = new List<string>();
            // Starts with one empty field, so an empty input returns a single empty string and a
            // trailing comma adds an empty last field.
            output.Add("");
            int splitPoint=0;
            bool ignore=false;
            for(int i=0;i<statSheet.Count();i++)
		    {
                if (statSheet[i] != '"')
                {
                    if (statSheet[i] == ',' && ignore == false)
                    {
                        splitPoint++;
                        output.Add("");
                    }
                    else
                    {
                        output[splitPoint] += statSheet[i];
                    }
                }
                else
                {
                    // Each quote toggles whether commas are taken as text or as separators.
                    ignore = !ignore;
                    if (statSheet[i] != '"' && statSheet[i + 1] != '"')
                    {
                        output[splitPoint] += statSheet[i];
                        i++;
                    }
                }
		    }
            return output.ToArray();
        }
        public class CharacterStats
        {
            public string name;
            public string crime;
            public string sentance;
            public int healthLvl;
            public int loadLvl;
            public int speedLvl;
            public int gunSkillLvl;
            public int meleeSkillLvl;
            public int traderLvl;
            public int luckLvl;
            public CharacterStats(string iName, string iCrime, string iSentance, int iHealthLvl, int iLoadLvl, int iSpeedLvl, int iGunSkillLvl, int iMeleeSkillLvl, int iTraderLvl, int iLuckLvl)
            {
                name = iName;
                crime = iCrime;
                sentance = iSentance;
                healthLvl = iHealthLvl;
                loadLvl = iLoadLvl;
                speedLvl = iSpeedLvl;
                gunSkillLvl = iGunSkillLvl;
                meleeSkillLvl = iMeleeSkillLvl;
                traderLvl = iTraderLvl;
                luckLvl = iLuckLvl;
            }
        }
        #region weapon
        public class WeaponStats
        {
            public int vol;
            public int damage;
            public float shotsPerSecond;
            public int range;
            public int width;
            public int shotsUsed;
            public int penetration;
            public Item.Name ammoType;
            public int stunTime;
            public int meleeDamage;
            public int gunSprite;
            public int blastSprite;
            public bool gib;
            public string Sound;
            public string reloadSound;
            public bool fire;
            public bool shock;
            public bool frozen;
            public WeaponStats(int iDamage, float iShotsPerSecond, int iRange, int iWidth, int iPenetration, Item.Name iAmmoType, int iStunTime, int iMeleeDamage, int iVol, int iGunSprite, int iBlastSprite, bool iGib, string iSSound, string iReloadingSound, int iShotsUsed, bool iFire, bool iFrozen, bool iShock)
            {
                damage = iDamage;
                shotsPerSecond = iShotsPerSecond;
                range = iRange;
                width = iWidth;
                penetration = iPenetration;
                ammoType = iAmmoType;
                stunTime = iStunTime;
                meleeDamage = iMeleeDamage;
                gunSprite = iGunSprite;
                blastSprite = iBlastSprite;
                vol = iVol;
                gib = iGib;
                Sound = iSSound;
                reloadSound = iReloadingSound;
                shotsUsed = iShotsUsed;
                fire = iFire;
                shock = iShock;
                frozen = iFrozen;
            }
        }
        #endregion
        #region item
        public class ItemStats
        {
            public string cleanName;
            public string description;
            public int weight;
            public int buyPrice;
            public int sellPrice;
            public Item.Type type;
            public int houseChance;
            public int storeChance;
            public int maxAmount;
            public int lvl;
            public ItemStats(string iCleanName, string iDescription, int iWeight, int iBuyPrice, int iSellPrice, Item.Type iType, int iHouseChance, int iStoreChance, int iMaxAmount, int iLvl)
            {
                cleanName = iCleanName;
                description = iDescription;
                weight = iWeight;
                buyPrice = iBuyPrice;
                sellPrice = iSellPrice;
                type = iType;
                houseChance = iHouseChance;
                storeChance = iStoreChance;
                maxAmount = iMaxAmount;
                lvl = iLvl;
            }
        }
        #endregion
        #region ZombieTypes
        public class ZombieStats
        {
            public Color bloodColor;
            public bool spitting;
            public int spittingDamage;
            public float speed;
            public int health;
            public int strengh;
            public int sight;
            public int hearing;
            public int awareVolume;
            public int damageVolume;
            public int minMoney;
            public int maxMoney;    

            /// <summary>
            /// Stores level, chance and maxLevel; note the constructor takes chance second and
            /// maxLevel third.
            /// </summary>
            public class Chance
            {
                public int level;
                public int maxLevel;
                public int chance;
                public Chance(int iLevel, int iChance, int iMaxLevel)
                {
                    level = iLevel;
                    maxLevel = iMaxLevel;
                    chance = iChance;
                }                
            }
            public Chance[] chance;
            public ZombieStats(bool iSpitting, int iSpittingDamage, float iSpeed, int iHealth, int iStrengh, int iSight, int iHearing, int iAwareVolume, int iDamageVolume, int iMaxMoney, int iMinMoney, Color iBloodColor, Chance normalChance, Chance solutionChance, Chance lastStandChance)
            {
                bloodColor = iBloodColor;
                spitting = iSpitting;
                spittingDamage = iSpittingDamage;
                speed = iSpeed;
                health = iHealth;
                strengh = iStrengh;
                sight = iSight;
                hearing = iHearing;
                awareVolume = iAwareVolume;
                damageVolume = iDamageVolume;
                minMoney = iMinMoney;
                maxMoney = iMaxMoney;
                // The array always has three slots in a fixed order, so callers index it by mode.
                chance = new Chance[3];
                chance[0] = normalChance;
                chance[1] = solutionChance;
                chance[2] = lastStandChance;
            }
        }
        #endregion
        #region building
        public class BuildingStats
        {
            public int spritePos;
            public int doorPos;
            public int doorWidth;
            public int width;
            public string type;
            public int spritesheet;
            public BuildingStats(int iWidth, int iSpritePos, int iDoorPos, int iDoorWidth, string iType, int iSpriteSheet)
            {
                spritePos = iSpritePos;
                doorPos = iDoorPos;
                doorWidth = iDoorWidth;
                width = iWidth;
                type = iType;
                spritesheet = iSpriteSheet;
            }
        }
        #endregion

        public class CutSceneStats
        {
            public int image;
            public string text;
            public CutScene.Effect effect;
            public CutSceneStats(int iImage, string iText, CutScene.Effect iEffect)
            {
                image = iImage;
                text = iText;
                effect = iEffect;
            }
        }
    }
}
