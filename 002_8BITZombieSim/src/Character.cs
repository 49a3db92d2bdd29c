/*
 * Models one player character in a side-scrolling zombie game. It holds position, health, money,
 * upgrade levels and inventory counts keyed by Item.Name, plus the equipped weapon, throwable and
 * usable item, whose stats come from the shared Stats tables. Each update call advances the
 * grenade, the countdown timers, movement with collision, door detection, shooting, melee and
 * controller vibration, and turns a character whose health reached zero into a zombie.
 * updateInventory separately drives a menu state machine over inventoryView, and its floor views
 * read itemList and itemSelected as drawInventory last built them. Kills flow through the
 * ZombiesKilled property into global statistics and are compared with previouskills, the count at
 * the start of the latest update, by killPopUps and updateCombo. Save and the save-file
 * constructor convert the state to and from SaveFile.SaveCharacter.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.Linq;

namespace _8_BIT_Zombie_Sim
{
    /// <summary>
    /// Per-player state is changed in place by update, updateInventory and the item methods. Most
    /// counters step once per update call, so their limits are measured in update calls.
    /// </summary>
    class Character
    {
        /// <summary>
        /// Nothing in this class changes this flag; Save copies it into the save record.
        /// </summary>
        public bool housesRaided;
        /// <summary>
        /// Chooses which side shooting and melee hit and whether sprites are mirrored. Movement
        /// input sets it first, then the face buttons, then the mouse position overrides both when
        /// a keyboard with mouse is in use.
        /// </summary>
        bool facingRight = true;
        /// <summary>
        /// Starts at (640, 360). updateMovement clamps X to 0..streetLength and Y to 320..720 after
        /// every move.
        /// </summary>
        public Vector2 pos = new Vector2(640, 360);
        /// <summary>
        /// A value of 10 means not hurt. takeDamage sets it to 0 and update raises it by one per
        /// call back to 10; while it is below 10 drawhead shows the hurt face frame.
        /// </summary>
        public int hurtCounter = 10;
        /// <summary>
        /// Set to 0 when a grenade is thrown, then climbs back to 15 (two per call under
        /// hyperCombat). While it is below 15, drawBody shows the throw frames instead of the gun.
        /// </summary>
        int grenadeCounter = 15;
        /// <summary>
        /// Counts up towards 60 / shotsPerSecond of the equipped weapon; shooting is only possible
        /// at or above that value. A shot sets it to 0, and an empty click or a weapon change sets
        /// it to 2. Values 0 and 1 draw the firing body frame and the muzzle flare.
        /// </summary>
        public int reloadingCounter = 60;
        /// <summary>
        /// Melee is allowed once this exceeds 15; an attack resets it to 0. While it is below 15,
        /// drawBody shows the wide swing frame.
        /// </summary>
        int meleeCounter = 15;
        /// <summary>
        /// Can fall below zero through takeDamage, which does not clamp; update treats any value of
        /// 0 or less as death.
        /// </summary>
        public int health = 100;
        /// <summary>
        /// Recomputed from speedLvl by upgradeUpdate, so a value set here or loaded from a save
        /// does not survive a later upgradeUpdate call.
        /// </summary>
        public float speed = 3.5f;
        /// <summary>
        /// Kill count per weapon. updateWeaponkills credits the weapon equipped at the moment of
        /// the kill, melee kills included.
        /// </summary>
        public Dictionary<Item.Name, int> weaponsKills;
        /// <summary>
        /// Number of update calls spent with each weapon equipped, added to at the start of every
        /// update, even after death.
        /// </summary>
        public Dictionary<Item.Name, int> weaponTime;
        /// <summary>
        /// These four countdowns are raised by useItem and lowered by one per update call while
        /// alive, stopping at 0. A nonzero value means the effect is active: ooze, fireworks,
        /// doubled movement bonus via adrenaline, or halved damage via painkillers.
        /// </summary>
        public int oozeTimer;
        public int fireworkCounter;
        public int adrenilineCounter;
        public int painkillerCounter;
        /// <summary>
        /// Floating text pop-ups above the character. Finished ones are collected into the second
        /// list during iteration and then removed, because a List cannot be modified inside its own
        /// foreach.
        /// </summary>
        List<RisingScore> risingScore;
        List<RisingScore> risingScoreToRemove;
        /// <summary>
        /// Selects which kill statistics the ZombiesKilled setter updates (0 for player one or
        /// single player, anything else for player two). It is also handed to the grenade and to
        /// zombie status effects.
        /// </summary>
        int playerNo;
        /// <summary>
        /// Indexes the character sprite sheet, the Stats.characters entry and the zombie type
        /// spawned on death; values 0 to 9 map to character1 to character10.
        /// </summary>
        public int spriteNo;
        public bool alive;
        /// <summary>
        /// One-shot flag set by takeDamage and cleared by updateVibration after it sends a
        /// full-strength pulse.
        /// </summary>
        bool hurt;
        /// <summary>
        /// Recomputed every movement update as inventoryWeight() &gt; maxWeight(). The
        /// start-of-street flag is only ever cleared here, once the load drops back under the
        /// limit.
        /// </summary>
        public bool encumbered;
        public int encumberedSinceStreet;
        public bool encumberedAtBeginingOfstreet;
        /// <summary>
        /// The seven level fields below default to 1. updateCharactersStats copies them from
        /// Stats.characters, and upgradeUpdate derives maxHealth (100 per health level) and speed
        /// from them.
        /// </summary>
        public int maxHealth = 100;
        public int meleeRange = 120;
        public int healthLvl = 1;
        public int loadLvl = 1;
        public int speedLvl = 1;
        public int gunSkillLvl = 1;
        public int meleeSkillLvl = 1;
        public int traderLvl = 1;
        public int luckLvl = 1;
        /// <summary>
        /// Displacement applied in the last movement update. The drawing code also reads it: a zero
        /// vector selects the standing legs and disables the walking bob.
        /// </summary>
        public Vector2 velocity;
        /// <summary>
        /// Counts up while health is under 30 and wraps at 60. updateVibration fires a pulse at 15
        /// and bumps the counter to 16, so the pulse happens once per 60-call cycle.
        /// </summary>
        int heartbeatCounter;
        /// <summary>
        /// Index into the buildings array of the last door the character stood in front of. It
        /// keeps its old value when no door matches; canGoIn tells whether it is current.
        /// </summary>
        public int nearestBuilding;
        public bool canGoIn;
        int zombiesKilled;
        /// <summary>
        /// Kill count at the start of the most recent update. killPopUps and updateCombo compare it
        /// with zombiesKilled to find kills made since then.
        /// </summary>
        int previouskills;
        /// <summary>
        /// Adding through this property (ZombiesKilled += n) keeps the global statistics in step.
        /// Assigning the backing field directly, as the save constructor does, bypasses them.
        /// </summary>
        public int ZombiesKilled
        {
            get { return zombiesKilled; }
            set
            {
                // The change is computed against the old value, so the field must only be stored
                // after the statistics are updated. A zero change returns early without touching
                // any statistic.
                int kills = value - zombiesKilled;
                if (kills == 0)
                    return;
                // Read-modify-write of the running total across all players, followed by the
                // per-player counter chosen from playerNo and whether co-op is active.
                int totalKills = Statistics.getStat("TotalZombieskilled");
                totalKills += kills;
                Statistics.setStat("TotalZombieskilled", totalKills);
                if (playerNo == 0)
                {
                    if (Global.Coop)
                        Statistics.incrementStatWithValue("PlayerOneZombiesKilled", kills);
                    else
                        Statistics.incrementStatWithValue("SinglePlayerZombiesKilled", kills);
                }
                else
                    Statistics.incrementStatWithValue("PlayerTwoZombiesKilled", kills);
                zombiesKilled = value;
            }
        }

        /// <summary>
        /// comboCounter is a countdown restarted at 300 by each new kill; combo is the running
        /// number of kills made before it reached 0. Both are driven by updateCombo.
        /// </summary>
        public int comboCounter;
        public int combo;
        public int money;
        /// <summary>
        /// A single Grenade per character. A new throw requires !grenade.alive, so at most one is
        /// in flight at a time.
        /// </summary>
        public Grenade grenade;
        /// <summary>
        /// Reset to 0 on entering a submenu and raised to 15, one per call. Input in that submenu
        /// is ignored until it reaches 15. drawInventory slides the panel by 600 - 40 * menuCounter
        /// pixels, which also reaches 0 at 15.
        /// </summary>
        int menuCounter;
        public Vector2 fireworksPos;
        /// <summary>
        /// Accumulates distance walked and wraps at 60. Dividing by 15 gives a leg frame 0 to 3,
        /// and the parity of that frame drives the up-and-down bob of body, head and flare.
        /// </summary>
        float walkingFrame;
        public Dictionary<Item.Name, int> inventory;
        public Item.Name equipedWeapon;
        public Item.Name equipedGrenade;
        public Item.Name equipedItem;
        /// <summary>
        /// Item names shown by the current menu, with itemSelected as an index into it.
        /// filterInventory rebuilds it for inventory views; drawInventory rebuilds it from the
        /// floor dictionary for floor views, and the floor take methods index it.
        /// </summary>
        List<Item.Name> itemList;
        /// <summary>
        /// Category picked on the main menu. The detailed view uses it to decide which actions are
        /// allowed (equip, use, drop all).
        /// </summary>
        Item.Type inentoryType;
        int itemSelected;
        public InventoryView inventoryView;
        /// <summary>
        /// View from the previous updateInventory call. Comparing it with the current view plays
        /// the select sound once on forward transitions.
        /// </summary>
        InventoryView previousState;
        /// <summary>
        /// Set by useItem when a radio or ink ribbon is used; nothing in this class clears them.
        /// </summary>
        public bool usingRadio;
        public bool usingInkRibbon;

        /// <summary>
        /// In gamemode 2 the shotgun and shells are left out, yet equipedWeapon is still set to
        /// Shotgun1 in every mode. Two small med kits and two grenades are added in all modes.
        /// </summary>
        public Character(int iPlayerNo, int gamemode)
        {
            playerNo = iPlayerNo;
            spriteNo = iPlayerNo;
            grenade = new Grenade(playerNo);
            risingScore = new List<RisingScore>();
            risingScoreToRemove = new List<RisingScore>();
            inventory = new Dictionary<Item.Name, int>();
            weaponsKills = new Dictionary<Item.Name, int>();
            weaponTime = new Dictionary<Item.Name, int>();
            if (gamemode != 2)
            {
                inventory.Add(Item.Name.Shotgun1, 1);
                inventory.Add(Item.Name.shotgunShells, 40);
            }
            inventory.Add(Item.Name.smallMedKit, 2);
            inventory.Add(Item.Name.grenade, 2);
            equipedWeapon = Item.Name.Shotgun1;
            equipedGrenade = Item.Name.grenade;
            equipedItem = Item.Name.smallMedKit;
            money = 0;
            alive = true;
        }

        /// <summary>
        /// Pulls the seven upgrade levels for the current sprite from the shared Stats.characters
        /// table. upgradeUpdate then recomputes maxHealth and speed and clamps health to the new
        /// maximum.
        /// </summary>
        public void updateCharactersStats()
        {
            gunSkillLvl = Stats.characters[spriteNo].gunSkillLvl;
            healthLvl = Stats.characters[spriteNo].healthLvl;
            loadLvl = Stats.characters[spriteNo].loadLvl;
            meleeSkillLvl = Stats.characters[spriteNo].meleeSkillLvl;
            speedLvl = Stats.characters[spriteNo].speedLvl;
            traderLvl = Stats.characters[spriteNo].traderLvl;
            luckLvl = Stats.characters[spriteNo].luckLvl;
            upgradeUpdate();
        }

        /// <summary>
        /// Rebuilds a character from saved data. Dictionaries saved with int keys are cast back to
        /// Item.Name, and speed and maxHealth are finally re-derived from the saved levels.
        /// </summary>
        public Character(SaveFile.SaveCharacter saveFile, int iPlayerNo)
        {
            encumberedAtBeginingOfstreet = saveFile.encumberedAtBeginingOfstreet;
            encumberedSinceStreet = saveFile.encumberedSinceStreet;

            playerNo = iPlayerNo;
            health = saveFile.health;
            spriteNo = saveFile.spriteNo;
            // A saved sprite of 0 is replaced by the player number, so player two (iPlayerNo 1)
            // loading a saved 0 gets sprite 1.
            if (spriteNo == 0)
                spriteNo = iPlayerNo;
            if (alive && health <= 0)
                Statistics.incrementStat("PlayerDeaths");
            // alive is derived only from the saved health: any value of 0 or less loads as dead.
            if (health > 0)
                alive = true;
            else
                alive = false;

            grenade = new Grenade(playerNo);
            risingScore = new List<RisingScore>();
            risingScoreToRemove = new List<RisingScore>();
            pos = saveFile.pos;
            velocity = saveFile.velocity;
            nearestBuilding = saveFile.nearestBuilding;
            zombiesKilled = saveFile.zombiesKilled;
            // Starting previouskills equal to the loaded count prevents the first update from
            // showing kill pop-ups for thresholds passed before the save.
            previouskills = zombiesKilled;
            money = saveFile.money;
            inventory = new Dictionary<Item.Name, int>();
            // Keys were stored as ints by Save; the cast assumes the Item.Name enum still has the
            // same numbering.
            foreach (KeyValuePair<int, int> entry in saveFile.inventory)
            {
                inventory.Add((Item.Name)entry.Key, entry.Value);
            }
            weaponsKills = new Dictionary<Item.Name, int>();
            foreach (KeyValuePair<int, int> entry in saveFile.weaponKills)
            {
                weaponsKills.Add((Item.Name)entry.Key, entry.Value);
            }
            weaponTime = new Dictionary<Item.Name, int>();
            foreach (KeyValuePair<int, int> entry in saveFile.weaponStats)
            {
                weaponTime.Add((Item.Name)entry.Key, entry.Value);
            }

            equipedWeapon = saveFile.equipedWeapon;
            equipedGrenade = saveFile.equipedGrenade;
            equipedItem = saveFile.equipedItem;
            speed = saveFile.speed;
            maxHealth = saveFile.maxHealth;
            meleeRange = saveFile.meleeRange;
            healthLvl = saveFile.healthLvl;
            loadLvl = saveFile.loadLvl;
            speedLvl = saveFile.speedLvl;
            gunSkillLvl = saveFile.gunSkillLvl;
            meleeSkillLvl = saveFile.meleeSkillLvl;
            traderLvl = saveFile.traderLvl;
            luckLvl = saveFile.luckLvl;

            // upgradeUpdate overwrites the maxHealth and speed just loaded with values from
            // healthLvl and speedLvl, and clamps health. For example, healthLvl 2 gives maxHealth
            // 200 and speedLvl 2 gives speed 4.5.
            upgradeUpdate();
        }

        /// <summary>
        /// One tick of character logic. The camera argument is the horizontal scroll offset used to
        /// place the character relative to the mouse. Dead characters still run kill pop-ups,
        /// weapon time and the grenade; only living ones move, shoot and fight.
        /// </summary>
        public void update(PlayerStats playerStats, List<Zombie> zombies, List<GameObject> gameObjects, Building[] buildings, int playerNo, int iStreetLength, int camera)
        {
            int streetLength = iStreetLength;

            // Runs before previouskills is reset, so it compares the start-of-last-update count
            // with the current one. Kills added outside update after that point are included too.
            killPopUps();
            previouskills = zombiesKilled;
            // Adds one to the equipped weapon's time each call, alive or dead.
            updateWeaponTime();
            // kill character
            if ((health <= 0) && alive)
            {
                Random rand = new Random();
                ZombieType character = ZombieType.character1;
                switch (spriteNo)
                {
                    case 0: character = ZombieType.character1; break;
                    case 1: character = ZombieType.character2; break;
                    case 2: character = ZombieType.character3; break;
                    case 3: character = ZombieType.character4; break;
                    case 4: character = ZombieType.character5; break;
                    case 5: character = ZombieType.character6; break;
                    case 6: character = ZombieType.character7; break;
                    case 7: character = ZombieType.character8; break;
                    case 8: character = ZombieType.character9; break;
                    case 9: character = ZombieType.character10; break;
                }
                // The sprite-to-type switch above matches zombieTypeToSpawn without its default
                // case. A sprite outside 0 to 9 keeps the initial character1.
                zombies.Add(new Zombie(streetLength, rand.Next(0, 50000), pos, money / 4, character));
                alive = false;
            }

            // Called outside the alive check, so an airborne grenade keeps flying and scoring
            // kills after the thrower dies.
            updateGrenades(playerStats, zombies, gameObjects);
            // Timers only count down while alive, so a dead character's active effects stay frozen
            // at their last value.
            if (alive)
            {
                //clear timers
                if (oozeTimer != 0)
                    oozeTimer--;
                if (fireworkCounter != 0)
                    fireworkCounter--;
                if (adrenilineCounter != 0)
                    adrenilineCounter--;
                if (painkillerCounter != 0)
                    painkillerCounter--;
                // score.update(4) is called on every pop-up; those reporting !alive are removed in
                // a second pass to avoid changing the list during enumeration.
                foreach (RisingScore score in risingScore)
                {
                    score.update(4);
                    if (!score.alive)
                        risingScoreToRemove.Add(score);
                }
                if (risingScoreToRemove.Count > 0)
                {
                    foreach (RisingScore score in risingScoreToRemove)
                        risingScore.Remove(score);
                }
                // Brings hurtCounter back towards its resting value of 10, one step per call;
                // takeDamage restarts it at 0.
                if (hurtCounter != 10)
                    hurtCounter++;
                // Movement runs first so the door check uses the new position. Shooting and melee
                // then act from it, and vibration comes last because it reads the hurt flag and
                // the reloadingCounter set by shooting this tick.
                updateMovement(playerStats, zombies, gameObjects, streetLength, camera);
                checkdoors(buildings);
                updateShooting(playerStats, zombies);
                updateMelee(playerStats, zombies, gameObjects);
                updateVibration(playerStats);
                // The heartbeat counter only advances under 30 health but wraps at 60 regardless.
                // Healing mid-cycle leaves it where it was until health drops again.
                if (health < 30)
                    heartbeatCounter++;
                if (heartbeatCounter == 60)
                    heartbeatCounter = 0;
            }
        }

        /// <summary>
        /// Maps sprite numbers 0 to 9 to the matching character zombie type, falling back to
        /// character1 for anything else.
        /// </summary>
        ZombieType zombieTypeToSpawn()
        {
            switch (spriteNo)
            {
                case 0: return ZombieType.character1;
                case 1: return ZombieType.character2;
                case 2: return ZombieType.character3;
                case 3: return ZombieType.character4;
                case 4: return ZombieType.character5;
                case 5: return ZombieType.character6;
                case 6: return ZombieType.character7;
                case 7: return ZombieType.character8;
                case 8: return ZombieType.character9;
                case 9: return ZombieType.character10;
                default: return ZombieType.character1;
            }
        }
        /// <summary>
        /// Sends rumble requests through playerStats. A 0.5 pulse fires when the heartbeat counter
        /// hits 15, a full pulse fires once per hit, and a two-value pulse fires in the tick a shot
        /// was fired (reloadingCounter 0). The two values are swapped according to facing.
        /// </summary>
        private void updateVibration(PlayerStats playerStats)
        {
            if (heartbeatCounter == 15)
            {
                // Bumping to 16 immediately means the next call cannot match 15 again, so one
                // heartbeat produces one pulse.
                heartbeatCounter = 16;
                playerStats.updateVibrate(0.5f);
            }
            if (hurt)
            {
                playerStats.updateVibrate(1);
                hurt = false;
            }
            if (reloadingCounter == 0)
            {
                if (facingRight)
                    playerStats.updateVibrate(0.6f, 2f);
                else
                    playerStats.updateVibrate(2f, 0.6f);
            }
        }

        /// <summary>
        /// Throws the equipped throwable when the throw action is pressed, at least one is held and
        /// the previous grenade has landed. The grenade is then advanced, and kills it reports are
        /// added through ZombiesKilled so statistics stay current.
        /// </summary>
        private void updateGrenades(PlayerStats playerStats, List<Zombie> zombies, List<GameObject> gameobjects)
        {
            // getGrenades reads the count of equipedGrenade, so a character with throwables of
            // another type still cannot throw until cycleGrenades picks one.
            if (playerStats.actionButtonPressed(GameAction.throwGrenade, !Achievements.hyperCombat) && getGrenades() > 0 && !grenade.alive)
            {
                // facing left or right
                if (playerStats.actionButtonPressed(GameAction.faceLeft, false))
                    facingRight = false;
                // The face buttons are read again here because grenade throwing runs before
                // updateMovement in update. Without this the throw would use last tick's facing.
                if (playerStats.actionButtonPressed(GameAction.FaceRight, false))
                    facingRight = true;
                grenadeCounter = 0;
                // The inventory count can reach 0 here; the zero entry stays until clearEmptyItems
                // runs.
                inventory[equipedGrenade]--;
                grenade.throwGrenade(facingRight, pos, equipedGrenade);
            }
            ZombiesKilled += grenade.update(zombies, gameobjects);
            // Advances the throw animation counter up to 15, two per call under hyperCombat. From
            // 0 that takes 15 calls normally, or 8 under hyperCombat, where it can reach 16.
            if (grenadeCounter < 15)
            {
                grenadeCounter++;
                if (Achievements.hyperCombat)
                    grenadeCounter++;
            }
        }

        #region inventory

        /// <summary>
        /// Menu state machine for one player's inventory screen. Each branch reads input for its
        /// view, moves itemSelected within bounds and switches inventoryView. floor[playerNo] holds
        /// the items dropped for this player.
        /// </summary>
        public void updateInventory(PlayerStats playerStats, List<Zombie> zombies, Dictionary<Item.Name, int>[] floor, int playerNo)
        {
            // The select sound plays only on forward moves into a submenu, detected by comparing
            // last call's view with the current one.
            if ((previousState == InventoryView.floor && inventoryView == InventoryView.detailedFloor) ||
                (previousState == InventoryView.main && inventoryView == InventoryView.status) ||
                (previousState == InventoryView.main && inventoryView == InventoryView.items) ||
                (previousState == InventoryView.items && inventoryView == InventoryView.detailed))
                Sound.playSound("select");
            previousState = inventoryView;
            // In the floor view, back empties this player's floor dictionary, discarding every
            // item not taken.
            if (inventoryView == InventoryView.floor)
            {
                playerStats.setScreen(10, 0);
                if (playerStats.actionButtonPressed(GameAction.back, true))
                {
                    floor[playerNo].Clear();
                }
                int temp = itemSelected;
                // With keyboard and mouse, the selection is kept 3 from either end and the
                // pointer's area is added on accept. Otherwise it is clamped to a valid index. For
                // example, with 5 floor items a pad can select 0 to 4.
                if (playerStats.padNo == PlayerStats.playerPads.keyboard && !playerStats.mouseDisabled)
                    itemSelected = MathHelper.Clamp(itemSelected += playerStats.verticalMenuControl(), 3, floor[playerNo].Count() - 4);
                else
                    itemSelected = MathHelper.Clamp(itemSelected += playerStats.verticalMenuControl(), 0, floor[playerNo].Count() - 1);
                if (itemSelected != temp)
                    Sound.playSound("move");
                if (playerStats.actionButtonPressed(GameAction.accept, true))
                {
                    if (playerStats.padNo == PlayerStats.playerPads.keyboard && !playerStats.mouseDisabled)
                        itemSelected += playerStats.pointerArea();
                    // The bound check keeps a pointer offset or an emptied list from opening
                    // details past the end of the list.
                    if (itemSelected < floor[playerNo].Count())
                    {
                        inventoryView = InventoryView.detailedFloor;
                        menuCounter = 0;
                    }
                }
            }
            else if (inventoryView == InventoryView.detailedFloor)
            {
                // Input is ignored for 15 calls after entering, while menuCounter rises from 0 to
                // 15 and the detail panel slides in.
                playerStats.setScreen(10, 1);
                if (menuCounter != 15)
                    menuCounter++;
                else
                {

                    if (playerStats.actionButtonPressed(GameAction.accept, true))
                    {
                        // Both take methods index itemList, which in floor views holds the floor
                        // keys as last built by drawInventory.
                        takeFloorItem(floor[playerNo]);
                    }
                    if (playerStats.actionButtonPressed(GameAction.takeAll, true))
                    {
                        takeAllFloorItems(floor[playerNo]);
                    }
                    if (playerStats.actionButtonPressed(GameAction.back, true))
                        inventoryView = InventoryView.floor;
                }
            }
            else if (inventoryView == InventoryView.main)
            {
                // The main menu has six rows, 0 to 5. The pad moves the selection and the pointer
                // can override it through pointerArea.
                playerStats.setScreen(5, 0);
                int temp = itemSelected;
                itemSelected = MathHelper.Clamp(itemSelected += playerStats.verticalMenuControl(), 0, 5);
                itemSelected = playerStats.pointerArea(itemSelected);
                if (itemSelected != temp)
                    Sound.playSound("move");
                if (playerStats.actionButtonPressed(GameAction.accept, true))
                {
                    // Rows 0 to 4 open the item list for one category; filterInventory immediately
                    // returns to main with a reject sound if the category is empty. Row 5 opens
                    // the status page.
                    switch (itemSelected)
                    {
                        case 0:
                            inventoryView = InventoryView.items;
                            inentoryType = Item.Type.weapon;
                            filterInventory(inentoryType);
                            menuCounter = 0;
                            break;
                        case 1:
                            inventoryView = InventoryView.items;
                            inentoryType = Item.Type.throwable;
                            filterInventory(inentoryType);
                            menuCounter = 0;
                            break;
                        case 2:
                            inventoryView = InventoryView.items;
                            inentoryType = Item.Type.usable;
                            filterInventory(inentoryType);
                            menuCounter = 0;
                            break;
                        case 3:
                            inventoryView = InventoryView.items;
                            inentoryType = Item.Type.ammo;
                            filterInventory(inentoryType);
                            menuCounter = 0;
                            break;
                        case 4:
                            inventoryView = InventoryView.items;
                            inentoryType = Item.Type.valuable;
                            filterInventory(inentoryType);
                            menuCounter = 0;
                            break;
                        case 5:
                            inventoryView = InventoryView.status;
                            menuCounter = 0;
                            break;
                    }
                }
            }
            else if (inventoryView == InventoryView.items)
            {
                playerStats.setScreen(5, 1);
                if (menuCounter != 15)
                    menuCounter++;
                else
                {
                    // If the list emptied, for example after using or dropping the last item, this
                    // falls back to the main menu.
                    if (itemList.Count() == 0)
                    {
                        inventoryView = InventoryView.main;
                    }
                    else
                    {
                        int temp = itemSelected;
                        // itemSelected is not reset when a list opens, so a value left from
                        // another view is pulled into range by the clamp below.
                        itemSelected += playerStats.verticalMenuControl();
                        
                        if (playerStats.padNo == PlayerStats.playerPads.keyboard && !playerStats.mouseDisabled)
                            itemSelected = MathHelper.Clamp(itemSelected, 3, itemList.Count - 4);
                        else
                            itemSelected = MathHelper.Clamp(itemSelected, 0, itemList.Count() - 1);
                        if (itemSelected != temp)
                            Sound.playSound("move");
                        if (playerStats.actionButtonPressed(GameAction.back, true))
                            inventoryView = InventoryView.main;
                        if (playerStats.actionButtonPressed(GameAction.accept, true))
                        {
                            if (playerStats.padNo == PlayerStats.playerPads.keyboard && !playerStats.mouseDisabled)
                                itemSelected += playerStats.pointerArea();
                            if (itemSelected < itemList.Count)
                            {
                                inventoryView = InventoryView.detailed;
                                menuCounter = 0;
                            }
                        }
                    }
                }
            }

            else if (inventoryView == InventoryView.detailed)
            {
                playerStats.setScreen(5, 2);
                if (menuCounter != 15)
                    menuCounter++;
                else
                {
                    // Equipping is offered only for usable, throwable and weapon categories; ammo
                    // and valuables have no equip action.
                    if (inentoryType == Item.Type.usable || inentoryType == Item.Type.throwable || inentoryType == Item.Type.weapon)
                    {
                        if (playerStats.actionButtonPressed(GameAction.accept, true))
                        {
                            equipItem(itemList[itemSelected]);
                            Sound.playSound("equip");
                        }
                    }
                    // After using an item, a missing key means clearEmptyItems removed the last
                    // one. The view then returns to the list, which is rebuilt so the selection no
                    // longer points at a gone item.
                    if (inentoryType == Item.Type.usable && playerStats.actionButtonPressed(GameAction.useItem, true))
                    {
                        useItem(itemList[itemSelected], zombies);
                        int x = 0;
                        if (!inventory.TryGetValue(itemList[itemSelected], out x))
                        {
                            inventoryView = InventoryView.items;
                            Sound.playSound("selectX");
                            filterInventory(inentoryType);
                        }
                    }
                    if (playerStats.actionButtonPressed(GameAction.drop, true))
                    {
                        // Drop moves one unit to the other player's floor. Drop all is limited to
                        // ammo and moves the whole stack.
                        discardItem(itemList[itemSelected], floor, playerNo);
                    }
                    if (inentoryType == Item.Type.ammo && playerStats.actionButtonPressed(GameAction.dropAll, true))
                    {
                        discardAllItem(itemList[itemSelected], floor, playerNo);
                    }
                    if (playerStats.actionButtonPressed(GameAction.back, true))
                        inventoryView = InventoryView.items;
                }
            }

            else if (inventoryView == InventoryView.status)
            {
                // The status page only listens for back; its content is drawn by drawInventory.
                if (playerStats.actionButtonPressed(GameAction.back, true))
                    inventoryView = InventoryView.main;
            }
        }

        /// <summary>
        /// Moves the whole selected floor stack into the inventory, adding to an existing count or
        /// creating the key. The floor count is then always 0, so the entry is removed and the view
        /// returns to the floor list. sortAmmo then unpacks any boxes, e.g. two boxOf12Shells
        /// become 24 shotgunShells.
        /// </summary>
        void takeAllFloorItems(Dictionary<Item.Name, int> floor)
        {
            if (floor.Count == 0)
                return;
            int temp;
            if (inventory.TryGetValue(itemList[itemSelected], out temp))
            {
                inventory[itemList[itemSelected]] += floor[itemList[itemSelected]];
                floor[itemList[itemSelected]] = 0;
            }
            else
            {
                inventory.Add(itemList[itemSelected], floor[itemList[itemSelected]]);
                floor[itemList[itemSelected]] = 0;
            }
            if (floor[itemList[itemSelected]] == 0)
            {
                inventoryView = InventoryView.floor;
                floor.Remove(itemList[itemSelected]);
            }
            sortAmmo();
        }

        /// <summary>
        /// Moves a single unit of the selected floor item into the inventory. Only when the floor
        /// stack reaches 0 is its key removed and the view sent back to the list; e.g. a stack of 3
        /// needs three takes.
        /// </summary>
        void takeFloorItem(Dictionary<Item.Name, int> floor)
        {
            if (floor.Count == 0)
                return;
            int temp;
            if (inventory.TryGetValue(itemList[itemSelected], out temp))
            {
                floor[itemList[itemSelected]] -= 1;
                inventory[itemList[itemSelected]]++;
            }
            else
            {
                floor[itemList[itemSelected]] -= 1;
                inventory.Add(itemList[itemSelected], 1);
            }
            if (floor[itemList[itemSelected]] == 0)
            {
                inventoryView = InventoryView.floor;
                floor.Remove(itemList[itemSelected]);
            }
            sortAmmo();
        }

        /// <summary>
        /// Rebuilds itemList from the inventory keys whose Stats.item type matches, in dictionary
        /// enumeration order. Zero-count keys are still listed if present. An empty result sends
        /// the menu back to main with a reject sound.
        /// </summary>
        void filterInventory(Item.Type type)
        {
            itemList = new List<Item.Name>();
            foreach (KeyValuePair<Item.Name, int> item in inventory)
            {
                if (Stats.item[item.Key].type == type)
                    itemList.Add(item.Key);
            }
            if (itemList.Count() == 0)
            {
                inventoryView = InventoryView.main;
                Sound.playSound("selectX");
            }
        }
        #endregion

        /// <summary>
        /// Doors are only reachable near the top edge, Y below 350, against the 320 minimum. Door
        /// offsets are multiplied by 5, the sprite scale. Example: buildingPos 1000, doorPos 20,
        /// doorWidth 10 gives a door strictly between X 1100 and 1150. If several doors match, the
        /// last one in the array wins.
        /// </summary>
        private void checkdoors(Building[] buildings)
        {
            // canGoIn is cleared every call, while nearestBuilding keeps its old value when no
            // door matches.
            canGoIn = false;
            int counter = 0;
            foreach (Building building in buildings)
            {
                if (pos.Y < 350)
                {
                    if (building.buildingPos + Stats.building[building.buildingNo].doorPos * 5 < pos.X && building.buildingPos + (Stats.building[building.buildingNo].doorPos + Stats.building[building.buildingNo].doorWidth) * 5 > pos.X)
                    {
                        nearestBuilding = counter;
                        canGoIn = true;
                    }
                }
                counter++;
            }
        }

        /// <summary>
        /// Computes this tick's velocity from input, speed, load and adrenaline. It cancels motion
        /// blocked by objects or living zombies, then moves and clamps the position to the street
        /// bounds.
        /// </summary>
        void updateMovement(PlayerStats playerStats, List<Zombie> zombies, List<GameObject> gameObjects, int streetLength, int cameraPos)
        {
            int maxWeight = this.maxWeight();
            int totalWeight = inventoryWeight();
            // Being under the limit also clears the start-of-street flag; nothing here sets that
            // flag back to true.
            if (totalWeight > maxWeight)
                encumbered = true;
            else
            {
                encumberedAtBeginingOfstreet = false;
                encumbered = false;
            }

            Vector2 movement = playerStats.movement();
            if (movement.X < 0)
                facingRight = false;
            if (movement.X > 0)
                facingRight = true;
            // facing left or right
            if (playerStats.actionButtonPressed(GameAction.faceLeft, false))
                facingRight = false;
            if (playerStats.actionButtonPressed(GameAction.FaceRight, false))
                facingRight = true;
            // With keyboard and mouse, facing is decided purely by which side of the on-screen
            // character the mouse is on. The camera offset is subtracted to get the character's
            // screen X.
            if (playerStats.padNo == PlayerStats.playerPads.keyboard && !playerStats.mouseDisabled)
            {
                int posOfChar = (int)pos.X - cameraPos;
                if (PlayerStats.mousePos.X < posOfChar)
                    facingRight = false;
                else
                    facingRight = true;
            }
            velocity = new Vector2(0, 0);
            velocity = movement * speed;
            // Overload halves speed, then removes 2% of that per weight unit over the limit,
            // capped at 50. For example, velocity 4 with 25 over becomes 2, then 2 - 0.04*25 = 1.
            // At 50 or more over, movement stops.
            if (encumbered)
            {
                velocity /= 2;
                int weightOver = MathHelper.Clamp((totalWeight - maxWeight), 0, 50);
                velocity -= (velocity / 50) * weightOver;
            }
            if (adrenilineCounter != 0)
                velocity *= new Vector2(1.5f, 1.5f);
            // Advances the animation by three eighths of the Manhattan speed, e.g. velocity (4, 0)
            // adds 1.5 per call. The wrap sets it back to 0, dropping any remainder over 60.
            walkingFrame += ((Math.Abs(velocity.X) + Math.Abs(velocity.Y)) * 0.75f) / 2;
            if (walkingFrame >= 60)
                walkingFrame = 0;

            // Object collision is resolved before zombie checks, so a slide along an obstacle can
            // still be cancelled by a nearby zombie.
            velocity = pushRoundObjects(gameObjects, velocity);

            // Any living zombie within 50 units of the intended position cancels the whole move,
            // not just the blocked axis.
            foreach (Zombie zombie in zombies)
            {
                if (zombie.health > 0 && Vector2.Distance(pos + velocity, zombie.pos) < 50)
                    velocity = new Vector2(0, 0);
            }

            pos += velocity;
            pos.X = MathHelper.Clamp(pos.X, 0, streetLength);
            pos.Y = MathHelper.Clamp(pos.Y, 320, 720);
        }

        /// <summary>
        /// Tries the full move first, then only the X part, then only the Y part, and returns the
        /// first one that hits no object. This lets the character slide along an obstacle; a vector
        /// of zero is returned when every option collides.
        /// </summary>
        Vector2 pushRoundObjects(List<GameObject> gameObjects, Vector2 velocity)
        {
            bool doNotCollide = true;
            foreach (GameObject gameObject in gameObjects)
            {
                if (gameObject.collide(pos + velocity))
                    doNotCollide = false;
            }
            if (doNotCollide)
                return velocity;

            doNotCollide = true;
            foreach (GameObject gameObject in gameObjects)
            {
                if (gameObject.collide(pos + new Vector2(velocity.X, 0)))
                    doNotCollide = false;
            }
            if (doNotCollide)
                return new Vector2(velocity.X, 0);

            doNotCollide = true;
            foreach (GameObject gameObject in gameObjects)
            {
                if (gameObject.collide(pos + new Vector2(0, velocity.Y)))
                    doNotCollide = false;
            }
            if (doNotCollide)
                return new Vector2(0, velocity.Y);
            return new Vector2(0, 0);
        }

        /// <summary>
        /// Shots are gated by a threshold T = 60 / shotsPerSecond; e.g. 2 shots per second gives T
        /// = 30. An empty weapon plays a click and sets the counter to 2. A shot spends shotsUsed
        /// ammo, alerts every zombie, collects living zombies ahead within range and within width
        /// vertically, and passes them to shoot.
        /// </summary>
        void updateShooting(PlayerStats playerStats, List<Zombie> zombies)
        {
            //reloading
            if (reloadingCounter < 60f / Stats.weapon[equipedWeapon].shotsPerSecond)
            {
                // Steps by 1, or 2 under hyperCombat. The reload sound plays only when the counter
                // lands exactly on T / 2, e.g. 15 for T = 30.
                reloadingCounter++;
                if (Achievements.hyperCombat)
                    reloadingCounter++;
                if (reloadingCounter == 60f / Stats.weapon[equipedWeapon].shotsPerSecond / 2f)
                    Sound.playSound(Stats.weapon[equipedWeapon].reloadSound);
            }
            // Re-tested after the increment, so the tick in which the counter reaches T can
            // already fire.
            if (reloadingCounter >= 60f / Stats.weapon[equipedWeapon].shotsPerSecond)
            {
                Random rand = new Random();
                if (playerStats.actionButtonPressed(GameAction.shoot, false))
                {
                    if (!facingRight)
                    {
                        if (getAmmo() < Stats.weapon[equipedWeapon].shotsUsed)
                        {
                            Sound.playSound("empty");
                            // Setting 2 instead of 0 forces a wait of T - 2 calls before retrying,
                            // without triggering the firing body frame or flare, which need values
                            // below 2.
                            reloadingCounter = 2;
                        }
                        else
                        {
                            //reduce ammo
                            modifyAmmo(-Stats.weapon[equipedWeapon].shotsUsed);
                            // play guns sound
                            gunshot(zombies);
                            Sound.playSound(Stats.weapon[equipedWeapon].Sound);
                            //damage zombie

                            List<Zombie> zombiesInRange = new List<Zombie>();
                            foreach (Zombie zombie in zombies)
                            {
                                // Targets must be strictly to the left, less than the weapon range
                                // away horizontally, and strictly within width above or below the
                                // character's Y.
                                if (zombie.health > 0 && zombie.pos.X < pos.X && pos.X - zombie.pos.X < Stats.weapon[equipedWeapon].range && zombie.pos.Y < pos.Y + Stats.weapon[equipedWeapon].width && zombie.pos.Y > pos.Y - Stats.weapon[equipedWeapon].width)
                                {
                                    zombiesInRange.Add(zombie);
                                }
                            }
                            shoot(zombiesInRange);
                            // Resetting to 0 starts the cooldown and, for two ticks, shows the
                            // firing frame and flare and triggers the shot rumble.
                            reloadingCounter = 0;
                        }
                    }
                    else
                    {
                        if (getAmmo() < Stats.weapon[equipedWeapon].shotsUsed)
                        {
                            Sound.playSound("empty");
                            reloadingCounter = 2;
                        }
                        else
                        {
                            //reduce ammo
                            modifyAmmo(-Stats.weapon[equipedWeapon].shotsUsed);
                            // play guns sound
                            gunshot(zombies);
                            Sound.playSound(Stats.weapon[equipedWeapon].Sound);
                            //damage zombie

                            List<Zombie> zombiesInRange = new List<Zombie>();
                            foreach (Zombie zombie in zombies)
                            {
                                // Mirror of the left-facing filter: zombies strictly to the right,
                                // within range horizontally and within width vertically.
                                if (zombie.health > 0 && zombie.pos.X > pos.X && zombie.pos.X - pos.X < Stats.weapon[equipedWeapon].range && zombie.pos.Y < pos.Y + Stats.weapon[equipedWeapon].width && zombie.pos.Y > pos.Y - Stats.weapon[equipedWeapon].width)
                                {
                                    zombiesInRange.Add(zombie);
                                }
                            }
                            shoot(zombiesInRange);
                            reloadingCounter = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scales the weapon's base damage by a random percentage band chosen by gunSkillLvl;
        /// Random.Next excludes its upper bound. Example: base 40 at level 3 draws 25 to 49; a draw
        /// of 30 gives 40 + 0.4 * 30 = 52. Levels outside 0 to 6 leave the base unchanged, and the
        /// result is truncated to int.
        /// </summary>
        int shootingDamage(Random random)
        {
            float temp = Stats.weapon[equipedWeapon].damage;
            float multiply = 0;
            switch(gunSkillLvl)
            {
                case 0: multiply = random.Next(-25, -5); break;
                case 1: multiply = random.Next(-20, 5); break;
                case 2: multiply = random.Next(0, 25); break;
                case 3: multiply = random.Next(25, 50); break;
                case 4: multiply = random.Next(50, 75); break;
                case 5: multiply = random.Next(70, 85); break;
                case 6: multiply = random.Next(80, 100); break;
            }
            temp += (temp / 100) * multiply;
            return (int)temp;
        }

        /// <summary>
        /// Applies one shot to the zombies in range, ordered by the comparer matching the facing,
        /// so the loop order decides who takes the undiminished damage. Each zombie passed reduces
        /// the damage to the weapon's penetration percentage, and the loop stops once it rounds
        /// below 1.
        /// </summary>
        void shoot(List<Zombie> zombies)
        {
            if (facingRight)
            {
                Zombie.ZombieLeftToRightComparer comparer = new Zombie.ZombieLeftToRightComparer();
                zombies.Sort(comparer);
            }
            else
            {
                Zombie.ZombieRightToLeftComparer comparer = new Zombie.ZombieRightToLeftComparer();
                zombies.Sort(comparer);
            }
            Random random = new Random();
            int damage = shootingDamage(random);
            // Crit chance is luckLvl out of 200, e.g. 1 in 200 at luck 1. A crit doubles the
            // damage for the whole shot and uses critDamageZombie for every target.
            bool crit = random.Next(0, 200) < luckLvl;
            //play luck sound and deal double the danage when luck crit
            if (crit)
            {
                Sound.playSound("luck");
                damage *= 2;
            }
            int zombieShotCount = 0;
            float dmg;
            foreach (Zombie zombie in zombies)
            {
                if (crit)
                {
                    if (zombie.critDamageZombie(damage, Stats.weapon[equipedWeapon].stunTime, facingRight, Stats.weapon[equipedWeapon].gib))
                    {
                        ZombiesKilled += 1;
                        zombieShotCount++;
                        updateWeaponkills();
                    }
                }
                else
                {
                    if (zombie.damageZombie(damage, Stats.weapon[equipedWeapon].stunTime, facingRight, Stats.weapon[equipedWeapon].gib))
                    {
                        ZombiesKilled += 1;
                        zombieShotCount++;
                        updateWeaponkills();
                        // Luck drops only follow non-crit kills. Ammo is offered when under 10
                        // rounds (luckLvl in 50), then health when under 30 HP (luckLvl in 49). If
                        // both succeed the health drop overwrites the ammo drop.
                        if (getAmmo() < 10 && random.Next(0, 50) < luckLvl)
                        {
                            Sound.playSound("luck");
                            zombie.droptype = Coin.coinType.ammo;
                        }
                        if (health < 30 && random.Next(0, 49) < luckLvl)
                        {
                            Sound.playSound("luck");
                            zombie.droptype = Coin.coinType.health;
                        }
                    }
                }

                // zombieShotCount counts kills by this one shot, so the achievement needs five
                // kills from a single trigger pull.
                if (zombieShotCount >= 5)
                    Achievements.SetAchievement("OneShotZombiesKill");
                dmg = 0;
                // Example with 50% penetration and 52 damage: 26, 13, 6, 3, 1, then 0.5 rounds to
                // 0. The loop breaks after the fire, shock or freeze effects are applied to the
                // current zombie.
                dmg = (int)((damage / 100f) * Stats.weapon[equipedWeapon].penetration);
                if (dmg < 1)
                    damage = 0;
                else
                    damage = (int)dmg;

                if (Stats.weapon[equipedWeapon].fire)
                    zombie.setOnfire(playerNo);
                if (Stats.weapon[equipedWeapon].shock)
                    zombie.shock(playerNo);
                if (Stats.weapon[equipedWeapon].frozen)
                    zombie.freeze(playerNo);
                if (damage == 0)
                    break;
            }
        }

        /// <summary>
        /// Melee strikes every zombie on the facing side within meleeRange in a single attack, then
        /// restarts the cooldown even if nothing was hit. Stun time is the weapon's melee value
        /// times meleeSkillLvl. While cooling down, the counter rises by 1, or 2 under hyperCombat.
        /// </summary>
        void updateMelee(PlayerStats playerStats, List<Zombie> zombies, List<GameObject> gameObjects)
        {
            int stunTime = Stats.weapon[equipedWeapon].meleeDamage * meleeSkillLvl;
            // From a reset to 0, the counter must pass 15, which takes 16 calls normally and 8
            // under hyperCombat, before the next attack.
            if (meleeCounter > 15)
            {
                Random rand = new Random();

                if (playerStats.actionButtonPressed(GameAction.melee, !Achievements.hyperCombat))
                {
                    if (!facingRight)
                    {
                        foreach (Zombie zombie in zombies)
                        {
                            // left
                            if (zombie.pos.X < pos.X && zombie.pos.X - pos.X < 1280 && Vector2.Distance(pos, zombie.pos) < meleeRange)
                            {
                                // Each zombie gets its own crit roll; a crit deals 10 per melee
                                // level, e.g. 30 at level 3, instead of the meleeDamage table
                                // value.
                                if (meleeCrit(zombies, rand))
                                {
                                    // damage zombie
                                    if (zombie.critDamageZombie(10 * meleeSkillLvl, stunTime, facingRight, Achievements.hyperCombat))
                                    {
                                        ZombiesKilled += 1;
                                        Statistics.incrementStat("MeleeKills");
                                        updateWeaponkills();
                                        Sound.playSound("luck");
                                    }
                                    playerStats.updateVibrate(.6f, 1);
                                }
                                else
                                {
                                    if (zombie.damageZombie(meleeDamage(), stunTime, facingRight, 15, zombies, pos, gameObjects, Achievements.hyperCombat))
                                    {
                                        ZombiesKilled += 1;
                                        Statistics.incrementStat("MeleeKills");
                                        updateWeaponkills();
                                        // Melee luck drops use slightly better odds than shooting:
                                        // luckLvl in 40 for ammo and luckLvl in 39 for health. As
                                        // with shooting, health overwrites ammo when both succeed.
                                        if (getAmmo() < 10 && rand.Next(0, 40) < luckLvl)
                                        {
                                            Sound.playSound("luck");
                                            zombie.droptype = Coin.coinType.ammo;
                                        }
                                        if (health < 30 && rand.Next(0, 39) < luckLvl)
                                        {
                                            Sound.playSound("luck");
                                            zombie.droptype = Coin.coinType.health;
                                        }
                                    }
                                    playerStats.updateVibrate(.6f, 1);
                                }
                                // The generator is re-seeded from its own output after every
                                // struck zombie, so crit and drop rolls differ between zombies in
                                // the same swing.
                                rand = new Random(rand.Next(0, 500000));
                            }
                        }
                        // The cooldown resets whenever the button is pressed, regardless of how
                        // many zombies were in reach.
                        meleeCounter = 0;
                    }
                    else
                    {
                        foreach (Zombie zombie in zombies)
                        {
                            // right
                            if (zombie.pos.X > pos.X && zombie.pos.X - pos.X < 1280 && Vector2.Distance(pos, zombie.pos) < meleeRange)
                            {
                                if (meleeCrit(zombies, rand))
                                {
                                    // damage zombie
                                    if (zombie.critDamageZombie(10 * meleeSkillLvl, stunTime, facingRight, Achievements.hyperCombat))
                                    {
                                        ZombiesKilled += 1;
                                        Statistics.incrementStat("MeleeKills");
                                        Sound.playSound("luck");
                                        updateWeaponkills();
                                    }
                                    playerStats.updateVibrate(.6f, 1);
                                }
                                else
                                {
                                    if (zombie.damageZombie(meleeDamage(), stunTime, facingRight, 15, zombies, pos, gameObjects, Achievements.hyperCombat))
                                    {
                                        Statistics.incrementStat("MeleeKills");
                                        ZombiesKilled += 1;
                                        updateWeaponkills();
                                        if (getAmmo() < 10 && rand.Next(0, 40) < luckLvl)
                                        {
                                            Sound.playSound("luck");
                                            zombie.droptype = Coin.coinType.ammo;
                                        }
                                        if (health < 30 && rand.Next(0, 39) < luckLvl)
                                        {
                                            Sound.playSound("luck");
                                            zombie.droptype = Coin.coinType.health;
                                        }
                                    }
                                    playerStats.updateVibrate(.6f, 1);
                                }
                                rand = new Random(rand.Next(0, 500000));
                            }
                        }
                        meleeCounter = 0;
                    }
                }
            }
            else
            {
                meleeCounter++;
                if (Achievements.hyperCombat)
                    meleeCounter++;
            }
        }

        /// <summary>
        /// Fixed melee damage per skill level: 5 at levels 0 and 1, then 8, 12, 16 and 25 for
        /// levels 2 to 5. Any other level falls back to 5.
        /// </summary>
        int meleeDamage()
        {
            switch (meleeSkillLvl)
            {
                case 0: return 5;
                case 1: return 5;
                case 2: return 8;
                case 3: return 12;
                case 4: return 16;
                case 5: return 25;
            }
            return 5;
        }

        /// <summary>
        /// Adds one kill to the equipped weapon's tally, creating the entry at 1 on its first kill.
        /// </summary>
        void updateWeaponkills()
        {
            int value = 0;
            if (weaponsKills.TryGetValue(equipedWeapon, out value))
                weaponsKills[equipedWeapon]++;
            else
                weaponsKills.Add(equipedWeapon, 1);
        }

        /// <summary>
        /// Adds one call to the equipped weapon's time tally, creating the entry at 1 the first
        /// time that weapon is seen.
        /// </summary>
        void updateWeaponTime()
        {
            int value = 0;
            if (weaponTime.TryGetValue(equipedWeapon, out value))
                weaponTime[equipedWeapon]++;
            else
                weaponTime.Add(equipedWeapon, 1);
        }

        /// <summary>
        /// Crit chance out of 99 (Next(0, 99) yields 0 to 98) is 3 * meleeSkillLvl - 2. When more
        /// than 5 zombies of any health are within 100 units, 2 * luckLvl is added. Example: level
        /// 2, luck 3, six zombies nearby gives 4 + 6 = 10 in 99.
        /// </summary>
        bool meleeCrit(List<Zombie> Zombies, Random random)
        {
            bool crit = false;

            int critChanceModifier = 1;
            critChanceModifier += meleeSkillLvl * 3;
            critChanceModifier -= 3;
            int numberOfAffectedZombies = 0;

            foreach (Zombie zombie in Zombies)
            {
                if (Vector2.Distance(pos, zombie.pos) < 100)
                {
                    numberOfAffectedZombies++;
                }
            }

            if (numberOfAffectedZombies > 5)
            {
                critChanceModifier += luckLvl * 2;
            }

            if (random.Next(0, 99) < critChanceModifier)
            {
                crit = true;
            }

            return crit;
        }

        /// <summary>
        /// Every zombie in the list, in range or not, is told the shot's distance and the weapon's
        /// volume and can react to it.
        /// </summary>
        void gunshot(List<Zombie> zombies)
        {
            foreach (Zombie zombie in zombies)
            {
                zombie.gunshot(Vector2.Distance(zombie.pos, pos), Stats.weapon[equipedWeapon].vol);
            }
        }

        /// <summary>
        /// Checks each milestone from 10 up to 3500 kills. A pop-up shows for every milestone
        /// crossed since the last update, so 98 to 101 shows only "100 kills".
        /// </summary>
        void killPopUps()
        {
            killPopUps(10);
            killPopUps(25);
            killPopUps(50);
            killPopUps(100);
            killPopUps(250);
            killPopUps(500);
            killPopUps(750);
            killPopUps(1000);
            killPopUps(1500);
            killPopUps(2000);
            killPopUps(2500);
            killPopUps(3000);
            killPopUps(3500);
        }

        void killPopUps(int killAmount)
        {
            // Both comparisons are needed so a milestone fires once, in the update where the count
            // crosses it, and not on every later call.
            if ((previouskills < killAmount) && (zombiesKilled >= killAmount))
                risingScore.Add(new RisingScore(killAmount + " kills", pos.X, pos.Y - 50, Color.White));
        }

        public void clearRising()
        {
            risingScore.Clear();
        }

        /// <summary>
        /// clearEmptyItems runs first, so zero-count entries, which sortAmmo can create, do not
        /// count as ammo. It returns true as soon as any ammo-type item remains.
        /// </summary>
        public bool hasAmmo()
        {
            clearEmptyItems();
            foreach (KeyValuePair<Item.Name, int> item in inventory)
            {
                if (Stats.item[item.Key].type == Item.Type.ammo)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each new kill adds to the combo and resets a 300-frame window; the combo drops to 0 when
        /// the window runs out. HighestCombo keeps the highest combo reached.
        /// </summary>
        public void updateCombo()
        {
            // previouskills is set at the start of update, so calling this after update in the
            // same tick sees every kill from that tick. Example: combo 3 plus 2 new kills gives 5
            // and restarts the countdown at 300.
            if (previouskills != zombiesKilled)
            {
                combo += (zombiesKilled - previouskills);
                comboCounter = 300;
                Statistics.setStat("HighestCombo", Math.Max(combo, Statistics.getStat("HighestCombo")));
            }

            if (comboCounter != 0)
                comboCounter--;
            else
                combo = 0;
        }

        /// <summary>
        /// Clamps the result to 0..maxHealth, but the pop-up shows the requested change, not the
        /// amount actually applied.
        /// </summary>
        public void modifyHealth(int healthChange)
        {
            health += healthChange;
            health = MathHelper.Clamp(health, 0, maxHealth);
            risingScore.Add(new RisingScore("+" + healthChange, pos.X, pos.Y - 50, Color.Green));
        }

        #region usableFunctions
        /// <summary>
        /// Advances equipedItem to the next usable item with a nonzero count, in dictionary order,
        /// wrapping after the last. If the current item is not in the list, the search leaves index
        /// at -1 and the increment picks the first. Example: items [A, B, C] with B equipped
        /// selects C.
        /// </summary>
        public void cycleItems()
        {
            List<Item.Name> usableItems = new List<Item.Name>();
            foreach (KeyValuePair<Item.Name, int> item in inventory)
            {
                if (item.Value != 0)
                {
                    if (Stats.item[item.Key].type == Item.Type.usable)
                        usableItems.Add(item.Key);
                }
            }
            if (usableItems.Count() == 0)
                return;
            else
            {
                int index = -1;
                int count = 0;
                foreach (Item.Name item in usableItems)
                {
                    if (item == equipedItem)
                    {
                        index = count;
                        break;
                    }
                    count++;
                }
                index++;
                if (index == usableItems.Count())
                    index = 0;
                equipedItem = usableItems[index];
                risingScore.Add(new RisingScore(Stats.item[equipedItem].cleanName, pos.X, pos.Y - 50, Color.White));
                Sound.playSound("equip");
            }
        }

        /// <summary>
        /// Steps the equipped weapon forward or back through owned weapons in dictionary order,
        /// wrapping at both ends. Example: [A, B, C] with A equipped and increment false selects C.
        /// The reload counter is set to 2 so the new weapon must cool down before firing.
        /// </summary>
        public void cycleWeapons(bool increment)
        {
            List<Item.Name> weapons = new List<Item.Name>();
            foreach (KeyValuePair<Item.Name, int> item in inventory)
            {
                if (item.Value != 0)
                {
                    if (Stats.item[item.Key].type == Item.Type.weapon)
                        weapons.Add(item.Key);
                }
            }
            if (weapons.Count() == 0)
                return;
            else
            {
                int index = -1;
                int count = 0;
                foreach (Item.Name weapon in weapons)
                {
                    if (weapon == equipedWeapon)
                    {
                        index = count;
                        break;
                    }
                    count++;
                }
                if (increment)
                    index++;
                else
                    index--;
                if (index == weapons.Count())
                    index = 0;
                if (index == -1)
                    index = weapons.Count() - 1;
                reloadingCounter = 2;
                equipedWeapon = weapons[index];
                risingScore.Add(new RisingScore(Stats.item[equipedWeapon].cleanName, pos.X, pos.Y - 50, Color.White));
                Sound.playSound("equip");
            }
        }

        /// <summary>
        /// Same forward-only cycling as cycleItems, over throwable items with a nonzero count,
        /// updating equipedGrenade and showing its name.
        /// </summary>
        public void cycleGrenades()
        {
            List<Item.Name> throwables = new List<Item.Name>();
            foreach (KeyValuePair<Item.Name, int> item in inventory)
            {
                if (item.Value != 0)
                {
                    if (Stats.item[item.Key].type == Item.Type.throwable)
                        throwables.Add(item.Key);
                }
            }
            if (throwables.Count() == 0)
                return;
            else
            {
                int index = -1;
                int count = 0;
                foreach (Item.Name grenade in throwables)
                {
                    if (grenade == equipedGrenade)
                    {
                        index = count;
                        break;
                    }
                    count++;
                }
                index++;
                if (index == throwables.Count())
                    index = 0;
                equipedGrenade = throwables[index];
                risingScore.Add(new RisingScore(Stats.item[equipedGrenade].cleanName, pos.X, pos.Y - 50, Color.White));
                Sound.playSound("equip");
            }
        }
        #endregion

        #region item usage related
        /// <summary>
        /// Succeeds with probability 2 * luckLvl percent, e.g. 6% at luck 3.
        /// </summary>
        public bool luckTest()
        {
            bool luck = false;
            Random rand = new Random();
            if (rand.Next(0, 100) < (luckLvl * 2))
            {
                luck = true;
            }
            return luck;
        }

        /// <summary>
        /// Count of the equipped usable item, or 0 when it has no inventory entry, e.g. after being
        /// set to none.
        /// </summary>
        public int getUsables()
        {
            int equipedItems = 0;
            if (inventory.TryGetValue(equipedItem, out equipedItems))
                return equipedItems;
            else
                return 0;
        }

        public int getGrenades()
        {
            int throwables = 0;
            if (inventory.TryGetValue(equipedGrenade, out throwables))
                return throwables;
            else
                return 0;
        }

        /// <summary>
        /// Returns the count of the equipped weapon's ammo type, leaving 0 when the inventory has
        /// no entry for it.
        /// </summary>
        public int getAmmo()
        {
            int ammoAmmount = 0;
            inventory.TryGetValue(Stats.weapon[equipedWeapon].ammoType, out ammoAmmount);
            return ammoAmmount;
        }

        /// <summary>
        /// Adds mod to the equipped weapon's ammo count, creating the entry if missing; shooting
        /// passes a negative value. Only gains produce a pop-up.
        /// </summary>
        public void modifyAmmo(int mod)
        {
            Item.Name ammoType;
            if (Stats.weapon[equipedWeapon].ammoType == Item.Name.shotgunShells)
                ammoType = Item.Name.shotgunShells;
            else
                ammoType = Stats.weapon[equipedWeapon].ammoType;

            int inInventory = 0;
            if (inventory.TryGetValue(ammoType, out inInventory))
            {
                inventory[ammoType] += mod;
            }
            else
                inventory.Add(ammoType, mod);

            if (mod > 0)
                risingScore.Add(new RisingScore("+" + mod + " ammo", pos.X, pos.Y - 50, Color.White));
        }

        /// <summary>
        /// Unpacks boxed ammo into loose units and cash items into money, then deletes the box
        /// keys. Example: 2 boxOf12Shells plus 1 boxOf24Shells add 48 shotgunShells; one mediumCash
        /// adds 250 money. Each loose ammo key is written even when 0 is added, leaving zero
        /// entries for clearEmptyItems to remove.
        /// </summary>
        public void sortAmmo()
        {
            int temp;
            List<Item.Name> itemsToRemove = new List<Item.Name>();
            int shells = 0, biogen = 0, gas = 0, nineMM = 0, fivemm = 0, fiftycalibre = 0, energyUnits = 0, arrows = 0, liquidNitrogenTank = 0;

            foreach (KeyValuePair<Item.Name, int> item in inventory)
            {
                if (isBoxedAmmo(item.Key))
                {
                    switch (item.Key)
                    {
                        case Item.Name.boxOf12Shells:
                            shells += 12 * item.Value;
                            break;
                        case Item.Name.boxOf18Shells:
                            shells += 18 * item.Value;
                            break;
                        case Item.Name.boxOf24Shells:
                            shells += 24 * item.Value;
                            break;
                        case Item.Name.boxOf100ninemm:
                            nineMM += 100 * item.Value;
                            break;
                        case Item.Name.boxOf200ninemm:
                            nineMM += 200 * item.Value;
                            break;
                        case Item.Name.boxOf400ninemm:
                            nineMM += 400 * item.Value;
                            break;
                        case Item.Name.smallGas:
                            gas += 500 * item.Value;
                            break;
                        case Item.Name.boxOf10fivemm:
                            fivemm += 10 * item.Value;
                            break;
                        case Item.Name.boxOf20fivemm:
                            fivemm += 20 * item.Value;
                            break;
                        case Item.Name.boxOf30fivemm:
                            fivemm += 30 * item.Value;
                            break;
                        case Item.Name.smallCash:
                            money += item.Value * 100;
                            break;
                        case Item.Name.mediumCash:
                            money += item.Value * 250;
                            break;
                        case Item.Name.bigCash:
                            money += item.Value * 500;
                            break;
                        case Item.Name.boxOf50caliber:
                            // Each boxOf50caliber unpacks to 10 rounds of fiftyCaliber.
                            fiftycalibre += 10 * item.Value;
                            break;
                        case Item.Name.energycell:
                            energyUnits += 500 * item.Value;
                            break;
                        case Item.Name.packOfArrows:
                            arrows += 20 * item.Value;
                            break;
                        case Item.Name.liquidNitrogenTank:
                            liquidNitrogenTank += 500 * item.Value;
                            break;
                    }
                    // Keys are gathered and removed after the loop because the dictionary cannot
                    // change while it is being enumerated.
                    itemsToRemove.Add(item.Key);
                }
            }

            if (inventory.TryGetValue(Item.Name.shotgunShells, out temp))
                inventory[Item.Name.shotgunShells] += shells;
            else
                inventory.Add(Item.Name.shotgunShells, shells);

            if (inventory.TryGetValue(Item.Name.gas, out temp))
                inventory[Item.Name.gas] += gas;
            else
                inventory.Add(Item.Name.gas, gas);

            if (inventory.TryGetValue(Item.Name.nineMM, out temp))
                inventory[Item.Name.nineMM] += nineMM;
            else
                inventory.Add(Item.Name.nineMM, nineMM);

            if (inventory.TryGetValue(Item.Name.fivemm, out temp))
                inventory[Item.Name.fivemm] += fivemm;
            else
                inventory.Add(Item.Name.fivemm, fivemm);

            if (inventory.TryGetValue(Item.Name.fiftyCaliber, out temp))
                inventory[Item.Name.fiftyCaliber] += fiftycalibre;
            else
                inventory.Add(Item.Name.fiftyCaliber, fiftycalibre);

            if (inventory.TryGetValue(Item.Name.energyUnits, out temp))
                inventory[Item.Name.energyUnits] += energyUnits;
            else
                inventory.Add(Item.Name.energyUnits, energyUnits);

            if (inventory.TryGetValue(Item.Name.arrows, out temp))
                inventory[Item.Name.arrows] += arrows;
            else
                inventory.Add(Item.Name.arrows, arrows);

            if (inventory.TryGetValue(Item.Name.liquidNitrogen, out temp))
                inventory[Item.Name.liquidNitrogen] += liquidNitrogenTank;
            else
                inventory.Add(Item.Name.liquidNitrogen, liquidNitrogenTank);

            foreach (Item.Name item in itemsToRemove)
                inventory.Remove(item);
        }

        /// <summary>
        /// True for exactly the names that sortAmmo's switch converts; adding a new boxed type
        /// requires updating both.
        /// </summary>
        bool isBoxedAmmo(Item.Name type)
        {
            if (type == Item.Name.boxOf12Shells || type == Item.Name.boxOf18Shells || type == Item.Name.boxOf24Shells ||
                type == Item.Name.boxOf100ninemm || type == Item.Name.boxOf200ninemm || type == Item.Name.boxOf400ninemm ||
                type == Item.Name.boxOf10fivemm || type == Item.Name.boxOf20fivemm || type == Item.Name.boxOf30fivemm ||
                type == Item.Name.smallCash || type == Item.Name.mediumCash || type == Item.Name.bigCash || type == Item.Name.boxOf50caliber || type == Item.Name.smallGas || type == Item.Name.liquidNitrogenTank || type == Item.Name.packOfArrows || type == Item.Name.energycell)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region character functions
        /// <summary>
        /// Derives maxHealth as 100 per health level and speed as 3.5 + 0.5 per speed level, e.g.
        /// level 3 gives 5.0. Level 0 is special-cased to 3.875. Health is clamped down if the new
        /// maximum is lower.
        /// </summary>
        public void upgradeUpdate()
        {
            maxHealth = healthLvl * 100;
            health = MathHelper.Clamp(health, 0, maxHealth);
            if (speedLvl == 0)
                speed = 3.875f;
            else
                speed = 3.5f + speedLvl * 0.5f;
        }

        /// <summary>
        /// Plays the heal sound and shows the requested amount, then clamps the new health to
        /// maxHealth. A med kit at 180 of 200 HP therefore shows +50 but restores 20.
        /// </summary>
        public void addHealth(int healthToAdd)
        {
            Sound.playSound("heal");
            risingScore.Add(new RisingScore("+" + healthToAdd.ToString(), pos.X, pos.Y - 50, new Color(133, 255, 28)));
            health = MathHelper.Clamp(health += healthToAdd, 0, maxHealth);
        }

        /// <summary>
        /// Painkillers halve damage with integer division, e.g. 7 becomes 3. Health is not clamped
        /// here and can go negative; update handles death on the next call. Setting hurt triggers a
        /// rumble and resetting hurtCounter shows the hurt face.
        /// </summary>
        public void takeDamage(int damage)
        {
            if (painkillerCounter != 0)
                damage = damage / 2;
            risingScore.Add(new RisingScore(damage.ToString(), pos.X, pos.Y - 50, Color.Red));
            health -= damage;
            hurtCounter = 0;
            hurt = true;
        }

        public void receveMoney(int moneyReceved)
        {
            money += moneyReceved;
            risingScore.Add(new RisingScore("+$" + moneyReceved.ToString(), pos.X, pos.Y - 50, Color.White));
        }
        #endregion

        #region inventory related

        /// <summary>
        /// Deletes every entry with a count below 1, setting any equipped slot that pointed at a
        /// deleted item to Item.Name.none. Removal happens after enumeration so the dictionary is
        /// not changed mid-loop.
        /// </summary>
        public void clearEmptyItems()
        {
            List<Item.Name> itemsToRemove = new List<Item.Name>();
            foreach (KeyValuePair<Item.Name, int> item in inventory)
            {
                if (item.Value < 1)
                {
                    itemsToRemove.Add(item.Key);
                    if (equipedWeapon == item.Key)
                        equipedWeapon = Item.Name.none;
                    if (equipedItem == item.Key)
                        equipedItem = Item.Name.none;
                    if (equipedGrenade == item.Key)
                        equipedGrenade = Item.Name.none;
                }
            }
            foreach (Item.Name item in itemsToRemove)
                inventory.Remove(item);
        }

        /// <summary>
        /// Carrying limit per load level: 60, 100, 150, 200 and 250 for levels 0 to 4. Any other
        /// level returns 0.
        /// </summary>
        public int maxWeight()
        {
            int maxweight = 0;
            switch (loadLvl)
            {
                case 0: maxweight = 60; break;
                case 1: maxweight = 100; break;
                case 2: maxweight = 150; break;
                case 3: maxweight = 200; break;
                case 4: maxweight = 250; break;
            }
            return maxweight;
        }

        /// <summary>
        /// Sum of each item's Stats weight times its count; zero-count entries add nothing.
        /// </summary>
        public int inventoryWeight()
        {
            int totalWeight = 0;
            foreach (KeyValuePair<Item.Name, int> item in inventory)
            {
                totalWeight += Stats.item[item.Key].weight * item.Value;
            }
            return totalWeight;
        }

        /// <summary>
        /// Moves one unit of an item to the other player's floor dictionary (index 1 for player 0,
        /// else 0); that player sees it in their found list. The last copy of the equipped weapon
        /// cannot be dropped. When the count hits 0, empties are cleared and the list rebuilt.
        /// </summary>
        public void discardItem(Item.Name item, Dictionary<Item.Name, int>[] floors, int playerNo)
        {
            if (equipedWeapon == item && inventory[item] == 1)
                return;
            int temp = 0;
            if (inventory.TryGetValue(item, out temp))
            {
                if (temp != 0)
                {
                    inventory[item] -= 1;
                    Sound.playSound("discard");
                }
                if (inventory[item] < 1)
                {
                    inventoryView = InventoryView.items;
                    clearEmptyItems();
                    filterInventory(inentoryType);
                }
                int playerToAdd = 0;
                if (playerNo == 0)
                    playerToAdd = 1;
                else
                    playerToAdd = 0;
                if (floors[playerToAdd].TryGetValue(item, out temp))
                    floors[playerToAdd][item] += 1;
                else
                    floors[playerToAdd].Add(item, 1);
            }
        }

        /// <summary>
        /// Drops a whole stack to the other player's floor, with the same equipped-weapon guard as
        /// discardItem. The original count temp is what gets added to the floor, e.g. 40 shells in
        /// the inventory become 40 on the floor.
        /// </summary>
        public void discardAllItem(Item.Name item, Dictionary<Item.Name, int>[] floors, int playerNo)
        {
            if (equipedWeapon == item && inventory[item] == 1)
                return;
            int temp = 0;
            if (inventory.TryGetValue(item, out temp))
            {
                if (temp != 0)
                {
                    inventory[item] = 0;
                    Sound.playSound("discard");
                    inventoryView = InventoryView.items;
                    clearEmptyItems();
                    filterInventory(inentoryType);
                }
                int playerToAdd = 0;
                if (playerNo == 0)
                    playerToAdd = 1;
                else
                    playerToAdd = 0;
                int onFloor;
                if (floors[playerToAdd].TryGetValue(item, out onFloor))
                    floors[playerToAdd][item] += temp;
                else
                    floors[playerToAdd].Add(item, temp);
            }
        }

        /// <summary>
        /// Puts the item into the slot matching its Stats type; other types are ignored.
        /// </summary>
        public void equipItem(Item.Name item)
        {
            switch (Stats.item[item].type)
            {
                case Item.Type.throwable: equipedGrenade = item; break;
                case Item.Type.weapon: equipedWeapon = item; break;
                case Item.Type.usable: equipedItem = item; break;
            }
        }

        public void useItem(List<Zombie> zombies)
        {
            useItem(equipedItem, zombies);
        }

        /// <summary>
        /// Consumes one unit, then applies its effect. Med kits are handed back when health is
        /// already full, and the radio and ink ribbon are handed back because they only set a flag.
        /// Timed effects add to their counters, e.g. oozeJar adds 1200 update calls and painkillers
        /// 600, so repeated use stacks.
        /// </summary>
        public void useItem(Item.Name item, List<Zombie> zombies)
        {
            int usableItems = 0;
            inventory.TryGetValue(item, out usableItems);
            if (usableItems != 0)
            {
                inventory[item]--;
                switch (item)
                {
                    case Item.Name.smallMedKit:
                        if (health != maxHealth)
                            addHealth(50);
                        else
                            inventory[item]++;
                        break;
                    case Item.Name.mediumMedKit:
                        if (health != maxHealth)
                            addHealth(100);
                        else
                            inventory[item]++;
                        break;
                    case Item.Name.largeMedkit:
                        if (health != maxHealth)
                            addHealth(200);
                        else
                            inventory[item]++;
                        break;
                    case Item.Name.oozeJar:
                        foreach (Zombie zombie in zombies)
                            zombie.makeUnaware();
                        risingScore.Add(new RisingScore("Oozed!", pos.X, pos.Y - 50, Color.LimeGreen));
                        oozeTimer += 20 * 60;
                        Sound.playSound("PowerUp");
                        break;
                    case Item.Name.oozeVile:
                        foreach (Zombie zombie in zombies)
                            zombie.makeUnaware();
                        risingScore.Add(new RisingScore("Oozed!", pos.X, pos.Y - 50, Color.LimeGreen));
                        oozeTimer += 10 * 60;
                        Sound.playSound("PowerUp");
                        break;
                    case Item.Name.fireworks:
                        fireworksPos = pos;
                        fireworkCounter += 21 * 30;
                        break;
                    case Item.Name.painkillers:
                        painkillerCounter += 10 * 60;
                        Sound.playSound("PowerUp");
                        break;
                    case Item.Name.adrenilin:
                        adrenilineCounter += 10 * 60;
                        Sound.playSound("PowerUp");
                        break;
                    case Item.Name.usRadio:
                        inventory[item]++;
                        usingRadio = true;
                        inventoryView = InventoryView.main;
                        itemSelected = 0;
                        Sound.playSound("solRadio");
                        break;
                    case Item.Name.inkRibbon:
                        inventory[item]++;
                        usingInkRibbon = true;
                        break;
                }
                // Runs after every use so a consumed last unit is removed and its equipped slot
                // cleared.
                clearEmptyItems();
            }
        }

        /// <summary>
        /// Same as the overload taking a zombie list, except that it has no cases for the ooze
        /// items, which need the zombies.
        /// </summary>
        public void useItem(Item.Name item)
        {
            int usableItems = 0;
            inventory.TryGetValue(item, out usableItems);
            if (usableItems != 0)
            {
                inventory[item]--;
                switch (item)
                {
                    case Item.Name.smallMedKit:
                        if (health != maxHealth)
                            addHealth(50);
                        else
                            inventory[item]++;
                        break;
                    case Item.Name.mediumMedKit:
                        if (health != maxHealth)
                            addHealth(100);
                        else
                            inventory[item]++;
                        break;
                    case Item.Name.largeMedkit:
                        if (health != maxHealth)
                            addHealth(200);
                        else
                            inventory[item]++;
                        break;
                    case Item.Name.fireworks:
                        fireworksPos = pos;
                        fireworkCounter += 21 * 30;
                        break;
                    case Item.Name.painkillers:
                        painkillerCounter += 10 * 60;
                        Sound.playSound("PowerUp");
                        break;
                    case Item.Name.adrenilin:
                        adrenilineCounter += 10 * 60;
                        Sound.playSound("PowerUp");
                        break;
                    case Item.Name.usRadio:
                        inventory[item]++;
                        usingRadio = true;
                        inventoryView = InventoryView.main;
                        itemSelected = 0;
                        Sound.playSound("solRadio");
                        break;
                    case Item.Name.inkRibbon:
                        inventory[item]++;
                        usingInkRibbon = true;
                        break;
                }
                clearEmptyItems();
            }
        }
        #endregion

        public void addRisingMessage(string text, Color color)
        {
            risingScore.Add(new RisingScore(text, pos.X, pos.Y - 50, color));
        }

        /// <summary>
        /// Draws the character at rest for menus. It resets hurtCounter, velocity and facing, which
        /// also changes the live state. The (75, 150) offset is the sprite origin (15, 30) times
        /// scale 5, so drawPos acts as the sprite's top-left corner.
        /// </summary>
        public void drawStill(Vector2 drawPos, Color color)
        {
            hurtCounter = 10;
            velocity = new Vector2(0, 0);
            facingRight = true;
            drawLegs(drawPos + new Vector2(75, 150), color);
            drawBody(drawPos + new Vector2(75, 150), color);
            drawhead(drawPos + new Vector2(75, 150), color);
        }

        #region drawing methods
        /// <summary>
        /// Converts world position to screen by subtracting the camera X. Legs, flare, body and
        /// head are drawn in that order, so later layers cover earlier ones; dead characters draw
        /// nothing, not even pop-ups.
        /// </summary>
        public void draw(int cameraPos)
        {
            if (alive)
            {
                Vector2 playerCoord = new Vector2(cameraPos, 0);
                Vector2 drawPos = new Vector2((int)pos.X, (int)pos.Y) - playerCoord;
                foreach (RisingScore score in risingScore)
                {
                    score.draw(cameraPos);
                }
                drawLegs(drawPos, Color.White);
                drawFlare(drawPos);
                drawBody(drawPos, Color.White);
                drawhead(drawPos, Color.White);
            }
        }

        /// <summary>
        /// Draws a muzzle flash for the two ticks after a shot (reloadingCounter 0 or 1). It is
        /// raised 5 pixels on bobbing frames so it moves with the body.
        /// </summary>
        void drawFlare(Vector2 drawPos)
        {
            Vector2 offsetShot = new Vector2(0, -5);
            if ((int)((walkingFrame / 15) % 2) == 1 || velocity == new Vector2(0, 0))
                offsetShot = new Vector2(0, 0);
            if (reloadingCounter < 2)
            {
                Random rand = new Random();
                // Facing right, the flash is randomly flipped vertically. Facing left, it is
                // either mirrored horizontally or rotated by pi, which mirrors it and turns it
                // upside down, so the flicker varies between frames.
                if (facingRight)
                    Sprite.batch.Draw(Sprite.shot[Stats.weapon[equipedWeapon].blastSprite], drawPos + offsetShot, null, Color.White, 0, new Vector2(0, 30), 5, (rand.Next(0, 2) == 0 ? SpriteEffects.None : SpriteEffects.FlipVertically), 0);
                else if (rand.Next(0, 2) == 0)
                    Sprite.batch.Draw(Sprite.shot[Stats.weapon[equipedWeapon].blastSprite], drawPos + offsetShot, null, Color.White, 0, new Vector2(Sprite.shot[Stats.weapon[equipedWeapon].blastSprite].Width, 30), 5, SpriteEffects.FlipHorizontally, 0);
                else
                    Sprite.batch.Draw(Sprite.shot[Stats.weapon[equipedWeapon].blastSprite], drawPos + offsetShot, null, Color.White, (float)Math.PI, new Vector2(0, Sprite.shot[Stats.weapon[equipedWeapon].blastSprite].Height - 30), 5, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// Picks the hurt face (source column 60) while hurtCounter is below 10, and otherwise at
        /// random with a 1 in (480 + playerNo) chance per draw. The head follows the same bob as
        /// the body by moving its origin one source pixel.
        /// </summary>
        void drawhead(Vector2 drawPos, Color color)
        {
            bool isHurt = false;
            if (hurtCounter != 10)
                isHurt = true;
            else
            {
                Random rand = new Random();
                if (rand.Next(0, 480 + playerNo) == 0)
                    isHurt = true;
            }
            if (Achievements.BigHead)
            {
                // BigHead draws the head at scale 10 instead of 5, shifted 5 pixels towards the
                // back of the character.
                if ((int)((walkingFrame / 15) % 2) == 1 || velocity == new Vector2(0, 0))
                    Sprite.batch.Draw(Sprite.character[spriteNo], drawPos + new Vector2((facingRight ? -5 : 5), 0), new Rectangle(isHurt ? 60 : 0, 0, 30, 30), color, 0, new Vector2(15, 23), 10, (facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally), 0);
                else
                    Sprite.batch.Draw(Sprite.character[spriteNo], drawPos + new Vector2((facingRight ? -5 : 5), 0), new Rectangle(isHurt ? 60 : 0, 0, 30, 30), color, 0, new Vector2(15, 23.5f), 10, (facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally), 0);
            }
            else
            {
                if ((int)((walkingFrame / 15) % 2) == 1 || velocity == new Vector2(0, 0))
                    Sprite.batch.Draw(Sprite.character[spriteNo], drawPos, new Rectangle(isHurt ? 60 : 0, 0, 30, 30), color, 0, new Vector2(15, 30), 5, (facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally), 0);
                else
                    Sprite.batch.Draw(Sprite.character[spriteNo], drawPos, new Rectangle(isHurt ? 60 : 0, 0, 30, 30), color, 0, new Vector2(15, 31), 5, (facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally), 0);
            }
        }
        private void drawLegs(Vector2 drawPos, Color color)
        {
            if (velocity != new Vector2(0, 0))
            {
                // Moving legs take their frame column from walkingFrame / 15 * 30, e.g. 37 gives
                // column 60. Row 90 is used when moving opposite to the facing and row 30
                // otherwise. Standing uses the single frame at (0, 60).
                if ((facingRight && velocity.X < 0) || (!facingRight && velocity.X > 0))
                    Sprite.batch.Draw(Sprite.character[spriteNo], drawPos, new Rectangle((int)walkingFrame / 15 * 30, 90, 30, 30), color, 0, new Vector2(15, 30), 5, (facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally), 0);
                else
                    Sprite.batch.Draw(Sprite.character[spriteNo], drawPos, new Rectangle((int)walkingFrame / 15 * 30, 30, 30, 30), color, 0, new Vector2(15, 30), 5, (facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally), 0);
            }
            else
                Sprite.batch.Draw(Sprite.character[spriteNo], drawPos, new Rectangle(0, 60, 30, 30), color, 0, new Vector2(15, 30), 5, (facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally), 0);
        }

        /// <summary>
        /// Chooses one body frame from the weapon's sprite row by priority: grenade throw, then
        /// melee swing, then the firing frame, then the mid-reload frame, else idle. The origin
        /// shifts one source pixel on bobbing frames.
        /// </summary>
        private void drawBody(Vector2 drawPos, Color color)
        {
            int verticalOffsetByWalking = -1;
            if ((int)((walkingFrame / 15) % 2) == 1 || velocity == new Vector2(0, 0))
                verticalOffsetByWalking = 0;
            // The throw uses column 150 for its first 7 counts and column 120 for the rest.
            if (grenadeCounter < 15)
            {
                if (grenadeCounter < 7)
                    Sprite.batch.Draw(Sprite.character[spriteNo], drawPos, new Rectangle(150, Stats.weapon[equipedWeapon].gunSprite, 30, 30), color, 0, new Vector2(15, 30 - verticalOffsetByWalking), 5, (facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally), 0);
                else
                    Sprite.batch.Draw(Sprite.character[spriteNo], drawPos, new Rectangle(120, Stats.weapon[equipedWeapon].gunSprite, 30, 30), color, 0, new Vector2(15, 30 - verticalOffsetByWalking), 5, (facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally), 0);
            }
            else if (meleeCounter < 15)
                Sprite.batch.Draw(Sprite.character[spriteNo], drawPos, new Rectangle(30, Stats.weapon[equipedWeapon].gunSprite, 60, 30), color, 0, new Vector2((facingRight ? 15 : 45), 30 - verticalOffsetByWalking), 5, (facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally), 0);
            else if (reloadingCounter == 0 || reloadingCounter == 1)
                Sprite.batch.Draw(Sprite.character[spriteNo], drawPos, new Rectangle(180, Stats.weapon[equipedWeapon].gunSprite, 30, 30), color, 0, new Vector2(15, 30 - verticalOffsetByWalking), 5, (facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally), 0);
            else if (reloadingCounter <= (60f / Stats.weapon[equipedWeapon].shotsPerSecond) * 0.75f && reloadingCounter >= (60f / Stats.weapon[equipedWeapon].shotsPerSecond) * 0.5f)
                Sprite.batch.Draw(Sprite.character[spriteNo], drawPos, new Rectangle(90, Stats.weapon[equipedWeapon].gunSprite, 30, 30), color, 0, new Vector2(15, 30 - verticalOffsetByWalking), 5, (facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally), 0);
            else
                Sprite.batch.Draw(Sprite.character[spriteNo], drawPos, new Rectangle(0, Stats.weapon[equipedWeapon].gunSprite, 30, 30), color, 0, new Vector2(15, 30 - verticalOffsetByWalking), 5, (facingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally), 0); 
        }

        /// <summary>
        /// Returns all four action counters to their resting values, ending any hurt, throw, firing
        /// or swing frames and making shooting and melee immediately ready.
        /// </summary>
        public void clearCounters()
        {
            hurtCounter = 10;
            grenadeCounter = 15;
            reloadingCounter = 60;
            meleeCounter = 15;
        }

        /// <summary>
        /// Draws the full-screen status box. The second line is labelled by gamemode (0, 1 or 2);
        /// any other mode leaves it unlabelled. One particular long street name is replaced with a
        /// shorter label.
        /// </summary>
        public void drawBigStatus(string time, string streetName, string streetsLeft, int gamemode)
        {
            Sprite.drawMsgbox(new Rectangle(128, 72, 507, 360));
            Sprite.drawText(new Vector2(150, 124), "Time: ", 3f);
            switch (gamemode)
            {
                case 0:
                    Sprite.drawText(new Vector2(150, 164), "Streets left:", 3f);
                    break;
                case 1:
                    Sprite.drawText(new Vector2(150, 164), "Streets to target:", 3f);
                    break;
                case 2:
                    Sprite.drawText(new Vector2(150, 164), "Wave:", 3f);
                    break;
            }
            Sprite.drawText(new Vector2(150, 204), "zombies killed: ", 3f);

            if (streetName != "Fidler Green Power Station")
                Sprite.drawText(new Vector2(384, 84), streetName, 3f, Color.White, Justification.centered);
            else
                Sprite.drawText(new Vector2(384, 84), "Fidler Green", 3f, Color.White, Justification.centered);
            Sprite.drawText(new Vector2(620, 124), time, 3f, Color.White, Justification.right);
            Sprite.drawText(new Vector2(620, 164), streetsLeft, 3f, Color.Red, Justification.right);
            Sprite.drawText(new Vector2(620, 204), zombiesKilled.ToString(), 3f, Color.White, Justification.right);
        }

        /// <summary>
        /// Compact box showing money, health, ammo for the equipped weapon and load. The load turns
        /// red when the carried weight exceeds the limit.
        /// </summary>
        public void drawMiniStatus(Vector2 pos)
        {
            int x = (int)pos.X;
            int y = (int)pos.Y;
            Sprite.drawMsgbox(new Rectangle(x, y, 507, 200));
            Sprite.drawText(new Vector2(22 + x, 12 + y), "Money:", 3f);
            Sprite.drawText(new Vector2(22 + x, 52 + y), "HP:", 3f);
            Sprite.drawText(new Vector2(22 + x, 92 + y), "ammo:", 3f);
            Sprite.drawText(new Vector2(22 + x, 132 + y), "load:", 3f);

            Sprite.drawText(new Vector2(492 + x, 12 + y), "$" + money, 3f, Color.White, Justification.right);
            Sprite.drawText(new Vector2(492 + x, 52 + y), health + "/" + maxHealth, 3f, Color.White, Justification.right);
            Sprite.drawText(new Vector2(492 + x, 95 + y), getAmmo().ToString(), 3f, Color.White, Justification.right);
            Sprite.drawText(new Vector2(492 + x, 132 + y), inventoryWeight() + "/" + maxWeight(), 3f, inventoryWeight() > maxWeight() ? Color.Red : Color.White, Justification.right);

        }

        /// <summary>
        /// Smallest status box, showing only money and load, with load in red when over the limit.
        /// </summary>
        public void drawMiniMiniStatus(Vector2 pos)
        {
            Sprite.drawMsgbox(new Rectangle((int)pos.X, (int)pos.Y, 507, 100));
            Sprite.drawText(new Vector2((int)pos.X + 20, (int)pos.Y + 10), "Money:", 3f);
            Sprite.drawText(new Vector2((int)pos.X + 20, (int)pos.Y + 60), "load:", 3f);
            Sprite.drawText(new Vector2((int)pos.X + 500, (int)pos.Y + 10), "$" + money, 3f, Color.White, Justification.right);
            Sprite.drawText(new Vector2((int)pos.X + 500, (int)pos.Y + 60), inventoryWeight() + "/" + maxWeight(), 3f, inventoryWeight() > maxWeight() ? Color.Red : Color.White, Justification.right);
        }

        /// <summary>
        /// Draws the inventory panel at x = pos. Player 0 highlights in green and the other player
        /// in red. Submenus slide in from the nearer screen edge by 600 - 40 * menuCounter pixels,
        /// e.g. -600 at menuCounter 0 when pos is under 640, reaching 0 at 15.
        /// </summary>
        public void drawInventory(int pos, string time, string streetName, string streetsLeft, int playerNo, Dictionary<Item.Name, int> floor, int gamemode, PlayerStats playerStats)
        {
            Color color;
            if (playerNo == 0)
                color = Color.Green;
            else
                color = Color.Red;
            int offset = 0;

            if (pos < 640)
                offset = -(600 - menuCounter * 40);
            else
                offset = (600 - menuCounter * 40);

            Sprite.drawMsgbox(new Rectangle(pos, 72, 507, 576));
            if (inventoryView == InventoryView.floor || inventoryView == InventoryView.detailedFloor)
            {
                // In floor views itemList is rebuilt here from the floor dictionary on every draw,
                // and updateInventory's take methods index this same list. A floor change shows up
                // in the list only after the next draw.
                itemList = new List<Item.Name>();
                foreach (KeyValuePair<Item.Name, int> item in floor)
                    itemList.Add(item.Key);
                InGameMenu.Drawlist(new Vector2(pos, 72), itemList, this, playerStats, itemSelected, !(playerStats.padNo == PlayerStats.playerPads.keyboard && !playerStats.mouseDisabled), floor, MenuType.found, playerNo, true);
                // The header names the other player, since discardItem puts dropped items on the
                // opposite player's floor.
                Sprite.drawText(new Vector2(250 + pos, 50), "Player " + (playerNo == 0 ? 2 : 1) + " has discarded", 3f, Color.White, Justification.centered);
                if (inventoryView == InventoryView.detailedFloor)
                    InGameMenu.DrawDetailed(new Vector2(7 + offset + pos, 200), this, playerStats, itemList[itemSelected], Stats.item[itemList[itemSelected]].sellPrice, floor[itemList[itemSelected]], MenuType.found);
                if (playerStats.padNo == PlayerStats.playerPads.keyboard && !playerStats.mouseDisabled)
                {
                    playerStats.drawbutton(GameAction.back, new Vector2(340 + pos, 645), 2, new Vector2(0, 0), Color.White);
                    Sprite.drawText(new Vector2(400 + pos, 652), "Back", 3f);
                }
            }
            else
            {

                int verticalPosition = 150;
                // The highlight bar sits at 140 + 72 * itemSelected, lining up with the row labels
                // drawn from 150 in steps of 72.
                if (inventoryView == InventoryView.main)
                    Sprite.drawMsgbox(new Rectangle(11 + pos, 12 + 128 + itemSelected * 72, 490, 80), color);

                Sprite.drawText(new Vector2(256 + pos, 75), "Inventory", 3f, Color.White, Justification.centered);

                Sprite.drawText(new Vector2(21 + pos, verticalPosition), "Weapons", 3f);
                Sprite.drawText(new Vector2(21 + pos, verticalPosition += 72), "Throwable Weapons", 3f);
                Sprite.drawText(new Vector2(21 + pos, verticalPosition += 72), "Items", 3f);
                Sprite.drawText(new Vector2(21 + pos, verticalPosition += 72), "Ammo", 3f);
                Sprite.drawText(new Vector2(21 + pos, verticalPosition += 72), "Valuables", 3f);
                Sprite.drawText(new Vector2(21 + pos, verticalPosition += 72), "Status", 3f);

                switch (inventoryView)
                {
                    // The status page is drawn over the main list and shows the run summary,
                    // money, health and load, followed by all seven upgrade levels.
                    case InventoryView.status:
                        Sprite.drawMsgbox(new Rectangle(9 + pos, 79, 510, 575));

                        Sprite.drawText(new Vector2(31 + pos, 123), "Time: ", 3f);
                        switch (gamemode)
                        {
                            case 0:
                                Sprite.drawText(new Vector2(31 + pos, 163), "Streets left:", 3f);
                                break;
                            case 1:
                                Sprite.drawText(new Vector2(31 + pos, 163), "Streets to target:", 3f);
                                break;
                            case 2:
                                Sprite.drawText(new Vector2(31 + pos, 163), "Wave:", 3f);
                                break;
                        }
                        Sprite.drawText(new Vector2(31 + pos, 203), "zombies killed: ", 3f);
                        Sprite.drawText(new Vector2(265 + pos, 83), streetName, 3f, Color.White, Justification.centered);

                        Sprite.drawText(new Vector2(501 + pos, 123), time, 3f, Color.White, Justification.right);
                        Sprite.drawText(new Vector2(501 + pos, 163), streetsLeft, 3f, Color.Red, Justification.right);
                        Sprite.drawText(new Vector2(501 + pos, 203), zombiesKilled.ToString(), 3f, Color.White, Justification.right);

                        Sprite.drawText(new Vector2(501 + pos, 243), "--------------------", 3f, Color.White, Justification.right);

                        Sprite.drawText(new Vector2(31 + pos, 283), "Money:", 3f);
                        Sprite.drawText(new Vector2(31 + pos, 323), "HP:", 3f);
                        Sprite.drawText(new Vector2(31 + pos, 363), "load:", 3f);

                        Sprite.drawText(new Vector2(501 + pos, 283), "$" + money, 3f, Color.White, Justification.right);
                        Sprite.drawText(new Vector2(501 + pos, 323), health + "/" + maxHealth, 3f, Color.White, Justification.right);
                        Sprite.drawText(new Vector2(501 + pos, 363), inventoryWeight() + "/" + maxWeight(), 3f, inventoryWeight() > maxWeight() ? Color.Red : Color.White, Justification.right);

                        Sprite.drawText(new Vector2(517 + pos, 403), "--------------------", 3f, Color.White, Justification.right);


                        Sprite.drawText(new Vector2(31 + pos, 433), "gunskill:", 2F);
                        Sprite.drawText(new Vector2(231 + pos, 433), "lvl" + gunSkillLvl, 2F);
                        Sprite.drawText(new Vector2(31 + pos, 463), "health:", 2F);
                        Sprite.drawText(new Vector2(231 + pos, 463), "lvl" + healthLvl, 2F);
                        Sprite.drawText(new Vector2(31 + pos, 493), "strength:", 2F);
                        Sprite.drawText(new Vector2(231 + pos, 493), "lvl" + loadLvl, 2F);
                        Sprite.drawText(new Vector2(31 + pos, 523), "luck:", 2F);
                        Sprite.drawText(new Vector2(231 + pos, 523), "lvl" + luckLvl, 2F);
                        Sprite.drawText(new Vector2(31 + pos, 553), "melee:", 2F);
                        Sprite.drawText(new Vector2(231 + pos, 553), "lvl" + meleeSkillLvl, 2F);
                        Sprite.drawText(new Vector2(31 + pos, 583), "speed:", 2F);
                        Sprite.drawText(new Vector2(231 + pos, 583), "lvl" + speedLvl, 2F);
                        Sprite.drawText(new Vector2(31 + pos, 613), "Bargaining:", 2F);
                        Sprite.drawText(new Vector2(231 + pos, 613), "lvl" + traderLvl, 2F);
                        break;

                    case InventoryView.detailed:
                        InGameMenu.Drawlist(new Vector2(7 + pos, 79), itemList, this, playerStats, itemSelected, false, inventory, MenuType.inventory, playerNo, false);
                        // In the detailed view the list stays in place while only the detail panel
                        // slides with the offset.
                        InGameMenu.DrawDetailed(new Vector2(14 + offset + pos, 200), this, playerStats, itemList[itemSelected], 0, inventory[itemList[itemSelected]], MenuType.inventory);
                        break;
                    case InventoryView.items:
                        InGameMenu.Drawlist(new Vector2(7 + offset + pos, 79), itemList, this, playerStats, itemSelected, !(playerStats.padNo == PlayerStats.playerPads.keyboard && !playerStats.mouseDisabled), inventory, MenuType.inventory, playerNo, true);
                        break;
                }
                if (playerStats.padNo == PlayerStats.playerPads.keyboard && !playerStats.mouseDisabled)
                {
                    playerStats.drawbutton(GameAction.back, new Vector2(340 + pos, 645), 2, new Vector2(0, 0), Color.White);
                    Sprite.drawText(new Vector2(400 + pos, 652), "Back", 3f);
                }
            }
        }
        #endregion

        #region save
        /// <summary>
        /// Copies the persistent fields into a new save record and converts the three
        /// Item.Name-keyed dictionaries to int keys. The save-file constructor casts them back.
        /// </summary>
        public SaveFile.SaveCharacter Save()
        {
            SaveFile.SaveCharacter character = new SaveFile.SaveCharacter();

            character.encumberedAtBeginingOfstreet = encumberedAtBeginingOfstreet;
            character.encumberedSinceStreet = encumberedSinceStreet;
            character.housesRaided = housesRaided;
            character.equipedGrenade = equipedGrenade;
            character.equipedItem = equipedItem;
            character.equipedWeapon = equipedWeapon;
            character.gunSkillLvl = gunSkillLvl;
            character.healthLvl = healthLvl;
            character.health = health;
            character.loadLvl = loadLvl;
            character.luckLvl = luckLvl;
            character.maxHealth = maxHealth;
            character.meleeRange = meleeRange;
            character.meleeSkillLvl = meleeSkillLvl;
            character.money = money;
            character.nearestBuilding = nearestBuilding;
            character.pos = pos;
            character.speed = speed;
            character.speedLvl = speedLvl;
            character.traderLvl = traderLvl;
            character.velocity = velocity;
            character.zombiesKilled = zombiesKilled;
            character.spriteNo = spriteNo;
            character.weaponKills = new SerializableDictionary<int, int>();
            character.weaponStats = new SerializableDictionary<int, int>();
            character.inventory = new SerializableDictionary<int, int>();
            foreach (KeyValuePair<Item.Name, int> entry in inventory)
            {
                character.inventory.Add((int)entry.Key, entry.Value);
            }
            foreach (KeyValuePair<Item.Name, int> entry in weaponTime)
            {
                character.weaponStats.Add((int)entry.Key, entry.Value);
            }
            foreach (KeyValuePair<Item.Name, int> entry in weaponsKills)
            {
                character.weaponKills.Add((int)entry.Key, entry.Value);
            }
            return character;
        }
        #endregion
    }
}
