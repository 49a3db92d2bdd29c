/*
 * Declares two state enumerations: GameState for top-level screens and GamePlayState for modes
 * during active play.
 */
using Microsoft.Xna.Framework.Graphics;
namespace _8_BIT_Zombie_Sim
{
    /// <summary>
    /// Values follow declaration order, so adding a state anywhere but the end renumbers later
    /// members.
    /// </summary>
    public enum GamePlayState{normal,store,fade,paused1,paused2,inventory,noWay,baracade,changeStreet,debug,searchHouse,dead,controls,endMessage,endStats,intermission,endCutscene,midCutscene,options,hudControl,controllerSelector,saving, orderingSystem2, orderingSystem1, characterSelect, wave, scores}
    public enum GameState{ splash,splash2,splash3,gamePlay, titleScreen, buyGame, menu, temptScreen, howToPlay, cutScene, load, save, autosave,credits,options,hudControl,convertSaves,midGameOptionSave,steamDebug}
}
