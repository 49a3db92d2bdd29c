/*
 * Tests the launcher by running its Game1 through GameRunner in a fresh HOME, then reading back
 * the XML files it writes with the game's own types. The first test reads what a first start
 * leaves on disk. The second test drives the settings screen with key presses and lets the
 * runner's Dispose end the game. It then reads the saved settings and the layout files. Layouts
 * are separate files in a controls folder under the saved-games path, apart from config.xml.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Input;
using Xunit;
using Launcher = Dead_Pixels_Launcher;
using Game = _8_BIT_Zombie_Sim;

namespace DeadPixels.Tests
{
    public class LauncherTests
    {
        /// <summary>Every layout file, read as the game reads them (one reader for the folder).</summary>
        static Game.ControlConfig[] ReadLayouts(string home)
        {
            // One serializer is built for the type and reused for every file in the folder.
            var reader = new XmlSerializer(typeof(Game.ControlConfig));
            // The file system sets the order of the files, so callers key the layouts by name or
            // sort them before comparing.
            return Directory.GetFiles(GameRunner.SavedFile(home, "controls\\")).Select(f =>
            {
                // Each reader is closed before the next file is opened.
                using (var r = new StreamReader(f)) return (Game.ControlConfig)reader.Deserialize(r);
            }).ToArray();
        }

        [Fact]
        public void FirstStartWritesTheSettingsAndTheFiveLayoutsTheGameReads()
        {
            // The runner's constructor returns after the first counted frame, and the files are
            // read at once, so the launcher must have written them by then.
            using (var run = new GameRunner(() => new Launcher.Game1()))
            {
                Game.Config config = GameRunner.ReadSaved<Game.Config>(run.home, "config.xml");
                Assert.True(config.width > 0 && config.height > 0);
                Assert.True(config.fullScreen && config.lighting && config.smoothScaling);
                // The settings file holds no layouts of its own; they are checked as separate
                // files below.
                Assert.Empty(config.controls);

                var layouts = ReadLayouts(run.home).ToDictionary(l => l.name);
                // The names are sorted so the folder's file order cannot change the result.
                Assert.Equal(new[] { "360 Pad", "Keyboard and Mouse", "Logitech Pad", "PS3 Pad", "PSX Pad" }, layouts.Keys.OrderBy(n => n));
                // The launcher's built-in layouts are a different type from the files' type, so
                // they are compared by their list counts.
                var builtIn = new Launcher.Config(1, 1).controls.ToDictionary(l => l.name);
                Assert.Equal(Game.ContolType.xbox, layouts["360 Pad"].controlType);
                Assert.Equal(builtIn["360 Pad"].buttonActions.Count, layouts["360 Pad"].buttonActions.Count);
                Assert.Equal(Game.ContolType.keyboard, layouts["Keyboard and Mouse"].controlType);
                Assert.Contains(layouts["Keyboard and Mouse"].keyActions, k => k.key == Keys.Enter && k.actions == Game.GameAction.accept);
                Assert.Contains(layouts["Keyboard and Mouse"].mouseActions, m => m.MouseButton == Game.MouseButtons.leftClick && m.actions == Game.GameAction.shoot);
                // The three third-party pads are checked on their extended button lists.
                Assert.All(new[] { "PSX Pad", "PS3 Pad", "Logitech Pad" }, n => Assert.Equal(builtIn[n].extendedButtonActions.Count, layouts[n].extendedButtonActions.Count));
            }
        }

        [Fact]
        public void ChangesMadeOnTheScreenAreInTheFilesAfterSave()
        {
            string home;
            // The home path is kept past the using block, because the files are read only after
            // Dispose has exited the game and joined its thread.
            using (var run = new GameRunner(() => new Launcher.Game1()))
            {
                home = run.home;
                run.Press(Keys.Down, 1);                  // Full screen
                run.Press(Keys.Enter);                    // toggled off
                run.Press(Keys.Down, 4);                  // Layout
                run.Press(Keys.Right, 3);                 // Keyboard and Mouse
                // Full screen is one Down and Layout five, so cycleItemDown − 5 more Downs reach
                // row 13 plus the action's value, the row that binds cycleItemDown.
                int cycleItemDown = 13 + (int)Launcher.GameAction.cycleItemDown;
                run.Press(Keys.Down, cycleItemDown - 5);
                run.Press(Keys.Enter, Keys.G);            // bound to the next key
                run.Press(Keys.Up, cycleItemDown - 7);    // Copy Keyboard and Mouse
                run.Press(Keys.Enter);
                run.Press(Keys.Down);                     // New layout, of each kind
                run.Press(Keys.Enter, Keys.Right, Keys.Enter, Keys.Right, Keys.Enter);
                run.Press(Keys.Down, 2);                  // Save
                run.Press(Keys.Enter);
            }
            Assert.False(GameRunner.ReadSaved<Game.Config>(home, "config.xml").fullScreen);
            Game.ControlConfig[] layouts = ReadLayouts(home);
            // Nine files: the five built-in layouts, one copy and three new ones.
            Assert.Equal(9, layouts.Length);
            Game.ControlConfig keyboard = layouts.Single(l => l.name == "Keyboard and Mouse");
            Assert.Contains(keyboard.keyActions, k => k.key == Keys.G && k.actions == Game.GameAction.cycleItemDown);
            Game.ControlConfig copy = layouts.Single(l => l.name == "Copy of Keyboard and Mouse");
            // The copy was made after G was bound, and it still has as many key bindings as a
            // fresh Keyboard and Mouse layout.
            Assert.Equal(new Launcher.ControlConfig("Keyboard and Mouse").keyActions.Count, copy.keyActions.Count);
            Assert.Equal(new[] { Game.ContolType.thirdParty, Game.ContolType.xbox, Game.ContolType.keyboard },
                layouts.Where(l => l.name.StartsWith("Custom")).Select(l => l.controlType).OrderBy(t => t));
        }
    }
}
