/*
 * Test helpers that set up game state without running the game. Load fills Stats from the data
 * files, Layout turns a launcher layout into the game's ControlConfig through XML, KeyboardPlayer
 * claims a keyboard player in a fresh Option.config, and Frame feeds keyboard input through
 * PlayerStats' private static fields. All of these replace shared static state, so tests that use
 * them affect one another.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Input;
using _8_BIT_Zombie_Sim;

namespace DeadPixels.Tests
{
    static class GameData
    {
        /// <summary>
        /// Fills Stats from the shipped data files, each read line by line as Game1.LoadContent
        /// reads them.
        /// </summary>
        public static void Load()
        {
            // The data paths are relative, so the current directory is set to the test binary
            // folder first.
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            Func<string, string[]> lines = f => File.ReadAllLines("Content/data/" + f);
            // Roll tables hold one integer per line, and a blank or non-numeric line makes
            // Convert.ToInt32 throw.
            Func<string, int[]> numbers = f => lines(f).Select(l => Convert.ToInt32(l)).ToArray();
            Stats.Load(lines("items.csv").ToList(), lines("zombies.csv").ToList(), lines("weapons.csv").ToList(), lines("characterStats.csv").ToList(),
                lines("buildingStats.csv").ToList(), numbers("RollTables/street.rtb"), numbers("RollTables/mall.rtb"), numbers("RollTables/tunnel.rtb"),
                lines("RollTables/streetNames.rtb"), lines("RollTables/mallNames.rtb"), lines("RollTables/tunnelNames.rtb"), lines("xboxTutorial.txt"),
                lines("keyboardTutorial.txt"), lines("psxTutorial.txt"), lines("defaultTutorial.txt"), lines("cutscenes.csv").ToArray());
        }

        /// <summary>The launcher's built-in layout of that name, as the game reads its file.</summary>
        public static ControlConfig Layout(string name)
        {
            var text = new StringWriter();
            // The layout is written with the launcher's type and read back with the game's type,
            // so the game gets the same XML the launcher would save.
            new XmlSerializer(typeof(Dead_Pixels_Launcher.ControlConfig)).Serialize(text, new Dead_Pixels_Launcher.ControlConfig(name));
            return (ControlConfig)new XmlSerializer(typeof(ControlConfig)).Deserialize(new StringReader(text.ToString()));
        }

        /// <summary>A keyboard player using the given layouts, claimed as the title screen does.</summary>
        public static PlayerStats KeyboardPlayer(params ControlConfig[] layouts)
        {
            // This replaces any earlier config, so layouts from a previous test do not carry over.
            Option.config = new Config();
            Option.config.controls.AddRange(layouts);
            var player = new PlayerStats();
            player.padNo = PlayerStats.playerPads.keyboard;
            player.controlsSelected();
            return player;
        }

        static readonly FieldInfo current = typeof(PlayerStats).GetField("currentKeyboard", BindingFlags.NonPublic | BindingFlags.Static);
        static readonly FieldInfo previous = typeof(PlayerStats).GetField("previousKeyboard", BindingFlags.NonPublic | BindingFlags.Static);

        /// <summary>One frame of keyboard input, as PlayerStats.update shifts it in.</summary>
        public static void Frame(params Keys[] down)
        {
            // The current state is moved into previous before the new one is written, so
            // pressed-this-frame checks compare the two most recent frames.
            previous.SetValue(null, current.GetValue(null));
            current.SetValue(null, new KeyboardState(down));
        }

        public static object Field(object o, string name)
        {
            // If no field has that name, GetField returns null and the GetValue call throws.
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }
    }
}
