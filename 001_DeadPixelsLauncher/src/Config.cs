/*
 * Defines the launcher's settings model, its built-in control presets and the records that bind
 * inputs to game actions. Config holds the display and audio flags plus a list of ControlConfig
 * objects. Its sized constructor seeds that list with five named presets, each built by
 * ControlConfig's string constructor. A ControlConfig keeps up to four binding lists, pairing a
 * GameAction with a raw pad index, a Buttons value, a keyboard key or a MouseButtons value, and
 * which lists exist depends on how it was built. Every class has public fields and a public
 * parameterless constructor, the shape XmlSerializer needs, and XmlSerializer uses the field names
 * as XML element names.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Dead_Pixels_Launcher
{
    /// <summary>
    /// The actions a binding can trigger. XmlSerializer writes enum members by name, so renaming a
    /// member, including the mixed casing of FaceRight and CycleGrenadeDown, would stop XML written
    /// with the old name from loading.
    /// </summary>
    public enum GameAction
    {
        accept,
        back,
        pause,
        unpause,
        switchScores,
        changePad,
        menuUp,
        menuDown,
        menuLeft,
        menuRight,
        faceLeft,
        FaceRight,
        shoot,
        throwGrenade,
        inventory,
        melee,
        useItem,
        interact,
        cycleWeaponUp,
        cycleWeaponDown,
        cycleItemUp,
        cycleItemDown,
        cycleGrenadeUp,
        CycleGrenadeDown,
        buyAndUse,
        buyAndEquip,
        sellAll,
        drop,
        dropAll,
        skip,
        takeAll,
        pass,
        debug,
        moveUp,
        moveDown,
        moveLeft,
        moveRight,
        cancelOrder,
        twitter,
        facebook,
        /// <summary>
        /// none is the last member, so adding actions above it changes its numeric value but not
        /// its XML name.
        /// </summary>
        none
    }
    /// <summary>
    /// thirdParty is the first member and so the value controlType keeps when no constructor
    /// assigns it, as with an unrecognised preset name or the parameterless ControlConfig
    /// constructor.
    /// </summary>
    public enum ContolType
    {
        thirdParty,
        xbox,
        keyboard
    }
    /// <summary>
    /// numbered is the first member and so the default buttonType; the keyboard preset and the
    /// name-and-type constructor never set buttonType and therefore report numbered.
    /// </summary>
    public enum ButtonType
    {
        numbered,
        psx,
        ps3, 
        xbox
        
    }
    /// <summary>
    /// Named pad inputs used by ButtonAction; LeftClick and RightClick here are pad members,
    /// separate from the MouseButtons values that MouseAction uses.
    /// </summary>
    public enum Buttons
    {
        A,
        B,
        X,
        Y,
        Start,
        Back,
        LB,
        RB,
        RightTrigger,
        LeftTrigger,
        DpadLeft,
        DpadRight,
        DpadUp,
        DpadDown,
        LeftClick,
        RightClick,
        None
    }
    /// <summary>
    /// Mouse inputs for MouseAction, with the two scroll directions listed as buttons alongside the
    /// clicks.
    /// </summary>
    public enum MouseButtons
    {
        leftClick,
        rightClick,
        middleMouse,
        scrollUp,
        scrollDown,
        button1,
        button2,
        None
    }
    /// <summary>
    /// Top-level settings object. Neither constructor assigns graphicsDetected, nosteam or noSound,
    /// so all three start false.
    /// </summary>
    public class Config
    {
        public bool lighting;
        public bool fullScreen;
        /// <summary>
        /// The parameterless constructor sets height and width to 720 and 1280; the sized
        /// constructor copies its arguments and checks no range.
        /// </summary>
        public int height;
        public int width;
        public bool smoothScaling;
        public bool graphicsDetected;
        /// <summary>
        /// Marked XmlIgnore, so serializing a Config writes no bindings, and deserializing one
        /// leaves this list as the parameterless constructor made it: empty, not null.
        /// </summary>
        [XmlIgnore]
        public List<ControlConfig> controls;
        public bool nosteam;
        public bool noSound;
        
        
        /// <summary>
        /// Used by XmlSerializer and by callers that want defaults: 1280 by 720, full screen,
        /// lighting and smooth scaling on, and no control presets.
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
        /// <summary>
        /// Uses the same display flags as the parameterless constructor, then adds five presets;
        /// list order follows these Add calls, so moving a call changes a preset's index.
        /// </summary>
        public Config(int iWidth, int iHeight)
        {
            height = iHeight;
            width = iWidth;
            smoothScaling = true;
            lighting = true;
            fullScreen = true;
            controls = new List<ControlConfig>();
            // Each name must match a case label in ControlConfig(string) exactly, including
            // spacing and case; a name that matches none yields a preset with every binding list
            // null.
            controls.Add(new ControlConfig("PSX Pad"));
            controls.Add(new ControlConfig("PS3 Pad"));
            controls.Add(new ControlConfig("360 Pad"));
            controls.Add(new ControlConfig("Keyboard and Mouse"));
            controls.Add(new ControlConfig("Logitech Pad"));
        }
    }
    /// <summary>
    /// A named control scheme. controlType says which binding lists the scheme fills; readOnly and
    /// mouseDisabled are false after every constructor here.
    /// </summary>
    public class ControlConfig
    {
        public string name;
        public ButtonType buttonType;
        public ContolType controlType;
        public bool readOnly;
        public bool mouseDisabled;
        /// <summary>
        /// The binding lists are many-to-many: one action can appear with several inputs and one
        /// input under several actions, so a lookup by input can match more than one action.
        /// </summary>
        public List<ExtendedButtonAction> extendedButtonActions;
        public List<ButtonAction> buttonActions;
        public List<KeyAction> keyActions;
        public List<MouseAction> mouseActions;
        /// <summary>
        /// Excluded from XML and set to an empty string by every constructor, so a deserialized
        /// scheme has an empty filename until code assigns one.
        /// </summary>
        [XmlIgnore]
        public string filename;

        /// <summary>
        /// Builds a built-in preset from its name. The switch fills only the lists that preset's
        /// kind uses and leaves the rest null. A name with no case falls through with every list
        /// null, controlType thirdParty and buttonType numbered, though name still holds the string
        /// passed in.
        /// </summary>
        public ControlConfig(string type)
        {
            filename = "";
            name = type;
            readOnly = false;
            switch (type)
            {
                // Pad preset keyed by integer indexes in extendedButtonActions. Many actions share
                // an index, so one input matches all of them; index 3, for example, carries
                // buyAndEquip, buyAndUse, dropAll, pass, useItem, cancelOrder and switchScores.
                case "PSX Pad":
                    controlType = ContolType.thirdParty;
                    buttonType = ButtonType.psx;
                    extendedButtonActions = new List<ExtendedButtonAction>();
                    extendedButtonActions.Add(new ExtendedButtonAction( GameAction.accept, 2));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.skip, 9));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.back, 1));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.buyAndEquip, 3));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.buyAndUse, 3));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.sellAll, 0));
                    // Negative indexes are stored as given. Each of -1 to -4 drives one cycle
                    // action and one menu action; -1, for example, gives both cycleGrenadeUp and
                    // menuUp.
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.cycleGrenadeUp, -1));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.cycleItemUp, -3));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.cycleWeaponDown, -2));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.cycleWeaponUp, -4));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.menuUp, -1));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.menuDown, -3));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.menuRight, -2));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.menuLeft, -4));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.debug, 10));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.drop, 0));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.dropAll, 3));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.pass, 3));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.takeAll, 0));
                    // Indexes 4 to 7 each pair a facing action with an attack: 4 gives faceLeft
                    // and shoot, 5 FaceRight and shoot, 6 faceLeft and throwGrenade, 7 FaceRight
                    // and throwGrenade.
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.faceLeft, 4));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.FaceRight, 5));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.faceLeft, 6));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.FaceRight, 7));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.shoot, 4));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.shoot, 5));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.throwGrenade, 6));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.throwGrenade, 7));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.interact, 2));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.melee, 1));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.useItem, 3));
                    // inventory has two inputs, 0 and 8; index 0 also carries sellAll, drop and
                    // takeAll.
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.inventory, 0));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.inventory, 8));
                    // pause and unpause share index 9, which also carries skip.
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.pause, 9));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.unpause, 9));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.cancelOrder, 3));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.switchScores, 3));
                    break;
                // Matches the previous preset except for these moves: skip and the second
                // inventory input go to 11, debug to 9, and pause and unpause to 8. The attacks
                // are also rearranged, with shoot on 6 and 7 and throwGrenade on 4 and 5.
                case "PS3 Pad":
                    controlType = ContolType.thirdParty;
                    buttonType = ButtonType.ps3;
                    extendedButtonActions = new List<ExtendedButtonAction>();
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.accept, 2));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.skip, 11));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.back, 1));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.buyAndEquip, 3));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.buyAndUse, 3));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.sellAll, 0));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.cycleGrenadeUp, -1));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.cycleItemUp, -3));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.cycleWeaponDown, -2));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.cycleWeaponUp, -4));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.menuUp, -1));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.menuDown, -3));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.menuRight, -2));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.menuLeft, -4));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.debug, 9));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.drop, 0));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.dropAll, 3));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.pass, 3));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.takeAll, 0));
                    // Facing still pairs with the attack on the same index: 4 and 6 give faceLeft,
                    // and 5 and 7 give FaceRight, whatever each index fires.
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.faceLeft, 4));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.FaceRight, 7));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.faceLeft, 6));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.FaceRight, 5));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.shoot, 6));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.shoot, 7));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.throwGrenade, 5));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.throwGrenade, 4));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.interact, 2));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.melee, 1));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.useItem, 3));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.inventory, 0));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.inventory, 11));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.pause, 8));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.unpause, 8));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.cancelOrder, 3));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.switchScores, 3));
                    break;
                // Relative to the first pad preset, indexes 0 and 3 trade places, and so do 1 and
                // 2. accept and interact sit on 1, back and melee on 2. The group bound to 3 in
                // the first preset is on 0, and sellAll, drop, takeAll and inventory are on 3.
                case "Logitech Pad":
                    readOnly = false;
                    controlType = ContolType.thirdParty;
                    buttonType = ButtonType.numbered;
                    extendedButtonActions = new List<ExtendedButtonAction>();
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.accept, 1));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.skip, 9));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.back, 2 ));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.buyAndEquip, 0));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.buyAndUse, 0));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.sellAll, 3));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.cycleGrenadeUp, -1));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.cycleItemUp, -3));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.cycleWeaponDown, -2));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.cycleWeaponUp, -4));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.menuUp, -1));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.menuDown, -3));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.menuRight, -2));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.menuLeft, -4));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.debug, 10));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.drop, 3));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.dropAll, 0));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.pass, 0));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.takeAll, 3));
                    // shoot is on 6 and 7 and throwGrenade on 4 and 5, the reverse of the first
                    // preset; skip, pause and unpause keep 9 and debug keeps 10.
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.faceLeft, 6));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.FaceRight, 7));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.shoot, 6));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.shoot, 7));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.faceLeft, 4));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.FaceRight, 5));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.throwGrenade, 4));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.throwGrenade, 5));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.interact, 1));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.melee, 2));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.useItem, 0));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.inventory, 3));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.inventory, 8));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.pause, 9));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.unpause, 9));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.cancelOrder, 0));
                    extendedButtonActions.Add(new ExtendedButtonAction(GameAction.switchScores, 0));
                    break;
                // Two labels share one body, so the copy-prefixed name gets identical bindings.
                // This preset fills buttonActions with Buttons values instead of integer indexes
                // and leaves extendedButtonActions, keyActions and mouseActions null.
                case "360 Pad":
                case "Copy of 360 Pad":
                    controlType = ContolType.xbox;
                    buttonType = ButtonType.xbox;
                    buttonActions = new List<ButtonAction>();
                    buttonActions.Add(new ButtonAction( GameAction.accept, Buttons.A));
                    buttonActions.Add(new ButtonAction(GameAction.skip, Buttons.Start));
                    buttonActions.Add(new ButtonAction(GameAction.back, Buttons.B));
                    buttonActions.Add(new ButtonAction(GameAction.buyAndEquip, Buttons.X));
                    buttonActions.Add(new ButtonAction(GameAction.buyAndUse, Buttons.X));
                    buttonActions.Add(new ButtonAction(GameAction.sellAll, Buttons.Y));
                    // Each D-pad direction carries one cycle action and one menu action; DpadDown,
                    // for example, gives both cycleGrenadeUp and menuDown.
                    buttonActions.Add(new ButtonAction(GameAction.cycleGrenadeUp, Buttons.DpadDown));
                    buttonActions.Add(new ButtonAction(GameAction.cycleItemUp, Buttons.DpadUp));
                    buttonActions.Add(new ButtonAction(GameAction.cycleWeaponDown, Buttons.DpadLeft));
                    buttonActions.Add(new ButtonAction(GameAction.cycleWeaponUp, Buttons.DpadRight));
                    buttonActions.Add(new ButtonAction(GameAction.menuDown, Buttons.DpadDown));
                    buttonActions.Add(new ButtonAction(GameAction.menuUp, Buttons.DpadUp));
                    buttonActions.Add(new ButtonAction(GameAction.menuLeft, Buttons.DpadLeft));
                    buttonActions.Add(new ButtonAction(GameAction.menuRight, Buttons.DpadRight));
                    // debug is bound to Buttons.LeftClick, a pad member, not to the mouse.
                    buttonActions.Add(new ButtonAction(GameAction.debug, Buttons.LeftClick));
                    buttonActions.Add(new ButtonAction(GameAction.drop, Buttons.Y));
                    buttonActions.Add(new ButtonAction(GameAction.dropAll, Buttons.X));
                    buttonActions.Add(new ButtonAction(GameAction.pass, Buttons.X));
                    buttonActions.Add(new ButtonAction(GameAction.takeAll, Buttons.Y));
                    // Both triggers and both shoulder buttons pair a facing action with an attack:
                    // the triggers carry shoot, while LB and RB carry throwGrenade.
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
                    // Back is shared by inventory and unpause, and Start by skip and pause.
                    buttonActions.Add(new ButtonAction(GameAction.inventory, Buttons.Back));
                    buttonActions.Add(new ButtonAction(GameAction.pause, Buttons.Start));
                    buttonActions.Add(new ButtonAction(GameAction.unpause, Buttons.Back));
                    buttonActions.Add(new ButtonAction(GameAction.pause, Buttons.Start));
                    buttonActions.Add(new ButtonAction(GameAction.cancelOrder, Buttons.X));
                    buttonActions.Add(new ButtonAction(GameAction.switchScores, Buttons.X));
                    // changePad appears only in this preset, on Y, which also carries sellAll,
                    // drop, takeAll and inventory.
                    buttonActions.Add(new ButtonAction(GameAction.changePad, Buttons.Y));
                    break;
                // Keyboard preset: fills keyActions and mouseActions with XNA Keys and
                // MouseButtons values. It leaves both pad lists null and does not set buttonType,
                // which stays numbered.
                case "Copy of Keyboard and Mouse":
                case "Keyboard and Mouse":
                    controlType = ContolType.keyboard;
                    keyActions = new List<KeyAction>();
                    // Several keys carry more than one action: Escape gives back, pause and skip,
                    // and Space gives accept, melee and interact.
                    keyActions.Add(new KeyAction(GameAction.accept, Microsoft.Xna.Framework.Input.Keys.Enter));
                    keyActions.Add(new KeyAction(GameAction.accept, Microsoft.Xna.Framework.Input.Keys.Space));
                    keyActions.Add(new KeyAction(GameAction.back, Microsoft.Xna.Framework.Input.Keys.Escape));
                    keyActions.Add(new KeyAction( GameAction.pause, Microsoft.Xna.Framework.Input.Keys.Escape));
                    keyActions.Add(new KeyAction( GameAction.skip, Microsoft.Xna.Framework.Input.Keys.Escape));
                    keyActions.Add(new KeyAction(GameAction.debug, Microsoft.Xna.Framework.Input.Keys.F1));
                    keyActions.Add(new KeyAction(GameAction.melee, Microsoft.Xna.Framework.Input.Keys.Space));
                    keyActions.Add(new KeyAction(GameAction.interact, Microsoft.Xna.Framework.Input.Keys.Space));
                    keyActions.Add(new KeyAction(GameAction.inventory, Microsoft.Xna.Framework.Input.Keys.Tab ));
                    keyActions.Add(new KeyAction(GameAction.inventory, Microsoft.Xna.Framework.Input.Keys.I));
                    keyActions.Add(new KeyAction(GameAction.useItem, Microsoft.Xna.Framework.Input.Keys.F));
                    // WASD and the arrow keys give two keys per direction, and the same eight keys
                    // drive both the move actions and the menu actions.
                    keyActions.Add(new KeyAction(GameAction.moveUp, Microsoft.Xna.Framework.Input.Keys.W));
                    keyActions.Add(new KeyAction(GameAction.moveLeft, Microsoft.Xna.Framework.Input.Keys.A));
                    keyActions.Add(new KeyAction(GameAction.moveDown, Microsoft.Xna.Framework.Input.Keys.S));
                    keyActions.Add(new KeyAction(GameAction.moveRight, Microsoft.Xna.Framework.Input.Keys.D));
                    keyActions.Add(new KeyAction(GameAction.moveUp, Microsoft.Xna.Framework.Input.Keys.Up));
                    keyActions.Add(new KeyAction(GameAction.moveLeft, Microsoft.Xna.Framework.Input.Keys.Left));
                    keyActions.Add(new KeyAction(GameAction.moveDown, Microsoft.Xna.Framework.Input.Keys.Down));
                    keyActions.Add(new KeyAction(GameAction.moveRight, Microsoft.Xna.Framework.Input.Keys.Right));
                    keyActions.Add(new KeyAction(GameAction.menuUp, Microsoft.Xna.Framework.Input.Keys.W));
                    keyActions.Add(new KeyAction(GameAction.menuLeft, Microsoft.Xna.Framework.Input.Keys.A));
                    keyActions.Add(new KeyAction(GameAction.menuDown, Microsoft.Xna.Framework.Input.Keys.S));
                    keyActions.Add(new KeyAction(GameAction.menuRight, Microsoft.Xna.Framework.Input.Keys.D));
                    keyActions.Add(new KeyAction(GameAction.menuUp, Microsoft.Xna.Framework.Input.Keys.Up));
                    keyActions.Add(new KeyAction(GameAction.menuLeft, Microsoft.Xna.Framework.Input.Keys.Left));
                    keyActions.Add(new KeyAction(GameAction.menuDown, Microsoft.Xna.Framework.Input.Keys.Down));
                    keyActions.Add(new KeyAction(GameAction.menuRight, Microsoft.Xna.Framework.Input.Keys.Right));
                    // cycleGrenadeDown and cycleItemDown have no binding in this preset; weapon
                    // cycling comes from the scroll wheel below.
                    keyActions.Add(new KeyAction(GameAction.cycleGrenadeUp, Microsoft.Xna.Framework.Input.Keys.E));
                    keyActions.Add(new KeyAction(GameAction.cycleItemUp, Microsoft.Xna.Framework.Input.Keys.Q));
                    mouseActions = new List<MouseAction>();
                    mouseActions.Add(new MouseAction(GameAction.shoot, MouseButtons.leftClick));
                    // rightClick is bound to both throwGrenade and back, and each scroll direction
                    // to one weapon cycle and one menu move.
                    mouseActions.Add(new MouseAction(GameAction.throwGrenade, MouseButtons.rightClick));
                    mouseActions.Add(new MouseAction(GameAction.useItem, MouseButtons.middleMouse));
                    mouseActions.Add(new MouseAction(GameAction.back, MouseButtons.rightClick));
                    mouseActions.Add(new MouseAction(GameAction.cycleWeaponUp, MouseButtons.scrollUp));
                    mouseActions.Add(new MouseAction(GameAction.cycleWeaponDown, MouseButtons.scrollDown));
                    mouseActions.Add(new MouseAction(GameAction.menuUp, MouseButtons.scrollUp));
                    mouseActions.Add(new MouseAction(GameAction.menuDown, MouseButtons.scrollDown));
                    break;
            }


        }

        /// <summary>
        /// Parameterless form for XmlSerializer. Only filename is set, so name and the binding
        /// lists are null and the two type enums hold thirdParty and numbered until fields are
        /// assigned.
        /// </summary>
        public ControlConfig()
        {
            filename = "";
        }
        /// <summary>
        /// Creates an empty custom scheme: all four lists exist but are empty. name is stored
        /// without being matched against the preset names, so no bindings are added even if it
        /// equals one, and buttonType stays numbered.
        /// </summary>
        public ControlConfig(string name, ContolType type)
        {
            filename = "";
            controlType = type;
            this.name = name;
            extendedButtonActions = new List<ExtendedButtonAction>();
            buttonActions = new List<ButtonAction>();
            keyActions = new List<KeyAction>();
            mouseActions = new List<MouseAction>();
        }


        
    }
    /// <summary>
    /// One pad binding from a Buttons value to a single GameAction held in actions.
    /// </summary>
    public class ButtonAction
    {
        public Buttons button;
        public GameAction actions;

        /// <summary>
        /// Empty constructor for XmlSerializer; button and actions start at A and accept, the first
        /// members of their enums.
        /// </summary>
        public ButtonAction()
        {
        }

        public ButtonAction(GameAction iAction, Buttons iButton)
        {
            button = iButton;
            actions = iAction;
        }
    }
    /// <summary>
    /// Pad binding by integer index instead of a Buttons value; the presets store indexes from -4
    /// to 11, and nothing here checks the range.
    /// </summary>
    public class ExtendedButtonAction
    {
        public int button;
        public GameAction actions;

        public ExtendedButtonAction()
        {
        }

        public ExtendedButtonAction(GameAction iAction, int iButton)
        {
            button = iButton;
            actions = iAction;
        }
    }
    /// <summary>
    /// Keyboard binding from an XNA Keys value to one GameAction.
    /// </summary>
    public class KeyAction
    {
        public Microsoft.Xna.Framework.Input.Keys key;
        public GameAction actions;

        /// <summary>
        /// Empty constructor for XmlSerializer; key starts at Keys.None, the zero member.
        /// </summary>
        public KeyAction()
        {
        }

        public KeyAction(GameAction iActions, Microsoft.Xna.Framework.Input.Keys iKey)
        {
            key = iKey;
            actions = iActions;
        }
    }
    /// <summary>
    /// Mouse binding from a MouseButtons value to one GameAction; XmlSerializer uses the
    /// capitalised field name MouseButton as its element name.
    /// </summary>
    public class MouseAction
    {
        public MouseButtons MouseButton;
        public GameAction actions;

        /// <summary>
        /// Empty constructor for XmlSerializer; MouseButton starts at leftClick.
        /// </summary>
        public MouseAction()
        {
        }

        public MouseAction(GameAction iActions, MouseButtons iMouseButton)
        {
            MouseButton = iMouseButton;
            actions = iActions;
        }
    }
}
