using System;
using System.IO;
using System.Xml.Serialization;

namespace _8_BIT_Zombie_Sim
{
    /// <summary>
    /// The player's counters by name, kept across runs in stats.xml. Stays null until the file is
    /// loaded; before that, and for a name never counted, getStat answers 0 and the writers do
    /// nothing, since Achievements.Update reads it from the first frame.
    /// </summary>
    static class Statistics
    {
        public static SerializableDictionary<string, int> statistics;

        public static int getStat(string name)
        {
            int value;
            if (statistics != null && statistics.TryGetValue(name, out value))
            {
                return value;
            }
            return 0;
        }

        /// <summary>
        /// Replaces the value, whether it is higher or not.
        /// </summary>
        public static void setStat(string name, int value)
        {
            if (statistics != null)
            {
                statistics[name] = value;
            }
        }

        public static void incrementStat(string name)
        {
            incrementStatWithValue(name, 1);
        }

        public static void incrementStatWithValue(string name, int value)
        {
            setStat(name, getStat(name) + value);
        }

        public static void loadStatistics(SerializableDictionary<string, int> stats)
        {
            statistics = stats;
        }

        public static SerializableDictionary<string, int> saveStatistics()
        {
            return statistics;
        }

        /// <summary>
        /// Writes the counters to stats.xml now, as Game1 does on a save and on exit.
        /// </summary>
        public static void StoreStats()
        {
            if (statistics == null)
            {
                return;
            }
            using (StreamWriter wr = new StreamWriter((Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\stats.xml"), false, System.Text.Encoding.UTF8))
            {
                new XmlSerializer(typeof(SerializableDictionary<string, int>)).Serialize(wr, statistics);
            }
        }
    }
}
