/*
 * Runs the settings screen that edits the shared config and the control layouts before the game
 * starts. Initialize loads config.xml and every layout file, or creates and saves defaults on a
 * first start. Update sends keyboard and mouse input either to navigation or, while an action
 * waits for input, to capture. Draw paints every row from rowText and rowRectangle. The selected
 * row, the chosen layout index and the capture target are the shared state, and navigate, change
 * and activate all dispatch on the row number, so the order of settingRows and the case numbers
 * must change together.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Dead_Pixels_Launcher
{
    /// <summary>
    /// The config utility: one screen with the settings on the left and the actions of the chosen
    /// layout on the right. It writes config.xml and one file per layout into the controls folder,
    /// which the game reads at start, and starts the game.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Built exactly as the game builds it (Game1.loadConfig), so the two programs meet.
        /// </summary>
        static string savePath
        {
            get
            {
                // Personal is the user's documents folder; the path ends in a backslash, so file
                // names are appended directly, as in savePath + "config.xml".
                return Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\";
            }
        }
        /// <summary>
        /// File name of the game executable without extension; play joins it to the launcher's own
        /// folder and adds .exe on Windows.
        /// </summary>
        const string gameName = "8BITZombieSim";

        GraphicsDeviceManager graphics;
        SpriteBatch batch;
        /// <summary>
        /// The texture holds the button sprite and the font glyphs; sheet maps sprite names and
        /// glyph indices to rectangles in it.
        /// </summary>
        Texture2D sheetTexture;
        Spritesheet sheet;

        /// <summary>
        /// Loaded or created in Initialize; every row reads or edits it, and save writes it back.
        /// </summary>
        Config config;
        /// <summary>
        /// Distinct screen sizes the adapter supports, plus the saved size; row 0 cycles through
        /// them in this order.
        /// </summary>
        List<Point> resolutions;
        /// <summary>
        /// Index into config.controls of the layout shown and edited on the right; chosen reads
        /// through it.
        /// </summary>
        int layout;
        /// <summary>
        /// Selected row: values below settingRows.Length are settings, and higher values index
        /// actions after subtracting settingRows.Length.
        /// </summary>
        int row;
        /// <summary>
        /// Kind of layout the New layout row creates; left and right cycle it.
        /// </summary>
        ContolType newType = ContolType.keyboard;
        /// <summary>
        /// The action waiting for the next input of the chosen layout's kind, or null.
        /// </summary>
        GameAction? capturing;

        /// <summary>
        /// Input from the previous Update, so presses are detected as edges: down now and up last
        /// frame.
        /// </summary>
        KeyboardState previousKeys;
        MouseState previousMouse;
        /// <summary>
        /// One state per pad index 0 to 3, the same indices capture polls.
        /// </summary>
        GamePadState[] previousPads = new GamePadState[4];
        /// <summary>
        /// Keyed by joystick index; an index with no entry yet reads as a default state in capture.
        /// </summary>
        Dictionary<int, JoystickState> previousSticks = new Dictionary<int, JoystickState>();

        /// <summary>
        /// The rows of the left column. Rows from settingRows.Length on are the layout's actions.
        /// </summary>
        static readonly string[] settingRows = { "Resolution", "Full screen", "Lighting", "Smooth scaling", "Sound", "Layout", "Copy 360 Pad", "Copy Keyboard and Mouse", "New layout", "Mouse", "Save", "Play", "Exit" };
        /// <summary>
        /// Action rows follow this array, so row settingRows.Length + k shows and binds actions[k].
        /// </summary>
        static readonly GameAction[] actions = boundActions();
        /// <summary>
        /// Translates the framework's pad buttons into the game's own Buttons values; a pad button
        /// missing here, such as a thumbstick direction, cannot be captured.
        /// </summary>
        static readonly Dictionary<Microsoft.Xna.Framework.Input.Buttons, Buttons> padButtons = new Dictionary<Microsoft.Xna.Framework.Input.Buttons, Buttons>
        {
            { Microsoft.Xna.Framework.Input.Buttons.A, Buttons.A }, { Microsoft.Xna.Framework.Input.Buttons.B, Buttons.B },
            { Microsoft.Xna.Framework.Input.Buttons.X, Buttons.X }, { Microsoft.Xna.Framework.Input.Buttons.Y, Buttons.Y },
            { Microsoft.Xna.Framework.Input.Buttons.Start, Buttons.Start }, { Microsoft.Xna.Framework.Input.Buttons.Back, Buttons.Back },
            { Microsoft.Xna.Framework.Input.Buttons.LeftShoulder, Buttons.LB }, { Microsoft.Xna.Framework.Input.Buttons.RightShoulder, Buttons.RB },
            { Microsoft.Xna.Framework.Input.Buttons.RightTrigger, Buttons.RightTrigger }, { Microsoft.Xna.Framework.Input.Buttons.LeftTrigger, Buttons.LeftTrigger },
            { Microsoft.Xna.Framework.Input.Buttons.DPadLeft, Buttons.DpadLeft }, { Microsoft.Xna.Framework.Input.Buttons.DPadRight, Buttons.DpadRight },
            { Microsoft.Xna.Framework.Input.Buttons.DPadUp, Buttons.DpadUp }, { Microsoft.Xna.Framework.Input.Buttons.DPadDown, Buttons.DpadDown },
            { Microsoft.Xna.Framework.Input.Buttons.LeftStick, Buttons.LeftClick }, { Microsoft.Xna.Framework.Input.Buttons.RightStick, Buttons.RightClick }
        };

        /// <summary>
        /// Every action but none, in the enum's order.
        /// </summary>
        static GameAction[] boundActions()
        {
            List<GameAction> list = new List<GameAction>();
            foreach (GameAction action in Enum.GetValues(typeof(GameAction)))
            {
                // none is left out so it never gets a row of its own.
                if (action != GameAction.none)
                {
                    list.Add(action);
                }
            }
            return list.ToArray();
        }

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            // The fixed 1280x720 window matches the hard-coded rectangles in rowRectangle.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";
            // The pointer is shown because rows can be chosen and clicked with the mouse.
            IsMouseVisible = true;
        }

        ControlConfig chosen
        {
            get
            {
                // layout must stay within config.controls; it starts at 0 and is only set by
                // addLayout and the wrapping step in change.
                return config.controls[layout];
            }
        }

        protected override void Initialize()
        {
            // The desktop size becomes the resolution on a first start.
            DisplayMode current = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode;
            resolutions = new List<Point>();
            foreach (DisplayMode mode in GraphicsAdapter.DefaultAdapter.SupportedDisplayModes)
            {
                // Several display modes can share one size with different formats or refresh
                // rates, so each size is added once.
                if (!resolutions.Contains(new Point(mode.Width, mode.Height)))
                {
                    resolutions.Add(new Point(mode.Width, mode.Height));
                }
            }
            if (!File.Exists(savePath + "config.xml"))
            {
                // First start: the detected resolution and the five built-in layouts.
                config = new Config(current.Width, current.Height);
                config.graphicsDetected = true;
                save();
            }
            else
            {
                using (StreamReader wr = new StreamReader(savePath + "config.xml"))
                {
                    config = new XmlSerializer(typeof(Config)).Deserialize(wr) as Config;
                }
                XmlSerializer layoutReader = new XmlSerializer(typeof(ControlConfig));
                // Every file in the controls folder is read as a layout, in the order GetFiles
                // returns them, and appended to config.controls.
                foreach (string file in Directory.GetFiles(savePath + "controls\\"))
                {
                    using (StreamReader wr = new StreamReader(file))
                    {
                        ControlConfig control = layoutReader.Deserialize(wr) as ControlConfig;
                        // Recording the file name makes save overwrite this same file rather than
                        // create a new one.
                        control.filename = Path.GetFileName(file);
                        config.controls.Add(control);
                    }
                }
            }
            // A saved size the adapter does not list is added, so row 0 shows it and cycling can
            // return to it.
            if (!resolutions.Contains(new Point(config.width, config.height)))
            {
                resolutions.Add(new Point(config.width, config.height));
            }
            base.Initialize();
        }

        protected override void LoadContent()
        {
            batch = new SpriteBatch(GraphicsDevice);
            sheetTexture = Content.Load<Texture2D>("launcher/sheet");
            // Sprite positions come from the XML next to the texture under the content folder.
            sheet = new Spritesheet(Content.RootDirectory + "/launcher/sheet.xml");
            // The pointer selects a row only once it moves.
            previousMouse = Mouse.GetState();
        }

        /// <summary>
        /// Writes config.xml and every layout, each to its own file in the controls folder.
        /// </summary>
        void save()
        {
            // CreateDirectory also creates any missing parent folders and does nothing when the
            // folder exists.
            Directory.CreateDirectory(savePath + "controls\\");
            // Passing false for append overwrites the whole file on each save.
            using (StreamWriter wr = new StreamWriter(savePath + "config.xml", false, System.Text.Encoding.UTF8))
            {
                new XmlSerializer(typeof(Config)).Serialize(wr, config);
            }
            XmlSerializer layoutWriter = new XmlSerializer(typeof(ControlConfig));
            foreach (ControlConfig control in config.controls)
            {
                // A layout with an empty file name gets a free name on its first save and keeps it
                // from then on.
                if (control.filename == "")
                {
                    control.filename = uniqueFilename(control.name);
                }
                using (StreamWriter wr = new StreamWriter(Path.Combine(savePath + "controls\\", control.filename), false, System.Text.Encoding.UTF8))
                {
                    layoutWriter.Serialize(wr, control);
                }
            }
        }

        string uniqueFilename(string name)
        {
            string filename = name + ".xml";
            // Example: a layout named "Custom keyboard" whose file name is taken tries "Custom
            // keyboard 2.xml", then 3 and so on, until filenameTaken answers false.
            for (int n = 2; filenameTaken(filename); n++)
            {
                filename = name + " " + n + ".xml";
            }
            return filename;
        }

        bool filenameTaken(string filename)
        {
            // Compares against the file names held by the layouts in config.controls; the
            // comparison is exact and case-sensitive.
            foreach (ControlConfig control in config.controls)
            {
                if (control.filename == filename)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds a layout and makes it the chosen one.
        /// </summary>
        void addLayout(ControlConfig control)
        {
            config.controls.Add(control);
            // Pointing layout at the new last entry makes the following binds and the Layout row
            // act on it.
            layout = config.controls.Count - 1;
        }

        void bind(GameAction action, Keys key)
        {
            // Bindings are appended, so one action can hold several inputs, and binding the same
            // input twice adds a second entry.
            chosen.keyActions.Add(new KeyAction(action, key));
        }

        void bind(GameAction action, MouseButtons button)
        {
            chosen.mouseActions.Add(new MouseAction(action, button));
        }

        void bind(GameAction action, Buttons button)
        {
            chosen.buttonActions.Add(new ButtonAction(action, button));
        }

        /// <summary>
        /// The int overload holds a joystick button index, or a negative d-pad code from capture.
        /// </summary>
        void bind(GameAction action, int button)
        {
            chosen.extendedButtonActions.Add(new ExtendedButtonAction(action, button));
        }

        void clear(GameAction action)
        {
            // Each list is checked for null before use, and every entry for the action is removed
            // from all four lists.
            if (chosen.keyActions != null)
            {
                // Walking from the end keeps indices valid as RemoveAt shifts later entries down.
                for (int i = chosen.keyActions.Count - 1; i >= 0; i--)
                {
                    if (chosen.keyActions[i].actions == action)
                    {
                        chosen.keyActions.RemoveAt(i);
                    }
                }
            }
            if (chosen.mouseActions != null)
            {
                for (int i = chosen.mouseActions.Count - 1; i >= 0; i--)
                {
                    if (chosen.mouseActions[i].actions == action)
                    {
                        chosen.mouseActions.RemoveAt(i);
                    }
                }
            }
            if (chosen.buttonActions != null)
            {
                for (int i = chosen.buttonActions.Count - 1; i >= 0; i--)
                {
                    if (chosen.buttonActions[i].actions == action)
                    {
                        chosen.buttonActions.RemoveAt(i);
                    }
                }
            }
            if (chosen.extendedButtonActions != null)
            {
                for (int i = chosen.extendedButtonActions.Count - 1; i >= 0; i--)
                {
                    if (chosen.extendedButtonActions[i].actions == action)
                    {
                        chosen.extendedButtonActions.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Saves, starts the game from the same folder and closes.
        /// </summary>
        void play()
        {
            // Saving first makes the game start with the settings just edited.
            save();
            // The game is looked for in the launcher's own folder, not the current directory.
            string game = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, gameName);
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                game += ".exe";
            }
            // The only argument passed is noSound when sound is off; the working directory is the
            // launcher's current one.
            Process.Start(new ProcessStartInfo(game, config.noSound ? "noSound" : "") { WorkingDirectory = Environment.CurrentDirectory });
            // The launcher closes once the process has been started and does not wait for it.
            Exit();
        }

        protected override void Update(GameTime gameTime)
        {
            KeyboardState keys = Keyboard.GetState();
            MouseState mouse = Mouse.GetState();
            // While capturing, all input goes to capture, even when the window is not active, and
            // navigation is skipped.
            if (capturing != null)
            {
                capture(keys, mouse);
            }
            else if (IsActive)
            {
                // Navigation needs focus, so keys typed into another window do not move the
                // selection.
                navigate(keys, mouse);
            }
            // States are stored after processing, so the next frame compares against this one. The
            // Enter key or click that began a capture is still down here, which keeps it from
            // being bound at once.
            previousKeys = keys;
            previousMouse = mouse;
            for (int i = 0; i < 4; i++)
            {
                previousPads[i] = GamePad.GetState(i);
            }
            // Only indices up to LastConnectedIndex are refreshed; older entries stay in the
            // dictionary.
            for (int i = 0; i <= Joystick.LastConnectedIndex; i++)
            {
                previousSticks[i] = Joystick.GetState(i);
            }
            base.Update(gameTime);
        }

        bool pressed(KeyboardState keys, Keys key)
        {
            // True only on the frame the key goes down, so holding a key acts once.
            return keys.IsKeyDown(key) && previousKeys.IsKeyUp(key);
        }

        void navigate(KeyboardState keys, MouseState mouse)
        {
            int rows = settingRows.Length + actions.Length;
            if (pressed(keys, Keys.Down))
            {
                row = (row + 1) % rows;
            }
            if (pressed(keys, Keys.Up))
            {
                // Adding rows before subtracting keeps the value non-negative: from row 0, Up
                // gives rows - 1, the last action.
                row = (row + rows - 1) % rows;
            }
            for (int i = 0; i < rows; i++)
            {
                // Hover selects only when the pointer moved this frame, so a resting pointer does
                // not pull the selection back after arrow keys.
                if (rowRectangle(i).Contains(mouse.X, mouse.Y) && (mouse.X != previousMouse.X || mouse.Y != previousMouse.Y))
                {
                    row = i;
                }
            }
            // A click acts only when the pointer is over the selected row, so clicks between rows
            // do nothing.
            bool click = mouse.LeftButton == ButtonState.Pressed && previousMouse.LeftButton == ButtonState.Released && rowRectangle(row).Contains(mouse.X, mouse.Y);
            // Enter, Space or a click take precedence; Right and Left are checked only when none
            // of them fired.
            if (pressed(keys, Keys.Enter) || pressed(keys, Keys.Space) || click)
            {
                activate();
            }
            else if (pressed(keys, Keys.Right))
            {
                change(1);
            }
            else if (pressed(keys, Keys.Left))
            {
                change(-1);
            }
            // Delete or Backspace on an action row removes every binding of that action in the
            // chosen layout.
            if (row >= settingRows.Length && (pressed(keys, Keys.Delete) || pressed(keys, Keys.Back)))
            {
                clear(actions[row - settingRows.Length]);
            }
            // The title repeats the selected row's text.
            Window.Title = "Dead Pixels Launcher - " + rowText(row);
        }

        /// <summary>
        /// Left and right step through the values of a row; Enter or a click acts on it.
        /// </summary>
        void change(int step)
        {
            switch (row)
            {
                case 0:
                    // IndexOf finds the current size because Initialize added it, and adding Count
                    // keeps a step of -1 non-negative. Example with 3 sizes: from index 0, step -1
                    // gives (0 - 1 + 3) % 3 = 2, the last size.
                    int r = (resolutions.IndexOf(new Point(config.width, config.height)) + step + resolutions.Count) % resolutions.Count;
                    config.width = resolutions[r].X;
                    config.height = resolutions[r].Y;
                    break;
                case 5:
                    // The same wrap as resolution: with 5 layouts, layout 4 and step 1 give (4 + 1
                    // + 5) % 5 = 0.
                    layout = (layout + step + config.controls.Count) % config.controls.Count;
                    break;
                case 8:
                    // Cycles the cast values 0 to 2; from 0, step -1 gives (0 - 1 + 3) % 3 = 2.
                    newType = (ContolType)(((int)newType + step + 3) % 3);
                    break;
                default:
                    // Left and right toggle rows 1 to 4 and row 9 through activate. Rows 6, 7 and
                    // 10 to 12, and every action row, ignore them, so arrows never add a layout,
                    // save, play, exit or start a capture.
                    if (row < 5 || row == 9)
                    {
                        activate();
                    }
                    break;
            }
        }

        void activate()
        {
            switch (row)
            {
                case 0:
                    // Enter on the resolution and layout rows steps forward once; change does not
                    // call activate for these rows, so there is no loop.
                    change(1);
                    break;
                case 1:
                    config.fullScreen = !config.fullScreen;
                    break;
                case 2:
                    config.lighting = !config.lighting;
                    break;
                case 3:
                    config.smoothScaling = !config.smoothScaling;
                    break;
                case 4:
                    config.noSound = !config.noSound;
                    break;
                case 5:
                    change(1);
                    break;
                case 6:
                    // The layout is built from this name alone; addLayout selects it and save
                    // later gives it a file.
                    addLayout(new ControlConfig("Copy of 360 Pad"));
                    break;
                case 7:
                    addLayout(new ControlConfig("Copy of Keyboard and Mouse"));
                    break;
                case 8:
                    // The name carries the chosen kind, for example "Custom xbox".
                    addLayout(new ControlConfig("Custom " + newType, newType));
                    break;
                case 9:
                    // The mouse toggle applies to keyboard layouts only; for other kinds Enter
                    // does nothing and the row shows blank.
                    if (chosen.controlType == ContolType.keyboard)
                    {
                        chosen.mouseDisabled = !chosen.mouseDisabled;
                    }
                    break;
                case 10:
                    save();
                    break;
                case 11:
                    play();
                    break;
                case 12:
                    Exit();
                    break;
                default:
                    // Any row past the settings starts a capture of its action; capture takes over
                    // on the next Update.
                    capturing = actions[row - settingRows.Length];
                    break;
            }
        }

        /// <summary>
        /// Binds the next key, mouse button or pad button of the chosen layout's kind to the
        /// waiting action. Escape cancels the wait for a pad layout.
        /// </summary>
        void capture(KeyboardState keys, MouseState mouse)
        {
            // capturing is not null here, since Update calls this method only then.
            GameAction action = capturing.Value;
            switch (chosen.controlType)
            {
                case ContolType.keyboard:
                    // The first key that went down this frame wins; keys already held, like the
                    // Enter that started the capture, are skipped.
                    foreach (Keys key in keys.GetPressedKeys())
                    {
                        if (previousKeys.IsKeyUp(key))
                        {
                            bind(action, key);
                            capturing = null;
                            return;
                        }
                    }
                    // When no new key was found, one mouse input is taken, in the order left,
                    // right, middle, X1, X2, wheel up, wheel down.
                    MouseButtons? button = null;
                    if (mouse.LeftButton == ButtonState.Pressed && previousMouse.LeftButton == ButtonState.Released)
                    {
                        button = MouseButtons.leftClick;
                    }
                    else if (mouse.RightButton == ButtonState.Pressed && previousMouse.RightButton == ButtonState.Released)
                    {
                        button = MouseButtons.rightClick;
                    }
                    else if (mouse.MiddleButton == ButtonState.Pressed && previousMouse.MiddleButton == ButtonState.Released)
                    {
                        button = MouseButtons.middleMouse;
                    }
                    else if (mouse.XButton1 == ButtonState.Pressed && previousMouse.XButton1 == ButtonState.Released)
                    {
                        button = MouseButtons.button1;
                    }
                    else if (mouse.XButton2 == ButtonState.Pressed && previousMouse.XButton2 == ButtonState.Released)
                    {
                        button = MouseButtons.button2;
                    }
                    else if (mouse.ScrollWheelValue > previousMouse.ScrollWheelValue)
                    {
                        button = MouseButtons.scrollUp;
                    }
                    else if (mouse.ScrollWheelValue < previousMouse.ScrollWheelValue)
                    {
                        button = MouseButtons.scrollDown;
                    }
                    if (button != null)
                    {
                        bind(action, button.Value);
                        capturing = null;
                    }
                    // A keyboard layout always returns here, so Escape is bound like any other key
                    // instead of cancelling.
                    return;
                case ContolType.xbox:
                    // Pads 0 to 3 are checked in order, and the first newly pressed mapped button
                    // is bound.
                    for (int i = 0; i < 4; i++)
                    {
                        GamePadState pad = GamePad.GetState(i);
                        foreach (KeyValuePair<Microsoft.Xna.Framework.Input.Buttons, Buttons> b in padButtons)
                        {
                            if (pad.IsButtonDown(b.Key) && previousPads[i].IsButtonUp(b.Key))
                            {
                                bind(action, b.Value);
                                capturing = null;
                                return;
                            }
                        }
                    }
                    break;
                case ContolType.thirdParty:
                    for (int i = 0; i <= Joystick.LastConnectedIndex; i++)
                    {
                        JoystickState stick = Joystick.GetState(i);
                        JoystickState previous;
                        // With no stored state, previous stays default and its Buttons is null, so
                        // any held button counts as new.
                        previousSticks.TryGetValue(i, out previous);
                        for (int b = 0; b < stick.Buttons.Length; b++)
                        {
                            // A button index beyond the previous state's length also counts as
                            // new.
                            if (stick.Buttons[b] == ButtonState.Pressed && (previous.Buttons == null || b >= previous.Buttons.Length || previous.Buttons[b] == ButtonState.Released))
                            {
                                // The button index, 0 and up, is stored as is.
                                bind(action, b);
                                capturing = null;
                                return;
                            }
                        }
                        // The d-pad is -1 up, -2 right, -3 down and -4 left, as the game reads it.
                        if (stick.Hats.Length > 0)
                        {
                            // Only the first hat is read.
                            JoystickHat hat = stick.Hats[0];
                            // Without a previous hat, the default has no direction pressed, so any
                            // held direction counts as new.
                            JoystickHat before = default(JoystickHat);
                            if (previous.Hats != null && previous.Hats.Length > 0)
                            {
                                before = previous.Hats[0];
                            }
                            // 0 means no new direction; the negative codes cannot clash with
                            // button indices, which start at 0.
                            int dpad = 0;
                            // One direction per frame, checked in the order up, right, down, left.
                            if (hat.Up == ButtonState.Pressed && before.Up != ButtonState.Pressed)
                            {
                                dpad = -1;
                            }
                            else if (hat.Right == ButtonState.Pressed && before.Right != ButtonState.Pressed)
                            {
                                dpad = -2;
                            }
                            else if (hat.Down == ButtonState.Pressed && before.Down != ButtonState.Pressed)
                            {
                                dpad = -3;
                            }
                            else if (hat.Left == ButtonState.Pressed && before.Left != ButtonState.Pressed)
                            {
                                dpad = -4;
                            }
                            if (dpad != 0)
                            {
                                bind(action, dpad);
                                capturing = null;
                                return;
                            }
                        }
                    }
                    break;
            }
            // Reached only for pad and joystick layouts when nothing was bound this frame.
            if (pressed(keys, Keys.Escape))
            {
                capturing = null;
            }
        }

        string onOff(bool on)
        {
            if (on)
            {
                return "on";
            }
            return "off";
        }

        string rowText(int i)
        {
            switch (i)
            {
                case 0: return "Resolution: " + config.width + "x" + config.height;
                case 1: return "Full screen: " + onOff(config.fullScreen);
                case 2: return "Lighting: " + onOff(config.lighting);
                case 3: return "Smooth scaling: " + onOff(config.smoothScaling);
                // The row shows sound as on when noSound is false.
                case 4: return "Sound: " + onOff(!config.noSound);
                case 5: return "Layout: " + chosen.name;
                case 8: return "New layout: " + newType;
                case 9:
                    if (chosen.controlType == ContolType.keyboard)
                    {
                        return "Mouse: " + onOff(!chosen.mouseDisabled);
                    }
                    // Layouts other than keyboard ones get blank text here, but the row's box is
                    // still drawn.
                    return "";
            }
            // Rows 6, 7 and 10 to 12 show their fixed names.
            if (i < settingRows.Length)
            {
                return settingRows[i];
            }
            GameAction action = actions[i - settingRows.Length];
            // Comparing with the nullable capturing is false when nothing is being captured.
            if (capturing == action)
            {
                return action + ": press a key or button";
            }
            // Bindings from all four lists are joined with spaces; an unbound action shows just
            // its name and a colon.
            List<string> bound = new List<string>();
            if (chosen.keyActions != null)
            {
                foreach (KeyAction a in chosen.keyActions)
                {
                    if (a.actions == action)
                    {
                        bound.Add(a.key.ToString());
                    }
                }
            }
            if (chosen.mouseActions != null)
            {
                foreach (MouseAction a in chosen.mouseActions)
                {
                    if (a.actions == action)
                    {
                        bound.Add(a.MouseButton.ToString());
                    }
                }
            }
            if (chosen.buttonActions != null)
            {
                foreach (ButtonAction a in chosen.buttonActions)
                {
                    if (a.actions == action)
                    {
                        bound.Add(a.button.ToString());
                    }
                }
            }
            if (chosen.extendedButtonActions != null)
            {
                foreach (ExtendedButtonAction a in chosen.extendedButtonActions)
                {
                    if (a.actions == action)
                    {
                        bound.Add(a.button.ToString());
                    }
                }
            }
            return action + ": " + string.Join(" ", bound.ToArray());
        }

        /// <summary>
        /// Settings down the left; the actions in two columns of twenty on the right.
        /// </summary>
        Rectangle rowRectangle(int i)
        {
            if (i < settingRows.Length)
            {
                // Setting rows are 52 apart, so row 12, the last, spans y 644 to 688 in the
                // 720-high window.
                return new Rectangle(20, 20 + i * 52, 400, 44);
            }
            i -= settingRows.Length;
            return new Rectangle(440 + (i / 20) * 420, 20 + (i % 20) * 34, 400, 30);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            // PointClamp keeps the sprite sheet's pixels sharp when they are scaled.
            batch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null);
            for (int i = 0; i < settingRows.Length + actions.Length; i++)
            {
                Rectangle box = rowRectangle(i);
                Color color = Color.Gray;
                // Red marks the row waiting for input, yellow the selected row, and gray the rest.
                if (i == row && capturing != null)
                {
                    color = Color.Red;
                }
                else if (i == row)
                {
                    color = Color.Yellow;
                }
                // The button sprite is stretched to the row's rectangle and tinted.
                batch.Draw(sheetTexture, box, sheet.getSpriteLocation("button"), color);
                // Setting text is drawn at twice the scale of action text.
                drawText(rowText(i), new Vector2(box.X + 6, box.Y + 6), i < settingRows.Length ? 2 : 1);
            }
            batch.End();
            base.Draw(gameTime);
        }

        /// <summary>
        /// The sheet's first sprites are the glyphs of the printable characters, space first.
        /// </summary>
        void drawText(string text, Vector2 pos, float scale)
        {
            foreach (char c in text)
            {
                // Characters outside the range space to tilde fall back to the question mark
                // glyph.
                Rectangle glyph = sheet.getSpriteLocation('?' - ' ');
                if (c >= ' ' && c <= '~')
                {
                    // Example: 'A' is 65, so it uses glyph 65 - 32 = 33.
                    glyph = sheet.getSpriteLocation(c - ' ');
                }
                batch.Draw(sheetTexture, pos, glyph, Color.Black, 0f, Vector2.Zero, scale, SpriteEffects.None, 0f);
                // Each glyph advances by its own width plus a one-pixel gap, times the scale, so
                // glyph widths can vary.
                pos.X += (glyph.Width + 1) * scale;
            }
        }
    }
}
