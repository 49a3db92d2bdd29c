namespace _8_BIT_Zombie_Sim
{
    /// <summary>
    /// The main class.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application. The arguments may hold "debug" and "noSound".
        /// </summary>
        static void Main(string[] args)
        {
            using (Game1 game = new Game1(args))
            {
                game.Run();
            }
        }
    }
}
