// Replacement for the outside library Nuclex.Input (not served by any registry here): only the
// members the game calls, written from its callers, on MonoGame's GamePad and Joystick.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Nuclex.Input.Devices;

namespace Nuclex.Input
{
    /// <summary>
    /// Slots One to Four are MonoGame's game pads 1-4; slots Five to Eight are joysticks that are
    /// not game pads.
    /// </summary>
    public enum ExtendedPlayerIndex
    {
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight
    }

    /// <summary>
    /// Eight pad slots. The game polls it itself once a frame (Update), so it is a game component
    /// but not an updateable one.
    /// </summary>
    public class InputManager : IGameComponent
    {
        readonly GamePadDevice[] pads;
        /// <summary>
        /// The joystick index held by each of slots Five to Eight, or -1. A joystick keeps its slot
        /// while it stays connected.
        /// </summary>
        readonly int[] sticks = { -1, -1, -1, -1 };

        public InputManager(GameServiceContainer services, IntPtr windowHandle)
        {
            pads = Enumerable.Range(0, 8).Select(i => new GamePadDevice(this, i)).ToArray();
            GamePads = new ReadOnlyCollection<GamePadDevice>(pads);
        }

        public ReadOnlyCollection<GamePadDevice> GamePads { get; private set; }

        public void Initialize()
        {
        }

        public GamePadDevice GetGamePad(PlayerIndex playerIndex)
        {
            return pads[(int)playerIndex];
        }

        public GamePadDevice GetGamePad(ExtendedPlayerIndex playerIndex)
        {
            return pads[(int)playerIndex];
        }

        /// <summary>
        /// Frees the slots of joysticks that are gone, then gives each new joystick that is not a
        /// game pad the first free slot.
        /// </summary>
        public void Update()
        {
            for (int k = 0; k < 4; k++)
            {
                if (sticks[k] >= 0 && !isPlainJoystick(sticks[k]))
                {
                    sticks[k] = -1;
                }
            }
            for (int i = 0; i <= Joystick.LastConnectedIndex; i++)
            {
                int free = Array.IndexOf(sticks, -1);
                if (free >= 0 && !sticks.Contains(i) && isPlainJoystick(i))
                {
                    sticks[free] = i;
                }
            }
        }

        internal int joystickOf(int slot)
        {
            return sticks[slot - 4];
        }

        /// <summary>
        /// A connected joystick that is not also one of MonoGame's game pads, told apart by the
        /// device identifier.
        /// </summary>
        static bool isPlainJoystick(int index)
        {
            JoystickCapabilities caps = Joystick.GetCapabilities(index);
            if (!caps.IsConnected)
            {
                return false;
            }
            for (int i = 0; i < GamePad.MaximumGamePadCount; i++)
            {
                GamePadCapabilities pad = GamePad.GetCapabilities(i);
                if (pad.IsConnected && pad.Identifier == caps.Identifier)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
