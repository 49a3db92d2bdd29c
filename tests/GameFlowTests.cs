/*
 * Drives the real game through GameRunner: each test runs the launcher once in a fresh home
 * folder, then starts Game1 there and types keys, following the game state through the private
 * playerStats read by reflection. ToTheMenu is the shared path from splash2 through the title
 * screen to the menu. The tests check the splash order, the keyboard claim made on the title
 * screen, and that Exit rewrites the stats and achievements files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Input;
using Xunit;
using _8_BIT_Zombie_Sim;
using Launcher = Dead_Pixels_Launcher;

namespace DeadPixels.Tests
{
    /// <summary>
    /// The game as the README starts it: after the launcher's first start, with sound, keys typed
    /// into the real input layer.
    /// </summary>
    public class GameFlowTests
    {
        static GameRunner StartGame(Action<string> prepare = null)
        {
            string home = GameRunner.NewHome();
            // The launcher is started and disposed at once, only for what its first start leaves
            // in the home folder.
            using (new GameRunner(() => new Launcher.Game1(), home)) { }
            // prepare can write saved files before Game1 starts and reads them.
            if (prepare != null) prepare(home);
            // Each game loads its own textures; the previous test's belong to a disposed device.
            Sprite.loaded = false;
            // Both flags are static and outlive a single test, so another test may have left
            // Global.mod set.
            Global.mod = false;
            return new GameRunner(() => new Game1(new string[0]), home);
        }

        static PlayerStats Player(GameRunner run)
        {
            return (PlayerStats)typeof(Game1).GetField("playerStats", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(run.game);
        }

        static void ToTheMenu(GameRunner run)
        {
            run.WaitFor(() => Player(run).gameState == GameState.splash2, 60);
            // Space on splash2 has to reach the title screen on this one press, which the next
            // line checks; Enter there then claims the controller.
            run.Press(Keys.Space);
            Assert.Equal(GameState.titleScreen, Player(run).gameState);
            run.Press(Keys.Enter);
        }

        [Fact]
        public void TheSplashScreensEndOnTheTitleScreen()
        {
            using (GameRunner run = StartGame())
            {
                var seen = new List<GameState>();
                // Each distinct state is recorded once, in the order it is first seen, until the
                // title screen is reached.
                run.WaitFor(() =>
                {
                    GameState now = Player(run).gameState;
                    if (!seen.Contains(now)) seen.Add(now);
                    return now == GameState.titleScreen;
                }, 90);
                Assert.Equal(GameState.splash, seen[0]);
                Assert.Contains(GameState.splash2, seen);
                Assert.Null(Sprite.error);
                // The shipped data files match the sums Game1 checks them against.
                Assert.False(Global.mod);
            }
        }

        [Fact]
        public void AKeyOnTheTitleScreenClaimsTheKeyboardWithTheLaunchersLayout()
        {
            using (GameRunner run = StartGame())
            {
                ToTheMenu(run);
                PlayerStats player = Player(run);
                Assert.Equal(GameState.menu, player.gameState);
                Assert.Equal(PlayerStats.playerPads.keyboard, player.padNo);
                Assert.True(player.controlSelected);
                Assert.Equal("Keyboard and Mouse", player.controlName);
            }
        }

        static void Write<T>(string home, string name, T value)
        {
            // Written to the same path that ReadSaved reads, in XmlSerializer's format.
            using (var w = new StreamWriter(GameRunner.SavedFile(home, name)))
                new XmlSerializer(typeof(T)).Serialize(w, value);
        }

        [Fact]
        public void ExitAndYesWriteTheCountersAndEndTheGame()
        {
            using (GameRunner run = StartGame(home =>
            {
                var stats = new SerializableDictionary<string, int>();
                stats["MeleeKills"] = 7;
                Write(home, "stats.xml", stats);
                Write(home, "achievements.xml", new List<string> { "Skill1" });
            }))
            {
                ToTheMenu(run);
                // Loaded at the start; from here only Exit writes them.
                File.Delete(GameRunner.SavedFile(run.home, "stats.xml"));
                File.Delete(GameRunner.SavedFile(run.home, "achievements.xml"));
                // Seven Downs reach the entry this test treats as Exit, and the second Enter
                // answers yes.
                run.Press(Keys.Down, 7);
                run.Press(Keys.Enter, Keys.Enter);
                run.WaitFor(() => run.Ended);
                // 7 matches the value written in prepare, so the counter survived both the load
                // and the rewrite.
                Assert.Equal(7, GameRunner.ReadSaved<SerializableDictionary<string, int>>(run.home, "stats.xml")["MeleeKills"]);
                Assert.Contains("Skill1", GameRunner.ReadSaved<List<string>>(run.home, "achievements.xml"));
            }
        }
    }
}
