using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DeadPixels.Tests
{
    /// <summary>
    /// Runs a game's own Run loop on a thread of its own (under Xvfb in CI) and types keys into it
    /// through SDL's event queue, the way a keyboard reaches MonoGame. HOME points at a new empty
    /// folder with a Documents folder, so the programs' save paths land there.
    /// </summary>
    sealed class GameRunner : IDisposable
    {
        public Game game;
        public int frames;
        public readonly string home;
        readonly Thread thread;
        Exception error;

        class FrameCounter : IGameComponent, IUpdateable
        {
            readonly GameRunner runner;
            public FrameCounter(GameRunner r) { runner = r; }
            public void Initialize() { }
            public void Update(GameTime gameTime) { runner.frames++; }
            public bool Enabled { get { return true; } }
            public int UpdateOrder { get { return 0; } }
            public event EventHandler<EventArgs> EnabledChanged { add { } remove { } }
            public event EventHandler<EventArgs> UpdateOrderChanged { add { } remove { } }
        }

        public static string NewHome()
        {
            string home = Path.Combine(Path.GetTempPath(), "deadpixels-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            Environment.SetEnvironmentVariable("HOME", home);
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            return home;
        }

        public GameRunner(Func<Game> make, string home = null)
        {
            this.home = home ?? NewHome();
            thread = new Thread(() =>
            {
                try
                {
                    // MonoGame checks that graphics calls come from the thread that first used it.
                    typeof(Game).Assembly.GetType("Microsoft.Xna.Framework.Threading").GetField("_mainThreadId", BindingFlags.NonPublic | BindingFlags.Static)
                        .SetValue(null, Environment.CurrentManagedThreadId);
                    game = make();
                    game.Components.Add(new FrameCounter(this));
                    game.Run();
                }
                catch (Exception e) { error = e; }
                finally
                {
                    if (game != null) game.Dispose();
                    // The disposed game's GL context waits to be deleted at the end of the next
                    // game's first frame, after SDL has been shut down and started again: drop it.
                    ((System.Collections.IList)typeof(Microsoft.Xna.Framework.Graphics.GraphicsDevice).GetField("_disposeContexts", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
                    // Likewise the disposed game shut OpenAL down but left it marked as started.
                    typeof(Microsoft.Xna.Framework.Audio.SoundEffect).GetField("_systemState", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
                    typeof(_8_BIT_Zombie_Sim.Sound).GetField("loaded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
                }
            });
            thread.Start();
            WaitFor(() => frames > 0, 60);
        }

        /// <summary>The file the programs name Personal + "\SavedGames\...\AllPlayers\" + name.</summary>
        public static string SavedFile(string home, string name)
        {
            return Path.Combine(home, "Documents\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\" + name);
        }

        /// <summary>A file the programs saved, read with the type the game reads it as.</summary>
        public static T ReadSaved<T>(string home, string name)
        {
            using (var r = new StreamReader(SavedFile(home, name)))
                return (T)new XmlSerializer(typeof(T)).Deserialize(r);
        }

        public void WaitFor(Func<bool> done, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                if (error != null) throw new Exception("The game stopped", error);
                if (!thread.IsAlive && !done()) throw new Exception("The game ended");
                if (DateTime.Now > end) throw new TimeoutException();
                Thread.Sleep(10);
            }
        }

        public void WaitFrames(int n)
        {
            int until = frames + n;
            WaitFor(() => frames >= until || Ended);
        }

        public bool Ended { get { return !thread.IsAlive; } }

        static readonly Dictionary<Keys, int> keyCodes = ((Dictionary<int, Keys>)typeof(Game).Assembly.GetType("Microsoft.Xna.Framework.Input.KeyboardUtil")
            .GetField("_map", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).GroupBy(p => p.Value).ToDictionary(g => g.Key, g => g.First().Key);

        delegate int PushEvent(byte[] sdlEvent);
        static readonly PushEvent push = Marshal.GetDelegateForFunctionPointer<PushEvent>(NativeLibrary.GetExport(
            (IntPtr)typeof(Game).Assembly.GetType("Sdl").GetField("NativeLibrary").GetValue(null), "SDL_PushEvent"));

        public void KeyEvent(Keys key, bool down)
        {
            byte[] e = new byte[56];
            BitConverter.GetBytes(down ? 0x300 : 0x301).CopyTo(e, 0);
            e[12] = (byte)(down ? 1 : 0);
            BitConverter.GetBytes(keyCodes[key]).CopyTo(e, 20);
            push(e);
        }

        /// <summary>Presses and releases each key, a few frames each.</summary>
        public void Press(params Keys[] keys)
        {
            foreach (Keys key in keys)
            {
                // Waits for the game to take each event in, since several updates may pass
                // between two reads of SDL's queue.
                KeyEvent(key, true);
                WaitFor(() => KeyIs(key, true) || Ended);
                WaitFrames(3);
                KeyEvent(key, false);
                WaitFor(() => KeyIs(key, false) || Ended);
                WaitFrames(3);
            }
        }

        /// <summary>MonoGame's key list belongs to the game's thread; a read that meets a change is retried.</summary>
        static bool KeyIs(Keys key, bool down)
        {
            try { return Keyboard.GetState().IsKeyDown(key) == down; }
            catch (InvalidOperationException) { return false; }
        }

        public void Press(Keys key, int times)
        {
            Press(Enumerable.Repeat(key, times).ToArray());
        }

        public void Dispose()
        {
            if (thread.IsAlive && game != null)
                game.Exit();
            thread.Join(30000);
        }
    }
}
