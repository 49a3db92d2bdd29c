// Replacement for the outside library Nuclex.Input (not served by any registry here): only the
// members the game calls, written from its callers, on MonoGame's GamePad and Joystick.
using Microsoft.Xna.Framework.Input;

namespace Nuclex.Input.Devices
{
    public enum ExtendedAxes
    {
        X,
        Y
    }

    /// <summary>
    /// One pad slot of the InputManager.
    /// </summary>
    public sealed class GamePadDevice
    {
        readonly InputManager owner;
        readonly int slot;

        internal GamePadDevice(InputManager owner, int slot)
        {
            this.owner = owner;
            this.slot = slot;
        }

        public GamePadState GetState()
        {
            return slot < 4 ? GamePad.GetState(slot) : GamePadState.Default;
        }

        /// <summary>
        /// A new snapshot each call. A game pad gives its ten face, shoulder and stick buttons, its
        /// left stick and its d-pad; a joystick its own buttons, first two axes and first hat.
        /// </summary>
        public ExtendedGamePadState GetExtendedState()
        {
            if (slot < 4)
            {
                GamePadState pad = GamePad.GetState(slot);
                if (!pad.IsConnected)
                {
                    return default(ExtendedGamePadState);
                }
                Buttons[] order = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.LeftShoulder, Buttons.RightShoulder, Buttons.Back, Buttons.Start, Buttons.LeftStick, Buttons.RightStick };
                ButtonState[] buttons = new ButtonState[order.Length];
                for (int i = 0; i < order.Length; i++)
                {
                    buttons[i] = pad.IsButtonDown(order[i]) ? ButtonState.Pressed : ButtonState.Released;
                }
                return new ExtendedGamePadState(pad.ThumbSticks.Left.X, pad.ThumbSticks.Left.Y, buttons,
                    ExtendedGamePadState.PovFrom(pad.DPad.Up, pad.DPad.Right, pad.DPad.Down, pad.DPad.Left));
            }
            int index = owner.joystickOf(slot);
            if (index < 0)
            {
                return default(ExtendedGamePadState);
            }
            JoystickState stick = Joystick.GetState(index);
            if (!stick.IsConnected)
            {
                return default(ExtendedGamePadState);
            }
            int pov = stick.Hats.Length > 0 ? ExtendedGamePadState.PovFrom(stick.Hats[0].Up, stick.Hats[0].Right, stick.Hats[0].Down, stick.Hats[0].Left) : -1;
            return new ExtendedGamePadState(axis(stick, 0), -axis(stick, 1), stick.Buttons, pov);
        }

        /// <summary>
        /// SDL's -32768..32767 as -1..1; SDL's Y grows downwards, so the caller flips it.
        /// </summary>
        static float axis(JoystickState stick, int i)
        {
            if (i >= stick.Axes.Length)
            {
                return 0f;
            }
            int v = stick.Axes[i];
            return v < 0 ? v / 32768f : v / 32767f;
        }
    }

    /// <summary>
    /// One snapshot of a pad. The default value is a disconnected pad: no buttons, centred axes,
    /// and Pov1 -1 (centred).
    /// </summary>
    public struct ExtendedGamePadState
    {
        readonly float x, y;
        readonly ButtonState[] buttons;
        /// <summary>
        /// Pov1 plus one, so that the default value reads as centred.
        /// </summary>
        readonly int povPlusOne;

        internal ExtendedGamePadState(float x, float y, ButtonState[] buttons, int pov)
        {
            this.x = x;
            this.y = y;
            this.buttons = buttons;
            povPlusOne = pov + 1;
        }

        public bool IsConnected
        {
            get
            {
                return buttons != null;
            }
        }

        public int ButtonCount
        {
            get
            {
                return buttons == null ? 0 : buttons.Length;
            }
        }

        /// <summary>
        /// Hundredths of a degree clockwise from up (0, 4500 ... 31500), or -1 when centred.
        /// </summary>
        public int Pov1
        {
            get
            {
                return povPlusOne - 1;
            }
        }

        /// <summary>
        /// -1 to 1, X positive right and Y positive up.
        /// </summary>
        public float GetAxis(ExtendedAxes axis)
        {
            return axis == ExtendedAxes.X ? x : axis == ExtendedAxes.Y ? y : 0f;
        }

        public ButtonState GetButton(int index)
        {
            return buttons != null && index >= 0 && index < buttons.Length ? buttons[index] : ButtonState.Released;
        }

        public bool IsButtonDown(int index)
        {
            return GetButton(index) == ButtonState.Pressed;
        }

        public bool IsButtonUp(int index)
        {
            return GetButton(index) == ButtonState.Released;
        }

        /// <summary>
        /// Eight directions in hundredths of a degree; none, or opposites together, give -1.
        /// </summary>
        internal static int PovFrom(ButtonState up, ButtonState right, ButtonState down, ButtonState left)
        {
            int vertical = (up == ButtonState.Pressed ? 1 : 0) - (down == ButtonState.Pressed ? 1 : 0);
            int horizontal = (right == ButtonState.Pressed ? 1 : 0) - (left == ButtonState.Pressed ? 1 : 0);
            if (vertical == 0 && horizontal == 0)
            {
                return -1;
            }
            return (int)System.Math.Round(System.Math.Atan2(horizontal, vertical) * 18000 / System.Math.PI + 36000) % 36000;
        }
    }
}
