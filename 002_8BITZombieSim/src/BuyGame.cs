/*
 * buy sets buyingGame to true and always returns true.
 */
namespace _8_BIT_Zombie_Sim
{
    internal class BuyGame
    {
        private bool buyingGame;

        private bool loggingIn;

        public bool buy(PlayerStats player)
        {
            buyingGame = true;
            return buyingGame;
        }
    }
}
