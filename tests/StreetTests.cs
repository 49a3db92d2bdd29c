/*
 * Builds Street objects from an AI_Director and checks them against the Stats tables: their names,
 * buildings and traders, their save and load, and the streets that get a boss. The Director helper
 * passes a game mode and a mode to regenerate. The last test grows a Gameplay's street list up to
 * its target street, then calls the private updateNormal on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Xunit;
using _8_BIT_Zombie_Sim;

namespace DeadPixels.Tests
{
    public class StreetTests
    {
        /// <summary>
        /// xUnit runs this before each test, so GameData.Load comes before any street is built.
        /// </summary>
        public StreetTests() { GameData.Load(); }

        static AI_Director Director(int gameMode, int mode)
        {
            var director = new AI_Director();
            // The game mode and mode are passed to regenerate, and the other arguments are fixed.
            director.regenerate(1, 1, gameMode, false, "", mode, null, null);
            return director;
        }

        [Fact]
        public void AStreetOfEachTypeTakesItsNameBuildingsAndTradersFromItsTables()
        {
            AI_Director director = Director(0, 0);
            // Every street type is built once, as street 0 in game mode 0.
            foreach (StreetType type in Enum.GetValues(typeof(StreetType)))
            {
                var street = new Street(0, false, new[] { type }, director, null, 0);
                Assert.Equal(type, street.type);
                int[] buildingTable = Stats.streetRollTable;
                string[] names = Stats.streetNameTable;
                // Malls, including the last-stand mall, use the mall tables, and tunnels use the
                // tunnel tables. The power plant keeps the street building table but has a single
                // name.
                if (type == StreetType.mall || type == StreetType.lastStandMall) { buildingTable = Stats.mallRollTable; names = Stats.mallNameTable; }
                if (type == StreetType.tunnel) { buildingTable = Stats.tunnelRollTable; names = Stats.tunnelNameTable; }
                if (type == StreetType.powerPlant) names = new[] { "Fidler Green Power Station" };
                Assert.Contains(street.streetname, names);
                Assert.All(street.buildings, b => Assert.Contains(b.buildingNo, buildingTable));
                // The last building's position plus its width times 5 must reach the street's
                // length.
                Assert.True(street.buildings.Last().buildingPos + Stats.building[street.buildings.Last().buildingNo].width * 5 >= street.length);
                // Tunnels are left out of the trader count.
                if (type != StreetType.tunnel)
                    Assert.Equal(director.noOfTraders, street.buildings.Count(b => b.state == BuildingState.trader));
            }
            // With game mode 1, a normal street has no traders.
            Assert.Equal(0, new Street(0, false, new[] { StreetType.normal }, Director(1, 0), null, 1).buildings.Count(b => b.state == BuildingState.trader));
        }

        [Fact]
        public void AStreetSavedAndLoadedBackIsTheSameStreet()
        {
            var types = Enumerable.Repeat(StreetType.normal, 20).ToArray();
            // Street 19 of twenty normal streets, in game mode 0.
            var street = new Street(19, false, types, Director(0, 0), new List<GameObject>(), 0);
            var writer = new XmlSerializer(typeof(SaveFile.saveStreet));
            var text = new StringWriter();
            writer.Serialize(text, street.Save());
            // The loading constructor is given the street number and the deserialized save.
            var loaded = new Street(19, (SaveFile.saveStreet)writer.Deserialize(new StringReader(text.ToString())));

            Assert.Equal(street.streetname, loaded.streetname);
            Assert.Equal(street.type, loaded.type);
            Assert.Equal(street.length, loaded.length);
            Assert.Equal(street.buildings.Select(b => (b.buildingNo, b.buildingPos, b.state, b.alarmed)), loaded.buildings.Select(b => (b.buildingNo, b.buildingPos, b.state, b.alarmed)));
            Assert.Equal(street.zombies.Select(z => (z.type, z.health, z.pos)), loaded.zombies.Select(z => (z.type, z.health, z.pos)));
            Assert.Equal((street.lampposts, street.telegraphpoles, street.baracades, street.barriers, street.plants),
                (loaded.lampposts, loaded.telegraphpoles, loaded.baracades, loaded.barriers, loaded.plants));
        }

        [Fact]
        public void OnlyTheStoryModesBossStreetsSpawnABoss()
        {
            var types = Enumerable.Repeat(StreetType.normal, 30).ToArray();
            // In game mode 0, street 9 of thirty holds a single zombie, which must be a boss.
            var boss = new Street(9, false, types, Director(0, 0), new List<GameObject>(), 0).zombies.Single();
            Assert.True(boss.isBoss());
            // The boss starts at 90 percent of its type's health; the cast drops any fraction.
            Assert.Equal((int)(Stats.zombie[boss.type].health * 0.9f), boss.health);
            // Street 8 spawns none, and neither does street 9 in game mode 1.
            Assert.Empty(new Street(8, false, types, Director(0, 0), new List<GameObject>(), 0).zombies);
            Assert.Empty(new Street(9, false, types, Director(1, 0), new List<GameObject>(), 1).zombies);
        }

        [Fact]
        public void TheLastStreetBringsAWallOfZombies()
        {
            var director = new AI_Director();
            var game = new Gameplay(GameData.KeyboardPlayer(GameData.Layout("Keyboard and Mouse")), 0, 1, false, director, false, false);
            // targetStreet minus one is the index of the last street.
            int last = (int)GameData.Field(game, "targetStreet") - 1;
            var streets = (List<Street>)GameData.Field(game, "streets");
            // Streets are added until the list reaches that last index.
            while (streets.Count <= last)
                streets.Add(new Street(streets.Count, false, (StreetType[])GameData.Field(game, "streettypes"), director, (List<GameObject>)GameData.Field(game, "gameObjects"), 1));
            // The private streetNo is set so updateNormal works on the last street.
            typeof(Gameplay).GetField("streetNo", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(game, last);
            // Every ambush of mode 1 brings a crowd; the street's own top-up adds one zombie.
            director.mode = 1;
            int before = streets[last].zombies.Count;

            typeof(Gameplay).GetMethod("updateNormal", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(game, null);

            // The street's top-up adds only one zombie, so a count above before plus one shows the
            // wall arrived.
            Assert.True(streets[last].zombies.Count > before + 1);
        }
    }
}
