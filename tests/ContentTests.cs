/*
 * Checks the shipped content through the game's own loaders: the data tables for every key and
 * index the code uses, the MD5 check that marks modded data, every texture and effect under both
 * lighting settings along with wrapped text, and every sound cue the code names. The graphics test
 * needs a live device, so its work runs inside the first Update of a throwaway Game driven by
 * GameRunner, while the other tests call the static loaders directly. Static state such as
 * Global.mod and the Option settings is shared between tests, so each test sets it before use and
 * resets what it changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using _8_BIT_Zombie_Sim;

namespace DeadPixels.Tests
{
    /// <summary>The shipped data, art and sound, loaded through the game's own code.</summary>
    public class ContentTests
    {
        [Fact]
        public void TheShippedDataHasEveryKeyTheCodeLooksUp()
        {
            // Fills the static Stats tables that every assertion below reads.
            GameData.Load();
            foreach (ZombieType type in Enum.GetValues(typeof(ZombieType)))
                Assert.True(type == ZombieType.random || Stats.zombie.ContainsKey(type), type.ToString());
            foreach (Item.Name name in Enum.GetValues(typeof(Item.Name)))
            {
                Assert.True(Stats.item.ContainsKey(name), name.ToString());
                if (Stats.item[name].type == Item.Type.weapon || Stats.item[name].type == Item.Type.throwable)
                {
                    Assert.True(Stats.weapon.ContainsKey(name), name.ToString());
                    // A weapon's or throwable's ammo type must itself be an item, so a lookup of
                    // its stats cannot miss.
                    Assert.True(Stats.item.ContainsKey(Stats.weapon[name].ammoType));
                }
                // Every item, weapons included, must stack to at least two.
                Assert.True(Stats.item[name].maxAmount > 1);
            }
            Assert.Equal(10, Stats.characters.Length);
            // Roll tables hold building indices, so each one must fall inside Stats.building; with
            // 40 buildings, for example, the allowed range is 0 to 39.
            Assert.All(Stats.streetRollTable.Concat(Stats.mallRollTable).Concat(Stats.tunnelRollTable), b => Assert.InRange(b, 0, Stats.building.Length - 1));
            Assert.All(Stats.building, b => Assert.InRange(b.spritesheet, 0, 3));
            // Ten keys (0,0) to (0,9), six keys (1,0) to (1,5) and two keys (2,0) and (2,1),
            // eighteen in all.
            var cutScenes = Enumerable.Range(0, 10).Select(c => new Point(0, c)).Concat(Enumerable.Range(0, 6).Select(c => new Point(1, c))).Concat(new[] { new Point(2, 0), new Point(2, 1) });
            Assert.All(cutScenes, key => Assert.True(Stats.cutScene.ContainsKey(key), key.ToString()));
            Assert.All(Stats.cutScene.Values.SelectMany(s => s), s => Assert.InRange(s.image, 0, 38));
            Assert.All(Stats.streetNameTable.Concat(Stats.mallNameTable).Concat(Stats.tunnelNameTable), n => Assert.False(string.IsNullOrEmpty(n)));
            Assert.NotEmpty(Stats.defaultTutorialText);
        }

        [Fact]
        public void AChangedDataFileMarksTheGameModded()
        {
            string shipped = Path.Combine(AppContext.BaseDirectory, "Content/data/zombies.csv");
            string changed = Path.GetTempFileName();
            // The copy has every ",10," field turned into ",11,", so its MD5 no longer matches the
            // sum taken from the shipped file.
            File.WriteAllText(changed, File.ReadAllText(shipped).Replace(",10,", ",11,"));
            // The expected sum comes from the shipped file itself, as uppercase hex from
            // Convert.ToHexString.
            string sum = Convert.ToHexString(System.Security.Cryptography.MD5.HashData(File.ReadAllBytes(shipped)));
            // Made without running Game1's constructor, so checkMD5 can be invoked without a
            // window or a graphics device.
            var game = RuntimeHelpers.GetUninitializedObject(typeof(Game1));
            MethodInfo checkMD5 = typeof(Game1).GetMethod("checkMD5", BindingFlags.NonPublic | BindingFlags.Instance);

            // Global.mod is static, so it is cleared first and the false assertion depends only on
            // the matching call.
            Global.mod = false;
            checkMD5.Invoke(game, new object[] { shipped, sum });
            Assert.False(Global.mod);
            checkMD5.Invoke(game, new object[] { changed, sum });
            Assert.True(Global.mod);
            // Restored so that later tests start unmodded.
            Global.mod = false;
        }

        /// <summary>
        /// A bare Game that exists only to run one action while a live GraphicsDevice and
        /// ContentManager are available.
        /// </summary>
        class Host : Microsoft.Xna.Framework.Game
        {
            public Action<Host> load;
            /// <summary>
            /// Constructing the GraphicsDeviceManager is what gives the game its device; the
            /// instance does not need to be kept.
            /// </summary>
            public Host() { new GraphicsDeviceManager(this); Content.RootDirectory = "Content"; }
            protected override void Update(GameTime gameTime)
            {
                if (load != null) load(this);
                // Cleared after the first run, so loading happens once however many frames follow.
                load = null;
                base.Update(gameTime);
            }
        }

        [Fact]
        public void EveryTextureAndEffectLoadsWithLightingOnAndOffAndWrappedTextDraws()
        {
            Host host = null;
            bool loaded = false;
            var errors = new System.Collections.Generic.List<string>();
            using (var run = new GameRunner(() => host = new Host { load = h =>
                {
                    foreach (bool lighting in new[] { true, false })
                    {
                        // A fresh Config on each pass, so lighting is the only setting that
                        // differs between the two loads.
                        Option.config = new Config { lighting = lighting };
                        Sprite.firstLoad(h.GraphicsDevice, h.Content, new Rectangle(0, 0, 1280, 720));
                        Sprite.mainLoad();
                        // Errors are collected rather than asserted here and are checked after the
                        // runner is disposed.
                        if (Sprite.error != null) errors.Add(Sprite.error.Message);
                        else if (Sprite.Zombies.Count != Enum.GetValues(typeof(ZombieType)).Length - 1) errors.Add("zombies: " + Sprite.Zombies.Count);
                    }
                    // A first word wider than the width, and break markers in a row and at the end.
                    Sprite.batch.Begin();
                    // A width of 100 is narrower than the first word, so wrapping has to cope with
                    // a word that cannot fit on any line.
                    Sprite.drawText(Vector2.Zero, "Unbreakablewordthatisverylong and more", 2, Color.White, Justification.left, true, 100);
                    Sprite.drawText(Vector2.Zero, "first**second*", 2, Color.White, Justification.left, true, 600);
                    Sprite.batch.End();
                    // Set last, so WaitFor returns only once loading and drawing have both
                    // finished.
                    loaded = true;
                } }))
            {
                // Waits with a limit of 120; leaving the using block disposes the runner along
                // with its Host.
                run.WaitFor(() => loaded, 120);
            }
            Assert.Empty(errors);
        }

        [Fact]
        public void TheSoundOpensAndEveryCueTheCodeNamesPlays()
        {
            GameData.Load();
            Option.soundEffects = true;
            Sound.load();
            // The engine holds every cue that has started and not yet been stopped or updated away.
            var engine = (AudioEngine)typeof(Sound).GetField("audioEngine", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // ActiveCues is private to AudioEngine, so it is read by reflection; the list is live,
            // so reading it right after each call shows that call's cues.
            var active = (List<Cue>)typeof(AudioEngine).GetField("ActiveCues", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(engine);
            var played = new HashSet<string>();
            // Cue names are gathered immediately after each call, before a later call can stop
            // them.
            Action<Action> play = call =>
            {
                call();
                played.UnionWith(active.Select(c => c.Name));
            };

            play(Sound.startFeatureMusic);
            play(Sound.startMenuMusic);
            // Modes 0, 1 and 2 each start their own intro and main music.
            for (int mode = 0; mode < 3; mode++)
            {
                play(() => Sound.startIntroMusic(mode));
                play(() => Sound.startMusic(mode));
            }
            play(() => Sound.switchMusic(true, true));
            play(Sound.startIntermission);
            play(Sound.startdeath);
            play(() => Sound.alarm(true));
            play(() => Sound.SolutionUpdate(true, true));
            play(() => Sound.startRain(true));
            play(() => Sound.startRain(false));
            var named = new List<string> { "PowerUp", "ambush", "bite", "blip", "cash", "cock", "coin", "crack", "discard", "doorslam", "empty",
                "endStarter", "equip", "film", "firework", "growl", "heal", "luck", "motor", "move", "radio", "rats", "rooster", "scratch", "select",
                "selectX", "shatter", "shot", "solRadio", "spit", "spray", "starter", "typeWriter", "undeath", "whine", "zap" };
            // Every weapon's fire and reload cue is expected as well; "n/a" marks a weapon without
            // that sound.
            named.AddRange(Stats.weapon.Values.SelectMany(w => new[] { w.Sound, w.reloadSound }).Where(n => n != "n/a"));
            foreach (string cue in named)
                play(() => Sound.playSound(cue));

            // These music and loop names are added after the playSound loop, so they must have
            // been started by the music and state calls above.
            named.AddRange(new[] { "feature", "MenuMusic", "StalkingTheDead", "intro", "Sonata", "ordering", "lastmall", "Music", "zombie loop",
                "dying", "refresh", "die", "alarm", "triggerAlarm", "rainOutside", "rainIndoors" });
            // Except leaves only the names that were never seen active, and the assertion lists
            // any that remain.
            Assert.Empty(named.Except(played));

            // With the window out of focus every music layer is silenced, the intro and the
            // low-health layer included.
            Option.music = true;
            Sound.update(true);
            Sound.startIntroMusic(0);
            Sound.switchMusic(false, true);
            Sound.update(false);
            foreach (string layer in new[] { "introMusic", "dying" })
                Assert.Equal(0, ((Cue)typeof(Sound).GetField(layer, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).GetVariable("Vol"));
            // Returned to update(true) and music stopped, so later tests do not inherit silenced
            // or playing music.
            Sound.update(true);
            Sound.stopMusic();
        }
    }
}
