/*
 * Turns gamepad, keyboard and mouse input into per-player actions, movement vectors, menu steps,
 * button prompts and rumble. Each frame the static update() polls all eight pad slots plus the
 * shared keyboard and mouse, then each instance's loadInPad() shifts the snapshots of its own
 * slot; every edge test compares a current snapshot with the previous one. activatePad binds a
 * player to the slot or keyboard that produced a fresh press, controlsSelected applies one of the
 * configured bindings, and actionButtonPressed then answers through whichever binding lists
 * loadControls(ControlConfig) left set. Mouse hotspots are rectangles in a 1280x720 space, live
 * only while their state pair matches setScreen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Nuclex.Input.Devices;
using Nuclex.Input;

namespace _8_BIT_Zombie_Sim
{
    /// <summary>
    /// Holds one player's device binding, chosen control configuration and per-device snapshots;
    /// the static members are shared by every instance, so the keyboard, the mouse and the cursor
    /// position are common to all players.
    /// </summary>
    class PlayerStats
    {
        /// <summary>
        /// Device slot a player is bound to. pad0 means no device has been assigned yet, and
        /// updateVibrate tests padNo == pad0 for that. keyboard sits between pad4 and pad5, so
        /// the numeric value is not a slot index; the switches map each name explicitly.
        /// </summary>
        public enum playerPads
            {
                pad0,
                pad1,
                pad2,
                pad3,
                pad4,
                keyboard,
                pad5,
                pad6,
                pad7,
                pad8
            }

        /// <summary>
        /// Snapshots of all eight device slots, allocated on the first update() call. Index i is
        /// the slot read through ExtendedPlayerIndex value i; activatePad compares current against
        /// previous per button to spot a fresh press on any slot, so update() must have run before
        /// activatePad or padConnected.
        /// </summary>
        private static ExtendedGamePadState[] currentPads;
        private static ExtendedGamePadState[] previousPads;

        /// <summary>
        /// Shared keyboard snapshots, shifted once per frame by loadInKeyboard. Every key test in
        /// this class is an edge or held test between these two, so setting previousKeyboard to
        /// currentKeyboard hides the current frame's presses from all players.
        /// </summary>
        private static KeyboardState currentKeyboard;
        private static KeyboardState previousKeyboard;

        /// <summary>
        /// Shared mouse snapshots, shifted together with the keyboard. Hotspot clicks fire on
        /// release: pressed in previousMouse, released in currentMouse.
        /// </summary>
        private static MouseState currentMouse;
        private static MouseState previousMouse;

        /// <summary>
        /// Nuclex input manager, assigned from outside; update(), padDisconnected and loadInPad all
        /// read through it, so it has to be set before the first frame.
        /// </summary>
        public static InputManager input;

        /// <summary>
        /// Label and sprite family for third-party pads; replaced by the chosen config's value, and
        /// only consulted by buttonNames(int) and the pad5 to pad8 branches of drawbutton.
        /// </summary>
        ButtonType buttonType = ButtonType.psx;

        /// <summary>
        /// Set once a configuration has been applied in controlsSelected; activatePad clears it
        /// whenever the player binds to a device.
        /// </summary>
        public bool controlSelected = false;
        public string controlName;
        /// <summary>
        /// Configurations offered for the current device type, rebuilt from Option.config.controls
        /// on every controlsSelected call, in that list's order.
        /// </summary>
        public List<ControlConfig> controlslist;
        /// <summary>
        /// Highlighted index into controlslist, moved by the menu repeat logic or by the mouse and
        /// then clamped into the list's range.
        /// </summary>
        public int controlSelector = 0;
        /// <summary>
        /// When true the pointer hotspots, the cursor and the mouse branch of prompts are skipped;
        /// drawbutton then shows key sprites instead of the pointing arrow.
        /// </summary>
        public bool mouseDisabled = false;

        /// <summary>
        /// Starts as pad0 because that is the enum's first value, so a new player has no device
        /// until activatePad assigns one.
        /// </summary>
        public playerPads padNo;

        /// <summary>
        /// Player number from the constructor, default 1; gamertag prints it, and player 2 gets the
        /// state 24 hotspots shifted 640 px into the right half of the screen.
        /// </summary>
        private int playerNo;

        //Buttons to actions.
        List<ExtendedButtonAction> extendedButtonActions;
        /// <summary>
        /// Bindings per device kind. After loadControls(ControlConfig) only the lists for the
        /// chosen kind are set and the rest are null, so each query method picks its list from
        /// padNo and relies on padNo matching that kind. The fields hold references to the config's
        /// own lists.
        /// </summary>
        List<ButtonAction> buttonActions;
        List<KeyAction> keyActions;
        List<MouseAction> mouseActions;
        List<pointerAction> pointerActions;

        /// <summary>
        /// A clickable rectangle: live only while state1 and state2 match the pair set by
        /// setScreen, it fires its action on a left-click release and reports returnNo to
        /// pointerArea while the cursor is over it. returnNo -99 marks rectangles that trigger an
        /// action but never move a menu highlight.
        /// </summary>
        class pointerAction
        {
            public int state1;
            public int state2;
            public Rectangle area;
            public GameAction actions;
            public int returnNo;

            /// <summary>
            /// Full form, used when the hotspot belongs to a sub-state of a screen.
            /// </summary>
            public pointerAction(GameAction iAction, Rectangle iArea, int iReturnNo, int iState1, int iState2)
            {
                area = iArea;
                actions = iAction;
                returnNo = iReturnNo;
                state1 = iState1;
                state2 = iState2; 
            }
            /// <summary>
            /// Hotspot for the base sub-state, state2 0.
            /// </summary>
            public pointerAction(GameAction iAction, Rectangle iArea, int iReturnNo, int iState1)
            {
                area = iArea;
                actions = iAction;
                returnNo = iReturnNo;
                state1 = iState1;
                state2 = 0;
            }
            /// <summary>
            /// Hotspot with no index of its own; returnNo becomes -1, which pointerArea still
            /// returns because only -99 is skipped there.
            /// </summary>
            public pointerAction(GameAction iAction, Rectangle iArea, int iState1)
            {
                area = iArea;
                actions = iAction;
                state1 = iState1;
                state2 = 0;
                returnNo = -1;
            }
        }

        /// <summary>
        /// Standard-pad snapshots for slots pad1 to pad4, shifted by loadInPad only while padNo
        /// names one of those slots.
        /// </summary>
        private GamePadState currentPad;
        private GamePadState previousPad;

        /// <summary>
        /// Extended snapshots for pad5 to pad8, read through the Nuclex extended state so arbitrary
        /// button counts, axes and the POV hat are available.
        /// </summary>
        private ExtendedGamePadState currentExtendedPad;
        private ExtendedGamePadState previousExtendedPad;

        /// <summary>
        /// Cursor position in the 1280x720 space the hotspot rectangles use, not window pixels;
        /// loadInKeyboard derives it and each constructor recentres it to 640,360.
        /// </summary>
        public static Point mousePos;

        /// <summary>
        /// Animation counter for the pointing arrow; it runs 0 to 30, and (fingerCounter / 5) - 20
        /// in integer division slides the arrow between 20 and 14 px left of the prompt position.
        /// </summary>
        private int fingerCounter = 0;

        public GameState gameState;

        /// <summary>
        /// Requested rumble strength per motor; loadInPad decays both each frame and
        /// updateVibrate() sends them to the pad.
        /// </summary>
        private float leftVibrate = 0;
        private float rightVibrate = 0;

        /// <summary>
        /// Builds the default bindings, then the hotspot layout without the left-side shift. The
        /// order matters: loadControls() ends by rebuilding the hotspots unshifted, so the second
        /// call has to come after it to have the final say.
        /// </summary>
        public PlayerStats(int pno)
        {
            mousePos = new Point(640, 360);
            playerNo = pno;
            loadControls();
            loadControls(false);
        }

        /// <summary>
        /// Single-player form: player 1, with every side-panel hotspot moved 515 px left, relying
        /// on the same call order as the other constructor.
        /// </summary>
        public PlayerStats()
        {
            mousePos = new Point(640, 360);
            playerNo = 1;
            loadControls();
            loadControls(true);
        }

        /// <summary>
        /// Rebuilds only the hotspot list, shifted left when coop is true; the bindings are
        /// untouched. activatePad calls loadControls(), which resets the layout to unshifted, so
        /// this has to be applied again after a rebind if the shift is wanted.
        /// </summary>
        public void isCoop(bool coop)
        {
            loadControls(coop);
        }

        /// <summary>
        /// Polls every device once per frame and must run before any instance reads input that
        /// frame. The eight slot arrays are created on first use.
        /// </summary>
        public static void update()
        {
            if (currentPads == null)
            {
                currentPads = new ExtendedGamePadState[8];
                previousPads = new ExtendedGamePadState[8];
            }
            // Any failure inside the input manager is rethrown as a plain Exception with a message
            // about USB devices, so the caller never sees the original exception type.
            try
            {
                input.Update();
            }
            catch
            {
                Exception ex = new Exception("Error with USB device.  Please unplug nonessential USB devices and try the game again.");
                throw ex;
            }

            // Shifts each slot's snapshot before reading the new one, which is what lets
            // activatePad detect a button that went from up to down.
            for (int i = 0; i < 8; i++)
            {
                previousPads[i] = currentPads[i];
                currentPads[i] = input.GetGamePad((ExtendedPlayerIndex)i).GetExtendedState();
            }
            // Keyboard and mouse are shared, so they are read here once rather than per player.
            loadInKeyboard();
        }

        /// <summary>
        /// Raw cumulative wheel value from the latest mouse snapshot; a caller that wants movement
        /// must keep its own previous value to compare against.
        /// </summary>
        public static int scrollWheelPos
        {
            get
            {
                return currentMouse.ScrollWheelValue;
            }
        }

        /// <summary>
        /// True when any of the eight slots reports a connected device in the latest snapshot; it
        /// iterates currentPads, so update() must already have run.
        /// </summary>
        public static bool padConnected()
        {
            foreach (ExtendedGamePadState pad in currentPads)
            {
                if (pad.IsConnected)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Applies a chosen configuration by pointing the binding lists at the config's own lists.
        /// For keyboard configs with the mouse disabled, mouseActions is not reassigned and keeps
        /// whatever list it held before. A control type missing from the switch leaves every list
        /// as it was, though buttonType is still replaced.
        /// </summary>
        private void loadControls(ControlConfig control)
        {
            buttonType = control.buttonType;
            switch (control.controlType)
            {
                case (ContolType.keyboard):
                    mouseDisabled = control.mouseDisabled;
                    if (!mouseDisabled)
                        mouseActions = control.mouseActions;
                    keyActions = control.keyActions;
                    extendedButtonActions = null;
                    buttonActions = null;
                    break;
                // Third-party pads use numbered buttons and the POV hat, held in
                // extendedButtonActions; mouseDisabled is still copied from the config.
                case (ContolType.thirdParty):
                    mouseDisabled = control.mouseDisabled;
                    keyActions = null;
                    mouseActions = null;
                    extendedButtonActions = control.extendedButtonActions;
                    buttonActions = null;
                    break;
                case (ContolType.xbox):
                    mouseDisabled = control.mouseDisabled;
                    keyActions = null;
                    mouseActions = null;
                    extendedButtonActions = null;
                    buttonActions = control.buttonActions;
                    break;
            }
        }


        /// <summary>
        /// Keyboard players are always ready; a pad player is ready once a slot is assigned and
        /// padDisconnected reports it present.
        /// </summary>
        public bool padReady()
        {
            if (padNo == playerPads.keyboard)
                return true;
            else if (padNo != playerPads.pad0 && !padDisconnected())
            {
                    return true;
            }
 
            return false;
        }

        /// <summary>
        /// Asks the input manager directly instead of the frame snapshots, so the answer reflects
        /// the device right now. pad0 and the keyboard both come out false: an unassigned player is
        /// not counted as disconnected.
        /// </summary>
        public bool padDisconnected()
        {
            if (padNo == playerPads.pad0)
                return false;
            else
            {
                // pad1 to pad4 are read as standard pads and pad5 to pad8 through the extended
                // state, each at GamePads index equal to the slot number minus one.
                switch (padNo)
                {
                    case (playerPads.pad1):
                        GamePadState cs9 = input.GamePads[0].GetState();
                        if (!cs9.IsConnected)
                        {
                            return true;
                        }
                        break;
                    case (playerPads.pad2):
                        GamePadState cs10 = input.GamePads[1].GetState();
                        if (!cs10.IsConnected)
                        {
                            return true;
                        }
                        break;
                    case (playerPads.pad3):
                        GamePadState cs11 = input.GamePads[2].GetState();
                        if (!cs11.IsConnected)
                        {
                            return true;
                        }
                        break;
                    case (playerPads.pad4):
                        if (!input.GamePads[3].GetState().IsConnected)
                        {
                            return true;
                        }
                        break;
                    case (playerPads.pad5):
                        if (!input.GamePads[4].GetExtendedState().IsConnected)
                        {
                            return true;
                        }
                        break;
                    case (playerPads.pad6):
                        if (!input.GamePads[5].GetExtendedState().IsConnected)
                        {
                            return true;
                        }
                        break;
                    case (playerPads.pad7):
                        if (!input.GamePads[6].GetExtendedState().IsConnected)
                        {
                            return true;
                        }
                        break;
                    case (playerPads.pad8):
                        if (!input.GamePads[7].GetExtendedState().IsConnected)
                        {
                            return true;
                        }
                        break;
                }
                return false;
            }
        }

        /// <summary>
        /// Per-frame step of the configuration picker. The device type is derived from padNo; pad0
        /// keeps the xbox default. With exactly one matching config it is applied at once, without
        /// any press; otherwise the highlight moves and a confirm applies the highlighted entry.
        /// activatePad calls this only after finding at least one config of the needed type.
        /// </summary>
        public void controlsSelected(bool listMouse = true)
        {
            ContolType padType = ContolType.xbox;

            switch (padNo)
            {
                case (playerPads.keyboard):
                    padType = ContolType.keyboard;
                    break;
                case (playerPads.pad1):
                case (playerPads.pad2):
                case (playerPads.pad3):
                case (playerPads.pad4):
                    padType = ContolType.xbox;
                    break;
                case (playerPads.pad5):
                case (playerPads.pad6):
                case (playerPads.pad7):
                case (playerPads.pad8):
                    padType = ContolType.thirdParty;
                    break;
            }

            controlslist = new List<ControlConfig>();
            foreach (ControlConfig control in Option.config.controls)
            {
                if (control.controlType == padType)
                {
                    // Keyboard configs that use the mouse are offered only when listMouse is true;
                    // mouseless keyboard configs and every pad config always pass.
                    if (listMouse || padType != ContolType.keyboard || control.mouseDisabled)
                    {
                        controlslist.Add(control);
                    }
                }
            }

            int oldControlSelector = controlSelector;
            // Example: three configs, selector 2 and a down step of 1 give 3, which the clamp
            // pulls back to 2, so holding down at the end of the list neither wraps nor plays the
            // sound.
            controlSelector += verticalMenuControl();
            controlSelector = (int)MathHelper.Clamp(controlSelector, 0f, controlslist.Count() - 1);

            if (oldControlSelector != controlSelector)
            {
                Sound.playSound("cock");
            }

            if (controlslist.Count() == 1)
            {
                loadControls(controlslist[0]);
                controlSelected = true;
                controlName = controlslist[0].name;
            }
            else
            {
                // For a keyboard player, hovering a hotspot whose returnNo is a valid index moves
                // the highlight to it. pointerArea hands back controlSelector when nothing is
                // under the cursor, so the condition also passes then and the highlight stays put.
                if (padType == ContolType.keyboard && pointerArea(controlSelector) < controlslist.Count())
                {
                    controlSelector = pointerArea(controlSelector);


                    if (oldControlSelector != controlSelector)
                    {
                        Sound.playSound("cock");
                    }
                    // A left-button release anywhere applies the highlighted entry, since a miss
                    // leaves controlSelector where it was; returning skips the confirm check
                    // below.
                    if (currentMouse.LeftButton == ButtonState.Released && previousMouse.LeftButton == ButtonState.Pressed)
                    {
                        loadControls(controlslist[controlSelector]);
                        controlSelected = true;
                        controlName = controlslist[controlSelector].name;
                        return;
                    }
                }

                // anyButtonPressed is always false for the keyboard, so keyboard players confirm
                // through anyKeyPressed, which ignores the arrow keys and so lets them navigate
                // without confirming.
                if (anyButtonPressed() || (padType == ContolType.keyboard && anyKeyPressed()))
                {
                    Sound.playSound("shot");
                    loadControls(controlslist[controlSelector]);
                    controlSelected = true;
                    controlName = controlslist[controlSelector].name;
                }
            }
        }

        /// <summary>
        /// Lists the configs downward from pos, 30 px apart; the highlighted one is drawn larger,
        /// 50 px further left, with 10 px extra gap below it. Example: selector 1 with three
        /// entries puts them at Y, Y+30 and Y+70, and the two help lines follow at Y+130 and Y+160.
        /// controlslist must already have been built by controlsSelected.
        /// </summary>
        public void drawControlSelector(Vector2 pos)
        {
            int i = 0;

                foreach (ControlConfig control in controlslist)
                {
                    if (i == controlSelector)
                    {
                        Sprite.drawText(new Vector2(-50, 0) + pos, control.name, 3f);
                        pos.Y += 10;
                    }
                    else
                    {
                        Sprite.drawText(pos, control.name, 2f);
                    }
                    pos.Y += 30;
                    i++;
                }

                pos.Y += 30;
                Sprite.drawText(new Vector2(-120, 0) + pos, "press any button to select.", 2f);
                pos.Y += 30;
                Sprite.drawText(new Vector2(-120, 0) + pos, "Controls can be edited in the launcher.", 2f);
            }

        /// <summary>
        /// Reports a button that is down now and was up at the previous loadInPad. For pad1 to pad4
        /// only the ten face, shoulder, stick and menu buttons count, not the triggers or the
        /// d-pad; pad5 to pad8 scan every button the device reports. Keyboard and pad0 always give
        /// false.
        /// </summary>
        public bool anyButtonPressed()
        {
            switch (padNo)
            {
                case (playerPads.pad1):
                case (playerPads.pad2):
                case (playerPads.pad3):
                case (playerPads.pad4):
                    if (currentPad.Buttons.A == ButtonState.Pressed && previousPad.Buttons.A == ButtonState.Released)
                        return true;
                    if (currentPad.Buttons.B == ButtonState.Pressed && previousPad.Buttons.B == ButtonState.Released)
                        return true;
                    if (currentPad.Buttons.Back == ButtonState.Pressed && previousPad.Buttons.Back == ButtonState.Released)
                        return true;
                    if (currentPad.Buttons.LeftShoulder == ButtonState.Pressed && previousPad.Buttons.LeftShoulder == ButtonState.Released)
                        return true;
                    if (currentPad.Buttons.LeftStick == ButtonState.Pressed && previousPad.Buttons.LeftStick == ButtonState.Released)
                        return true;
                    if (currentPad.Buttons.RightShoulder == ButtonState.Pressed && previousPad.Buttons.RightShoulder == ButtonState.Released)
                        return true;
                    if (currentPad.Buttons.RightStick == ButtonState.Pressed && previousPad.Buttons.RightStick == ButtonState.Released)
                        return true;
                    if (currentPad.Buttons.Start == ButtonState.Pressed && previousPad.Buttons.Start == ButtonState.Released)
                        return true;
                    if (currentPad.Buttons.X == ButtonState.Pressed && previousPad.Buttons.X == ButtonState.Released)
                        return true;
                    if (currentPad.Buttons.Y == ButtonState.Pressed && previousPad.Buttons.Y == ButtonState.Released)
                        return true;
                    break;
                case (playerPads.pad5):
                case (playerPads.pad6):
                case (playerPads.pad7):
                case (playerPads.pad8):
                    for (int i = 0; i < currentExtendedPad.ButtonCount; i++)
                    {
                        if (currentExtendedPad.IsButtonDown(i) && previousExtendedPad.IsButtonUp(i))
                            return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Chooses which hotspot group is live; pointerArea, actionButtonPressed, the prompt arrow
        /// and drawMouseAreas only consider rectangles whose state pair equals these two numbers.
        /// This one-argument form resets the sub-state to 0.
        /// </summary>
        public void setScreen(int state1)
        {
            screenState1 = state1;
            screenState2 = 0;
        }
        public void setScreen(int state1, int state2)
        {
            screenState1 = state1;
            screenState2 = state2;
        }

        /// <summary>
        /// Hovered index, with 0 as the fallback when no hotspot is hit.
        /// </summary>
        public int pointerArea()
        {
            return pointerArea(0);
        }

        /// <summary>
        /// Returns the returnNo of the first live hotspot under the cursor, in the order
        /// loadControls(bool) added them, skipping -99 entries; otherwise currentSelected comes
        /// back unchanged. A hotspot's action is ignored here, so a framing back rectangle in a
        /// dialog reports its returnNo, 0, like any other. Only keyboard players with the mouse
        /// enabled are checked.
        /// </summary>
        public int pointerArea(int currentSelected)
        {
            if (padNo == playerPads.keyboard && !mouseDisabled)
            {
                foreach (pointerAction pointer in pointerActions)
                {
                    if (pointer.state1 == screenState1 && pointer.state2 == screenState2  && pointer.area.Contains(mousePos) && pointer.returnNo != -99)
                    {
                        return pointer.returnNo;
                    }
                }
            }
            return currentSelected;
        }

        /// <summary>
        /// Current hotspot group, set by setScreen; both start at 0.
        /// </summary>
        private int screenState1;
        private int screenState2;

        /// <summary>
        /// With press true, reports an input that went down this frame; with press false, one that
        /// is held. Every binding for the action is tried, so an action bound to several inputs
        /// fires from any of them. pad0 matches no case and gives false.
        /// </summary>
        public bool actionButtonPressed(GameAction action, bool press = true)
        {
            switch (padNo)
            {
                case (playerPads.pad1):
                case (playerPads.pad2):
                case (playerPads.pad3):
                case (playerPads.pad4):
                    foreach (ButtonAction buttonAction in buttonActions)
                    {
                        if (buttonAction.actions == action)
                        {
                            if (press)
                            {
                                // The second call reads the previous snapshot, so this is a
                                // down-now, up-before edge.
                                if (padButtonPressed(buttonAction.button, true) && !padButtonPressed(buttonAction.button, false))
                                {
                                    return true;
                                }
                            }
                            else if (padButtonPressed(buttonAction.button, true))
                            {
                                return true;
                            }
                        }
                    }
                    break;
                case (playerPads.keyboard):
                    foreach (KeyAction keyAction in keyActions)
                    {
                        if (keyAction.actions == action)
                        {

                            if (press)
                            {
                                if (currentKeyboard.IsKeyDown(keyAction.key) && previousKeyboard.IsKeyUp(keyAction.key))
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                if (currentKeyboard.IsKeyDown(keyAction.key))
                                {

                                    return true;
                                }
                            }
                        }

                    }
                    // Mouse bindings are checked for keyboard players whatever mouseDisabled says;
                    // only the hotspot pass below is gated by it.
                    foreach (MouseAction mouseAction in mouseActions)
                    {
                        if (mouseAction.actions == action)
                        {
                            if (press)
                            {
                                if (mouseButtonPressed(mouseAction.MouseButton, true) && !mouseButtonPressed(mouseAction.MouseButton, false))
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                if (mouseButtonPressed(mouseAction.MouseButton, true))
                                {
                                    return true;
                                }
                            }
                        }

                    }
                    // Hotspots fire when the left button, down in the previous mouse snapshot, is
                    // up now, and this happens whatever press asks for. Overlapping hotspots for
                    // different actions can both fire on the same release, each answering its own
                    // query.
                    if (!mouseDisabled)
                    {
                        foreach (pointerAction pointer in pointerActions)
                        {
                            if (pointer.state1 == screenState1 && pointer.state2 == screenState2 && pointer.actions == action && pointer.area.Contains(mousePos) && mouseButtonPressed(MouseButtons.leftClick, false) && !mouseButtonPressed(MouseButtons.leftClick, true))
                            {
                                return true;
                            }
                        }
                    }
                    break;
                case (playerPads.pad5):
                case (playerPads.pad6):
                case (playerPads.pad7):
                case (playerPads.pad8):
                    // Third-party bindings go through padButtonPressed(int), where negative
                    // numbers stand for POV hat directions.
                    foreach (ExtendedButtonAction buttonAction in extendedButtonActions)
                    {
                        if (buttonAction.actions == action)
                        {
                            if (press)
                            {
                                if (padButtonPressed(buttonAction.button, true) && !padButtonPressed(buttonAction.button, false))
                                {
                                    return true;
                                }
                            }
                            else if (padButtonPressed(buttonAction.button, true))
                            {
                                return true;
                            }
                        }
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// Builds a movement vector from the directional bindings, then lets an analogue stick
        /// replace it. A horizontal key together with a vertical one scales the whole vector by
        /// 0.75: down plus right gives (0.75, 0.75), about 1.06 long instead of 1.41. Up together
        /// with down leaves Y at 0.
        /// </summary>
        public Vector2 movement()
        {
            Vector2 direction = new Vector2(0f);

            if (actionButtonPressed(GameAction.moveDown, false))
                direction.Y += 1;

            if (actionButtonPressed(GameAction.moveUp, false))
                direction.Y -= 1;

            if (actionButtonPressed(GameAction.moveRight, false))
            {
                direction.X += 1;
                if (direction.Y != 0)
                    direction *= 0.75f;
            }

            if (actionButtonPressed(GameAction.moveLeft, false))
            {
                direction.X -= 1;
                if (direction.Y != 0)
                    direction *= 0.75f;
            }

            // Any non-zero stick reading replaces the digital result. Stick Y is negated because
            // the stick reports up as positive while screen Y grows downward.
            switch (padNo)
            {
                case (playerPads.pad1):
                case (playerPads.pad2):
                case (playerPads.pad3):
                case (playerPads.pad4):
                    if (currentPad.ThumbSticks.Left.X != 0 || currentPad.ThumbSticks.Left.Y != 0)
                    {
                        direction = new Vector2(0);
                        direction.X = currentPad.ThumbSticks.Left.X;
                        direction.Y = -currentPad.ThumbSticks.Left.Y;
                    }
                    break;
                case (playerPads.pad5):
                case (playerPads.pad6):
                case (playerPads.pad7):
                case (playerPads.pad8):
                    // Extended pads get a 0.25 dead zone per axis; a small non-zero reading inside
                    // it still discards the digital direction and leaves that axis at 0. Example:
                    // X 0.1 and Y 0.6 give (0, -0.6).
                    if (currentExtendedPad.GetAxis(ExtendedAxes.X) != 0 || currentExtendedPad.GetAxis(ExtendedAxes.Y) != 0)
                    {
                        direction = new Vector2(0);

                        if (Math.Abs(currentExtendedPad.GetAxis(ExtendedAxes.X)) > 0.25d)
                            direction.X = currentExtendedPad.GetAxis(ExtendedAxes.X);

                        if (Math.Abs(currentExtendedPad.GetAxis(ExtendedAxes.Y)) > 0.25d)
                            direction.Y = -currentExtendedPad.GetAxis(ExtendedAxes.Y);
                    }
                    break;
            }

            return direction;       
        }

        /// <summary>
        /// Reads one binding from the current or previous standard-pad snapshot. Buttons here is
        /// the game's own button enum, mapped case by case onto the XNA state fields; the two
        /// triggers count as pressed above 0.25, so they behave as digital buttons.
        /// </summary>
        private bool padButtonPressed(Buttons button, bool iCurrentpad)
        {
            GamePadState ps;
            if (iCurrentpad == true)
            {
                ps = currentPad;
            }
            else
            {
                ps = previousPad;
            }

            switch (button)
            {
                case (Buttons.A):
                    if (ps.Buttons.A == ButtonState.Pressed)
                        return true;
                    break;
                case (Buttons.B):
                    if (ps.Buttons.B == ButtonState.Pressed)
                        return true;
                    break;
                case (Buttons.X):
                    if (ps.Buttons.X == ButtonState.Pressed)
                        return true;
                    break;
                case (Buttons.Y):
                    if (ps.Buttons.Y == ButtonState.Pressed)
                        return true;
                    break;
                case (Buttons.Start):
                    if (ps.Buttons.Start == ButtonState.Pressed)
                        return true;
                    break;
                case (Buttons.Back):
                    if (ps.Buttons.Back == ButtonState.Pressed)
                        return true;
                    break;
                case (Buttons.LB):
                    if (ps.Buttons.LeftShoulder == ButtonState.Pressed)
                        return true;
                    break;
                case (Buttons.RB):
                    if (ps.Buttons.RightShoulder == ButtonState.Pressed)
                        return true;
                    break;
                case (Buttons.RightClick):
                    if (ps.Buttons.RightStick == ButtonState.Pressed)
                        return true;
                    break;
                case (Buttons.LeftClick):
                    if (ps.Buttons.LeftStick == ButtonState.Pressed)
                        return true;
                    break;
                case (Buttons.RightTrigger):
                    if (ps.Triggers.Right > 0.25f)
                        return true;
                    break;
                case (Buttons.LeftTrigger):
                    if (ps.Triggers.Left > 0.25f)
                        return true;
                    break;
                case (Buttons.DpadDown):
                    if (ps.DPad.Down == ButtonState.Pressed)
                        return true;
                    break;
                case (Buttons.DpadLeft):
                    if (ps.DPad.Left == ButtonState.Pressed)
                        return true;
                    break;
                case (Buttons.DpadRight):
                    if (ps.DPad.Right == ButtonState.Pressed)
                        return true;
                    break;
                case (Buttons.DpadUp):
                    if (ps.DPad.Up == ButtonState.Pressed)
                        return true;
                    break;
            }
            return false;
        }

        /// <summary>
        /// Reads one third-party binding. Values 0 and up are button indices; -1 to -4 are POV hat
        /// directions compared against the hat reading: -1 at 0 (up), -2 at 9000 (right), -3 at
        /// 18000 (down), -4 at 27000 (left). A diagonal reading such as 4500 matches none of them.
        /// </summary>
        private bool padButtonPressed(int button, bool iCurrentpad)
        {
            ExtendedGamePadState ps;
            if (iCurrentpad == true)
            {
                ps = currentExtendedPad;
            }
            else
            {
                ps = previousExtendedPad;
            }

            if (button < 0)
            {
                switch (button)
                {
                    case (-1):
                        if (ps.Pov1 == 0)
                            return true;
                        break;
                    case (-2):
                        if (ps.Pov1 == 9000)
                            return true;
                        break;
                    case (-3):
                        if (ps.Pov1 == 18000)
                            return true;
                        break;
                    case (-4):
                        if (ps.Pov1 == 27000)
                            return true;
                        break;
                }
            }
            else
            {
                // Button indices read the chosen snapshot directly, the same one held in ps above.
                if (iCurrentpad)
                {
                    if (currentExtendedPad.GetButton(button) == ButtonState.Pressed)
                        return true;
                }
                else
                {
                    if (previousExtendedPad.GetButton(button) == ButtonState.Pressed)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads one mouse binding from the current or previous snapshot. The scroll cases always
        /// compare against previousMouse, so for the previous snapshot they are always false, and
        /// an edge test on scroll fires on every frame the wheel moved more than 30 units. Example:
        /// previous 120, current 0 gives 0 + 30 &lt; 120, a scroll down.
        /// </summary>
        private bool mouseButtonPressed(MouseButtons button, bool iCurrentpad)
        {
            MouseState ps;
            if (iCurrentpad == true)
            {
                ps = currentMouse;
            }
            else
            {
                ps = previousMouse;
            }


            switch (button)
            {
                case (MouseButtons.button1):
                    if (ps.XButton1 == ButtonState.Pressed)
                        return true;
                    break;
                case (MouseButtons.button2):
                    if (ps.XButton2 == ButtonState.Pressed)
                        return true;
                    break;
                case (MouseButtons.leftClick):
                    if (ps.LeftButton == ButtonState.Pressed)
                        return true;
                    break;
                case (MouseButtons.rightClick):
                    if (ps.RightButton == ButtonState.Pressed)
                        return true;
                    break;
                case (MouseButtons.middleMouse):
                    if (ps.MiddleButton == ButtonState.Pressed)
                        return true;
                    break;
                case (MouseButtons.scrollDown):
                    if (ps.ScrollWheelValue + 30 < previousMouse.ScrollWheelValue)
                        return true;
                    break;
                case (MouseButtons.scrollUp):
                    if (ps.ScrollWheelValue - 30 > previousMouse.ScrollWheelValue)
                        return true;
                    break;
            }
            return false;
        }

        /// <summary>
        /// True when both players hold the very same list objects for all four binding kinds, which
        /// is what happens when both applied the same ControlConfig. The default lists from
        /// loadControls() are created per player, so two players still on defaults compare false.
        /// </summary>
        public bool compareControls(PlayerStats otherPlayer)
        {
            if (keyActions == otherPlayer.keyActions && mouseActions == otherPlayer.mouseActions && buttonActions == otherPlayer.buttonActions && extendedButtonActions == otherPlayer.extendedButtonActions)
                return true;

            return false;
        }

        /// <summary>
        /// Prompt text for a third-party button number under the config's buttonType. Negative
        /// numbers name the d-pad directions; numbered pads show buttons 1-based, so index 0 reads
        /// as 1; the psx and ps3 tables differ in the order of the shoulder, stick and menu
        /// buttons; xbox, and any index outside a table, shows the raw number.
        /// </summary>
        private string buttonNames(int buttonNumber)
        {
            string buttonName = buttonNumber.ToString();
            switch (buttonType)
            {
                case (ButtonType.numbered):
                    switch (buttonNumber)
                    {
                        case (-1):
                            return "D-pad Up";
                        case (-2):
                            return "D-pad Right";
                        case (-3):
                            return "D-pad Down";
                        case (-4):
                            return "D-pad Left";
                        default:
                            buttonNumber = buttonNumber + 1;
                            buttonName = buttonNumber.ToString();
                            return buttonName;
                    }
                case (ButtonType.ps3):
                    switch (buttonNumber)
                    {
                        case (-1):
                            return "D-pad Up";
                        case (-2):
                            return "D-pad Right";
                        case (-3):
                            return "D-pad Down";
                        case (-4):
                            return "D-pad Left";
                        case (0):
                            return "Triangle";
                        case (1):
                            return "Circle";
                        case (2):
                            return "X";
                        case (3):
                            return "Square";
                        case (4):
                            return "L1";
                        case (5):
                            return "R1";
                        case (6):
                            return "L2";
                        case (7):
                            return "R2";
                        case (8):
                            return "Select";
                        case (9):
                            return "L3";
                        case (10):
                            return "R3";
                        case (11):
                            return "Start";
                        case (12):
                            return "Home";
                        default:
                            return buttonName;
                    }
                case (ButtonType.psx):
                    switch (buttonNumber)
                    {
                        case (-1):
                            return "D-pad Up";
                        case (-2):
                            return "D-pad Right";
                        case (-3):
                            return "D-pad Down";
                        case (-4):
                            return "D-pad Left";
                        case (0):
                            return "Triangle";
                        case (1):
                            return "Circle";
                        case (2):
                            return "X";
                        case (3):
                            return "Square";
                        case (4):
                            return "L2";
                        case (5):
                            return "R2";
                        case (6):
                            return "L1";
                        case (7):
                            return "R1";
                        case (8):
                            return "Select";
                        case (9):
                            return "Start";
                        case (10):
                            return "L3";
                        case (11):
                            return "R3";
                        default:
                            return buttonName;
                    }
                case (ButtonType.xbox):
                default:
                    return buttonName;
            }
        }

        /// <summary>
        /// Collects the names of every input bound to the action: enum names for standard pads and
        /// keys, and buttonNames(int) labels for third-party pads. Keyboard players list mouse
        /// bindings before keys. Returns null rather than an empty array when nothing is bound,
        /// which includes pad0.
        /// </summary>
        public string[] buttonNames(GameAction action)
        {
            List<String> enteredString = new List<string>();

            switch (padNo)
            {
                case (playerPads.pad1):
                case (playerPads.pad2):
                case (playerPads.pad3):
                case (playerPads.pad4):
                    foreach (ButtonAction buttonAction in buttonActions)
                    {
                        if (buttonAction.actions == action)
                        {
                            enteredString.Add(buttonAction.button.ToString());
                        }
                    }
                    break;
                case (playerPads.keyboard):
                    foreach (MouseAction mouseAction in mouseActions)
                    {
                        if (mouseAction.actions == action)
                        {
                            enteredString.Add(mouseAction.MouseButton.ToString());
                        }
                    }
                    foreach (KeyAction keyAction in keyActions)
                    {
                        if (keyAction.actions == action)
                        {
                            enteredString.Add(keyAction.key.ToString());
                        }
                    }
                    break;
                case (playerPads.pad5):
                case (playerPads.pad6):
                case (playerPads.pad7):
                case (playerPads.pad8):
                    foreach (ExtendedButtonAction buttonAction in extendedButtonActions)
                    {
                        if (buttonAction.actions == action)
                        {
                            enteredString.Add(buttonNames(buttonAction.button));
                        }
                    }
                    break;
            }
            if (enteredString.Count() == 0)
                return null;
            else
                return (enteredString.ToArray());

        }

        /// <summary>
        /// For an action such as shoot, checks whether the inputs bound to it are also bound to
        /// faceLeft and FaceRight and returns those two names as [left, right], or null unless both
        /// exist. With the default pad bindings, shoot on the two triggers gives LeftTrigger and
        /// RightTrigger, and throwGrenade gives LB and RB. Mouse bindings are not examined, and a
        /// later match overwrites an earlier one.
        /// </summary>
        public string[] actionDirectional(GameAction action)
        {
            bool lefty = false;
            bool righty = false;
            string lefty2 = "";
            string righty2 = "";
            List<String> enteredString = new List<string>();

            switch (padNo)
            {
                case (playerPads.pad1):
                case (playerPads.pad2):
                case (playerPads.pad3):
                case (playerPads.pad4):
                    foreach (ButtonAction buttonAction in buttonActions)
                    {
                        if (buttonAction.actions == action)
                        {
                            foreach (ButtonAction buttonAction2 in buttonActions)
                            {
                                if (buttonAction2.button == buttonAction.button)
                                {
                                    if (buttonAction2.actions == GameAction.faceLeft)
                                    {
                                        lefty = true;
                                        lefty2 = buttonAction2.button.ToString();
                                    }
                                    else if (buttonAction2.actions == GameAction.FaceRight)
                                    {
                                        righty = true;
                                        righty2 = buttonAction2.button.ToString();
                                    }
                                }
                            }
                        }
                    }
                    break;
                case (playerPads.keyboard):
                    foreach (KeyAction buttonAction in keyActions)
                    {
                        if (buttonAction.actions == action)
                        {
                            foreach (KeyAction buttonAction2 in keyActions)
                            {
                                if (buttonAction2.key == buttonAction.key)
                                {
                                    if (buttonAction2.actions == GameAction.faceLeft)
                                    {
                                        lefty = true;
                                        lefty2 = buttonAction2.key.ToString();
                                    }
                                    else if (buttonAction2.actions == GameAction.FaceRight)
                                    {
                                        righty = true;
                                        righty2 = buttonAction2.key.ToString();
                                    }
                                }
                            }
                        }
                    }
                    break;
                case (playerPads.pad5):
                case (playerPads.pad6):
                case (playerPads.pad7):
                case (playerPads.pad8):
                    foreach (ExtendedButtonAction buttonAction in extendedButtonActions)
                    {
                        if (buttonAction.actions == action)
                        {
                            foreach (ExtendedButtonAction buttonAction2 in extendedButtonActions)
                            {
                                if (buttonAction2.button == buttonAction.button)
                                {
                                    if (buttonAction2.actions == GameAction.faceLeft)
                                    {
                                        lefty = true;
                                        lefty2 = buttonNames(buttonAction2.button);
                                    }
                                    else if (buttonAction2.actions == GameAction.FaceRight)
                                    {
                                        righty = true;
                                        righty2 = buttonNames(buttonAction2.button);
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
            if (lefty == false || righty == false)
                return null;
            else
                return (new string[2] { lefty2, righty2 });
        }

        /// <summary>
        /// Rebuilds every hotspot in the 1280x720 cursor space. Each entry gives the action,
        /// rectangle, returnNo and state pair; the four-argument form leaves state2 at 0. Order is
        /// significant because pointerArea stops at the first live hit.
        /// </summary>
        private void loadControls(bool leftside)
        {
            pointerActions = new List<pointerAction>();

            int xOffset = 0;

            // Side-panel menus that add xOffset to X move 515 px left. For example, 650 becomes
            // 135.
            if (leftside)
                xOffset = -515;

            // Group (-1, 0): two link buttons returning 10 and 11, then an eight-row list
            // returning 0 to 7.
            pointerActions.Add(new pointerAction(GameAction.facebook, new Rectangle(131, 570, 158, 35),10, -1, 0)); //return 10
            pointerActions.Add(new pointerAction(GameAction.twitter, new Rectangle(131, 605, 158, 35),11, -1, 0));  //return 11
            int rowY = 150;
            // rowY += 48 runs before each use, so the rows start at Y 198, then 246, 294 and
            // so on, 48 px apart. The last row is taller, 70 px, to cover trailing space.
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(580, rowY += 48, 800, 48),0, -1, 0)); //return 0
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(580, rowY += 48, 800, 48),1, -1, 0)); //return 1
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(580, rowY += 48, 800, 48),2, -1, 0)); //return 2
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(580, rowY += 48, 800, 48),3, -1, 0)); //return 3
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(580, rowY += 48, 800, 48),4, -1, 0)); //return 4
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(580, rowY += 48, 800, 48),5, -1, 0)); //return 5
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(580, rowY += 48, 800, 48),6, -1, 0)); //return 6
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(580, rowY += 48, 800, 70),7, -1, 0)); //return 7
            // Group (-1, 15): left, right and back buttons, all returning 0.
            pointerActions.Add(new pointerAction(GameAction.menuLeft, new Rectangle(130, 560, 220, 35), 0, -1, 15));
            pointerActions.Add(new pointerAction(GameAction.menuRight, new Rectangle(930, 560, 220, 35), 0, -1, 15));
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(530, 600, 220, 45), 0, -1, 15));

            // Group (-1, 7): the first entry covers the whole screen, so a release anywhere is
            // accept and pointerArea always reports 0 here; the smaller link rectangles still fire
            // their own actions because actionButtonPressed filters by action.
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(0, 0, 1280, 720), 0, -1, 7)); //return 0
            pointerActions.Add(new pointerAction(GameAction.twitter, new Rectangle(533, 544, 287, 34), 1, -1, 7)); //return 1
            pointerActions.Add(new pointerAction(GameAction.facebook, new Rectangle(485, 582, 668, 37), 2, -1, 7));  //return 2
            pointerActions.Add(new pointerAction(GameAction.website, new Rectangle(519, 630, 354, 36), 3, -1, 7)); //return 3

            // Group (-1, 14): six rows from Y 198 returning 0 to 5, the last one 58 px tall.
            rowY = 150;
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(160, rowY += 48, 900, 48), 0, -1, 14));//return 0
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(160, rowY += 48, 900, 48), 1, -1, 14));//return 1
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(160, rowY += 48, 900, 48), 2, -1, 14));//return 2
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(160, rowY += 48, 900, 48), 3, -1, 14));//return 3
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(160, rowY += 48, 900, 48), 4, -1, 14));//return 4
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(160, rowY += 48, 900, 58), 5, -1, 14));//return 5

            // Group (-5, 0): score switch, back and left/right paging, all returning 0.
            pointerActions.Add(new pointerAction(GameAction.switchScores, new Rectangle(210, 600, 730, 40), 0, -5, 0));
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(210, 640, 100, 40), 0, -5, 0));
            pointerActions.Add(new pointerAction(GameAction.menuLeft, new Rectangle(130, 560, 220, 35), 0, -5, 0));
            pointerActions.Add(new pointerAction(GameAction.menuRight, new Rectangle(930, 560, 220, 35), 0, -5, 0));


            //extra playerconnectorsStart.  Dirty coop that has extra screen and back buttons.
            rowY = 150;//Back buttons are dirty...
            // Group (-1, -1): five rows returning 0 to 4, again starting at Y 198.
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(580, rowY += 48, 800, 48), 0, -1, -1)); //return 0
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(580, rowY += 48, 800, 48), 1, -1, -1)); //return 1
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(580, rowY += 48, 800, 48), 2, -1, -1)); //return 2
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(580, rowY += 48, 800, 48), 3, -1, -1)); //return 3
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(580, rowY += 48, 800, 65), 4, -1, -1)); //return 4
            //extra playerconnectorsEnd

            rowY = 170;//Back buttons are dirty...
            // Group (-2, 0): starting rowY at 170 puts the first of seven rows at Y 218, 20 px
            // lower than the other lists. The last two rows are 65 px tall and step only 48, so
            // they overlap by 17 px, and the earlier row wins in pointerArea.
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(380, rowY += 48, 800, 48), 0, -2)); //return 0
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(380, rowY += 48, 800, 48), 1, -2)); //return 1
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(380, rowY += 48, 800, 48), 2, -2)); //return 2
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(380, rowY += 48, 800, 48), 3, -2)); //return 3
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(380, rowY += 48, 800, 48), 4, -2)); //return 4
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(380, rowY += 48, 800, 65), 5, -2)); //return 5
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(380, rowY += 48, 800, 65), 6, -2)); //return 6

            // Group (-3, 0): one full-screen accept that pointerArea skips through -99, so a click
            // anywhere accepts without moving any highlight.
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(0, 0, 1280, 720), -99, -3));////return -99
            // Group (-1, 3): a confirm dialog with accept and back boxes, plus four back
            // rectangles covering everything above Y 300, left of X 290, right of X 990 and below
            // Y 520, so a click outside the dialog cancels.
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(575, 370, 130, 60),0,-1,3));////return 0
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(575, 440, 130, 60), 0, -1, 3));
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(0, 0, 1280, 300),0,-1,3));
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(0, 0, 290, 720),0,-1,3));
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(990, 0, 290, 720),0,-1,3));
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(0, 520, 1280, 200),0,-1,3));

            rowY = 150;
            // Group (3, 0): four 400 px wide rows from Y 198 returning 0 to 3.
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(580, rowY += 48, 400, 48), 0, 3));//return 0
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(580, rowY += 48, 400, 48), 1, 3));//return 1
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(580, rowY += 48, 400, 48), 2, 3));//return 2
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(580, rowY += 48, 400, 65), 3, 3));//return 3

            rowY = 150;
            // Group (4, 0): three rows returning 0 to 2.
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(580, rowY += 48, 400, 48), 0, 4));//return 0
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(580, rowY += 48, 400, 48), 1, 4));//return 1
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(580, rowY += 48, 400, 65), 2, 4));//return 2

            rowY = 200;
            // Group (-4, 0): rowY is used before being advanced here, so the four 100 px rows
            // start at Y 200, 300, 400 and 500, followed by a separate lower-right button
            // returning 4.
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(400, rowY, 800, 100), 0, -4));//return 0
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(400, rowY += 100, 800, 100), 1, -4));//return 1
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(400, rowY += 100, 800, 100), 2, -4));//return 2
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(400, rowY += 100, 800, 100), 3, -4));//return 3
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(930, 605, 150, 60), 4, -4));//return 4

            rowY = 110;
            // Group (10, 0): rows step 72 from Y 110, so six rows at 110, 182, 254, 326, 398 and
            // 470 return -3 to 2; takeAll uses -99 and back returns 999.
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY, 500, 72), -3, 10, 0));//return -3
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 72, 500, 72), -2, 10, 0));//return -2
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 72, 500, 72), -1, 10, 0));//return -1
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 72, 500, 72), 0, 10, 0));//return 0
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 72, 500, 72), 1, 10, 0));//return 1
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 72, 500, 72), 2, 10, 0));//return 2
            pointerActions.Add(new pointerAction(GameAction.takeAll, new Rectangle(650 + xOffset, 550, 500, 72), -99, 10, 0));//return -99
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(1040 + xOffset, 650, 110, 50), 999, 10, 0));//return 999

            // Group (10, 1): a stacked action menu of accept, takeAll and pass rows, 60 px each
            // from Y 490, plus back.
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, 490, 350, 60), -99, 10, 1));//return -99
            pointerActions.Add(new pointerAction(GameAction.takeAll, new Rectangle(650 + xOffset, 550, 350, 60), -99, 10, 1));//return -99
            pointerActions.Add(new pointerAction(GameAction.pass, new Rectangle(650 + xOffset, 610, 350, 60), -99, 10, 1));//return -99
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(1040 + xOffset, 650, 110, 50), 999, 10, 1));//return 999

            rowY = 130;
            // Group (1, 0): seven 75 px rows from Y 130 to 580 returning 0 to 6, then back at 999.
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY, 500, 75), 0, 1, 0));//return 0
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 75, 500, 75), 1, 1, 0));//return 1
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 75, 500, 75), 2, 1, 0));//return 2
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 75, 500, 75), 3, 1, 0));//return 3
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 75, 500, 75), 4, 1, 0));//return 4
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 75, 500, 75), 5, 1, 0));//return 5
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 75, 500, 75), 6, 1, 0));//return 6
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(1040 + xOffset, 650, 110, 50), 999, 1, 0));//return 999

            rowY = 110;
            // Group (1, 1): seven 72 px rows from Y 110 returning -3 to 3, back, and sellAll;
            // sellAll also uses 999, so hovering it reports the same index as back.
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY, 500, 72), -3, 1, 1));//return -3
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 72, 500, 72), -2, 1, 1));//return -2
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 72, 500, 72), -1, 1, 1));//return -1
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 72, 500, 72), 0, 1, 1));//return 0
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 72, 500, 72), 1, 1, 1));//return 1
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 72, 500, 72), 2, 1, 1));//return 2
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 72, 500, 72), 3, 1, 1));//return 3
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(1040 + xOffset, 650, 110, 50), 999, 1, 1));//return 999
            pointerActions.Add(new pointerAction(GameAction.sellAll, new Rectangle(730 + xOffset, 650, 190, 50), 999, 1, 1));//return 999

            // Group (1, 2): buyAndEquip and sellAll share one rectangle, so a release there fires
            // whichever of the two the caller asks about.
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(675 + xOffset, 510, 350, 60), -99, 1, 2));//return -99
            pointerActions.Add(new pointerAction(GameAction.buyAndEquip, new Rectangle(675 + xOffset, 570, 350, 60), -99, 1, 2));//return -99
            pointerActions.Add(new pointerAction(GameAction.sellAll, new Rectangle(675 + xOffset, 570, 350, 60), -99, 1, 2));//return -99
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(1040 + xOffset, 650, 110, 50), 999, 1, 2));//return 999

            // Group (1, -1): a single accept and a back button.
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(675 + xOffset, 540, 350, 60), -99, 1, -1));//return -99
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(1040 + xOffset, 650, 110, 50), 999, 1, -1));//return 999

            rowY = 125;
            // Group (1, 5): seven rows from Y 125, 15 px lower than the (1, 1) list.
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY, 500, 72), 0, 1, 5));//return 0
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 72, 500, 72), 1, 1, 5));//return 1
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 72, 500, 72), 2, 1, 5));//return 2
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 72, 500, 72), 3, 1, 5));//return 3
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 72, 500, 72), 4, 1, 5));//return 4
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 72, 500, 72), 5, 1, 5));//return 5
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 72, 500, 72), 6, 1, 5));//return 6
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(1040 + xOffset, 650, 110, 50), 999, 1, 5));//return 999

            rowY = 130;
            // Group (5, 0): six 75 px rows from Y 130 returning 0 to 5.
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY, 500, 75), 0, 5, 0));//return 0
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 75, 500, 75), 1, 5, 0));//return 1
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 75, 500, 75), 2, 5, 0));//return 2
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 75, 500, 75), 3, 5, 0));//return 3
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 75, 500, 75), 4, 5, 0));//return 4
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 75, 500, 75), 5, 5, 0));//return 5
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(1040 + xOffset, 650, 110, 50), 999, 5, 0));//return 999

            rowY = 110;
            // Group (5, 1): seven rows returning -3 to 3, laid out like (1, 1) but without
            // sellAll.
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY, 500, 72), -3, 5, 1));//return -3
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 72, 500, 72), -2, 5, 1));//return -2
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 72, 500, 72), -1, 5, 1));//return -1
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 72, 500, 72), 0, 5, 1));//return 0
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 72, 500, 72), 1, 5, 1));//return 1
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 72, 500, 72), 2, 5, 1));//return 2
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(650 + xOffset, rowY += 72, 500, 72), 3, 5, 1));//return 3
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(1040 + xOffset, 650, 110, 50), 999, 5, 1));//return 999

            // Group (5, 2): accept and dropAll share the rectangle at Y 520; drop sits above them
            // at Y 470 and useItem below at Y 570.
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(675 + xOffset, 520, 350, 50), -99, 5, 2));//return -99
            pointerActions.Add(new pointerAction(GameAction.useItem, new Rectangle(675 + xOffset, 570, 350, 50), -99, 5, 2));//return -99
            pointerActions.Add(new pointerAction(GameAction.dropAll, new Rectangle(675 + xOffset, 520, 350, 50), -99, 5, 2));//return -99

            pointerActions.Add(new pointerAction(GameAction.drop, new Rectangle(675 + xOffset, 470, 350, 50), -99, 5, 2));//return -99

            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(1040 + xOffset, 650, 110, 50), 999, 5, 2));//return 999

            // Group (24, 0) is positioned by playerNo instead of xOffset: player 2's arrows and
            // accept button sit 640 px to the right, in the right half of the screen.
            int playerXOffset = 0;

            if (playerNo == 2) 
                playerXOffset = 640;

            pointerActions.Add(new pointerAction(GameAction.menuLeft, new Rectangle(210 + playerXOffset, 160, 55, 90), -99, 24));//return -99
            pointerActions.Add(new pointerAction(GameAction.menuRight, new Rectangle(385 + playerXOffset, 160, 55, 90), -99, 24));//return -99
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(240 + playerXOffset, 310, 160, 50), -99, 24));//return -99

            rowY = 110;
            // Group (23, 1) and the other state 23 groups use fixed X positions with no left-side
            // shift.
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(125, rowY, 500, 72), -3, 23, 1));//return -3
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(125, rowY += 72, 500, 72), -2, 23, 1));//return -2
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(125, rowY += 72, 500, 72), -1, 23, 1));//return -1
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(125, rowY += 72, 500, 72), 0, 23, 1));//return 0
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(125, rowY += 72, 500, 72), 1, 23, 1));//return 1
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(125, rowY += 72, 500, 72), 2, 23, 1));//return 2
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(125, rowY += 72, 500, 72), 3, 23, 1));//return 3
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(500, 650, 110, 50), 999, 23, 1));//return 999


            rowY = 130;
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(110, rowY, 500, 72), 0, 23,0));//return 0
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(110, rowY += 72, 500, 72), 1, 23, 0));//return 1
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(110, rowY += 72, 500, 72), 2, 23, 0));//return 2
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(110, rowY += 72, 500, 72), 3, 23, 0));//return 3
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(500, 650, 110, 50), 999, 23, 0));//return 999

            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(125, 520, 350, 60), -99, 23, 2));//return -99
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(500, 650, 110, 50), 999, 23, 2));//return 999

            // Group (23, 6): a three-button dialog framed by back rectangles outside it, like (-1,
            // 3); the cancelOrder box is 440 px wide, wider than the two above it.
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(440, 355, 400, 50), -99, 23, 6));//return -99
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(440, 425, 400, 50), -99, 23, 6));//return -99
            pointerActions.Add(new pointerAction(GameAction.cancelOrder, new Rectangle(440, 495, 440, 50), -99, 23, 6));//return -99
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(0, 0, 1280, 300), 0, 23, 6));
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(0, 0, 290, 720), 0, 23, 6));
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(990, 0, 290, 720), 0, 23, 6));
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(0, 610, 1280, 110), 0, 23, 6));


            // Group (21, 0): the same framed confirm dialog as (-1, 3), but the top frame ends at
            // Y 230.
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(575, 370, 130, 60), 0, 21));////return 0
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(575, 440, 130, 60), 0, 21));
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(0, 0, 1280, 230), 0, 21));
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(0, 0, 290, 720), 0, 21));
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(990, 0, 290, 720), 0, 21));
            pointerActions.Add(new pointerAction(GameAction.back, new Rectangle(0, 520, 1280, 200), 0, 21));

            rowY = 250;
            // Group (12, 0): eight 30 px rows from Y 250 to 460 returning 0 to 7.
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(400, rowY, 500, 30), 0, 12, 0)); //return 0
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(400, rowY += 30, 500, 30), 1, 12, 0)); //return 1
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(400, rowY += 30, 500, 30), 2, 12, 0)); //return 2
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(400, rowY += 30, 500, 30), 3, 12, 0)); //return 3
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(400, rowY += 30, 500, 30), 4, 12, 0)); //return 4
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(400, rowY += 30, 500, 30), 5, 12, 0)); //return 5
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(400, rowY += 30, 500, 30), 6, 12, 0)); //return 6
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(400, rowY += 30, 500, 30), 7, 12, 0)); //return 7

            rowY = 300;
            // Group (12, 1): eight rows from Y 300; the only state 12 group moved by the left-side
            // shift.
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(835 + xOffset, rowY, 500, 30), 0, 12, 1)); //return 0
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(835 + xOffset, rowY += 30, 500, 30), 1, 12, 1)); //return 1
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(835 + xOffset, rowY += 30, 500, 30), 2, 12, 1)); //return 2
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(835 + xOffset, rowY += 30, 500, 30), 3, 12, 1)); //return 3
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(835 + xOffset, rowY += 30, 500, 30), 4, 12, 1)); //return 4
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(835 + xOffset, rowY += 30, 500, 30), 5, 12, 1)); //return 5
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(835 + xOffset, rowY += 30, 500, 30), 6, 12, 1)); //return 6
            pointerActions.Add(new pointerAction(GameAction.accept, new Rectangle(835 + xOffset, rowY += 30, 500, 30), 7, 12, 1)); //return 7
        }

        //ActionButtons to buttons.  Also to louch screen pointer targets

        private void loadControls()
        {
            // Resets every binding list to the built-in defaults, the state a player is in right
            // after activatePad and before a config applies. Several actions share one button (A
            // is both accept and interact), which works because each caller asks about a single
            // action. Keyboard defaults cover only menu movement on WASD and the arrows, the mouse
            // list is empty, and third-party pads get menu movement on the POV hat. It ends by
            // rebuilding the hotspots unshifted.
            buttonActions = new List<ButtonAction>();
            buttonActions.Add(new ButtonAction(GameAction.accept, Buttons.A));
            buttonActions.Add(new ButtonAction(GameAction.skip, Buttons.Start));
            buttonActions.Add(new ButtonAction(GameAction.back, Buttons.B));
            buttonActions.Add(new ButtonAction(GameAction.buyAndEquip, Buttons.X));
            buttonActions.Add(new ButtonAction(GameAction.buyAndUse, Buttons.X));

            buttonActions.Add(new ButtonAction(GameAction.sellAll, Buttons.Y));
            buttonActions.Add(new ButtonAction(GameAction.cycleGrenadeUp, Buttons.DpadDown));
            buttonActions.Add(new ButtonAction(GameAction.cycleItemUp, Buttons.DpadUp));
            buttonActions.Add(new ButtonAction(GameAction.cycleWeaponDown, Buttons.DpadLeft));
            buttonActions.Add(new ButtonAction(GameAction.cycleWeaponUp, Buttons.DpadRight));

            buttonActions.Add(new ButtonAction(GameAction.menuDown, Buttons.DpadDown));
            buttonActions.Add(new ButtonAction(GameAction.menuUp, Buttons.DpadUp));
            buttonActions.Add(new ButtonAction(GameAction.menuLeft, Buttons.DpadLeft));
            buttonActions.Add(new ButtonAction(GameAction.menuRight, Buttons.DpadRight));

            buttonActions.Add(new ButtonAction(GameAction.debug, Buttons.LeftClick));
            buttonActions.Add(new ButtonAction(GameAction.drop, Buttons.Y));
            buttonActions.Add(new ButtonAction(GameAction.dropAll, Buttons.X));
            buttonActions.Add(new ButtonAction(GameAction.pass, Buttons.X));
            buttonActions.Add(new ButtonAction(GameAction.takeAll, Buttons.Y));

            buttonActions.Add(new ButtonAction(GameAction.faceLeft, Buttons.LeftTrigger));
            buttonActions.Add(new ButtonAction(GameAction.FaceRight, Buttons.RightTrigger));

            buttonActions.Add(new ButtonAction(GameAction.faceLeft, Buttons.LB));
            buttonActions.Add(new ButtonAction(GameAction.FaceRight, Buttons.RB));

            buttonActions.Add(new ButtonAction(GameAction.shoot, Buttons.LeftTrigger));
            buttonActions.Add(new ButtonAction(GameAction.shoot, Buttons.RightTrigger));

            buttonActions.Add(new ButtonAction(GameAction.throwGrenade, Buttons.LB));
            buttonActions.Add(new ButtonAction(GameAction.throwGrenade, Buttons.RB));

            buttonActions.Add(new ButtonAction(GameAction.interact, Buttons.A));
            buttonActions.Add(new ButtonAction(GameAction.melee, Buttons.B));
            buttonActions.Add(new ButtonAction(GameAction.useItem, Buttons.X));
            buttonActions.Add(new ButtonAction(GameAction.inventory, Buttons.Y));
            buttonActions.Add(new ButtonAction(GameAction.inventory, Buttons.Back));
            buttonActions.Add(new ButtonAction(GameAction.pause, Buttons.Start));
            buttonActions.Add(new ButtonAction(GameAction.unpause, Buttons.Back));
            buttonActions.Add(new ButtonAction(GameAction.pause, Buttons.Start));

            buttonActions.Add(new ButtonAction(GameAction.cancelOrder, Buttons.X));
            buttonActions.Add(new ButtonAction(GameAction.switchScores, Buttons.X));
            buttonActions.Add(new ButtonAction(GameAction.changePad, Buttons.Y));

            keyActions = new List<KeyAction>();
            keyActions.Add(new KeyAction(GameAction.menuUp, Keys.W));
            keyActions.Add(new KeyAction(GameAction.menuLeft, Keys.A));
            keyActions.Add(new KeyAction(GameAction.menuDown, Keys.S));
            keyActions.Add(new KeyAction(GameAction.menuRight, Keys.D));
            keyActions.Add(new KeyAction(GameAction.menuUp, Keys.Up));
            keyActions.Add(new KeyAction(GameAction.menuLeft, Keys.Left));
            keyActions.Add(new KeyAction(GameAction.menuDown, Keys.Down));
            keyActions.Add(new KeyAction(GameAction.menuRight, Keys.Right));

            mouseActions = new List<MouseAction>();

            extendedButtonActions = new List<ExtendedButtonAction>();
            extendedButtonActions.Add(new ExtendedButtonAction(GameAction.menuUp, -1));//dpad Up
            extendedButtonActions.Add(new ExtendedButtonAction(GameAction.menuDown, -3));//dpad Down
            extendedButtonActions.Add(new ExtendedButtonAction(GameAction.menuRight, -2));//Dpad right
            extendedButtonActions.Add(new ExtendedButtonAction(GameAction.menuLeft, -4));//Dpad left

            loadControls(false);
        }

        /// <summary>
        /// Any newly pressed pad button or non-arrow key activates, not only Start, since this just
        /// delegates to activatePad.
        /// </summary>
        public bool ifStartPressed()
        {
            return activatePad();
        }

        /// <summary>
        /// Binds this player to whichever device produced a new press this frame. Every slot is
        /// scanned, so with presses on several slots the last one in scan order decides both the
        /// slot and whether binding goes ahead. Slots 0 to 3 need at least one xbox config and 4 to
        /// 7 a thirdParty one; a press on a slot without one cancels the binding. Pads are tried
        /// before the keyboard, so a simultaneous pad press wins.
        /// </summary>
        public bool activatePad()
        {
            bool changed = false;
            int newPad = 0;
            for (int i = 0; i < 8; i++)
            {
                // ButtonCount comes from each slot's own snapshot, so a device reporting more
                // buttons is scanned further.
                for (int j = 0; j < currentPads[i].ButtonCount; j++)
                {
                    if (currentPads[i].IsButtonDown(j) && previousPads[i].IsButtonUp(j))
                    {
                        changed = true;
                        newPad = i;
                        int xboxConfigs;
                        int thirdPartyConfigs;

                        if (newPad < 4)
                        {
                            xboxConfigs = 0;
                            foreach (ControlConfig control in Option.config.controls)
                            {
                                if (control.controlType == ContolType.xbox)
                                    xboxConfigs += 1; 
                            } 

                            if (xboxConfigs == 0)
                                changed = false;
                        }
                        else
                        {
                            thirdPartyConfigs = 0;
                            foreach (ControlConfig control in Option.config.controls)
                            {
                                if (control.controlType == ContolType.thirdParty)
                                    thirdPartyConfigs += 1; 
                            } 
                            if (thirdPartyConfigs == 0)
                                changed = false;
                        }
                    }
                }
            }

            if (changed)
            {
                switch (newPad)
                {
                    case (0):
                        padNo = playerPads.pad1;
                        break;
                    case (1):
                        padNo = playerPads.pad2;
                        break;
                    case (2):
                        padNo = playerPads.pad3;
                        break;
                    case (3):
                        padNo = playerPads.pad4;
                        break;
                    case (4):
                        padNo = playerPads.pad5;
                        break;
                    case (5):
                        padNo = playerPads.pad6;
                        break;
                    case (6):
                        padNo = playerPads.pad7;
                        break;
                    case (7):
                        padNo = playerPads.pad8;
                        break;
                }
                    // Defaults are reloaded, then loadInPad runs twice so both snapshots hold this
                    // frame's state; the activating press is no longer a fresh edge, so the
                    // controlsSelected call that follows cannot take it as a confirm. With a
                    // single config that call applies it at once.
                    loadControls();
                    loadInPad();
                    loadInPad();
                controlSelected = false;
                controlsSelected(true);
                return true;
            }
            else
            {
                // The keyboard is bound only when no pad qualified, a non-arrow key is new this
                // frame and at least one keyboard config exists. mouseDisabled is cleared before
                // the configs are counted.
                if (anyKeyPressed())
                {
                    mouseDisabled = false;
                    loadControls();
                    int keyboardConfigs = 0;
                    foreach (ControlConfig control in Option.config.controls)
                    {
                        if (control.controlType == ContolType.keyboard)
                            keyboardConfigs += 1;
                    }

                    if (keyboardConfigs != 0)
                    {
                        padNo = playerPads.keyboard;
                        controlSelected = false;
                        // Copying the shared snapshot stops the activating key from confirming a
                        // config in the controlsSelected call below; because the snapshot is
                        // static, every player's key edges for the rest of this frame disappear
                        // too.
                        previousKeyboard = currentKeyboard;
                        controlsSelected(true);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Edge test over every Keys value except the four arrows, so arrow keys never count as the
        /// any-key press used for activation and confirmation.
        /// </summary>
        public bool anyKeyPressed()
        {
            foreach (Keys keyVal in System.Enum.GetValues(typeof(Keys)))
            {
                if (keyVal != Keys.Up && keyVal != Keys.Down && keyVal != Keys.Left && keyVal != Keys.Right)
                {
                    if (currentKeyboard.IsKeyDown(keyVal) && previousKeyboard.IsKeyUp(keyVal))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Activation for a second player that refuses the device the other player holds, unless
        /// that device is reported disconnected. Two keyboard players are allowed when the other
        /// has the mouse off, or when this player's freshly built controlslist has a mouseless
        /// keyboard config. On refusal only padNo is put back; the bindings and selection state
        /// that activatePad reset stay as it left them.
        /// </summary>
        public bool activatePad(PlayerStats otherPlayer)
        {
            playerPads previousPad = padNo;
            bool activated = activatePad();
            if (padNo == otherPlayer.padNo && !otherPlayer.padDisconnected())
            {
                if (padNo == playerPads.keyboard)
                {
                    if (!otherPlayer.mouseDisabled)
                    {
                        int mouselessKeyboardConfigs = 0;
                        foreach (ControlConfig control in controlslist)
                        {
                            if (control.controlType == ContolType.keyboard && control.mouseDisabled)
                            {
                                mouselessKeyboardConfigs += 1;
                            }
                        }

                        if (mouselessKeyboardConfigs == 0)
                        {
                            padNo = previousPad;
                            activated = false;
                        }
                    }
                }
                else
                {
                    padNo = previousPad;
                    activated = false;
                }
            }
            return activated;
        }

        /// <summary>
        /// Menu repeat for up (-1) and down (+1). Idle frames park the counters at 29, so the first
        /// frame of a hold reaches 30 and steps at once; the second step waits 30 frames and later
        /// ones come every 15. Example: a hold starting on frame 1 steps on frames 1, 31, 46, 61.
        /// Up wins when both are held. Both the standard and the extended pad snapshots are read
        /// whatever device is bound.
        /// </summary>
        public int verticalMenuControl()
        {
            int step = 0;
            if (!actionButtonPressed(GameAction.menuUp, false) && !actionButtonPressed(GameAction.menuDown, false) && Math.Abs(currentExtendedPad.GetAxis(ExtendedAxes.Y)) <= 0.25d && Math.Abs(currentPad.ThumbSticks.Left.Y) <= 0.25d)
            {
                downCounter = 29;
                upCounter = 29;
                upSpeed = 0;
                downSpeed = 0;
            }
            else
            {
                if (actionButtonPressed(GameAction.menuUp, false) || currentExtendedPad.GetAxis(ExtendedAxes.Y) > 0.25d || currentPad.ThumbSticks.Left.Y > 0.25d)
                {
                    upCounter += 1;
                    // The counter must land exactly on 30, or 15 once the speed passes 1; after a
                    // step it restarts from 0.
                    if (upCounter == (upSpeed > 1 ? 15 : 30))
                    {
                        upCounter = 0;
                        step = -1;
                        upSpeed += 1;
                    }
                }
                else
                {
                    downCounter += 1;
                    if (downCounter == (downSpeed > 1 ? 15 : 30))
                    {
                        downCounter = 0;
                        step = 1;
                        downSpeed += 1;
                    }
                }
            }

            return step;
        }

        /// <summary>
        /// Repeat state for verticalMenuControl. They start at 0, so a hold already in progress on
        /// the very first call waits 30 frames before its first step.
        /// </summary>
        private int downCounter = 0;
        private int upCounter = 0;
        private int downSpeed = 0;
        private int upSpeed = 0;

        /// <summary>
        /// Same repeat scheme for left (-1) and right (+1), with left taking priority when both are
        /// held.
        /// </summary>
        public int horizontalMenuControl()
        {
            int step = 0;
            if (!actionButtonPressed(GameAction.menuRight, false) && !actionButtonPressed(GameAction.menuLeft, false) && Math.Abs(currentPad.ThumbSticks.Left.X) <= 0.25d && Math.Abs(currentExtendedPad.GetAxis(ExtendedAxes.X)) <= 0.25d)
            {
                leftCounter = 29;
                rightCounter = 29;
                leftSpeed = 0;
                rightSpeed = 0;
            }
            else
            {
                // Left means a left binding, a standard stick below -0.25 or an extended X axis
                // below -0.25; anything else that got past the idle test counts as right.
                if (actionButtonPressed(GameAction.menuLeft, false) || currentPad.ThumbSticks.Left.X < -0.25d || currentExtendedPad.GetAxis(ExtendedAxes.X) < -0.25d)
                {
                    leftCounter += 1;
                    if (leftCounter == (leftSpeed > 1 ? 15 : 30))
                    {
                        leftCounter = 0;
                        step = -1;
                        leftSpeed += 1;
                    }
                }
                else
                {
                    rightCounter += 1;
                    if (rightCounter == (rightSpeed > 1 ? 15 : 30))
                    {
                        rightCounter = 0;
                        step = 1;
                        rightSpeed += 1;
                    }
                }
            }

            return step;
        }

        /// <summary>
        /// Horizontal repeat state, with the same meaning as the vertical counters.
        /// </summary>
        private int rightCounter = 0;
        private int leftCounter = 0;
        private int rightSpeed = 0;
        private int leftSpeed = 0;

        /// <summary>
        /// Per-instance half of the frame update, called after the static update(). Only the
        /// snapshot pair for the bound slot shifts; a keyboard or pad0 player reads no pad. Each
        /// call also lowers the rumble by 0.03 per motor before updateVibrate() sends it and takes
        /// off a further 0.1.
        /// </summary>
        public void loadInPad()
        {
            switch (padNo)
            {
                case (playerPads.pad1):
                    previousPad = currentPad;
                    // Reads the device again through the input manager instead of reusing the
                    // static currentPads entry for this slot.
                    currentPad = input.GetGamePad(PlayerIndex.One).GetState();
                    break;
                case (playerPads.pad2):
                    previousPad = currentPad;
                    currentPad = input.GetGamePad(PlayerIndex.Two).GetState();
                    break;
                case (playerPads.pad3):
                    previousPad = currentPad;
                    currentPad = input.GetGamePad(PlayerIndex.Three).GetState();
                    break;
                case (playerPads.pad4):
                    previousPad = currentPad;
                    currentPad = input.GetGamePad(PlayerIndex.Four).GetState();
                    break;
                case (playerPads.pad5):
                    previousExtendedPad = currentExtendedPad;
                    currentExtendedPad = input.GetGamePad(ExtendedPlayerIndex.Five).GetExtendedState();
                    break;
                case (playerPads.pad6):
                    previousExtendedPad = currentExtendedPad;
                    currentExtendedPad = input.GetGamePad(ExtendedPlayerIndex.Six).GetExtendedState();
                    break;
                case (playerPads.pad7):
                    previousExtendedPad = currentExtendedPad;
                    currentExtendedPad = input.GetGamePad(ExtendedPlayerIndex.Seven).GetExtendedState();
                    break;
                case (playerPads.pad8):
                    previousExtendedPad = currentExtendedPad;
                    currentExtendedPad = input.GetGamePad(ExtendedPlayerIndex.Eight).GetExtendedState();
                    break;
            }

            // Drops to 0 instead of going below it. Together with the 0.1 in updateVibrate(), a
            // request of 1 is sent as 0.97, then 0.84, then 0.71, about 0.13 less each frame.
            if (leftVibrate != 0)
            {
                if (leftVibrate < 0.03f)
                    leftVibrate = 0;
                else
                    leftVibrate -= 0.03f;
            }

            if (rightVibrate != 0)
            {
                if (rightVibrate < 0.03f)
                    rightVibrate = 0;
                else
                    rightVibrate -= 0.03f;
            }

            updateVibrate();
        }

        /// <summary>
        /// Refreshes the shared keyboard and mouse and recomputes mousePos in 1280x720 space.
        /// </summary>
        private static void loadInKeyboard()
        {
            previousKeyboard = currentKeyboard;
            currentKeyboard = Keyboard.GetState();

            previousMouse = currentMouse;
            currentMouse = Mouse.GetState();

            // Fullscreen works in relative mode: the offset from the screen centre is added to
            // mousePos, clamped to 0..1280 and 0..720, and the real cursor is put back at the
            // centre so the next frame's offset is a fresh delta. Example: on a 1920x1080 screen
            // the centre is 960,540, and a cursor at 970,540 moves mousePos 10 px right.
            if (Option.config.fullScreen)
            {
                PlayerStats.mousePos.X += currentMouse.X - Option.config.width / 2;
                PlayerStats.mousePos.Y += currentMouse.Y  - Option.config.height / 2;

                mousePos = new Point((int)MathHelper.Clamp((float)mousePos.X, 0, 1280),
                    (int)MathHelper.Clamp((float)mousePos.Y, 0, 720));
                Mouse.SetPosition(Option.config.width / 2, Option.config.height / 2);
            }
            else
            {                            
                // Windowed mode maps the cursor through the viewport rectangle instead,
                // multiplying before dividing to keep integer precision. Example: a viewport at X
                // 0, 1920 wide, and cursor X 960 give 960 * 1280 / 1920 = 640. This result is not
                // clamped, so it can lie outside 0..1280.
                PlayerStats.mousePos = new Point((currentMouse.X - Game1.viewPortRect.X) * 1280 / Game1.viewPortRect.Width, (currentMouse.Y - Game1.viewPortRect.Y) * 720 / Game1.viewPortRect.Height);
            }

        }

        /// <summary>
        /// Drives both motors at the same strength.
        /// </summary>
        public void updateVibrate(float iVibrate)
        {
            updateVibrate(iVibrate, iVibrate);
        }

        /// <summary>
        /// Stores the request only; it reaches the pad on the next loadInPad. Ignored while no
        /// device is bound. For keyboard and pad5 to pad8 the values are kept but never sent.
        /// </summary>
        public void updateVibrate(float iLeftVibrate, float iRightVibrate)
        {
            if (padNo == playerPads.pad0)
                return;
            
            leftVibrate = iLeftVibrate;
            rightVibrate = iRightVibrate;
        }

        /// <summary>
        /// Sends the current strengths for pad1 to pad4 through XNA's GamePad rather than the
        /// Nuclex manager, then lowers each by 0.1. With vibration turned off in Option both are
        /// zeroed first, so the pad is told to stop.
        /// </summary>
        private void updateVibrate()
        {
            if (!Option.vibration)
            {
                leftVibrate = 0;
                rightVibrate = 0;
            }

            switch (padNo)
            {
                case (playerPads.pad1):
                    GamePad.SetVibration(PlayerIndex.One, leftVibrate, rightVibrate);
                    break;
                case (playerPads.pad2):
                    GamePad.SetVibration(PlayerIndex.Two, leftVibrate, rightVibrate);
                    break;
                case (playerPads.pad3):
                    GamePad.SetVibration(PlayerIndex.Three, leftVibrate, rightVibrate);
                    break;
                case (playerPads.pad4):
                    GamePad.SetVibration(PlayerIndex.Four, leftVibrate, rightVibrate);
                    break;
                default:
                    break;
            }

            if (leftVibrate > 0)
                leftVibrate -= 0.1f;

            if (rightVibrate > 0)
                rightVibrate -= 0.1f;
        }

        /// <summary>
        /// XNA player index for the bound standard pad; keyboard, pad0 and pad5 to pad8 all fall
        /// back to PlayerIndex.One, so callers cannot tell them apart from pad1.
        /// </summary>
        public PlayerIndex playerIndex()
        {
            switch(padNo)
            {
                case (playerPads.pad1):
                    return PlayerIndex.One;
                case (playerPads.pad2):
                    return PlayerIndex.Two;
                case (playerPads.pad3):
                    return PlayerIndex.Three;
                case (playerPads.pad4):
                    return PlayerIndex.Four;
                default:
                    return PlayerIndex.One;
            }
        }

        /// <summary>
        /// Draws the cursor arrow at mousePos, scale 2, on layer 1, only for keyboard players with
        /// the mouse on; Sprite.batch must already have begun.
        /// </summary>
        public void drawMouse()
        {
            if (padNo != playerPads.keyboard || mouseDisabled)
                return;

            Sprite.batch.Draw(Sprite.arrow, new Vector2(mousePos.X, mousePos.Y), null, Color.White, 0, new Vector2(0), 2f, SpriteEffects.None, 1f);
        }
        /// <summary>
        /// Overlay of the live hotspots: a 25 percent fill with a 1 px outline, red under the
        /// cursor and yellow otherwise. The right and bottom lines sit at X + Width and Y + Height,
        /// one pixel outside the area Rectangle.Contains accepts. Unlike drawMouse it does not
        /// check padNo.
        /// </summary>
        public void drawMouseAreas()
        {
            if (mouseDisabled)
                return;

            foreach (pointerAction pointer in pointerActions)
            {
                if (pointer.state1 == screenState1 && pointer.state2 == screenState2)
                {
                    Color color = Color.Yellow;
                    Rectangle area = pointer.area;
                    if (area.Contains(mousePos))
                        color = Color.Red;

                        Sprite.batch.Draw(Sprite.block, area, color * 0.25f);
                        Sprite.batch.Draw(Sprite.block, new Rectangle(area.X, area.Y, area.Width, 1), color);
                        Sprite.batch.Draw(Sprite.block, new Rectangle(area.X, area.Y, 1, area.Height), color);
                        Sprite.batch.Draw(Sprite.block, new Rectangle(area.X + area.Width, area.Y, 1, area.Height), color);
                        Sprite.batch.Draw(Sprite.block, new Rectangle(area.X, area.Y + area.Height, area.Width, 1), color);
                }
            }
        }
        /// <summary>
        /// Slot number 0 to 3 for pad1 to pad4; every other binding gives 0.
        /// </summary>
        public int playerIndexInt()
        {
            switch (padNo)
            {
                case (playerPads.pad1):
                    return 0;
                case (playerPads.pad2):
                    return 1;
                case (playerPads.pad3):
                    return 2;
                case (playerPads.pad4):
                    return 3;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Display name built from playerNo, so the default constructor gives player 1.
        /// </summary>
        public string gamertag()
        {
           return "player " + playerNo;
        }

        /// <summary>
        /// An enabled prompt, drawn untinted.
        /// </summary>
        public void drawbutton(GameAction action, Vector2 pos, float scale, Vector2 origin = default(Vector2))
        {
            drawbutton(action, pos, scale, origin, Color.White);
        }

        /// <summary>
        /// Draws the prompt for an action from the bound device's bindings, one sprite per matching
        /// binding at the same pos, so an action with two bindings draws both on top of each other.
        /// Third-party d-pad sprites are indexed by button + 4, so -4 (left) uses index 0 and -1
        /// (up) index 3; ps3 buttons pass through ps3ButtonSwitch first.
        /// </summary>
        public void drawbutton(GameAction action, Vector2 pos, float scale, Vector2 origin, Color color)
        {
            switch(padNo)
            {
                case (playerPads.pad1):
                case (playerPads.pad2):
                case (playerPads.pad3):
                case (playerPads.pad4):
                    foreach (ButtonAction buttonAction in buttonActions)
                    {
                        if (buttonAction.actions == action)
                        {
                            Sprite.batch.Draw(Sprite.xboxButtons[buttonAction.button], pos, null, color, 0, origin, scale, SpriteEffects.None, 0);
                        }
                    }
                    break;
                case (playerPads.pad5):
                case (playerPads.pad6):
                case (playerPads.pad7):
                case (playerPads.pad8):
                    foreach (ExtendedButtonAction buttonAction in extendedButtonActions)
                    {
                        if (buttonAction.actions == action)
                        {
                            switch (buttonType)
                            {
                                case (ButtonType.numbered):
                                    if (buttonAction.button < 0)
                                    {
                                        Sprite.batch.Draw(Sprite.thirdPartyDpad[buttonAction.button + 4], pos, null, color, 0, origin, scale, SpriteEffects.None, 0);
                                    }
                                    else
                                    {
                                        Sprite.batch.Draw(Sprite.thirdPartyButtons[buttonAction.button], pos, null, color, 0, origin, scale, SpriteEffects.None, 0);
                                    }
                                    break;
                                case (ButtonType.psx):
                                case (ButtonType.ps3):
                                    if (buttonAction.button < 0)
                                    {
                                        Sprite.batch.Draw(Sprite.psxDpad[buttonAction.button + 4], pos, null, color, 0, origin, scale, SpriteEffects.None, 0);
                                    }
                                    else
                                    {
                                        if (buttonType == ButtonType.psx)
                                            Sprite.batch.Draw(Sprite.psxButtons[buttonAction.button], pos, null, color, 0, origin, scale, SpriteEffects.None, 0);
                                        else
                                            Sprite.batch.Draw(Sprite.psxButtons[ps3ButtonSwitch(buttonAction.button)], pos, null, color, 0, origin, scale, SpriteEffects.None, 0);
                                    }
                                    break;
                            }
                        }
                    }
                    break;
                // With the mouse on, a keyboard player sees a sliding pointing arrow only while
                // the cursor is over a live hotspot for this action, and nothing otherwise. With
                // the mouse off, only the first bound key is drawn, looked up in the key sheet by
                // the key's enum name.
                case (playerPads.keyboard):
                    if (!mouseDisabled)
                    {
                        foreach (pointerAction pointer in pointerActions)
                        {
                            if (pointer.area.Contains(mousePos) && pointer.actions == action && pointer.state1 == screenState1 && pointer.state2 == screenState2)
                            {
                                Color color3 = color;
                                // fingerCounter is shared by every arrow drawn, so drawing several
                                // prompts in one frame advances the slide faster.
                                fingerCounter += 1;
                                if (fingerCounter > 30)
                                    fingerCounter = 0;
                                pos.X += (fingerCounter / 5) - 20;
                                Sprite.batch.Draw(Sprite.pcarrow, pos, null, color3, 0, origin, scale, SpriteEffects.None, 0);
                            }
                        }
                    }
                    else
                    {
                        foreach (KeyAction keyAction in keyActions)
                        {
                            if (keyAction.actions == action)
                            {
                                Sprite.batch.Draw(Sprite.keySheet, pos, Sprite.keySheetData.getSpriteLocation(keyAction.key.ToString()), color, 0, origin, scale, SpriteEffects.None, 0);
                                break;
                            }
                        }
                    }
                    break;
            }

        }


        /// <summary>
        /// Same lookup as the position-based drawbutton, but each sprite is stretched into area and
        /// there is no origin, scale or layer.
        /// </summary>
        public void drawbutton(GameAction action, Rectangle area, Color color)
        {
            switch (padNo)
            {
                case (playerPads.pad1):
                case (playerPads.pad2):
                case (playerPads.pad3):
                case (playerPads.pad4):
                    foreach (ButtonAction buttonAction in buttonActions)
                    {
                        if (buttonAction.actions == action)
                        {
                            Sprite.batch.Draw(Sprite.xboxButtons[buttonAction.button], area, color);
                        }
                    }
                    break;
                case (playerPads.pad5):
                case (playerPads.pad6):
                case (playerPads.pad7):
                case (playerPads.pad8):
                    foreach (ExtendedButtonAction buttonAction in extendedButtonActions)
                    {
                        if (buttonAction.actions == action)
                        {
                            switch (buttonType)
                            {
                                case (ButtonType.numbered):
                                    if (buttonAction.button < 0)
                                    {
                                        Sprite.batch.Draw(Sprite.thirdPartyDpad[buttonAction.button + 4], area, color);
                                    }
                                    else
                                    {
                                        Sprite.batch.Draw(Sprite.thirdPartyButtons[buttonAction.button], area, color);
                                    }
                                    break;
                                case (ButtonType.psx):
                                case (ButtonType.ps3):
                                    if (buttonAction.button < 0)
                                    {
                                        Sprite.batch.Draw(Sprite.psxDpad[buttonAction.button + 4], area, color);
                                    }
                                    else
                                    {
                                        if (buttonType == ButtonType.psx)
                                            Sprite.batch.Draw(Sprite.psxButtons[buttonAction.button], area, color);
                                        else
                                            Sprite.batch.Draw(Sprite.psxButtons[ps3ButtonSwitch(buttonAction.button)], area, color);
                                    }
                                    break;
                            }
                        }
                    }
                    break;
                case (playerPads.keyboard):
                    if (!mouseDisabled)
                    {
                        foreach (pointerAction pointer in pointerActions)
                        {
                            if (pointer.area.Contains(mousePos) && pointer.actions == action && pointer.state1 == screenState1 && pointer.state2 == screenState2)
                            {
                                Color color3 = color;
                                fingerCounter += 1;
                                if (fingerCounter > 30)
                                    fingerCounter = 0;
                                // Only the arrow moves; area is a struct parameter, so the
                                // caller's rectangle is unchanged.
                                area.X += (fingerCounter / 5) - 20;
                                Sprite.batch.Draw(Sprite.pcarrow, area, color3);
                            }
                        }
                    }
                    else
                    {
                        foreach (KeyAction keyAction in keyActions)
                        {
                            if (keyAction.actions == action)
                            {
                                Sprite.batch.Draw(Sprite.keySheet, area, Sprite.keySheetData.getSpriteLocation(keyAction.key.ToString()), color);
                                break;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Maps a ps3 button number to the index used in psxButtons: 3 to 5, 5 to 6, 6 to 3, 7 to 4
        /// and 11 to 8; everything else, including 9 and 10, keeps its number. Example: ps3 button
        /// 7 draws psxButtons[4].
        /// </summary>
        private int ps3ButtonSwitch(int psxButton)
        {
            switch (psxButton)
            {
                case (3):
                    return 5;
                case (5):
                    return 6;
                case (6):
                    return 3;
                case (7):
                    return 4;
                case (9):
                    return 9;
                case (10):
                    return 10;
                case (11):
                    return 8;
                default:
                    return psxButton;
            }
        }
    }
}
