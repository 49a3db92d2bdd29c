/*
 * Runs a trader's shop screen for one or two players. It builds the trader's stock either from a
 * seed and a roll table or from save data. Each frame it advances an opening or closing transition
 * and each player's menu state machine for buying, selling, skill upgrades and a one-off
 * wanted-item job. Both players trade against one shared stock dictionary, while two-slot arrays
 * indexed through playerNo hold each player's menu position. The public update therefore sets
 * playerNo before every per-player call, and after player 1's turn it re-syncs player 0's buy
 * list. Every price passes through itemBuyprice or itemSellprice, which combine the trader's
 * discount with the character's bargaining level, and draw reads the same state to render
 * curtains, background, characters and menus.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Linq;
using Microsoft.Xna.Framework.Audio;

namespace _8_BIT_Zombie_Sim
{
    /// <summary>
    /// Holds one trader's stock, pricing and appearance, plus the menu state of up to two visiting
    /// players; update returns false only on the frame the closing transition finishes, and draw
    /// renders whatever state update left behind.
    /// </summary>
    class Traider
    {
        /// <summary>
        /// Base cost of a skill level: upgrading charges this times the skill's current level, with
        /// level 0 counted as 1, and then passes the result through itemBuyprice.
        /// </summary>
        const int upgradeprice = 1000;
        
        /// <summary>
        /// Returns a uniformly chosen member of an enum type; additems uses it to roll the wanted
        /// item.
        /// </summary>
        public static T RandomEnum<T>()
        {
            // For an enum, the public static fields are exactly its named members, so this
            // collects every value of T; GetValue gets a null target because the fields are
            // static.
            var v = new List<T>(typeof(T).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static).Select(x => (T)x.GetValue(null)));
            // A fresh time-seeded Random is made on every call, so the pick is not reproducible
            // from the trader's seed; Next's exclusive upper bound keeps the index inside the
            // list.
            return v[(new Random()).Next(0, v.Count)];
        }

        /// <summary>
        /// Item this trader pays a premium for in the job menu; Item.Name.none stands for no job
        /// and is set both by the last-stand store and after a job is completed.
        /// </summary>
        private Item.Name wanted = Item.Name.batteries;
        /// <summary>
        /// Column in the traders sprite sheet; draw takes a 33-pixel-wide frame starting at 33
        /// times this value.
        /// </summary>
        private int traiderSpriteNo;
        /// <summary>
        /// When false, flickerCounter is never decremented, so it stays at 60 and the shop is
        /// always drawn lit.
        /// </summary>
        private bool lightFlicker;
        /// <summary>
        /// Frames until the next dark flash; draw shows the dark background while this is 5 or
        /// less, and update refills it with 10 to 179 when it reaches zero.
        /// </summary>
        private int flickerCounter = 60;
        /// <summary>
        /// Percent of list price the trader works from: 80 to 119 for a normal trader, and exactly
        /// 80 for special streets and the last-stand store; both price functions scale by it.
        /// </summary>
        private float discountPercentage;
        /// <summary>
        /// Stock shared by both players, item to count; buy removes a key when its count reaches
        /// zero, so a key normally means at least one unit is for sale.
        /// </summary>
        public Dictionary<Item.Name, int> inventory;

        // rising scores
        private List<RisingScore> risingScores;

        // menu nav
        int[] menuCounter;   
        /// <summary>
        /// Per player, the item category opened in the buy or sell menu; filterBuying reads both
        /// slots, and drawMenus uses it to show the valuables sell-all prompt.
        /// </summary>
        Item.Type[] inentoryType;
        /// <summary>
        /// Per player, which layer of the current menu is shown: the category list (main), the item
        /// list, or one item's detail view.
        /// </summary>
        InventoryView[] inventoryView;
        /// <summary>
        /// Last frame's inventoryView for each player; the per-player update compares against it to
        /// play the select sound when a player steps one layer deeper.
        /// </summary>
        InventoryView[] previousState;
        /// <summary>
        /// Per player, the highlighted row of the six-entry main menu; it is public, so code
        /// outside this class can read or set it.
        /// </summary>
        public int[] mainItemSelected;
        /// <summary>
        /// Per player, the highlighted category or skill row inside buying, selling or upgrading;
        /// it is reset to 0 when the player backs out to the main menu.
        /// </summary>
        int[] subItemSelected;
        /// <summary>
        /// Per player, the index into itemlist used by the item list and the detail view.
        /// </summary>
        int[] listItemSelected;
        /// <summary>
        /// Three slots: 0 and 1 hold each player's menu state, and 2 holds the whole shop's
        /// transition state. menuCounter uses the same layout, counting frames for each player's
        /// slide-in and, at index 2, for the transition.
        /// </summary>
        StoreState[] state;

        // Selected Stats
        Item.Name[] selectedItemType;

        // lists
        List<Item.Name>[] itemlist;
        /// <summary>
        /// Index of the player being processed; every per-player helper and drawMenus reach the
        /// arrays through it, so callers set it first, and update and draw leave it at 0 when they
        /// finish.
        /// </summary>
        int playerNo;
        
        /// <summary>
        /// Cleared only by the last-stand store; it gates the Save entry in mainMenu and greys that
        /// entry in drawMenus.
        /// </summary>
        private bool canSave;
        /// <summary>
        /// Builds a trader whose sprite, discount, flicker and stock picks are fixed by seed, while
        /// the number of picks and the wanted item come from unseeded randoms. Specific streetNo
        /// values mark special traders, and an empty rolltable produces the last-stand store.
        /// </summary>
        public Traider(int seed, int streetNo, Item.Name[] rolltable)
        {
            risingScores = new List<RisingScore>();
            // Create randoms
            Random random = new Random(seed);

            // Sprite frame 0 to 29, since Next's upper bound is exclusive.
            traiderSpriteNo = random.Next(0, 30);

            // random discount between 80% and 120%
            discountPercentage = 80 + random.Next(0, 40);

            // Set before additems runs, because lastStandStore clears it again when the roll table
            // is empty.
            canSave = true;

            // trader flickers 20% of time
            if (random.Next(0, 5) == 0)
            {
                // Next(0, 5) yields 0 to 4, so one seed value in five turns flickering on.
                lightFlicker = true;
            }
            
            // Must run before the special-trader block, because addExtraAmmo adds to base stock
            // keys that additems creates.
            additems(seed, rolltable);

            // special traiders
            if (streetNo == 9 || streetNo == 19 || streetNo == 14 || streetNo == 29)
            {
                // Overrides the rolled discount, so these four streets sell at 80 percent of list
                // price before bargaining is applied.
                discountPercentage = 80f;
                addExtraAmmo();
            }


            // store state
            menuCounter = new int[3];
            // Per-player arrays have two slots, one per player; only menuCounter and state have
            // the third, transition slot.
            inentoryType = new Item.Type[2];
            inventoryView = new InventoryView[2];
            previousState = new InventoryView[2];
            mainItemSelected = new int[2];
            subItemSelected = new int[2];
            listItemSelected = new int[2];
            // A new array defaults to enteringTrader in all three slots, so the first update
            // starts the opening transition.
            state = new StoreState[3];         
            selectedItemType= new Item.Name[2];

            // The slots stay null until filterBuying or filterSelling builds a list when a
            // category is opened.
            itemlist = new List<Item.Name>[2];
        }

        /// <summary>
        /// Returns true when the current wanted value is unusable, and additems rerolls while this
        /// is true. Unusable values are none, cash, the listed special gear, anything of ammo type,
        /// and anything the trader already stocks. A false result therefore means an item outside
        /// those exclusions that this trader does not sell.
        /// </summary>
        private bool wantedItem()
        {
            // Stats.item is indexed with wanted only after every name check fails; the type check
            // then rejects all ammunition.
            if (wanted == Item.Name.none
                || wanted == Item.Name.bigCash
                || wanted == Item.Name.mediumCash
                || wanted == Item.Name.smallCash
                || wanted == Item.Name.usRadio
                || wanted == Item.Name.handgun0
                || wanted == Item.Name.arcCannon
                || wanted == Item.Name.chainsaw2
                || wanted == Item.Name.crossbow
                || wanted == Item.Name.elephantRifle
                || wanted == Item.Name.freezeGrenades
                || wanted == Item.Name.freezer
                || wanted == Item.Name.inkRibbon
                || wanted == Item.Name.shockGrenades
                || wanted == Item.Name.sniperRifle1
                || wanted == Item.Name.stunGun
                || wanted == Item.Name.teslaRifle
                || wanted == Item.Name.crossbow
                || wanted == Item.Name.experimentalRifle
                || Stats.item[wanted].type == Item.Type.ammo)
            {
                return true;
            }

            // Linear scan of the shared stock; a match means players could simply buy the item
            // here, so it is rejected as the job target.
            bool itemInInventory = false;

            foreach (KeyValuePair<Item.Name, int> item in inventory)
            {
                if (item.Key == wanted)
                {
                    itemInInventory = true;
                    break;
                }
            }

            return itemInInventory;
        }

        /// <summary>
        /// Restores a trader from save data: appearance, discount, flicker, wanted item and stock.
        /// canSave is set to true, and the state arrays start fresh, so a reloaded trader opens
        /// with the entering transition.
        /// </summary>
        public Traider(SaveFile.SaveTrader traderSave)
        {
            canSave = true;

            risingScores = new List<RisingScore>();
            traiderSpriteNo = traderSave.traiderSpriteNo;
            discountPercentage = traderSave.discountPercentage;
            lightFlicker = traderSave.lightFlicker;
            wanted = traderSave.wanted;
            
            inventory = new Dictionary<Item.Name, int>();
            // The save stores item names as int keys; casting them back relies on Item.Name's
            // numbering being the same at load as at save.
            foreach (KeyValuePair<int, int> pair in traderSave.inventory)
            {
                inventory.Add((Item.Name)pair.Key, pair.Value);
            }

            previousState = new InventoryView[2];
            // store state
            menuCounter = new int[3];
            inentoryType = new Item.Type[2];
            inventoryView = new InventoryView[2];
            mainItemSelected = new int[2];
            subItemSelected = new int[2];
            listItemSelected = new int[2];
            state = new StoreState[3];
            selectedItemType = new Item.Name[2];

            itemlist = new List<Item.Name>[2];

        }
        /// <summary>
        /// Fills the stock. An empty roll table gives the last-stand set; otherwise six fixed base
        /// items are added, then 10 to 19 picks from the roll table, and finally the wanted item is
        /// chosen.
        /// </summary>
        private void additems(int seed, Item.Name[] itemrolltable)
        {
            inventory = new Dictionary<Item.Name, int>();

            // An empty table returns before the base items and the wanted roll, leaving the
            // last-stand stock with wanted set to none.
            if (itemrolltable.Count() == 0)
            {
                lastStandStore();
                return;
            }

            // Base stock carried by every rolled trader; addExtraAmmo later increments exactly
            // these six keys.
            inventory.Add(Item.Name.boxOf12Shells, 1);
            inventory.Add(Item.Name.canOfMysteryMeat, 1);
            inventory.Add(Item.Name.mediumMedKit, 1);
            inventory.Add(Item.Name.boxOf100ninemm, 1);
            inventory.Add(Item.Name.smallMedKit, 2);
            inventory.Add(Item.Name.boxOf10fivemm, 2);

            // Unseeded, so the number of picks can differ between two traders built from the same
            // seed.
            Random random = new Random();
            int numberOfItems = random.Next(10, 20);

            for (int i = 0; i < numberOfItems; i++)
            {
                // Reseeding with seed each pass, and incrementing seed below, makes pick i depend
                // only on seed + i. For example, seed 7 uses Random(7) for the first pick and
                // Random(8) for the second, so the same seed gives the same item and quantity
                // sequence.
                random = new Random(seed);
                // A name listed several times in the roll table is picked more often; a name that
                // is already stocked is merged into its existing entry below.
                Item.Name addItemName = itemrolltable[random.Next(0, itemrolltable.Count())];

                int itemNumber;
                // Next(1, 3) gives 1 or 2; a new item starts with that count, and an existing one
                // has it added.
                if (!inventory.TryGetValue(addItemName, out itemNumber))
                {
                    inventory.Add(addItemName, random.Next(1, 3));
                }
                else
                {
                    inventory[addItemName] += random.Next(1, 3);
                }
                seed++;
            }

            // Rerolls over all Item.Name values until wantedItem accepts one, so the loop ends
            // once a member outside the exclusions and the stock is drawn.
            do
            {
                wanted = RandomEnum<Item.Name>(); 
            }
            while (wantedItem());
        }

        /// <summary>
        /// Stock for the store built from an empty roll table: a fixed large selection at 80
        /// percent, with no saving and no wanted job.
        /// </summary>
        private void lastStandStore()
        {
            // Clearing canSave greys out Save in drawMenus and makes that main-menu entry play the
            // refusal sound.
            canSave = false;
            discountPercentage = 80f;
            // Quantity tiers: many (40) for bulk ammo, fuel, cells and arrows; few (10) for
            // grenades and dynamite; some (5) for medkits, painkillers, adrenilin and fireworks;
            // and the tier named one holds 2 of each weapon.
            int many = 40;
            int some = 5;
            int one = 2;
            int few = 10;

            // Add throws on a duplicate key; it succeeds here because additems has just created an
            // empty dictionary and each name appears once below.
            inventory.Add(Item.Name.adrenilin, some);
            inventory.Add(Item.Name.assultRifle4, one);
            inventory.Add(Item.Name.boltAction5, one);
            inventory.Add(Item.Name.boomstick, one);
            inventory.Add(Item.Name.boxOf18Shells, many);
            inventory.Add(Item.Name.boxOf200ninemm, many);
            inventory.Add(Item.Name.boxOf20fivemm, many);
            inventory.Add(Item.Name.carbine4, one);
            inventory.Add(Item.Name.chainsaw, one);
            inventory.Add(Item.Name.Double4, one);
            inventory.Add(Item.Name.fireworks, some);
            inventory.Add(Item.Name.dynamite, few);
            inventory.Add(Item.Name.flamethrower, one);
            inventory.Add(Item.Name.fragGrenade, few);
            inventory.Add(Item.Name.grenade, few);
            inventory.Add(Item.Name.handGun4, one);
            inventory.Add(Item.Name.incendiaryGrenade, few);
            inventory.Add(Item.Name.largeMedkit, some);
            inventory.Add(Item.Name.mediumMedKit, some);
            inventory.Add(Item.Name.minigun, one);
            inventory.Add(Item.Name.painkillers, some);
            inventory.Add(Item.Name.quadBarrelled, one);
            inventory.Add(Item.Name.SawnOff4, one);
            inventory.Add(Item.Name.Shotgun4, one);
            inventory.Add(Item.Name.smallGas, many);
            inventory.Add(Item.Name.tankGrenade, few);
            inventory.Add(Item.Name.uzi4, one);

            inventory.Add(Item.Name.shockGrenades, few);
            inventory.Add(Item.Name.freezeGrenades, few);
            inventory.Add(Item.Name.sniperRifle1, one);
            inventory.Add(Item.Name.arcCannon, one);
            inventory.Add(Item.Name.teslaRifle, one);
            inventory.Add(Item.Name.stunGun, one);
            inventory.Add(Item.Name.elephantRifle, one);
            inventory.Add(Item.Name.infernoRifle, one);
            inventory.Add(Item.Name.freezer, one);
            inventory.Add(Item.Name.experimentalRifle, one);
            inventory.Add(Item.Name.chainsaw2, one);
            inventory.Add(Item.Name.crossbow, one);
            inventory.Add(Item.Name.liquidNitrogenTank, many);
            inventory.Add(Item.Name.energycell, many);
            inventory.Add(Item.Name.packOfArrows, many);

            // Set directly to none, bypassing the wantedItem reroll, so this store offers no job.
            wanted = Item.Name.none;
        }

        /// <summary>
        /// Adds three to each of the six base items; the indexer throws on a missing key, so this
        /// depends on additems having already added the base stock.
        /// </summary>
        private void addExtraAmmo()
        {
            inventory[Item.Name.boxOf12Shells] += 3;
            inventory[Item.Name.canOfMysteryMeat] += 3;
            inventory[Item.Name.mediumMedKit] += 3;
            inventory[Item.Name.boxOf100ninemm] += 3;
            inventory[Item.Name.smallMedKit] += 3;
            inventory[Item.Name.boxOf10fivemm] += 3;
        }

        /// <summary>
        /// Rerolls the appearance from frames 20 to 29 only, using an unseeded Random, so the
        /// result is not tied to the trader's seed.
        /// </summary>
        public void changeSprite()
        {
            Random random = new Random();
            traiderSpriteNo = random.Next(20, 30);
        }
       
        /// <summary>
        /// Per-frame driver. While entering or exiting, it only advances the transition and
        /// returns, giving false on the frame the exit completes. Otherwise it revives a dead coop
        /// partner and runs the per-player update for each active player. Once both player slots
        /// are exiting, it starts the shop's exit.
        /// </summary>
        public bool update(Character[] character, PlayerStats[] playerStats, bool coop)
        {
            // Rising scores advance every frame, before any early return, so they keep moving
            // during transitions.
            foreach (RisingScore r in risingScores)
            {
                r.update(4);
            }
            //  make lights flicker
            if (lightFlicker)
            {
                // Countdown to the next flash; draw goes dark on the frames where this is 5 or
                // below.
                flickerCounter--;
                if (flickerCounter == 0)
                {
                    Random random = new Random();
                    // Next(10, 180) sets a gap of 10 to 179 frames before the next flash.
                    flickerCounter = random.Next(10, 180);
                }
            }

            // opening
            if (state[2] == StoreState.enteringTrader)
            {
                // The opening lasts 31 frames: 30 frames of counting, then the frame that finds
                // the counter at 30 switches everyone to main. draw uses counts 0 to 14 to close
                // the curtain and 15 onward to open it.
                if (menuCounter[2] < 30)
                {
                    menuCounter[2]++;
                }
                else
                {
                    // All three slots go to main together, so both players start on the main menu
                    // even in single-player; player 1 is pushed to exiting below if not alive.
                    state[0] = StoreState.main;
                    state[1] = StoreState.main;
                    state[2] = StoreState.main;
                    menuCounter[2] = 0;
                }
                return true;
            }
            else if (state[2] == StoreState.exitingTrader)
            {
                if (menuCounter[2] < 30)
                {
                    menuCounter[2]++;
                }
                else
                {
                    // Resetting to enteringTrader rather than main makes the next visit open with
                    // the transition, and the false return tells the caller the shop has closed.
                    state[2] = StoreState.enteringTrader;
                    menuCounter[2] = 0;
                    return false;
                }
                return true;
            }

            // resurection
            if (coop)
            {
                // A dead coop partner is revived at the other player's position with 100 health,
                // the encumbered flag cleared and three quarters of their money. The division
                // comes first, so 1001 becomes 250 * 3 = 750.
                if (!character[0].alive)
                {
                    character[0].pos = character[1].pos;
                    character[0].alive = true;
                    character[0].health = 100;
                    character[0].encumberedAtBeginingOfstreet  = false;
                    character[0].money = (character[0].money / 4) * 3;
                    Sound.playSound("cash");
                    Achievements.SetAchievement("ResurrectPlayer");
                }

                // Same revival for player 1; if both were dead, player 0 has just taken player 1's
                // position, so player 1 ends up at that same spot.
                if (!character[1].alive)
                {
                    character[1].pos = character[0].pos;
                    character[1].alive = true;
                    character[1].health = 100;
                    character[1].encumberedAtBeginingOfstreet  = false;
                    character[1].money = (character[1].money / 4) * 3;
                    Sound.playSound("cash");
                    Achievements.SetAchievement("ResurrectPlayer");
                }
            }

            // play 0
            if (state[0] == StoreState.exitingTrader && playerStats[0].actionButtonPressed(GameAction.accept))
            {
                // A player who chose exit can press accept to return to the main menu while the
                // partner is still shopping; otherwise this player's own input is processed.
                state[0] = StoreState.main;
            }
            else
            {
                // playerNo must be set before the per-player update, because all its helpers index
                // the per-player arrays through it.
                playerNo = 0;
                update(character[0], playerStats[0] );
            }

            // play 1
            if (coop && state[1] == StoreState.exitingTrader && playerStats[1].actionButtonPressed(GameAction.accept))
            {
                state[1] = StoreState.main;
            }
            else
            {
                // This branch also runs in single-player. There, character[1].alive being false
                // parks player 1 in exiting, so player 0's exit alone closes the shop.
                if (character[1].alive)
                {   
                    playerNo = 1;
                    update(character[playerNo], playerStats[playerNo]);
                    // Both calls re-check player 0's buying view after player 1 has traded against
                    // the shared stock this frame; when player 0 is buying, the first call
                    // switches playerNo to 0 itself.
                    player1Code4Proof();
                    playerNo = 0;
                    player1Code4Proof();
                }
                else
                {
                    state[1] = StoreState.exitingTrader;
                }
            }

            // The shop closes only when both player slots are exiting, which in single-player
            // happens as soon as player 0 exits.
            if(state[0] == StoreState.exitingTrader && state[1] == StoreState.exitingTrader)
            {
                state[2] = StoreState.exitingTrader;
            }
            return true;
        }

        /// <summary>
        /// Handles the player chosen by playerNo. It plays sound cues for stepping deeper, applies
        /// the vertical menu delta to the index used by the current view, then dispatches to the
        /// handler for the player's state. Always returns true.
        /// </summary>
        private bool update(Character character, PlayerStats playerStats)
        {
            // Only the main-to-items and items-to-detailed steps play select here; other
            // transitions play their own sounds inside the handlers.
            if ((previousState[playerNo] == InventoryView.main && inventoryView[playerNo] == InventoryView.items) ||
                (previousState[playerNo] == InventoryView.items && inventoryView[playerNo] == InventoryView.detailed))
            {
                Sound.playSound( "select");
            }
            // Recorded on every call, so the check above sees only the change made since this
            // player's previous frame.
            previousState[playerNo] = inventoryView[playerNo];

            int previousMenu;
            if (state[playerNo] == StoreState.main)
            {
                previousMenu = mainItemSelected[playerNo];
                // The delta is applied before mainMenu clamps the index to 0..5, so pressing past
                // either end still plays the move sound before being clamped back.
                mainItemSelected[playerNo] += playerStats.verticalMenuControl();
                if (previousMenu != mainItemSelected[playerNo])
                {
                    Sound.playSound( "move");
                }
            }
            else
            {
                // Outside the main menu, the delta goes to the category row in the category view
                // or to the list index in the item view; the detail view takes no vertical input
                // here.
                if (inventoryView[playerNo] == InventoryView.main)
                {
                    previousMenu = subItemSelected[playerNo];
                    subItemSelected[playerNo] += playerStats.verticalMenuControl();
                    if (previousMenu != subItemSelected[playerNo])
                    {
                        Sound.playSound( "move");
                    }
                }
                else if (inventoryView[playerNo] == InventoryView.items)
                {
                    previousMenu = listItemSelected[playerNo];
                    listItemSelected[playerNo] += playerStats.verticalMenuControl();
                    if (previousMenu != listItemSelected[playerNo])
                    {
                        Sound.playSound( "move");
                    }
                }
            }

            // enteringTrader and exitingTrader have no case, so a player parked in exiting does
            // nothing here until accept in update brings them back.
            switch (state[playerNo])
            {
                case StoreState.main:
                    mainMenu(playerStats);
                    break;
                case StoreState.buying:
                    buying(playerStats, character);
                    break;
                case StoreState.selling:
                    selling(playerStats, character);
                    break;
                case StoreState.job:
                    job(playerStats, character);
                    break;
                case StoreState.upgrading:
                    upgrading(playerStats, character);
                    break;
            }

            return true;
        }

        /// <summary>
        /// Buy price = price / 100 * (discount - bonus), truncated. The bonus is -5 at trader level
        /// 0, 5, 10 and 20 at levels 2 to 4, and 0 for any other level. For price 1000, discount
        /// 100 and level 3: 10 * 90 = 900; at level 0 the same item costs 10 * 105 = 1050.
        /// </summary>
        public int itemBuyprice(Character character, int price)
        {
            float percentage = 0;

            switch (character.traderLvl)
            {
                case 0: { percentage = -5; break; }
                case 2: { percentage = 5; break; }
                case 3: { percentage = 10; break; }
                case 4: { percentage = 20; break; }
            } 
            // Dividing as float keeps the fraction until the final cast, which truncates toward
            // zero; for example, 333 at 90 percent gives 299.7, which becomes 299.
            float newPrice = ((float)price / 100) * (discountPercentage - percentage);
            return (int)newPrice;
        }


        /// <summary>
        /// Sell price = price / 100 * (discount + bonus), truncated, so a higher discount
        /// percentage also pays more for sales. The bonus is -10, 0, 5 and 7.5 at levels 0, 2, 3
        /// and 4, and -5 for any other level. For sell price 200, discount 90 and level 4: 2 * 97.5
        /// = 195.
        /// </summary>
        public int itemSellprice(Character character, int price)
        {
            float percentage = -5;

            switch (character.traderLvl)
            {
                case 0: { percentage = -10; break; }
                case 2: { percentage = 0; break; }
                case 3: { percentage = 5; break; }
                case 4: { percentage = 7.5f; break; }
            }

            float newPrice = ((float)price / 100) * (discountPercentage + percentage);
            return (int)newPrice;
        }

        /// <summary>
        /// Main menu input for the current player: accept opens the highlighted entry, back starts
        /// this player's exit, and the index is finally clamped to the six rows drawMenus lays out.
        /// </summary>
        private void mainMenu(PlayerStats playerStats)
        {
            playerStats.setScreen(1, 0);
            if (playerStats.actionButtonPressed(GameAction.accept))
            {
                // Restarts the counter, so handlers that wait on it, such as job, begin their
                // 15-frame delay fresh and drawMenus slides the next panel in from the edge.
                menuCounter[playerNo] = 0;
                switch (mainItemSelected[playerNo])
                {
                    case 0: state[playerNo] = StoreState.buying; Sound.playSound("select"); inventoryView[playerNo] = InventoryView.main; break;
                    case 1: state[playerNo] = StoreState.selling; Sound.playSound("select"); inventoryView[playerNo] = InventoryView.main; break;
                    case 2: state[playerNo] = StoreState.upgrading; Sound.playSound("select"); inventoryView[playerNo] = InventoryView.main; break;
                    case 3: 
                        state[playerNo] = StoreState.job;
                        Sound.playSound("select");
                        inventoryView[playerNo] = InventoryView.main;
                        break;
                    // Save is offered only to player 0 and only where canSave holds; it hands
                    // control out by setting the player's gameState rather than changing this
                    // shop's state.
                    case 4: if (playerNo == 0 && canSave)
                        {
                            playerStats.gameState = GameState.save;
                            Sound.playSound("select");
                            inventoryView[playerNo] = InventoryView.main;
                        }
                        else { Sound.playSound("selectX"); }
                        break;
                    // Exit and the back button both park this player in exitingTrader; the shop
                    // itself closes only once the other slot is also exiting.
                    case 5: state[playerNo] = StoreState.exitingTrader;
                        Sound.playSound("select");
                        inventoryView[playerNo] = InventoryView.main;
                        break;
                }
            }
            if (playerStats.actionButtonPressed(GameAction.back))
            {
                state[playerNo] = StoreState.exitingTrader;
            }


            // pointerArea is given the current index and its result replaces it; the clamp that
            // follows keeps the index in 0..5 whatever that result is.
            mainItemSelected[playerNo] = playerStats.pointerArea(mainItemSelected[playerNo]);
            mainItemSelected[playerNo] = MathHelper.Clamp(mainItemSelected[playerNo], 0, 5);
        }
        /// <summary>
        /// Three-layer buy flow for the current player: pick a category, pick an item from the
        /// filtered list of shared stock, then buy or buy-and-equip one unit at a time from the
        /// detail view.
        /// </summary>
        private void buying(PlayerStats playerStats, Character character)
        {
            if (inventoryView[playerNo] == InventoryView.main)
            {
                playerStats.setScreen(1, 0);
                subItemSelected[playerNo] = playerStats.pointerArea(subItemSelected[playerNo]);

                // Five categories, 0 to 4, matching the five rows drawMenus draws for buying.
                subItemSelected[playerNo] = MathHelper.Clamp(subItemSelected[playerNo], 0, 4);
                if (playerStats.actionButtonPressed(GameAction.back))
                {
                    subItemSelected[playerNo] = 0;
                    state[playerNo] = StoreState.main;
                }
                if (playerStats.actionButtonPressed(GameAction.accept))
                {
                    // Each case records the category, rebuilds the list from the shared stock and
                    // restarts the counter; if the list is empty, filterBuying sends the view back
                    // to the categories with the refusal sound.
                    switch (subItemSelected[playerNo])
                    {
                        case 0: 
                            inventoryView[playerNo] = InventoryView.items;
                            inentoryType[playerNo] = Item.Type.weapon;
                            filterBuying();
                            menuCounter[playerNo] = 0;
                            break;
                        case 1: 
                            inventoryView[playerNo] = InventoryView.items;
                            inentoryType[playerNo] = Item.Type.throwable;
                            filterBuying();
                            menuCounter[playerNo] = 0; 
                            break;
                        case 2: 
                            inventoryView[playerNo] = InventoryView.items;
                            inentoryType[playerNo] = Item.Type.usable;
                            filterBuying();
                            menuCounter[playerNo] = 0; 
                            break;
                        case 3: 
                            inventoryView[playerNo] = InventoryView.items;
                            inentoryType[playerNo] = Item.Type.ammo;
                            filterBuying();
                            menuCounter[playerNo] = 0; 
                            break;
                        case 4:
                            inventoryView[playerNo] = InventoryView.items;
                            inentoryType[playerNo] = Item.Type.valuable;
                            filterBuying();
                            menuCounter[playerNo] = 0; 
                            break;
                    }
                }
            }
            else if (inventoryView[playerNo] == InventoryView.items)
            {
                playerStats.setScreen(1, 1);

                // With keyboard and mouse, the index is kept at least 3 away from each end of the
                // list; with other input it is kept within the list's bounds.
                if (playerStats.padNo == PlayerStats.playerPads.keyboard && !playerStats.mouseDisabled)
                {
                    listItemSelected[playerNo] = MathHelper.Clamp(listItemSelected[playerNo] += playerStats.verticalMenuControl(), 3, itemlist[playerNo].Count - 4);
                }
                else
                {
                    listItemSelected[playerNo] = MathHelper.Clamp(listItemSelected[playerNo], 0, itemlist[playerNo].Count() - 1);
                }

                // The list ignores back and accept until the counter reaches 15, the same frame on
                // which drawMenus' slide-in offset reaches zero (600 - 15 * 40).
                if (menuCounter[playerNo] != 15)
                {
                    menuCounter[playerNo]++;
                    return;
                }



                if (playerStats.actionButtonPressed(GameAction.back))
                {
                    listItemSelected[playerNo] = 0;
                    inventoryView[playerNo] = InventoryView.main;
                }
                if (playerStats.actionButtonPressed(GameAction.accept))
                {
                    // With keyboard and mouse, accept adds the offset returned by pointerArea() to
                    // the index before the bounds check below.
                    if (playerStats.padNo == PlayerStats.playerPads.keyboard && !playerStats.mouseDisabled)
                    {
                        listItemSelected[playerNo] += playerStats.pointerArea();
                    }
                    // An out-of-range index is ignored, leaving the player in the list view.
                    if (listItemSelected[playerNo] < itemlist[playerNo].Count && listItemSelected[playerNo] >= 0)
                    {
                        selectedItemType[playerNo] = itemlist[playerNo][listItemSelected[playerNo]];
                        inventoryView[playerNo] = InventoryView.detailed;
                        menuCounter[playerNo] = 0;
                        return;
                    }
                }
                // The same clamp runs again after input, so the index is back in range when
                // drawMenus reads it this frame.
                if (playerStats.padNo == PlayerStats.playerPads.keyboard && !playerStats.mouseDisabled)
                {
                    listItemSelected[playerNo] = MathHelper.Clamp(listItemSelected[playerNo] += playerStats.verticalMenuControl(), 3, itemlist[playerNo].Count - 4);
                }
                else
                {
                    listItemSelected[playerNo] = MathHelper.Clamp(listItemSelected[playerNo], 0, itemlist[playerNo].Count() - 1);
                }

            }
            else if (inventoryView[playerNo] == InventoryView.detailed)
            {
                playerStats.setScreen(1, 2);


                int number = 0;
                // The partner may have bought the last unit since this item was opened; if its
                // name is gone from the stock, the player returns to the rebuilt list.
                if (!inventory.TryGetValue(selectedItemType[playerNo], out number))
                {
                    inventoryView[playerNo] = InventoryView.items;
                    filterBuying();
                }
                else
                {
                    if (menuCounter[playerNo] != 15)
                    {
                        menuCounter[playerNo]++;
                        return;
                    }

                    // The item is re-read from the list at the clamped index every frame, so the
                    // detail view follows any rebuild of the list.
                    listItemSelected[playerNo] = MathHelper.Clamp(listItemSelected[playerNo], 0, itemlist[playerNo].Count() - 1);
                    selectedItemType[playerNo] = itemlist[playerNo][listItemSelected[playerNo]];

                    if (playerStats.actionButtonPressed(GameAction.back))
                    {
                        inventoryView[playerNo] = InventoryView.items;
                    }
                    if (playerStats.actionButtonPressed(GameAction.accept))
                    {
                        // Accept buys one unit only when the adjusted price is affordable; nothing
                        // plays when it is not.
                        if (itemBuyprice(character,Stats.item[selectedItemType[playerNo]].buyPrice) <= character.money)
                        {
                            buy( character);
                            Sound.playSound("cash");
                        }
                    }
                    // Buy-and-equip is handled only for usable, throwable and weapon items; ammo
                    // and valuables can only be bought.
                    if (   Stats.item[selectedItemType[playerNo]].type == Item.Type.usable
                        || Stats.item[selectedItemType[playerNo]].type == Item.Type.throwable
                        || Stats.item[selectedItemType[playerNo]].type == Item.Type.weapon)
                    {
                        if (playerStats.actionButtonPressed(GameAction.buyAndEquip))
                        {
                            if (  itemBuyprice(character, Stats.item[selectedItemType[playerNo]].buyPrice) <= character.money)
                            {
                                buy( character);

                                // A medkit bought while the character is below max health is used
                                // immediately; anything else, including a medkit bought at full
                                // health, is equipped.
                                if (character.health < character.maxHealth
                                    && (selectedItemType[playerNo] == Item.Name.largeMedkit
                                    || selectedItemType[playerNo] == Item.Name.mediumMedKit
                                    || selectedItemType[playerNo] == Item.Name.smallMedKit))
                                {
                                    character.useItem(selectedItemType[playerNo]);
                                }
                                else
                                {
                                    character.equipItem(selectedItemType[playerNo]);
                                }
                                Sound.playSound("cash");
                                Sound.playSound("equip");
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Moves one unit of the selected item from the shared stock to the character and charges
        /// itemBuyprice. Callers check affordability first; this method does not.
        /// </summary>
        private void buy(Character character)
        {
            // remove money
            character.money -= itemBuyprice(character, Stats.item[selectedItemType[playerNo]].buyPrice);
            // The price is recomputed for the statistic and the rising score; it equals the charge
            // because the character's trader level does not change in between.
            Statistics.incrementStatWithValue("CashSpent", itemBuyprice(character, Stats.item[selectedItemType[playerNo]].buyPrice));

            // remove item from traiders inventory
            inventory[selectedItemType[playerNo]]--;
            // Selling out removes the key and sends the player back to the list; filterBuying
            // refreshes both players' lists so neither still shows the sold-out item.
            if (inventory[selectedItemType[playerNo]] == 0)
            {
                inventory.Remove(selectedItemType[playerNo]);
                inventoryView[playerNo] = InventoryView.items;
                filterBuying();
            }

            // add item to character's inventory
            int itemNumber;
            // Adds to an existing count, or creates the entry with 1.
            if (character.inventory.TryGetValue(selectedItemType[playerNo], out itemNumber))
            {
                character.inventory[selectedItemType[playerNo]]++;
            }
            else
            {
                character.inventory.Add(selectedItemType[playerNo], 1);
            }
            character.sortAmmo();

            // Each player's cost rises from a point 75 pixels right of and below where draw places
            // that player's character: (225, 275) for player 0, (325, 300) for player 1.
            if (playerNo == 0)
            {
                risingScores.Add(new RisingScore("-$" + itemBuyprice(character, Stats.item[selectedItemType[playerNo]].buyPrice), 225, 275, Color.White));
            }
            else
            {
                risingScores.Add(new RisingScore("-$" + itemBuyprice(character, Stats.item[selectedItemType[playerNo]].buyPrice), 325, 300, Color.White));
            }
        }

        /// <summary>
        /// Rebuilds the buy list of every player currently in the buying state, because both share
        /// one stock and one player's purchase can empty the other's list.
        /// </summary>
        private void filterBuying()
        {
            // Snapshot of both views, so the sound below plays only for a player this call
            // actually sent back to the category view.
            InventoryView[] old = new InventoryView[2];
            old[0] = inventoryView[0];
            old[1] = inventoryView[1];

            if (state[0] == StoreState.buying)
            {
                itemlist[0] = new List<Item.Name>();
                foreach (KeyValuePair<Item.Name, int> key in inventory)
                {
                    // The list keeps the dictionary's enumeration order, filtered to the category
                    // that player chose.
                    if (Stats.item[key.Key].type == inentoryType[0])
                    {
                        itemlist[0].Add(key.Key);
                    }
                }

                // An empty category cannot be browsed, so that player drops back to the category
                // view.
                if (itemlist[0].Count() == 0)
                {
                    inventoryView[0] = InventoryView.main;
                }
            }

            if (state[1] == StoreState.buying)
            {
                itemlist[1] = new List<Item.Name>();
                foreach (KeyValuePair<Item.Name, int> key in inventory)
                {
                    if (Stats.item[key.Key].type == inentoryType[1])
                    {
                        itemlist[1].Add(key.Key);
                    }
                }

                if (itemlist[1].Count() == 0)
                {
                    inventoryView[1] = InventoryView.main;
                }
            }

            // Plays at most one selectX per player per call, and none for a player who was already
            // on the category view.
            if (old[1] != inventoryView[1] && inventoryView[1] == InventoryView.main) { Sound.playSound("selectX"); }
            if (old[0] != inventoryView[0] && inventoryView[0] == InventoryView.main) { Sound.playSound("selectX"); }
        }

        /// <summary>
        /// Wanted-item job. After a 15-frame delay, accept hands over one unit of the wanted item
        /// for 2.5 times its sell price, ignoring discount and bargaining. For example, sell price
        /// 150 pays 375, and 75 pays (int)187.5 = 187.
        /// </summary>
        private void job(PlayerStats playerStats, Character character)
        {
            playerStats.setScreen(1, 2);
            if (menuCounter[playerNo] != 15)
            {
                menuCounter[playerNo]++;
                return;
            }
            
            
            int itemNumber = 0;

            // TryGetValue checks that the player holds the wanted item, so the indexer reads and
            // the decrement below only run on an existing entry.
            if (playerStats.actionButtonPressed(GameAction.accept) && character.inventory.TryGetValue(wanted, out itemNumber))
            {
                // The only copy of the equipped weapon is never taken; a spare copy, or any item
                // that is not equipped, is.
                if (wanted != character.equipedWeapon || character.inventory[wanted] != 1)
                {
                    Sound.playSound("cash");
                    character.money += (int)(Stats.item[wanted].sellPrice * 2.5);
                    character.inventory[wanted]--;


                    if (character.inventory[wanted] == 0)
                    {
                        character.inventory.Remove(wanted);
                    }
                    if (playerNo == 0)
                    {
                        risingScores.Add(new RisingScore("+$" + (int)(Stats.item[wanted].sellPrice * 2.5), 225, 275, Color.White));
                    }
                    else
                    {
                        risingScores.Add(new RisingScore("+$" + (int)(Stats.item[wanted].sellPrice * 2.5), 325, 300, Color.White));
                    }
                    // Clearing wanted ends the job at this trader for both players, and Save
                    // records it that way.
                    wanted = Item.Name.none;
                    Achievements.SetAchievement("Wanted");
                }
            }


            if (playerStats.actionButtonPressed(GameAction.back))
            {
                subItemSelected[playerNo] = 0;
                state[playerNo] = StoreState.main;
            }
        }
        /// <summary>
        /// Mirror of buying over the player's own inventory. Categories are weapons, throwables,
        /// usables and valuables, with no ammo; then comes a list, then a detail view that sells
        /// one unit or all of them. The only copy of the equipped weapon is always kept.
        /// </summary>
        private void selling(PlayerStats playerStats, Character character)
        {
            if (inventoryView[playerNo] == InventoryView.main)
            {
                playerStats.setScreen(1, 0);
                subItemSelected[playerNo] = playerStats.pointerArea(subItemSelected[playerNo]);
                // Four categories, 0 to 3, matching the four rows drawMenus draws for selling.
                subItemSelected[playerNo] = MathHelper.Clamp(subItemSelected[playerNo], 0, 3);

                if (playerStats.actionButtonPressed(GameAction.back))
                {
                    subItemSelected[playerNo] = 0;
                    state[playerNo] = StoreState.main;
                }
                if (playerStats.actionButtonPressed(GameAction.accept))
                {
                    // inentoryType is stored as well as passed to filterSelling, because the
                    // valuables sell-all handling and drawMenus' prompt both read it.
                    switch (subItemSelected[playerNo])
                    {
                        case 0: 
                            inventoryView[playerNo] = InventoryView.items;
                            inentoryType[playerNo] = Item.Type.weapon;
                            filterSelling(Item.Type.weapon,character);
                            menuCounter[playerNo] = 0; 
                            break;

                        case 1: 
                            inventoryView[playerNo] = InventoryView.items;
                            inentoryType[playerNo] = Item.Type.throwable;
                            filterSelling(Item.Type.throwable, character); 
                            menuCounter[playerNo] = 0;
                            break;

                        case 2: 
                            inventoryView[playerNo] = InventoryView.items;
                            inentoryType[playerNo] = Item.Type.usable;
                            filterSelling(Item.Type.usable, character);
                            menuCounter[playerNo] = 0;
                            break;

                        case 3:
                            inventoryView[playerNo] = InventoryView.items;
                            inentoryType[playerNo] = Item.Type.valuable;
                            filterSelling(Item.Type.valuable, character);
                            menuCounter[playerNo] = 0;
                            break;
                    }
                }
            }
            else if (inventoryView[playerNo] == InventoryView.items)
            {
                playerStats.setScreen(1, 1);

                // Unlike buying, the delay here comes before the clamp, so the index is left
                // untouched during the slide-in.
                if (menuCounter[playerNo] != 15)
                {
                    menuCounter[playerNo]++;
                    return;
                }

                if (playerStats.padNo == PlayerStats.playerPads.keyboard && !playerStats.mouseDisabled)
                {
                    listItemSelected[playerNo] = MathHelper.Clamp(listItemSelected[playerNo] += playerStats.verticalMenuControl(), 3, itemlist[playerNo].Count - 4);
                }
                else
                {
                    listItemSelected[playerNo] = MathHelper.Clamp(listItemSelected[playerNo], 0, itemlist[playerNo].Count() - 1);
                }

                if (playerStats.actionButtonPressed(GameAction.back))
                {
                    listItemSelected[playerNo] = 0;
                    inventoryView[playerNo] = InventoryView.main;
                }

                // Sell-all on the valuables list sells every valuable the character holds, not
                // only the highlighted one, and shows a single combined total.
                if (inentoryType[playerNo] == Item.Type.valuable && playerStats.actionButtonPressed(GameAction.sellAll))
                {
                    // sells all valuables in first list
                    List<Item.Name> allValuables = new List<Item.Name>();
                    // Keys are gathered into a separate list first, because sellAll removes
                    // entries from character.inventory and would invalidate an enumeration over
                    // it.
                    foreach (KeyValuePair<Item.Name, int> key in character.inventory)
                    {
                        if (Stats.item[key.Key].type == Item.Type.valuable)
                        {
                            allValuables.Add(key.Key);
                        }
                    }

                    int totalSold = 0;

                    foreach (Item.Name sellKey in allValuables)
                    {
                        selectedItemType[playerNo] = sellKey;
                        // display false suppresses the per-item rising score; selectedItemType is
                        // overwritten each pass because sellAll reads the item to sell from it.
                        totalSold += sellAll(character, false);
                    }

                    if (playerNo == 0)
                    {
                        risingScores.Add(new RisingScore("+$" + totalSold, 225, 275, Color.White));
                    }
                    else
                    {
                        risingScores.Add(new RisingScore("+$" + totalSold, 325, 300, Color.White));
                    }


                    // Returns to the category view; the valuables list is rebuilt only when the
                    // category is opened again.
                    listItemSelected[playerNo] = 0;
                    inventoryView[playerNo] = InventoryView.main;
                }

                if (playerStats.actionButtonPressed(GameAction.accept))
                {
                    if (playerStats.padNo == PlayerStats.playerPads.keyboard && !playerStats.mouseDisabled)
                    {
                        listItemSelected[playerNo] += playerStats.pointerArea();
                    }
                    // A valid index opens the detail view and restarts the delay counter.
                    if (listItemSelected[playerNo] < itemlist[playerNo].Count)
                    {
                        selectedItemType[playerNo] = itemlist[playerNo][listItemSelected[playerNo]];
                        
                        inventoryView[playerNo] = InventoryView.detailed;
                        menuCounter[playerNo] = 0;

                    }
                }
               
            }
            else if (inventoryView[playerNo] == InventoryView.detailed)
            {
                playerStats.setScreen(1, 2);

                if (menuCounter[playerNo] != 15)
                {
                    menuCounter[playerNo]++;
                    return;
                }

                // Re-read every frame, so the detail view follows a list that a sale has rebuilt.
                selectedItemType[playerNo] = itemlist[playerNo][listItemSelected[playerNo]];
                if (playerStats.actionButtonPressed(GameAction.back))
                {
                    inventoryView[playerNo] = InventoryView.items;
                }
                if (playerStats.actionButtonPressed(GameAction.accept))
                {
                    // The guard blocks selling the only copy of the equipped weapon; spare copies
                    // and other items sell one unit per press.
                    if (selectedItemType[playerNo] != character.equipedWeapon || character.inventory[selectedItemType[playerNo]] > 1)
                    {
                        sell(character);
                        Sound.playSound("cash");
                    }
                }
                // Sell-all needs more than one unit; sellAll then keeps one back if the item is
                // the equipped weapon.
                if (playerStats.actionButtonPressed(GameAction.sellAll) && character.inventory[selectedItemType[playerNo]] > 1)
                {
                    sellAll(character);
                    Sound.playSound("cash");
                }
            }
        }
        /// <summary>
        /// Moves one unit from the character to the shared stock and pays itemSellprice. When the
        /// last unit goes, the key is removed and the list rebuilt, which may push the player
        /// further back to the categories if the category is now empty.
        /// </summary>
        private void sell(Character character)
        {
            character.money += itemSellprice(character, Stats.item[selectedItemType[playerNo]].sellPrice);
            character.inventory[selectedItemType[playerNo]]--;


            if (character.inventory[selectedItemType[playerNo]] == 0)
            {
                character.inventory.Remove(selectedItemType[playerNo]);
                inventoryView[playerNo] = InventoryView.items;
                filterSelling(Stats.item[selectedItemType[playerNo]].type,character);
            }

            int itemNumber;
            // The sold unit becomes buyable from this trader, at its buy price.
            if (inventory.TryGetValue(selectedItemType[playerNo], out itemNumber))
            {
                inventory[selectedItemType[playerNo]]++;
            }
            else
            {
                inventory.Add(selectedItemType[playerNo], 1);
            }


            if (playerNo == 0)
            {
                risingScores.Add(new RisingScore("+$" + itemSellprice(character, Stats.item[selectedItemType[playerNo]].sellPrice), 225, 275, Color.White));
            }
            else
            {
                risingScores.Add(new RisingScore("+$" + itemSellprice(character, Stats.item[selectedItemType[playerNo]].sellPrice), 325, 300, Color.White));
            }
        }

        /// <summary>
        /// Sells every sellable unit of the selected item and shows the total as a rising score.
        /// </summary>
        private void sellAll(Character character)
        {
            sellAll(character, true);
        }
        /// <summary>
        /// Sells every unit of the selected item except one kept back if it is the equipped weapon.
        /// It pays for them at the single-unit sell price, moves them to the shared stock and
        /// returns the total paid. For example, 4 units of the equipped weapon at 50 each pays 50 *
        /// 3 = 150, moves 3 and keeps 1.
        /// </summary>
        private int sellAll(Character character, bool display)
        {
            int equipedIteminInv = 0;
            if (selectedItemType[playerNo] == character.equipedWeapon)
            {
                equipedIteminInv = 1;
            }
            
            // The unit price is truncated before multiplying, so the total equals what selling the
            // units one at a time would pay.
            int totalSoldValue = itemSellprice(character, Stats.item[selectedItemType[playerNo]].sellPrice) * ((character.inventory[selectedItemType[playerNo]]) -equipedIteminInv);
            character.money += totalSoldValue;
            
            
            if (display)
            {
                if (playerNo == 0)
                {
                    risingScores.Add(new RisingScore("+$" + totalSoldValue, 225, 275, Color.White));
                }
                else
                {
                    risingScores.Add(new RisingScore("+$" + totalSoldValue, 325, 300, Color.White));
                }
            }


            int itemNumber;
            if (inventory.TryGetValue(selectedItemType[playerNo], out itemNumber))
            {
                inventory[selectedItemType[playerNo]] += character.inventory[selectedItemType[playerNo]] - equipedIteminInv;
            }
            else
            {
                inventory.Add(selectedItemType[playerNo], character.inventory[selectedItemType[playerNo]] - equipedIteminInv);
            }

            
            
            // The count becomes exactly the kept-back number, 0 or 1.
            character.inventory[selectedItemType[playerNo]] = equipedIteminInv;

            // With nothing kept, the entry is removed and the list rebuilt; with the equipped
            // weapon kept, the entry stays at 1.
            if (character.inventory[selectedItemType[playerNo]] < 1)
            {
                character.inventory.Remove(selectedItemType[playerNo]);
                inventoryView[playerNo] = InventoryView.items;
                filterSelling(Stats.item[selectedItemType[playerNo]].type, character);
            }




            return totalSoldValue;
        }

        /// <summary>
        /// Rebuilds the current player's sell list from their own inventory for one type; only that
        /// player's list changes, since each character has their own inventory.
        /// </summary>
        private void filterSelling(Item.Type type, Character character)
        {
            //  add each to list of that type
            itemlist[playerNo] = new List<Item.Name>();
            foreach (KeyValuePair<Item.Name, int> key in character.inventory)
            {
                if (Stats.item[key.Key].type == type)
                {
                    itemlist[playerNo].Add(key.Key);
                }
            }

            // if none go back
            if (itemlist[playerNo].Count() == 0)
            {
                // An empty list returns to the categories with the refusal sound, both when an
                // empty category is opened and after its last item is sold.
                inventoryView[playerNo] = InventoryView.main;
                Sound.playSound("selectX");
            }
        }

        /// <summary>
        /// Skill shop for the current player: the category view picks one of seven skills, and the
        /// detail view buys that skill's next level on accept. Each level costs 1000 times the
        /// current level (level 0 counts as 1), adjusted by itemBuyprice, and no skill goes past 4.
        /// </summary>
        private void upgrading(PlayerStats playerStats, Character character)
        {
            if (inventoryView[playerNo] == InventoryView.main)
            {
                playerStats.setScreen(1, 5);
                if (playerStats.actionButtonPressed(GameAction.back))
                {
                    subItemSelected[playerNo] = 0;
                    state[playerNo] = StoreState.main;
                }
                // pointerArea is consulted here only for keyboard with mouse, unlike the buy and
                // sell category views, which call it for every input type.
                if (playerStats.padNo == PlayerStats.playerPads.keyboard && !playerStats.mouseDisabled)
                {
                    subItemSelected[playerNo] = playerStats.pointerArea(subItemSelected[playerNo]);
                }
                // Seven skills, 0 to 6, matching the seven rows drawMenus draws for upgrading.
                subItemSelected[playerNo] = MathHelper.Clamp(subItemSelected[playerNo], 0, 6);

                if (playerStats.actionButtonPressed(GameAction.accept)) 
                {
                    menuCounter[playerNo] = 0; 
                    inventoryView[playerNo] = InventoryView.detailed; 
                }


            }
            else
            {
                playerStats.setScreen(1, -1);

                if (menuCounter[playerNo] != 15)
                {
                    menuCounter[playerNo]++;
                    return;
                }

                if (inventoryView[playerNo] == InventoryView.detailed)
                {
                    if (playerStats.actionButtonPressed(GameAction.accept))
                    {

                        // Every case follows the same steps: check that the level is below 4 and
                        // affordable, then play cash, record the stat, charge, show the rising
                        // score, raise the level, and award Skill1 on reaching 4.
                        switch (subItemSelected[playerNo])
                        {
                            case 0: 
                                // Cost of the next level: 1000 at level 0 or 1, 2000 at level 2
                                // and 3000 at level 3, before the discount and bargaining are
                                // applied. With discount 100 and trader level 1, level-3 health
                                // costs 3000.
                                int healthprice = upgradeprice * (character.healthLvl != 0 ? character.healthLvl : 1);
                                if (character.healthLvl < 4 && character.money >= itemBuyprice(character,healthprice))
                                {
                                    Sound.playSound("cash");
                                    Statistics.incrementStatWithValue("CashSpent", itemBuyprice(character,healthprice));
                                    character.money -= itemBuyprice(character,healthprice);
                                    if (playerNo == 0)
                                    {
                                        risingScores.Add(new RisingScore("-$" + itemBuyprice(character, healthprice), 225, 275, Color.White));
                                    }
                                    else
                                    {
                                        risingScores.Add(new RisingScore("-$" + itemBuyprice(character, healthprice), 325, 300, Color.White));
                                    }
                                    character.healthLvl += 1;
                                    // Only the health upgrade also raises current health, by 100.
                                    character.health += 100;
                                    if (character.healthLvl == 4)
                                    {
                                        Achievements.SetAchievement("Skill1");
                                    }
                                }
                                break;

                        case 1: 
                                int speedPrice = upgradeprice * (character.speedLvl != 0 ? character.speedLvl : 1);
                                if (character.speedLvl < 4 && character.money >= itemBuyprice(character, speedPrice))
                                {
                                    Sound.playSound("cash");
                                    Statistics.incrementStatWithValue("CashSpent", itemBuyprice(character,speedPrice));
                                    character.money -= itemBuyprice(character,speedPrice);
                                    if (playerNo == 0)
                                    {
                                        risingScores.Add(new RisingScore("-$" + itemBuyprice(character, speedPrice), 225, 275, Color.White));
                                    }
                                    else
                                    {
                                        risingScores.Add(new RisingScore("-$" + itemBuyprice(character, speedPrice), 325, 300, Color.White));
                                    }
                                    character.speedLvl += 1;
                                    if (character.speedLvl == 4)
                                    {
                                        Achievements.SetAchievement("Skill1");
                                    }
                                }
                                break;

                        case 2: 
                                int gunSkillPrice = upgradeprice * (character.gunSkillLvl != 0 ? character.gunSkillLvl : 1);
                                if (character.gunSkillLvl < 4 && character.money >= itemBuyprice(character, gunSkillPrice))
                                {
                                    Sound.playSound("cash");
                                    Statistics.incrementStatWithValue("CashSpent", itemBuyprice(character,gunSkillPrice));
                                    character.money -= itemBuyprice(character,gunSkillPrice);
                                    if (playerNo == 0)
                                    {
                                        risingScores.Add(new RisingScore("-$" + itemBuyprice(character, gunSkillPrice), 225, 275, Color.White));
                                    }
                                    else
                                    {
                                        risingScores.Add(new RisingScore("-$" + itemBuyprice(character, gunSkillPrice), 325, 300, Color.White));
                                    }
                                    character.gunSkillLvl += 1;
                                    if (character.gunSkillLvl == 4)
                                    {
                                        Achievements.SetAchievement("Skill1");
                                    }
                                }
                                break;

                        case 3: 
                                int meleeSkillPrice = upgradeprice * (character.meleeSkillLvl != 0 ? character.meleeSkillLvl : 1);
                                if (character.meleeSkillLvl < 4 && character.money >= itemBuyprice(character,meleeSkillPrice))
                                {
                                    Sound.playSound("cash");
                                    Statistics.incrementStatWithValue("CashSpent", itemBuyprice(character,meleeSkillPrice));
                                    character.money -= itemBuyprice(character,meleeSkillPrice);
                                    if (playerNo == 0)
                                    {
                                        risingScores.Add(new RisingScore("-$" + itemBuyprice(character, meleeSkillPrice), 225, 275, Color.White));
                                    }
                                    else
                                    {
                                        risingScores.Add(new RisingScore("-$" + itemBuyprice(character, meleeSkillPrice), 325, 300, Color.White));
                                    }
                                    character.meleeSkillLvl += 1;
                                    if (character.meleeSkillLvl == 4)
                                    {
                                        Achievements.SetAchievement("Skill1");
                                    }
                                }
                                break;

                        case 4: 
                                int strengthPrice = upgradeprice * (character.loadLvl != 0 ? character.loadLvl : 1);
                                if (character.loadLvl < 4 && character.money >= itemBuyprice(character,strengthPrice))
                                {
                                    Sound.playSound("cash");
                                    Statistics.incrementStatWithValue("CashSpent", itemBuyprice(character,strengthPrice));
                                    character.money -= itemBuyprice(character,strengthPrice);
                                    if (playerNo == 0)
                                    {
                                        risingScores.Add(new RisingScore("-$" + itemBuyprice(character, strengthPrice), 225, 275, Color.White));
                                    }
                                    else
                                    {
                                        risingScores.Add(new RisingScore("-$" + itemBuyprice(character, strengthPrice), 325, 300, Color.White));
                                    }
                                    character.loadLvl += 1;
                                    if (character.loadLvl == 4)
                                    {
                                        Achievements.SetAchievement("Skill1");
                                    }
                                }
                                break;

                        case 5:
                                // Bargaining is priced at the current trader level; the new level
                                // then changes every later buy and sell price.
                                int barginingSkillPrice = upgradeprice * (character.traderLvl != 0 ? character.traderLvl : 1);
                                if (character.traderLvl < 4 && character.money >= itemBuyprice(character, barginingSkillPrice))
                                {
                                    Sound.playSound("cash");
                                    Statistics.incrementStatWithValue("CashSpent", itemBuyprice(character,barginingSkillPrice));
                                    character.money -= itemBuyprice(character,barginingSkillPrice);
                                    if (playerNo == 0)
                                    {
                                        risingScores.Add(new RisingScore("-$" + itemBuyprice(character, barginingSkillPrice), 225, 275, Color.White));
                                    }
                                    else
                                    {
                                        risingScores.Add(new RisingScore("-$" + itemBuyprice(character, barginingSkillPrice), 325, 300, Color.White));
                                    }
                                    character.traderLvl += 1;
                                    if (character.traderLvl == 4)
                                    {
                                        Achievements.SetAchievement("Skill1");
                                    }
                                } 
                                break;

                        case 6: 
                                int luckPrice = upgradeprice * (character.luckLvl != 0 ? character.luckLvl : 1);
                                if (character.luckLvl < 4 && character.money >= itemBuyprice(character,luckPrice))
                                {
                                    Sound.playSound("cash");
                                    Statistics.incrementStatWithValue("CashSpent", itemBuyprice(character,luckPrice));
                                    character.money -= itemBuyprice(character,luckPrice);
                                    if (playerNo == 0)
                                    {
                                        risingScores.Add(new RisingScore("-$" + itemBuyprice(character, luckPrice), 225, 275, Color.White));
                                    }
                                    else
                                    {
                                        risingScores.Add(new RisingScore("-$" + itemBuyprice(character, luckPrice), 325, 300, Color.White));
                                    }
                                    character.luckLvl += 1;
                                    if (character.luckLvl == 4)
                                    {
                                        Achievements.SetAchievement("Skill1");
                                    }
                                }
                                break;
                        }

                        // Checked after every accept, so SkillAll is awarded on the purchase that
                        // brings all seven skills to 4, and again on any later accept.
                        if(character.gunSkillLvl == 4 
                            && character.healthLvl == 4
                            && character.loadLvl == 4
                            && character.luckLvl  == 4
                            && character.meleeSkillLvl  == 4
                            && character.speedLvl == 4
                            && character.traderLvl  == 4)
                        {
                            Achievements.SetAchievement("SkillAll");
                        }
                        // Called on every accept in the detail view, whether or not a purchase
                        // happened.
                        character.upgradeUpdate();
                    }

                    // Back returns to the skill list, not to the main menu.
                    if (playerStats.actionButtonPressed(GameAction.back))
                    {
                        inventoryView[playerNo] = InventoryView.main;
                    }
                }
            }
        }

        /// <summary>
        /// Re-syncs player 0's buy state with the shared stock after player 1's turn. It leaves a
        /// detail view whose item is gone, rebuilds the lists, clamps the index and re-reads the
        /// selected item. It does nothing unless player 0 is buying.
        /// </summary>
        private void player1Code4Proof()
        {
            if (state[0] == StoreState.buying)
            {
                // Forces playerNo to 0 whatever the caller set, so the rest of the method acts on
                // player 0.
                playerNo = 0;
                if (inventoryView[playerNo] == InventoryView.detailed)
                {
                    int number = 0;
                    if (!inventory.TryGetValue(selectedItemType[playerNo], out number))
                    {
                        inventoryView[playerNo] = InventoryView.items;
                    }
                }
                // filterBuying also rebuilds player 1's list if player 1 is buying.
                filterBuying();
                listItemSelected[playerNo] = MathHelper.Clamp(listItemSelected[playerNo], 0, itemlist[playerNo].Count() - 1);

                // An empty list sends player 0 to the category view before the indexed read below,
                // which needs at least one entry.
                if (itemlist[playerNo].Count == 0)
                {
                    state[playerNo] = StoreState.buying;
                    inventoryView[playerNo] = InventoryView.main;
                    return;
                }

                selectedItemType[playerNo] = itemlist[playerNo][listItemSelected[playerNo]];
               

                
            }
           
        }

        /// <summary>
        /// Copies the appearance, discount, flicker, wanted item and stock into a save record,
        /// storing item names as their int values. Menu state and canSave are not part of the
        /// record; the save constructor sets canSave to true.
        /// </summary>
        public SaveFile.SaveTrader Save()
        {
            SaveFile.SaveTrader traderSave = new SaveFile.SaveTrader();
            traderSave.discountPercentage = discountPercentage;
            traderSave.lightFlicker = lightFlicker;
            traderSave.traiderSpriteNo = traiderSpriteNo;
            traderSave.wanted = wanted;

            traderSave.inventory = new SerializableDictionary<int, int>();
            foreach (KeyValuePair<Item.Name, int> pair in inventory)
            {
                traderSave.inventory.Add((int)pair.Key, pair.Value);
            }

            return traderSave;
        }
        // draw the store stuff
        public void draw( Character[] characters, PlayerStats[] playerStats)
        {
            // Opening, first half: for counts 0 to 14, two bars grow 24 pixels a frame from the
            // top and bottom edges, and the method returns so the shop is not drawn behind them.
            if (state[2] == StoreState.enteringTrader)
            {
                if (menuCounter[2] < 15)
                {
                    Sprite.batch.Draw(Sprite.block, new Rectangle(0, 0, 1280, menuCounter[2] * 24), new Color(13, 19, 0));
                    Sprite.batch.Draw(Sprite.block, new Rectangle(0, 720 - (menuCounter[2] * 24), 1280, 720), new Color(13, 19, 0));
                    return;
                }
            }
            else if (state[2] == StoreState.exitingTrader)
            {
                // Closing, second half: the shop is no longer drawn, and the bars retreat from the
                // middle, the top one to a height of 320 - (count - 15) * 24 pixels.
                if (menuCounter[2] >= 15)
                {
                    Sprite.batch.Draw(Sprite.block, new Rectangle(0, 0, 1280,  320 - ((menuCounter[2] - 15) * 24)), new Color(13, 19, 0));
                    Sprite.batch.Draw(Sprite.block, new Rectangle(0, 320 + ((menuCounter[2] - 15) * 24), 1280, 720), new Color(13, 19, 0));
                    return;
                }
            }

            // draw background
            if (flickerCounter > 5)
            {
                // white bg
                Sprite.batch.Draw(Sprite.traderlight, new Rectangle(0, 0, 1280, 720), Color.White);
                // Frames in the traders sheet are 33 by 23 pixels; this scales the chosen frame
                // five times to 165 by 115 and mirrors it horizontally.
                Sprite.batch.Draw(Sprite.traders, new Rectangle(385, 150, 165, 115), new Rectangle(33 * traiderSpriteNo, 0, 33, 23), Color.White, 0f, new Vector2(15, 00), SpriteEffects.FlipHorizontally, 0);

                // rising scores
                foreach (RisingScore r in risingScores)
                {
                    r.draw(0);
                }

                characters[0].drawStill( new Vector2(150f, 200f), Color.White);
                if (characters[1].alive)
                {
                    characters[1].drawStill( new Vector2(250f, 225f), Color.White);
                }

            }
            else
            {
                // black bg
                Sprite.batch.Draw(Sprite.traderDark, new Rectangle(0, 0, 1280, 720), Color.White);
                // In dark frames the trader and the characters are drawn with a black tint.
                Sprite.batch.Draw(Sprite.traders, new Rectangle(385, 150, 165, 115), new Rectangle(33 * traiderSpriteNo, 0, 33, 23), Color.Black, 0f, new Vector2(15, 00), SpriteEffects.FlipHorizontally, 0);
                
                // rising scores
                foreach (RisingScore r in risingScores)
                {
                    r.draw(0);
                }

                characters[0].drawStill( new Vector2(150f, 200f), Color.Black);
                if (characters[1].alive)
                {
                    characters[1].drawStill( new Vector2(250f, 225f), Color.Black);
                }
            }

            // menu drawing!
            if (!characters[1].alive)
            {
                // With player 1 dead, only player 0's menu is drawn, on the right half, with a
                // status panel on the left; otherwise player 1 is on the right and player 0 on the
                // left. playerNo is set because drawMenus reads the per-player arrays through it,
                // and it ends at 0.
                playerNo = 0;
                characters[0].drawMiniStatus( new Vector2(128, 448));
                drawMenus(new Vector2(645, 72), false, characters[playerNo], playerStats[playerNo],  false);
            }
            else
            {
                playerNo = 1;
                drawMenus(new Vector2(645, 72), false, characters[playerNo], playerStats[playerNo],  true);
                playerNo = 0;
                drawMenus(new Vector2(128, 72), false, characters[playerNo], playerStats[playerNo],  true);
            }

            // draw front bg
            Sprite.batch.Draw(Sprite.dark, new Rectangle(0, 0, 1280, 720), Color.Black);

            // end of store Drawing
            if (state[2] == StoreState.enteringTrader)
            {
                // Opening, second half: the bars retreat over the freshly drawn shop, revealing it
                // from the middle outward.
                if (menuCounter[2] >= 15)
                {
                    Sprite.batch.Draw(Sprite.block, new Rectangle(0, 0, 1280, 320 - ((menuCounter[2] - 15) * 24)), new Color(13, 19, 0));
                    Sprite.batch.Draw(Sprite.block, new Rectangle(0, 320 + ((menuCounter[2] - 15) * 24), 1280, 720), new Color(13, 19, 0));
                }
            }
            else if (state[2] == StoreState.exitingTrader)
            {
                // Closing, first half: the bars grow over the shop, mirroring the opening's first
                // half.
                if (menuCounter[2] < 15)
                {
                    Sprite.batch.Draw(Sprite.block, new Rectangle(0, 0, 1280, menuCounter[2] * 24), new Color(13, 19, 0));
                    Sprite.batch.Draw(Sprite.block, new Rectangle(0, 720 - (menuCounter[2] * 24), 1280, 720), new Color(13, 19, 0));
                }
            }

        }

        /// <summary>
        /// Draws one player's menus at pos: the main menu every time, then the buying, selling,
        /// upgrading or job panel on top of it, offset 7 pixels down and right.
        /// </summary>
        private void drawMenus(Vector2 pos, bool fromRight, Character character, PlayerStats playerStats, bool coop)
        {
            Color chosenColor;
            // Player 0's highlights are green and player 1's are red.
            if (playerNo == 0)
            {
                chosenColor = Color.Green;
            }
            else
            {
                chosenColor = Color.Red;
            }

            int animationOffset = 0;
            // Slide-in offset from the player's counter: 600 - count * 40 pixels, negated on the
            // left half so panels enter from that side's edge. Count 5 gives 400 (-400 on the
            // left), and count 15 gives 0.
            if (pos.X < 640)
            {
                animationOffset = -(600 - (     menuCounter[playerNo] * 40));
            }
            else
            {
                animationOffset = 600 - (menuCounter[playerNo] * 40);
            }
            
            // A player who has chosen exit gets no menu at all.
            if (state[playerNo] == StoreState.exitingTrader)
            {
                return;
            }

            Sprite.drawMsgbox(new Rectangle((int)pos.X, (int)pos.Y, 507, 576));
            Sprite.drawText(pos  + new Vector2(512 - 279, 3), "Welcome Stranger!", 3f, Color.White, Justification.centered);

            // The highlight box moves 75 pixels per row, matching the 75-pixel spacing of the six
            // labels below.
            Sprite.drawMsgbox(new Rectangle((int)pos.X + 70, (int)pos.Y + 63 + mainItemSelected[playerNo] * 75, 350, 80), chosenColor);

            Sprite.drawText(pos + new Vector2(85, 78), "Buy");
            Sprite.drawText(pos + new Vector2(85, 78 + 75), "Sell");
            Sprite.drawText(pos + new Vector2(85, 78 + 150), "Upgrades");
            int itemNumber = 0;
            // Wanted is highlighted in the player's colour when they hold the wanted item and so
            // can complete the job.
            if (character.inventory.TryGetValue(wanted, out itemNumber))
            {
                Sprite.drawText(pos + new Vector2(85, 78 + 225), "Wanted", 5f, chosenColor);
            }
            else
            {
                Sprite.drawText(pos + new Vector2(85, 78 + 225), "Wanted");
            }

            // Save is greyed for player 1 and in a store without saving, matching the checks in
            // mainMenu.
            if (playerNo == 1 || !canSave)
            {
                Sprite.drawText(pos + new Vector2(85, 78 + 225 + 75), "Save", 5f, Color.Gray);
            }
            else
            {
                Sprite.drawText(pos + new Vector2(85, 78 + 225 + 75), "Save");
            }

            Sprite.drawText(pos + new Vector2(85, 78 + 225 + 150), "Exit");


            switch (state[playerNo])
            {
                case StoreState.buying:
                    {
                        Sprite.drawMsgbox(new Rectangle((int)pos.X + 7, (int)pos.Y + 7, 507, 576));
                        Sprite.drawText(pos + new Vector2(240, 10), "What cha buyin?", 3f, Color.White, Justification.centered);
                        

                        // The category highlight moves 72 pixels per row, the same step that yPos
                        // takes between labels.
                        Sprite.drawMsgbox(new Rectangle((int)pos.X + 18, (int)pos.Y + 60 + subItemSelected[playerNo] * 72, 490, 80), chosenColor);

                        int yPos = 78;
                        Sprite.drawText( pos + new Vector2(28, yPos), "Weapons", 3f);
                        Sprite.drawText( pos + new Vector2(28, yPos += 72), "Throwable Weapons", 3f);
                        Sprite.drawText( pos + new Vector2(28, yPos += 72), "Items", 3f);
                        Sprite.drawText( pos + new Vector2(28, yPos += 72), "Ammo", 3f);
                        Sprite.drawText( pos + new Vector2(28, yPos += 72), "Valuables", 3f);

                        switch (inventoryView[playerNo])
                        {
                            case InventoryView.items:
                                // The list slides in with the offset; the flag passed is false for
                                // keyboard with mouse and true for other input.
                                InGameMenu.Drawlist(pos + new Vector2(14 +animationOffset, 14), itemlist[playerNo], character, playerStats, listItemSelected[playerNo], this,
               playerStats.padNo == PlayerStats.playerPads.keyboard && !playerStats.mouseDisabled ? false : true, inventory, MenuType.buying, playerNo, true);

                                break;
                            case InventoryView.detailed:

                                // Behind the detail panel, the list is drawn still and with the
                                // flag false, while the detail panel slides in.
                                InGameMenu.Drawlist(pos + new Vector2(14, 14), itemlist[playerNo], character, playerStats, listItemSelected[playerNo], this,
               false, inventory, MenuType.buying, playerNo, false);

                                // Shows the item at the list index together with its adjusted buy
                                // price and the count the trader still has.
                                InGameMenu.DrawDetailed(pos + new Vector2(21 + animationOffset, 128), character, playerStats, itemlist[playerNo][listItemSelected[playerNo]],
                          itemBuyprice(character, Stats.item[selectedItemType[playerNo]].buyPrice),
                          inventory[selectedItemType[playerNo]], MenuType.buying);

                                if (coop)
                                {
                                    character.drawMiniMiniStatus(pos + new Vector2(21 + animationOffset, 0));
                                }
                                break;
                        }
                        // The on-screen back button is drawn only for keyboard with mouse.
                        if (playerStats.padNo == PlayerStats.playerPads.keyboard && !playerStats.mouseDisabled)
                        {
                            playerStats.drawbutton( GameAction.back, pos + new Vector2(340, 573), 2f, new Vector2(0, 0), Color.White);
                            Sprite.drawText( pos + new Vector2(400, 580), "Back", 3f);
                        }
                        break;
                    }
                case StoreState.selling:
                    {
                        Sprite.drawMsgbox(new Rectangle((int)pos.X + 7, (int)pos.Y + 7, 507, 576));
                        Sprite.drawText(pos + new Vector2(240, 10), "What cha sellin?", 3f, Color.White, Justification.centered);


                        Sprite.drawMsgbox(new Rectangle((int)pos.X + 18, (int)pos.Y + 60 + subItemSelected[playerNo] * 72, 490, 80), chosenColor);

                        int yPos = 78;
                        Sprite.drawText( pos + new Vector2(28, yPos), "Weapons", 3f);
                        Sprite.drawText( pos + new Vector2(28, yPos += 72), "Throwable Weapons", 3f);
                        Sprite.drawText( pos + new Vector2(28, yPos += 72), "Items", 3f);
                        Sprite.drawText( pos + new Vector2(28, yPos += 72), "Valuables", 3f);

                        switch (inventoryView[playerNo])
                        {
                            case InventoryView.items:
                                InGameMenu.Drawlist(pos + new Vector2(14 + animationOffset, 14), itemlist[playerNo], character, playerStats, listItemSelected[playerNo], this,
                                    playerStats.padNo == PlayerStats.playerPads.keyboard && !playerStats.mouseDisabled ? false : true,character.inventory, MenuType.selling, playerNo, true);
                                // The sell-all prompt appears only on the valuables list, the one
                                // list view where selling handles the sellAll action.
                                if (inentoryType[playerNo] == Item.Type.valuable)
                                {
                                    playerStats.drawbutton( GameAction.sellAll, new Vector2(pos.X + 50, 665), 2f, new Vector2(12f, 12.5f), Color.White);
                                    Sprite.drawText( new Vector2(pos.X + 50 + 34, 650), "sell all", 3f);
                                }
                                break;
                            case InventoryView.detailed:

                                InGameMenu.Drawlist(pos + new Vector2(14, 14), itemlist[playerNo], character, playerStats, listItemSelected[playerNo], this,
               false, character.inventory, MenuType.selling, playerNo, false);

                                // The detail view shows the adjusted sell price and how many units
                                // the player holds.
                                InGameMenu.DrawDetailed(pos + new Vector2(21 + animationOffset, 128), character, playerStats, itemlist[playerNo][listItemSelected[playerNo]],
                          itemSellprice(character, Stats.item[selectedItemType[playerNo]].sellPrice),
                          character.inventory[selectedItemType[playerNo]], MenuType.selling);

                                if (coop)
                                {
                                    character.drawMiniMiniStatus(pos + new Vector2(21 + animationOffset, 0));
                                }
                                break;
                        }
                        if (playerStats.padNo == PlayerStats.playerPads.keyboard && !playerStats.mouseDisabled)
                        {
                            playerStats.drawbutton( GameAction.back, pos + new Vector2(340, 573), 2f, new Vector2(0, 0), Color.White);
                            Sprite.drawText( pos + new Vector2(400, 580), "Back", 3f);
                        }
                        break;

                    }
                case StoreState.upgrading:
                    {
                        Sprite.drawMsgbox(new Rectangle((int)pos.X + 7, (int)pos.Y + 7, 507, 576));
                        Sprite.drawText(pos + new Vector2(240, 10), "What cha upgradin?", 3f, Color.White, Justification.centered);
                        
                        Sprite.drawMsgbox(new Rectangle((int)pos.X + 18, (int)pos.Y + 60 + subItemSelected[playerNo] * 72, 490, 80), chosenColor);

                        // Set only when the highlighted skill is affordable and below level 4,
                        // then passed to DrawUpgrade.
                        bool showDescription = false;
                        Color notifCol;
                        int yPos = 70;

                        #region health
                        // Each skill row uses the same price formula as upgrading, so the shown
                        // price is the one charged; white means affordable and below level 4, grey
                        // means otherwise.
                        int upgradeNotificationprice = upgradeprice * (character.healthLvl != 0 ? character.healthLvl : 1);
                        if (character.money >= itemBuyprice(character, upgradeNotificationprice) && character.healthLvl != 4)
                        {
                            if (subItemSelected[playerNo] == 0)
                            {
                                showDescription = true;
                            }
                            notifCol = Color.White;
                        }
                        else
                        {
                            notifCol = Color.Gray;
                        }
                        Sprite.drawText( pos + new Vector2(28, yPos), "Max health", 3f, notifCol);
                        // A maxed skill hides its price and next level but still advances yPos by
                        // 72, keeping the rows aligned with the 72-pixel highlight.
                        if (character.healthLvl != 4)
                        {
                            Sprite.drawText( pos + new Vector2(28, yPos += 36), "$" + itemBuyprice(character, upgradeNotificationprice), 2f, notifCol);
                            Sprite.drawText(pos + new Vector2(512-15, yPos), "level " + (character.healthLvl + 1), 2f, notifCol, Justification.right);
                            yPos += 36;
                        }
                        else
                        {
                            yPos += 72;
                        }
                        #endregion
                        #region speed
                        upgradeNotificationprice = upgradeprice * (character.speedLvl != 0 ? character.speedLvl : 1);
                        if (character.money >= itemBuyprice(character,upgradeNotificationprice) && character.speedLvl != 4)
                        {
                            if (subItemSelected[playerNo] == 1)
                            {
                                showDescription = true;
                            }
                            notifCol = Color.White;
                        }
                        else
                        {
                            notifCol = Color.Gray;
                        }
                        Sprite.drawText( pos + new Vector2(28, yPos), "Running Speed", 3f, notifCol);
                        if (character.speedLvl != 4)
                        {
                            Sprite.drawText( pos + new Vector2(28, yPos += 36), "$" + itemBuyprice(character,upgradeNotificationprice), 2f, notifCol);
                            Sprite.drawText(pos + new Vector2(512 - 15, yPos), "level " + (character.speedLvl + 1), 2f, notifCol, Justification.right);
                            yPos += 36;
                        }
                        else
                        {
                            yPos += 72;
                        }
                        #endregion
                        #region gun
                        upgradeNotificationprice = upgradeprice * (character.gunSkillLvl != 0 ? character.gunSkillLvl : 1);
                        if (character.money >= itemBuyprice(character, upgradeNotificationprice) && character.gunSkillLvl != 4)
                        {
                            if (subItemSelected[playerNo] == 2)
                            {
                                showDescription = true;
                            }
                            notifCol = Color.White;
                        }
                        else
                        {
                            notifCol = Color.Gray;
                        }
                        Sprite.drawText( pos + new Vector2(28, yPos), "Weapon Skill", 3f, notifCol);
                        if (character.gunSkillLvl != 4)
                        {
                            Sprite.drawText( pos + new Vector2(28, yPos += 36), "$" + itemBuyprice(character, upgradeNotificationprice), 2f, notifCol);
                            Sprite.drawText(pos + new Vector2(512 - 15, yPos), "level " + (character.gunSkillLvl + 1), 2f, notifCol, Justification.right);
                            yPos += 36;
                        }
                        else
                        {
                            yPos += 72;
                        }
                        #endregion
                        #region melee
                        upgradeNotificationprice = upgradeprice * (character.meleeSkillLvl != 0 ? character.meleeSkillLvl : 1);
                        if (character.money >= itemBuyprice(character, upgradeNotificationprice) && character.meleeSkillLvl != 4)
                        {
                            if (subItemSelected[playerNo] == 3)
                            {
                                showDescription = true;
                            }
                            notifCol = Color.White;
                        }
                        else
                        {
                            notifCol = Color.Gray;
                        }
                        Sprite.drawText( pos + new Vector2(28, yPos), "Melee Skill", 3f, notifCol);
                        if (character.meleeSkillLvl != 4)
                        {
                            Sprite.drawText( pos + new Vector2(28, yPos += 36), "$" + itemBuyprice(character, upgradeNotificationprice), 2f, notifCol);
                            Sprite.drawText(pos + new Vector2(512 - 15, yPos), "level " + (character.meleeSkillLvl + 1), 2f, notifCol, Justification.right);
                            yPos += 36;
                        }
                        else
                        {
                            yPos += 72;
                        }
                        #endregion
                        #region strenth
                        upgradeNotificationprice = upgradeprice * (character.loadLvl != 0 ? character.loadLvl : 1);
                        if (character.money >= itemBuyprice(character, upgradeNotificationprice) && character.loadLvl != 4)
                        {
                            if (subItemSelected[playerNo] == 4)
                            {
                                showDescription = true;
                            }
                            notifCol = Color.White;
                        }
                        else
                        {
                            notifCol = Color.Gray;
                        }
                        Sprite.drawText( pos + new Vector2(28, yPos), "Strength", 3f, notifCol);
                        if (character.loadLvl != 4)
                        {
                            Sprite.drawText( pos + new Vector2(28, yPos += 36), "$" + itemBuyprice(character,upgradeNotificationprice), 2f, notifCol);
                            Sprite.drawText(pos + new Vector2(512 - 15, yPos), "level " + (character.loadLvl + 1), 2f, notifCol, Justification.right);
                            yPos += 36;
                        }
                        else
                        {
                            yPos += 72;
                        }
                        #endregion
                        #region trader
                        // Priced at the current bargaining level through itemBuyprice, whose bonus
                        // itself depends on that level.
                        upgradeNotificationprice = upgradeprice * (character.traderLvl != 0 ? character.traderLvl : 1);
                        if (character.money >= itemBuyprice(character, upgradeNotificationprice) && character.traderLvl != 4)
                        {
                            if (subItemSelected[playerNo] == 5)
                            {
                                showDescription = true;
                            }
                            notifCol = Color.White;
                        }
                        else
                        {
                            notifCol = Color.Gray;
                        }
                        Sprite.drawText( pos + new Vector2(28, yPos), "Bargaining  skill", 3f, notifCol);
                        if (character.traderLvl != 4)
                        {
                            Sprite.drawText( pos + new Vector2(28, yPos += 36), "$" + itemBuyprice(character, upgradeNotificationprice), 2f, notifCol);
                            Sprite.drawText(pos + new Vector2(512 - 15, yPos), "level " + (character.traderLvl + 1), 2f, notifCol, Justification.right);
                            yPos += 36;
                        }
                        else
                        {
                            yPos += 72;
                        }
                        #endregion
                        #region luck
                        upgradeNotificationprice = upgradeprice * (character.luckLvl != 0 ? character.luckLvl : 1);
                        if (character.money >= itemBuyprice(character, upgradeNotificationprice) && character.luckLvl != 4)
                        {
                            if (subItemSelected[playerNo] == 6)
                            {
                                showDescription = true;
                            }
                            notifCol = Color.White;
                        }
                        else
                        {
                            notifCol = Color.Gray;
                        }
                        Sprite.drawText( pos + new Vector2(28, yPos), "Luck", 3f, notifCol);
                        if (character.luckLvl != 4)
                        {
                            Sprite.drawText( pos + new Vector2(28, yPos += 36), "$" + itemBuyprice(character, upgradeNotificationprice), 2f, notifCol);
                            Sprite.drawText(pos + new Vector2(512 - 15, yPos), "level " + (character.luckLvl + 1), 2f, notifCol, Justification.right);
                            yPos += 36;
                        }
                        else
                        {
                            yPos += 72;
                        }
                        #endregion

                        // The skill detail panel is drawn, sliding in, only after accept has
                        // opened the detail view.
                        if (inventoryView[playerNo] == InventoryView.detailed)
                        {
                            InGameMenu.DrawUpgrade(pos + new Vector2(14 + animationOffset, 128), character, playerStats,
                                subItemSelected[playerNo],
                                showDescription);
                            if (coop)
                            {
                                character.drawMiniMiniStatus(pos + new Vector2(14 + animationOffset, 0));
                            }
                        }

                        if (playerStats.padNo == PlayerStats.playerPads.keyboard && !playerStats.mouseDisabled)
                        {
                            playerStats.drawbutton( GameAction.back, pos + new Vector2(340, 573), 2f, new Vector2(0, 0), Color.White);
                            Sprite.drawText( pos + new Vector2(400, 580), "Back", 3f);
                        }
                        break;
                    }
                case StoreState.job:
                    // The job panel shows the wanted item whether or not the player holds it.
                    InGameMenu.DrawDetailed(pos + new Vector2(7 + animationOffset, 128), character, playerStats, wanted);
                    if (coop)
                    {
                        character.drawMiniMiniStatus(pos + new Vector2(7 + animationOffset, 0));
                    }
                    if (playerStats.padNo == PlayerStats.playerPads.keyboard && !playerStats.mouseDisabled)
                    {
                        playerStats.drawbutton( GameAction.back, pos + new Vector2(340, 573), 2f, new Vector2(0, 0), Color.White);
                        Sprite.drawText( pos + new Vector2(400, 580), "Back", 3f);
                    }

                    break;


            }



        }

        /// <summary>
        /// enteringTrader must stay the first member: new state arrays default to it, which is how
        /// a fresh or reloaded trader starts with the opening transition.
        /// </summary>
        enum StoreState
        {
            enteringTrader, exitingTrader, main, buying, selling, upgrading, job
        }
    }
}
