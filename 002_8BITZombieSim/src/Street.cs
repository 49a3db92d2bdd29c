using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace _8_BIT_Zombie_Sim
{
    /// <summary>
    /// One street of the city: its name, its length in world pixels, the row of buildings along it
    /// and the zombies on it. A new street is rolled from the city plan and the director's odds; a
    /// saved one comes back from its saveStreet.
    /// </summary>
    class Street
    {
        //street qualities
        public int streetNo;
        public StreetType type;
        public int length;
        public string streetname;
        //contents
        public List<Zombie> zombies;
        public Building[] buildings;
        //props, rebuilt by addObjects from these flags
        public bool lampposts, telegraphpoles, baracades, barriers, plants;

        /// <summary>
        /// Rolls a new street of the type the city plan gives its number. gameObjects is still null
        /// for a new game's first street; it only goes on to the boss spawn, which never acts on
        /// street 0.
        /// </summary>
        public Street(int iStreetNo, bool iCoop, StreetType[] streettypes, AI_Director director, List<GameObject> gameObjects, int gameMode)
        {
            streetNo = iStreetNo;
            type = streettypes[streetNo];
            Random random = new Random();
            switch (type)
            {
                case StreetType.mall:
                case StreetType.lastStandMall:
                    streetname = Stats.mallNameTable[random.Next(0, Stats.mallNameTable.Count())];
                    break;
                case StreetType.tunnel:
                    streetname = Stats.tunnelNameTable[random.Next(0, Stats.tunnelNameTable.Count())];
                    break;
                case StreetType.powerPlant:
                    // The HUD shortens exactly this name (Character.drawStatus).
                    streetname = "Fidler Green Power Station";
                    break;
                default:
                    streetname = Stats.streetNameTable[random.Next(0, Stats.streetNameTable.Count())];
                    break;
            }
            // Lengths: the tutorial fits its 13 messages, one per 250 pixels of camera travel
            // (4280 to 4529); last stand's mall is the 3280 of its camera; every other street
            // leaves room past the crate drops at 1400-5999.
            if (type == StreetType.tutorial)
            {
                length = 4400;
            }
            else if (type == StreetType.lastStandMall)
            {
                length = 3280;
            }
            else
            {
                length = random.Next(8000, 12000);
            }

            Item.Name[] houseRollTable = generateRollTable(true);
            Item.Name[] storeRollTable = generateRollTable(false);
            List<Building> row = new List<Building>();
            for (int x = 0; x < length; x += Stats.building[row.Last().buildingNo].width * 5)
            {
                row.Add(new Building(random.Next(0, 500000), type, streetNo, houseRollTable, storeRollTable, iCoop, null, null, director));
                row.Last().buildingPos = x;
            }
            buildings = row.ToArray();
            // The director's traders go to buildings with a door and away from the street ends.
            List<Building> candidates = new List<Building>();
            foreach (Building b in buildings)
            {
                if (Stats.building[b.buildingNo].type != "XXX" && b.buildingPos > 250 && b.buildingPos < length - 500)
                {
                    candidates.Add(b);
                }
            }
            for (int i = 0; i < director.noOfTraders && candidates.Count > 0; i++)
            {
                Building trader = candidates[random.Next(0, candidates.Count)];
                trader.makeTrader(random.Next(0, 500000), streetNo, storeRollTable);
                candidates.Remove(trader);
            }

            lampposts = type != StreetType.mall && type != StreetType.lastStandMall && type != StreetType.tunnel;
            telegraphpoles = lampposts && random.Next(0, 2) == 0;
            barriers = type == StreetType.tunnel || type == StreetType.roadToPowerplant || type == StreetType.powerPlant;
            plants = type == StreetType.mall || type == StreetType.lastStandMall;
            baracades = gameMode == 0 && (streetNo == 9 || streetNo == 19 || streetNo == 24 || streetNo == 29);

            zombies = new List<Zombie>();
            director.testIfSpawnBoss(this, gameObjects);
        }

        /// <summary>
        /// A saved street. Buildings keep their order, and so their door numbers; their positions
        /// follow from their widths as when the street was rolled.
        /// </summary>
        public Street(int iStreetNo, SaveFile.saveStreet save)
        {
            streetNo = iStreetNo;
            type = save.type;
            length = save.length;
            streetname = save.streetname;
            lampposts = save.lampposts;
            telegraphpoles = save.telegraphpoles;
            baracades = save.baracades;
            barriers = save.barriers;
            plants = save.plants;
            Random random = new Random();
            List<Building> row = new List<Building>();
            int x = 0;
            foreach (SaveFile.saveBuilding b in save.buildings)
            {
                row.Add(new Building(b, x));
                x += Stats.building[b.buildingNo].width * 5;
            }
            buildings = row.ToArray();
            zombies = new List<Zombie>();
            foreach (SaveFile.saveZombie z in save.zombies)
            {
                zombies.Add(new Zombie(z, random.Next(0, 50000), length));
            }
        }

        /// <summary>
        /// Each item appears once per point of its house or store chance, from the items of this
        /// street's level and below.
        /// </summary>
        Item.Name[] generateRollTable(bool house)
        {
            List<Item.Name> table = new List<Item.Name>();
            foreach (KeyValuePair<Item.Name, Stats.ItemStats> item in Stats.item)
            {
                if (item.Value.lvl <= streetNo + 1)
                {
                    table.AddRange(Enumerable.Repeat(item.Key, house ? item.Value.houseChance : item.Value.storeChance));
                }
            }
            return table.ToArray();
        }

        /// <summary>
        /// Adds this street's props to a fresh object list. They stand at fixed spacing, so the
        /// street looks the same on every visit and after a load.
        /// </summary>
        public void addObjects(List<GameObject> gameObjects)
        {
            for (int x = 400; x < length - 400; x += 800)
            {
                if (lampposts)
                {
                    gameObjects.Add(prop(x, 330, 0));
                }
                if (telegraphpoles && x % 1600 == 400)
                {
                    gameObjects.Add(prop(x, 780, 1));
                }
                if (barriers)
                {
                    gameObjects.Add(solidProp(x + 400, 450, 3));
                }
                if (plants)
                {
                    gameObjects.Add(solidProp(x, 700, 4));
                }
            }
            if (baracades)
            {
                gameObjects.Add(prop(length - 150, 330, 2));
            }
        }

        /// <summary>
        /// streetItems holds the props side by side, 20 wide and 60 high: lamppost, telegraph pole,
        /// barricade, barrier, plant. Like other objects they are drawn five times larger, standing
        /// on their Y, and never expire.
        /// </summary>
        GameObject prop(int x, int y, int item)
        {
            return new GameObject(new Vector4(x, y, 0, 0), Sprite.streetItems, Vector4.Zero, 0, new Rectangle(item * 20, 0, 20, 60));
        }

        GameObject solidProp(int x, int y, int item)
        {
            GameObject solid = prop(x, y, item);
            solid.makeSolid(new Point(100, 20));
            return solid;
        }

        public void drawbulidings(int cameraPos)
        {
            foreach (Building b in buildings)
            {
                if (b.buildingPos + Stats.building[b.buildingNo].width * 5 > cameraPos && b.buildingPos < cameraPos + 1280)
                {
                    b.draw(cameraPos);
                }
            }
        }

        /// <summary>
        /// Zombies are kept only when important (the boss, and those a load restored) and alive;
        /// the director tops up the others.
        /// </summary>
        public SaveFile.saveStreet Save()
        {
            SaveFile.saveStreet save = new SaveFile.saveStreet();
            save.type = type;
            save.length = length;
            save.streetname = streetname;
            save.streetNo = streetNo;
            save.lampposts = lampposts;
            save.telegraphpoles = telegraphpoles;
            save.baracades = baracades;
            save.barriers = barriers;
            save.plants = plants;
            save.buildings = new SaveFile.saveBuilding[buildings.Length];
            for (int i = 0; i < buildings.Length; i++)
            {
                save.buildings[i] = buildings[i].Save();
            }
            List<SaveFile.saveZombie> kept = new List<SaveFile.saveZombie>();
            foreach (Zombie z in zombies)
            {
                if (z.important && z.health > 0)
                {
                    kept.Add(z.Save());
                }
            }
            save.zombies = kept.ToArray();
            return save;
        }
    }
}
