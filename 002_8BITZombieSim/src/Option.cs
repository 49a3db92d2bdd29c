/*
 * Holds the game's current settings as static fields with defaults, and lets them be copied into
 * an Options instance and back again.
 */
using System.Xml.Serialization;
using _8_BIT_Zombie_Sim;


namespace _8_BIT_Zombie_Sim
{
    public static class Option
    {
        public static Config config;

        /// <summary>
        /// Copies every setting except itemSelected, which keeps its current static value.
        /// </summary>
        public static void Load(Options option)
        {
            Option.hudPos = option.hudPos;
            Option.music = option.music;
            Option.vibration = option.vibration;
            Option.grain = option.grain;
            Option.intermission = option.intermission;
            Option.soundEffects = option.soundEffects;
        }

        public static bool music = true;
        public static bool soundEffects = true;
        public static bool vibration = true;
        public static bool grain = true;
        public static bool intermission = true;

        public static int hudPos = -60;

        public static int itemSelected = 0;
    }
    
    public class Options
    {
        public bool music;
        public bool soundEffects;
        public bool vibration;
        public bool grain;
        public bool intermission;

        public int hudPos;

        public int itemSelected;

        /// <summary>
        /// Snapshots the current static settings, including itemSelected, so a new Options matches
        /// the live state.
        /// </summary>
        public Options()
        {
            soundEffects = Option.soundEffects;
            music = Option.music;
            vibration = Option.vibration;
            grain = Option.grain;
            intermission = Option.intermission;
            hudPos = Option.hudPos;
            itemSelected = Option.itemSelected;

        }
    }
}
