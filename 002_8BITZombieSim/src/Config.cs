/*
 * Plain data classes holding game settings and input bindings: Config carries display options and
 * a list of per-control binding sets, and each binding class pairs one input (gamepad button,
 * integer button number, key or mouse button) with a GameAction.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;

namespace _8_BIT_Zombie_Sim
{
    /// <summary>
    /// The configuration data to go in the ini file.
    /// </summary>
    public class Config
    {
        public bool lighting;
        public bool fullScreen;
        public List<ControlConfig> controls;
        public int height;
        public int width;
        public bool smoothScaling;
        public bool graphicsDetected;

        /// <summary>
        /// Defaults are 1280 by 720 fullscreen with lighting and smooth scaling on;
        /// graphicsDetected stays false.
        /// </summary>
        public Config()
        {
            height = 720;
            width = 1280;
            lighting = true;
            smoothScaling = true;
            fullScreen = true;
            controls = new List<ControlConfig>();
        }
    }

    /// <summary>
    /// One named set of bindings; its four lists start null because the constructor assigns
    /// nothing.
    /// </summary>
    public class ControlConfig
    {
        public string name;
        public ButtonType buttonType;
        public ContolType controlType;
        public bool readOnly;
        public bool mouseDisabled;
        public List<ExtendedButtonAction> extendedButtonActions;
        public List<ButtonAction> buttonActions;
        public List<KeyAction> keyActions;
        public List<MouseAction> mouseActions;
        public bool nosteam;
        public bool noSound;

        public ControlConfig() { }
    }

    /// <summary>
    /// The empty constructors here and below leave fields at their defaults, letting instances be
    /// created before their fields are filled.
    /// </summary>
    public class ButtonAction
    {
        public Buttons button;
        public GameAction actions;

        public ButtonAction() { }
        
        public ButtonAction(GameAction iAction, Buttons iButton)
        {
            button = iButton;
            actions = iAction;
        }
    }

    public class ExtendedButtonAction
    {
        /// <summary>
        /// Raw button number, unlike the Buttons enum used by ButtonAction.
        /// </summary>
        public int button;
        public GameAction actions;

        public ExtendedButtonAction() { }

        public ExtendedButtonAction(GameAction iAction, int iButton)
        {
            button = iButton;
            actions = iAction;
        }
    }

    public class KeyAction
    {
        public Keys key;
        public GameAction actions;

        public KeyAction() { }
        
        public KeyAction(GameAction iActions, Keys iKey)
        {
            key = iKey;
            actions = iActions;
        }
    }

    public class MouseAction
    {
        public MouseButtons MouseButton;
        public GameAction actions;

        public MouseAction() { }

        public MouseAction(GameAction iActions, MouseButtons iMouseButton)
        {
            MouseButton = iMouseButton;
            actions = iActions;
        }
    }
}
