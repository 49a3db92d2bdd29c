/*
 * Checks that save data and statistics survive XML, and that achievements and survival scores
 * reach their outputs through the game's static classes. RoundTrip writes a value into a string
 * and reads it back with the same serializer, so no file is used. Statistics, Achievements, Awards
 * and Scores are static, so each test resets the state it uses first.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Xunit;
using _8_BIT_Zombie_Sim;

namespace DeadPixels.Tests
{
    public class SaveAndStatisticsTests
    {
        /// <summary>
        /// The serializer is passed in so a test can reuse the one type the game writes a file
        /// with.
        /// </summary>
        static T RoundTrip<T>(XmlSerializer serializer, T value)
        {
            var text = new StringWriter();
            serializer.Serialize(text, value);
            return (T)serializer.Deserialize(new StringReader(text.ToString()));
        }

        [Fact]
        public void ASaveWithFullAndEmptyDictionariesReadsBack()
        {
            // The save mixes filled and empty dictionaries, a null street entry and an empty
            // zombie array, to check that each reads back in its own form.
            var loot = new SerializableDictionary<int, int> { { (int)Item.Name.rope, 2 } };
            var save = new SaveFile { streetNo = 1 };
            save.character.inventory = new SerializableDictionary<int, int> { { (int)Item.Name.grenade, 3 }, { (int)Item.Name.smallMedKit, 1 } };
            save.character.weaponStats = new SerializableDictionary<int, int>();
            save.character.weaponKills = new SerializableDictionary<int, int>();
            save.character.money = 250;
            save.streets = new[] { null, new SaveFile.saveStreet
            {
                streetname = "Elm Street",
                zombies = new SaveFile.saveZombie[0],
                buildings = new[]
                {
                    new SaveFile.saveBuilding { buildingNo = 4, inventory = new[] { new SerializableDictionary<int, int>(), loot } },
                    new SaveFile.saveBuilding { state = BuildingState.trader, inventory = new[] { new SerializableDictionary<int, int>(), new SerializableDictionary<int, int>() },
                        traider = new SaveFile.SaveTrader { inventory = new SerializableDictionary<int, int>(), wanted = Item.Name.tv } },
                },
            } };

            SaveFile read = RoundTrip(new XmlSerializer(typeof(SaveFile)), save);

            Assert.Equal(3, read.character.inventory[(int)Item.Name.grenade]);
            Assert.Equal(2, read.character.inventory.Count);
            Assert.Empty(read.character.weaponStats);
            Assert.Empty(read.character.weaponKills);
            Assert.Equal(250, read.character.money);
            // A null street entry stays null after the round trip.
            Assert.Null(read.streets[0]);
            Assert.Empty(read.streets[1].zombies);
            Assert.Equal("Elm Street", read.streets[1].streetname);
            Assert.Equal(4, read.streets[1].buildings[0].buildingNo);
            Assert.Empty(read.streets[1].buildings[0].inventory[0]);
            Assert.Equal(2, read.streets[1].buildings[0].inventory[1][(int)Item.Name.rope]);
            Assert.Empty(read.streets[1].buildings[1].traider.inventory);
            Assert.Equal(Item.Name.tv, read.streets[1].buildings[1].traider.wanted);
        }

        [Fact]
        public void StatisticsAreCountedSavedAndLoadedAgain()
        {
            // With no statistics loaded, getStat gives 0 and incrementStat leaves the table null.
            Statistics.statistics = null;
            Assert.Equal(0, Statistics.getStat("MeleeKills"));
            Statistics.incrementStat("MeleeKills");
            Assert.Null(Statistics.statistics);

            Statistics.loadStatistics(new SerializableDictionary<string, int>());
            Statistics.incrementStat("MeleeKills");
            Statistics.incrementStat("MeleeKills");
            Statistics.incrementStatWithValue("CashSpent", 250);
            // setStat overwrites: 12 and then 5 leave 5, not the larger value.
            Statistics.setStat("HighestCombo", 12);
            Statistics.setStat("HighestCombo", 5);
            // A stat that was never set reads as 0.
            Assert.Equal(0, Statistics.getStat("GameOvers"));

            // The writer type Game1 saves stats.xml with.
            var statsWriter = new XmlSerializer(typeof(SerializableDictionary<string, int>));
            Statistics.loadStatistics(RoundTrip(statsWriter, Statistics.saveStatistics()));
            Assert.Equal(2, Statistics.getStat("MeleeKills"));
            Assert.Equal(250, Statistics.getStat("CashSpent"));
            Assert.Equal(5, Statistics.getStat("HighestCombo"));

            // Loading an empty table resets the stats counted before.
            Statistics.loadStatistics(RoundTrip(statsWriter, new SerializableDictionary<string, int>()));
            Assert.Equal(0, Statistics.getStat("MeleeKills"));
        }

        [Fact]
        public void AnUnlockedAchievementReachesAwardsByItsName()
        {
            // The private static queue in Awards is cleared so only this test's names are in it.
            var queue = (List<string>)typeof(Global).Assembly.GetType("_8_BIT_Zombie_Sim.Awards").GetField("awards", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            queue.Clear();
            Achievements.loadAchievements(new List<string>());

            // Setting the same achievement twice queues its name only once.
            Achievements.SetAchievement("Skill1");
            Achievements.SetAchievement("Skill1");

            Assert.True(Achievements.GetAchievement("Skill1"));
            Assert.Equal(new[] { "Master of one skill." }, queue);

            Achievements.SetAchievement("crispy");
            // Clearing an achievement turns it off and leaves the others set.
            Achievements.ClearAchievement("crispy");
            Assert.False(Achievements.GetAchievement("crispy"));
            Assert.True(Achievements.GetAchievement("Skill1"));
        }

        [Fact]
        public void ASurvivalScoreIsSavedAndShownByItsWave()
        {
            // A new home, so Scores.Load starts without scores from another test.
            GameRunner.NewHome();
            Scores.Load();
            // Wave 4 and 37 percent of the way to wave 5, as LastStand stores it.
            Scores.addScore(437, "player 1", false, false);
            // The score is saved and loaded again so it is read back from the file.
            Scores.save();
            Scores.Load();
            Scores.getScores(ScoreBoard.localSingleSurvival, new PlayerStats());
            var rows = (List<string[]>)typeof(Scores).GetField("scores", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // The one row holds the rank "1", the wave "4" taken from 437, and the name.
            Assert.Equal(new[] { "1", "4", "player 1" }, Assert.Single(rows));
        }
    }
}
