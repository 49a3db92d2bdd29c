using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Xunit;
using Launcher = Dead_Pixels_Launcher;
using Game = _8_BIT_Zombie_Sim;

namespace DeadPixels.Tests
{
    public class ConfigFileTests
    {
        static T RoundTrip<T>(object written)
        {
            var text = new StringWriter();
            new XmlSerializer(written.GetType()).Serialize(text, written);
            return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(text.ToString()));
        }

        [Fact]
        public void LauncherSettingsAndLayoutsAreReadByTheGame()
        {
            var config = new Launcher.Config(1920, 1080);

            Game.Config read = RoundTrip<Game.Config>(config);
            Assert.Equal(1920, read.width);
            Assert.Equal(1080, read.height);
            Assert.True(read.fullScreen && read.lighting && read.smoothScaling);
            Assert.Empty(read.controls);

            var layouts = config.controls.Select(RoundTrip<Game.ControlConfig>).ToList();
            Assert.Equal(new[] { "PSX Pad", "PS3 Pad", "360 Pad", "Keyboard and Mouse", "Logitech Pad" }, layouts.Select(l => l.name));
            Assert.Equal(Game.ContolType.xbox, layouts[2].controlType);
            Assert.Equal(config.controls[2].buttonActions.Count, layouts[2].buttonActions.Count);
            Assert.Equal(Game.ContolType.keyboard, layouts[3].controlType);
            Assert.Contains(layouts[3].keyActions, k => k.key == Microsoft.Xna.Framework.Input.Keys.Enter && k.actions == Game.GameAction.accept);
            Assert.Contains(layouts[3].mouseActions, m => m.MouseButton == Game.MouseButtons.leftClick && m.actions == Game.GameAction.shoot);
            Assert.All(new[] { 0, 1, 4 }, i => Assert.Equal(config.controls[i].extendedButtonActions.Count, layouts[i].extendedButtonActions.Count));
        }
    }
}
