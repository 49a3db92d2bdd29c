namespace _8_BIT_Zombie_Sim
{
    /// <summary>
    /// Run-wide flags. debug comes from the command line and mod from the data checksums; either
    /// keeps achievements and high scores off. Coop and GameMode are copied from the current
    /// Gameplay when it starts.
    /// </summary>
    static class Global
    {
        public static bool debug;
        public static bool mod;
        public static bool Coop;
        public static int GameMode;
        /// <summary>
        /// Shown on the menu. The same release number as the launcher's.
        /// </summary>
        public static string version = "1.1.2";
    }
}
