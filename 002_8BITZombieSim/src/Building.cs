/*
 * Holds one street building: its facade and state, the loot split into one share per player, and
 * the scavenging screen shown while players are inside. A building is made either from a save
 * record or from a seed, whose rolls choose its type, alarm, state and loot, and Save writes back
 * the fields the load constructor reads. While players are inside, the caller runs the public
 * updateInventory and drawInventory each frame. They step a timed transition through
 * inventoryState and menuCounter[2], and before calling the private helpers they set the shared
 * playerNo field, which those helpers use to index every per-player array.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace _8_BIT_Zombie_Sim
{
    class Building
    {
        //scene control
        public BuildingInventoryState inventoryState = BuildingInventoryState.enteringBuilding;
        /// <summary>
        /// Chosen at construction. The inventory screen turns it to raided once the loot is
        /// emptied, and draw picks its overlay row from it.
        /// </summary>
        public BuildingState state;
        /// <summary>
        /// Only created for trader buildings; Save writes it out only when it is not null.
        /// </summary>
        public Traider traider;
        //building qualities
        public int buildingPos, buildingNo;
        public bool alarmed;
        /// <summary>
        /// Index into Sprite.houses for the interior background, set by generateBuilding.
        /// </summary>
        public int interiorNo;
        //inventory interface
        bool p1Leaving = false, p2leaving = false;
        /// <summary>
        /// Entries 0 and 1 count frames of each player's detail-panel slide-in and stop at 15;
        /// entry 2 counts the shared 30-frame enter and exit transition.
        /// </summary>
        public int[] menuCounter = new int[3];
        /// <summary>
        /// Per-player snapshot of the inventory keys, rebuilt every frame by the private
        /// updateInventory; itemSelected indexes into it, so it must match the dictionary's order
        /// when items are taken.
        /// </summary>
        Item.Name[][] Listofitems = new Item.Name[2][];
        /// <summary>
        /// Whether each player is in the item detail panel rather than the list.
        /// </summary>
        bool[] detailedView = new bool[2];
        /// <summary>
        /// Loot for player 1 at index 0 and player 2 at index 1. Each player browses and takes only
        /// from their own share, though single units can be passed across.
        /// </summary>
        Dictionary<Item.Name, int>[] inventory = new Dictionary<Item.Name, int>[2];
        int[] itemSelected = new int[2];
        /// <summary>
        /// Current player for every private helper. Callers must set it before each call, because
        /// no helper receives the player index any other way.
        /// </summary>
        int playerNo;

        /// <summary>
        /// Rebuilds a building from a save record, turning the stored int keys back into Item.Name.
        /// Position is not in the record and comes from the caller. The interior is rolled again by
        /// generateBuilding, so a store or house may show a different interior after loading.
        /// </summary>
        public Building(SaveFile.saveBuilding buildingSave, int iBuildingPos)
        {
            inventory[0] = new Dictionary<Item.Name, int>();
            inventory[1] = new Dictionary<Item.Name, int>();
            foreach (KeyValuePair<int, int> pair in buildingSave.inventory[0])
            {
                inventory[0].Add((Item.Name)pair.Key, pair.Value);
            }
            foreach (KeyValuePair<int, int> pair in buildingSave.inventory[1])
            {
                inventory[1].Add((Item.Name)pair.Key, pair.Value);
            }
            itemSelected[0] = 0;
            itemSelected[1] = 0;
            buildingPos = iBuildingPos;
            alarmed = buildingSave.alarmed;
            buildingNo = buildingSave.buildingNo;
            generateBuilding();
            state = buildingSave.state;
            if (state == BuildingState.trader)
            {
                traider = new Traider(buildingSave.traider);
            }
        }

        /// <summary>
        /// Generates a building from a seed, so the same arguments give the same type, alarm, state
        /// and loot. iBuildingNo and iState, when given, override the rolls for scripted scenes.
        /// The director's chances set how often a building comes out raided or boarded.
        /// </summary>
        public Building(int seed, StreetType type, int streetNo, Item.Name[] houseRollTable, Item.Name[] storeRollTable, bool coop, int? iBuildingNo, BuildingState? iState, AI_Director director)
        {
            inventory[0] = new Dictionary<Item.Name, int>();
            inventory[1] = new Dictionary<Item.Name, int>();
            Random random = new Random(seed);
            //sets the building to be alarmed
            if (streetNo > 3 && random.Next(0, 40) == 0)
                alarmed = true;
            // The alarm roll only draws from random when streetNo is above 3 (a 1 in 40 chance),
            // so every later roll, this one included, shifts with the street number.
            buildingNo = buildingRolltable(type, random);
            //overwrite random roll with cutscene value
            if (iBuildingNo != null)
            {
                buildingNo = (int)iBuildingNo;
            }
            generateBuilding();
            // A single roll from 0 to 99 decides both raided and boarded. Example: with
            // chanceOfNormal 70 and chanceOfboarded 10, rolls 0 to 29 give raided and 30 to 99
            // give normal with loot; rolls 0 to 14 then become boardedUp, so in this case a
            // boarded building holds no loot.
            int chance = random.Next(0, 100);
            //do not overwrite
            if (iState == null)
            {
                this.state = BuildingState.normal;
                if (chance < 100 - director.chanceOfNormal)
                {
                    this.state = BuildingState.raided;
                }
                else if (Stats.building[buildingNo].type != "XXX")
                {
                    // Loot is only added when the building stays normal and its type is not "XXX".
                    // The second share exists only in coop and uses seed + 25, so it rolls
                    // different items.
                    addStuff(seed, houseRollTable, 0);
                    if (coop)
                    {
                        addStuff(seed + 25, houseRollTable, 1);
                    }
                }
                // Checked after the loot step, so boardedUp replaces raided or normal; a normal
                // building that gets boarded keeps the loot already added.
                if (chance < director.chanceOfboarded + 5)
                {
                    this.state = BuildingState.boardedUp;
                }
            }
            else//cutscene override
            {
                // The scripted state is used as given: only trader builds a Traider, and only
                // normal gets loot.
                this.state = (BuildingState)iState;
                if (state == BuildingState.trader)
                {
                    traider = new Traider(seed, streetNo, storeRollTable);
                }
                if (state == BuildingState.normal)
                {
                    addStuff(seed, houseRollTable, 0);
                    if (coop)
                    {
                        addStuff(seed + 25, houseRollTable, 1);
                    }
                }
            }
        }
        /// <summary>
        /// Turns the building into a trader after construction and drops its loot dictionaries,
        /// which is why Save checks inventory for null.
        /// </summary>
        public void makeTrader(int seed, int streetNo, Item.Name[] rolltable)
        {
            inventory = null;
            this.state = BuildingState.trader;
            traider = new Traider(seed, streetNo, rolltable);
        }
        /// <summary>
        /// Maps the building type to an interior image for drawInventory. A store gets 6 or 7 and a
        /// house 1 to 5, because Next excludes its upper bound. An unseeded Random is used, so
        /// these two types can get a different interior each time. Any other type leaves interiorNo
        /// unchanged.
        /// </summary>
        void generateBuilding()
        {
            Random random = new Random();
            switch (Stats.building[buildingNo].type)
            {
                case "toilet":
                    interiorNo = 10;
                    break;
                case "bar":
                    interiorNo = 11;
                    break;
                case "store":
                    interiorNo = random.Next(6, 8);
                    break;
                case "house":
                    interiorNo = random.Next(1, 6);
                    break;
                case "church":
                    interiorNo = 9;
                    break;
                case "garage":
                    interiorNo = 8;
                    break;
                case "maintenance room":
                    interiorNo = 0;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Picks a building number uniformly from the roll table for the street type. Both mall
        /// types share the mall table, and every other street type uses the street table. An entry
        /// repeated in a table is picked more often.
        /// </summary>
        int buildingRolltable(StreetType type, Random random)
        {
            int i = 0;
            switch (type)
            {
                case StreetType.mall:
                case StreetType.lastStandMall:
                    i = Stats.mallRollTable[random.Next(0, Stats.mallRollTable.Count())];
                    break;
                case StreetType.tunnel:
                    i = Stats.tunnelRollTable[random.Next(0, Stats.tunnelRollTable.Count())];
                    break;
                default:
                    i = Stats.streetRollTable[random.Next(0, Stats.streetRollTable.Count())];
                    break;
            }
            return i;
        }
        /// <summary>
        /// Fills one player's share with one to three draws from houseRollTable. Amounts are rolled
        /// with Next(1, maxAmount), whose upper bound is exclusive.
        /// </summary>
        void addStuff(int seed, Item.Name[] houseRollTable, int playerNo)
        {
            Random rand = new Random(seed);
            int numberOfItems = rand.Next(1, 4);
            for (int i = 0; i < numberOfItems; i++)
            {
                // Reseeding with the incremented seed makes each pick depend only on seed + i: for
                // seed 100 the picks come from seeds 100, 101 and 102. A name already present is
                // skipped, so a repeat gives fewer entries, not a bigger stack.
                rand = new Random(seed);
                Item.Name name = houseRollTable[rand.Next(0, houseRollTable.Count())];
                int amount;
                if (!inventory[playerNo].TryGetValue(name, out amount))
                {
                    inventory[playerNo].Add(name, rand.Next(1, Stats.item[name].maxAmount));
                }
                seed++;
            }
        }
        /// <summary>
        /// Draws the facade scaled five times (the 60-pixel-high sprite becomes 300) at its world
        /// position minus the camera. For boarded, raided and trader it then overlays the row at y
        /// 180, 60 or 120 of the same column; a normal building gets no overlay.
        /// </summary>
        public void draw(int cameraPos)
        {
            Texture2D spritesheet = Sprite.buildings[Stats.building[buildingNo].spritesheet];
            Sprite.batch.Draw(spritesheet, new Rectangle(buildingPos - cameraPos, 0, Stats.building[buildingNo].width * 5, 300), new Rectangle(Stats.building[buildingNo].spritePos, 0, Stats.building[buildingNo].width, 60), Color.White);
            switch (state)
            {
                case BuildingState.boardedUp:
                    Sprite.batch.Draw(spritesheet, new Rectangle(buildingPos - cameraPos, 0, Stats.building[buildingNo].width * 5, 300), new Rectangle(Stats.building[buildingNo].spritePos, 180, Stats.building[buildingNo].width, 60), Color.White);
                    break;
                case BuildingState.raided:
                    Sprite.batch.Draw(spritesheet, new Rectangle(buildingPos - cameraPos, 0, Stats.building[buildingNo].width * 5, 300), new Rectangle(Stats.building[buildingNo].spritePos, 60, Stats.building[buildingNo].width, 60), Color.White);
                    break;
                case BuildingState.trader:
                    Sprite.batch.Draw(spritesheet, new Rectangle(buildingPos - cameraPos, 0, Stats.building[buildingNo].width * 5, 300), new Rectangle(Stats.building[buildingNo].spritePos, 120, Stats.building[buildingNo].width, 60), Color.White);
                    break;
            }
        }
        /// <summary>
        /// Runs one frame of the scavenging screen and returns true only on the frame the exit
        /// transition ends, which tells the caller to leave. Frames pass through enteringBuilding,
        /// inBuilding and exitingBuilding, and each transition lasts 30 frames counted in
        /// menuCounter[2]. At the end the state goes back to enteringBuilding, so the next visit
        /// starts with the entry again.
        /// </summary>
        public bool updateInventory(Character[] characters, PlayerStats[] playerStats)
        {
            //menus are leaving
            if (inventoryState == BuildingInventoryState.exitingBuilding)
            {
                //delay time for menu
                if (menuCounter[2] < 30)
                {
                    menuCounter[2]++;
                    return false;
                }
                else
                {
                    inventoryState = BuildingInventoryState.enteringBuilding;
                    menuCounter[2] = 0;
                    return true;
                }

            }
            //menus are entering
            if (inventoryState == BuildingInventoryState.enteringBuilding)
            {
                //delay time for menu
                if (menuCounter[2] < 30)
                {
                    menuCounter[2]++;
                }
                else
                {
                    inventoryState = BuildingInventoryState.inBuilding;
                    menuCounter[2] = 0;
                }
                // No player input is read during the entry transition.
                return false;
            }
            //update the menu of each player still browsing
            if ((!p1Leaving && characters[0].alive))
            {
                // playerNo is set before the call because the private overload and every helper it
                // reaches read it. A dead player counts as leaving.
                playerNo = 0;
                p1Leaving = updateInventory(characters, playerStats[playerNo]);
            }
            else
            {
                p1Leaving = true;
            }
            if (!p2leaving && characters[1].alive)
            {
                playerNo = 1;
                p2leaving = updateInventory(characters, playerStats[playerNo]);
            }
            else
            {
                p2leaving = true;
            }
            //Are there any items left to scavenge?
            if ((!characters[1].alive && inventory[0].Count() == 0) || (inventory[1].Count() == 0 
                && inventory[0].Count() == 0) || (!characters[0].alive && inventory[1].Count() == 0))
            {
                // The building counts as emptied once the share of each living player is empty; it
                // is then marked raided and the exit begins. Example: with player 2 dead, an empty
                // inventory[0] is enough even if inventory[1] still holds items.
                Sound.playSound("spray");
                state = BuildingState.raided;
                Statistics.incrementStat("BuildingEmptied");
                inventoryState = BuildingInventoryState.exitingBuilding;
            }
            //reset menu
            if (p1Leaving && playerStats[0].actionButtonPressed(GameAction.accept) && inventory[0].Count() != 0)
            {
                // A player who backed out can reopen their list with accept, but only while their
                // share still has items.
                p1Leaving = false;
            }
            //reset menu
            if (p2leaving && playerStats[1].actionButtonPressed(GameAction.accept) && inventory[1].Count() != 0)
            {
                p2leaving = false;
            }
            if (p2leaving && p1Leaving)
            {
                // Once both players are leaving, the flags are cleared for the next visit and the
                // exit transition starts.
                p2leaving = false;
                p1Leaving = false;
                inventoryState = BuildingInventoryState.exitingBuilding;
            }
            return false;
        }
        /// <summary>
        /// Handles one player's list for this frame and returns true when that player leaves,
        /// either by pressing back or because their share is empty. The key array is rebuilt first,
        /// so itemSelected, takeEveryItem and the detail helpers all index the dictionary's current
        /// order.
        /// </summary>
        bool updateInventory(Character[] character, PlayerStats playerStats)
        {
            if (inventory[playerNo].Count == 0)
                return true;
            //build item list
            Listofitems[playerNo] = new Item.Name[inventory[playerNo].Count];
            int i = 0;
            foreach (KeyValuePair<Item.Name, int> item in inventory[playerNo])
            {
                Listofitems[playerNo][i] = item.Key;
                i++;
            }
            //player is browsing the list of items
            if (!detailedView[playerNo])
            {

                playerStats.setScreen(10, 0);

                // The selection moves by the vertical input and is clamped to the list. With
                // keyboard and mouse the range is 3 to Count - 4, and on accept the selection is
                // shifted by pointerArea() and used only if it then lies inside the list. The move
                // sound plays only when the clamped value changed, so pushing past an end is
                // silent.
                int check = itemSelected[playerNo];
                //adds keyboard support
                if (playerStats.padNo == PlayerStats.playerPads.keyboard && !playerStats.mouseDisabled)
                    itemSelected[playerNo] = MathHelper.Clamp(itemSelected[playerNo] + playerStats.verticalMenuControl(), 3, inventory[playerNo].Count - 4);
                else
                    itemSelected[playerNo] = MathHelper.Clamp(itemSelected[playerNo] + playerStats.verticalMenuControl(), 0, inventory[playerNo].Count - 1);
                if (itemSelected[playerNo] != check)
                {
                    Sound.playSound("move");
                }
                //enter detailed menu
                if (playerStats.actionButtonPressed(GameAction.accept))
                {
                    if (playerStats.padNo == PlayerStats.playerPads.keyboard && !playerStats.mouseDisabled)
                        itemSelected[playerNo] += playerStats.pointerArea();
                    if (itemSelected[playerNo] < inventory[playerNo].Count && itemSelected[playerNo] >= 0)
                    {
                        Sound.playSound("select");
                        detailedView[playerNo] = true;
                        // Resetting this player's counter starts the detail panel's slide-in;
                        // input in the panel waits until the counter reaches 15.
                        menuCounter[playerNo] = 0;
                    }

                    else
                        return false;
                }
                //if take all was pressed then take all
                if (playerStats.actionButtonPressed(GameAction.takeAll))
                {
                    // As with every take action here, this also sets housesRaided on the
                    // character.
                    takeEveryItem(character[playerNo]);
                    character[playerNo].housesRaided = true;
                } 
                //back out and exit the menu
                if (playerStats.actionButtonPressed(GameAction.back))
                {
                    return true;
                }

            }
            else//player has selected an item
            {
                updateDetailedview(playerStats,character);
            }
            return false;
        }
        /// <summary>
        /// Runs the detail panel for the selected item. Input is ignored for 15 frames while
        /// menuCounter slides the panel in. After that, accept takes one unit, take all moves the
        /// stack only when more than one unit is left, back returns to the list, and pass needs the
        /// other character alive. Accept returns at once, so it never combines with the other
        /// actions in the same frame.
        /// </summary>
        void updateDetailedview(PlayerStats playerStats, Character[] character)
        {
            playerStats.setScreen(10, 1);

            if (menuCounter[playerNo] == 15)
            {
                //take item and return to list
                if (playerStats.actionButtonPressed(GameAction.accept))
                {
                    character[playerNo].housesRaided = true;
                    takeItem(character[playerNo]);
                    Sound.playSound("equip");
                    return;
                }
                //if takeall was pressed then take everything
                if (inventory[playerNo][Listofitems[playerNo][itemSelected[playerNo]]] > 1 && playerStats.actionButtonPressed(GameAction.takeAll))
                {
                    character[playerNo].housesRaided = true;
                    takeAllItems(character[playerNo]);
                    Sound.playSound("equip");
                }
                //back out of taking items
                if (playerStats.actionButtonPressed(GameAction.back))
                {
                    detailedView[playerNo] = false;
                }
                //pass the item if the other player is alive
                if (character[playerNo == 0 ? 1 : 0].alive && playerStats.actionButtonPressed(GameAction.pass))
                {
                    Sound.playSound("equip");
                    passItem();
                }
            }
            else
            {
                menuCounter[playerNo]++;
            }
        }
        /// <summary>
        /// Moves one unit of the selected item from the building into the character's inventory,
        /// raising an existing stack or adding a new entry of 1. The zero check must read the entry
        /// before removeTakenItems deletes it, because the dictionary indexer throws on a missing
        /// key. Reaching zero also closes the detail view, since that entry is about to disappear.
        /// </summary>
        void takeItem(Character player)
        {
            if (inventory[playerNo].Count == 0)
                return;
            //picks up stackable items
            int amount;
            if (player.inventory.TryGetValue(Listofitems[playerNo][itemSelected[playerNo]], out amount))
            {
                if (inventory[playerNo][Listofitems[playerNo][itemSelected[playerNo]]] > 0)
                {
                    inventory[playerNo][Listofitems[playerNo][itemSelected[playerNo]]]--;
                    player.inventory[Listofitems[playerNo][itemSelected[playerNo]]]++;
                }
            }
            //pick up unstackable items
            else
            {
                if (inventory[playerNo][Listofitems[playerNo][itemSelected[playerNo]]] > 0)
                {
                    inventory[playerNo][Listofitems[playerNo][itemSelected[playerNo]]]--;
                    player.inventory.Add(Listofitems[playerNo][itemSelected[playerNo]], 1);
                }
            }
            if (inventory[playerNo][Listofitems[playerNo][itemSelected[playerNo]]] == 0)
            {
                detailedView[playerNo] = false;
            }
            removeTakenItems();

            player.sortAmmo();
        }
        /// <summary>
        /// Moves one unit of the selected item into the other player's building share, not into a
        /// character. Clearing the other player's leaving flag reopens their list, so a player who
        /// had backed out or had an empty share can pick the item up.
        /// </summary>
        void passItem()
        {
            if (inventory[playerNo].Count == 0)
                return;
            int otherPlayer = playerNo == 0 ? 1 : 0;

            //adds to an existing stack
            int amount;
            if (inventory[otherPlayer].TryGetValue(Listofitems[playerNo][itemSelected[playerNo]], out amount))
            {
                if (inventory[playerNo][Listofitems[playerNo][itemSelected[playerNo]]] > 0)
                {
                    inventory[playerNo][Listofitems[playerNo][itemSelected[playerNo]]]--;
                    inventory[otherPlayer][Listofitems[playerNo][itemSelected[playerNo]]]++;
                }
            }
            //adds a new entry
            else
            {
                if (inventory[playerNo][Listofitems[playerNo][itemSelected[playerNo]]] > 0)
                {
                    inventory[playerNo][Listofitems[playerNo][itemSelected[playerNo]]]--;
                    inventory[otherPlayer].Add(Listofitems[playerNo][itemSelected[playerNo]], 1);
                }
            }
            if (inventory[playerNo][Listofitems[playerNo][itemSelected[playerNo]]] == 0)
            {
                detailedView[playerNo] = false;
            }
            //release the link
            if(otherPlayer == 0)
                p1Leaving = false;
            else
                p2leaving = false;
            removeTakenItems();
        }
        /// <summary>
        /// Moves the whole selected stack into the character's inventory. Example: with 5 in the
        /// building and 2 on the character, the character ends with 7 and the entry is removed; a
        /// character without the item gets a new entry of 5.
        /// </summary>
        void takeAllItems(Character player)
        {
            if (inventory[playerNo].Count == 0)
                return;
            int amount;
            if (player.inventory.TryGetValue(Listofitems[playerNo][itemSelected[playerNo]], out amount))
            {
                if (inventory[playerNo][Listofitems[playerNo][itemSelected[playerNo]]] > 0)
                {
                    player.inventory[Listofitems[playerNo][itemSelected[playerNo]]] += inventory[playerNo][Listofitems[playerNo][itemSelected[playerNo]]];
                    inventory[playerNo][Listofitems[playerNo][itemSelected[playerNo]]] = 0;
                }
            }
            else
            {
                if (inventory[playerNo][Listofitems[playerNo][itemSelected[playerNo]]] > 0)
                {
                    player.inventory.Add(Listofitems[playerNo][itemSelected[playerNo]], inventory[playerNo][Listofitems[playerNo][itemSelected[playerNo]]]);
                    inventory[playerNo][Listofitems[playerNo][itemSelected[playerNo]]] = 0;
                }
            }
            if (inventory[playerNo][Listofitems[playerNo][itemSelected[playerNo]]] == 0)
            {
                detailedView[playerNo] = false;
            }
            removeTakenItems();

            player.sortAmmo();
        }
        /// <summary>
        /// Walks Listofitems from index 0 and takes each whole stack until the share is empty. This
        /// relies on the array being built at the start of this frame: entries leave the dictionary
        /// as the loop goes, but the array keeps its order, so index k still names the k-th
        /// original item.
        /// </summary>
        void takeEveryItem(Character player)
        {
            int item = 0;
            while (inventory[playerNo].Count() != 0)
            {
                itemSelected[playerNo] = item;
                takeAllItems(player);
                item++;
            }
        }
        /// <summary>
        /// Deletes entries whose count fell below 1. Keys are gathered first because a Dictionary
        /// cannot be changed while it is being enumerated.
        /// </summary>
        void removeTakenItems()
        {
            List<Item.Name> temp = new List<Item.Name>();
            foreach (KeyValuePair<Item.Name, int> item in inventory[playerNo])
            {
                if (item.Value < 1)
                    temp.Add(item.Key);
            }
            foreach (Item.Name name in temp)
            {
                inventory[playerNo].Remove(name);
            }
        }

        /// <summary>
        /// Draws the screen for the current step of updateInventory's state machine, with
        /// menuCounter[2] running from 0 to 30. On entry, bars grow 24 pixels per frame from the
        /// top and bottom over the first 15 frames (15 × 24 = 360, half of 720). The interior is
        /// then drawn while the bars open outward from y 320 during the last 15 frames. Exit plays
        /// these steps in reverse; for its last 15 frames only the opening bars are drawn, without
        /// the interior.
        /// </summary>
        public void drawInventory(Character[] characters, PlayerStats[] playerStats, bool coop)
        {
            //entering the intafice
            if (inventoryState == BuildingInventoryState.enteringBuilding && menuCounter[2] < 15)
            {
                Sprite.batch.Draw(Sprite.block, new Rectangle(0, 0, 1280, menuCounter[2] * 24), new Color(13, 19, 0));
                Sprite.batch.Draw(Sprite.block, new Rectangle(0, 720 - menuCounter[2] * 24, 1280, 720), new Color(13, 19, 0));
            }
            //leaving the intafice
            else if (inventoryState == BuildingInventoryState.exitingBuilding && menuCounter[2] >= 15)
            {
                Sprite.batch.Draw(Sprite.block, new Rectangle(0, 0, 1280, 320 - (menuCounter[2] - 15) * 24), new Color(13, 19, 0));
                Sprite.batch.Draw(Sprite.block, new Rectangle(0, 320 + (menuCounter[2] - 15) * 24, 1280, 720), new Color(13, 19, 0));
            }
            //drawin the intafice
            else
            {
                //draw bg
                Sprite.batch.Draw(Sprite.houses[interiorNo], new Rectangle(0, 0, 1280, 720), Color.White);
                //draw characters
                if (characters[0].alive)
                    characters[0].drawStill(new Vector2(150, 200), Color.White);
                if (characters[1].alive)
                    characters[1].drawStill(new Vector2(250, 225), Color.White);
                //if only one player alive draw one list of item
                bool bothAlive = false;
                if (!coop)
                {
                    if (characters[0].alive)
                    {
                        playerNo = 0;
                        drawInventory(characters[playerNo], playerStats[playerNo], 640, bothAlive);
                        characters[0].drawMiniStatus(new Vector2(128, 448));
                    }
                }
                //else draw 2 item lists
                else
                {
                    if (characters[1].alive && characters[0].alive)
                        bothAlive = true;
                    if (characters[1].alive)
                    {
                        playerNo = 1;
                        drawInventory(characters[playerNo], playerStats[playerNo], 645, bothAlive);
                    }
                    if (characters[0].alive)
                    {
                        playerNo = 0;
                        drawInventory(characters[playerNo], playerStats[playerNo], 120, bothAlive);
                    }
                }
                //entering the intafice
                if (inventoryState == BuildingInventoryState.enteringBuilding && menuCounter[2] >= 15)
                {
                    Sprite.batch.Draw(Sprite.block, new Rectangle(0, 0, 1280, 320 - (menuCounter[2] - 15) * 24), new Color(13, 19, 0));
                    Sprite.batch.Draw(Sprite.block, new Rectangle(0, 320 + (menuCounter[2] - 15) * 24, 1280, 720), new Color(13, 19, 0));
                }
                //leaving the intafice
                else if (inventoryState == BuildingInventoryState.exitingBuilding && menuCounter[2] < 15)
                {
                    Sprite.batch.Draw(Sprite.block, new Rectangle(0, 0, 1280, menuCounter[2] * 24), new Color(13, 19, 0));
                    Sprite.batch.Draw(Sprite.block, new Rectangle(0, 720 - menuCounter[2] * 24, 1280, 720), new Color(13, 19, 0));
                }
            }
        }
        /// <summary>
        /// Draws one player's list at x pos and draws nothing while that player is leaving. The
        /// detail panel slides in from the left for panels left of 640 and from the right
        /// otherwise, offset by 600 - counter × 40 pixels: counter 0 puts it 600 pixels away, and
        /// counter 15, where updateDetailedview stops counting, puts it in place.
        /// </summary>
        void drawInventory(Character character, PlayerStats playerStats, int pos, bool bothAlive)
        {
            //for drawin the detailed menu from some random edge of the screen agh
            int x = 0;
            if (pos < 640)
            {
                x = -(600 - menuCounter[playerNo] * 40);
            }
            else
            {
                x = (600 - menuCounter[playerNo] * 40);
            }
            if (playerNo == 0 ? p1Leaving : p2leaving)
                return;
            if (detailedView[playerNo])
            {
                //list of items
                InGameMenu.Drawlist(new Vector2(pos, 90), inventory[playerNo].Keys.ToList(), character, playerStats,itemSelected[playerNo], false, inventory[playerNo], MenuType.inventory, playerNo);
                //premise
                Sprite.drawText(new Vector2(pos + 265, 80), "A quick search found", 3.0f, Color.White, Justification.centered);
                //item selected details
                InGameMenu.DrawDetailed(new Vector2(pos + 7 + x, 200), character, playerStats, Listofitems[playerNo][itemSelected[playerNo]], 0, inventory[playerNo][Listofitems[playerNo][itemSelected[playerNo]]], bothAlive? MenuType.CoopFound: MenuType.found);
            }
            else
            {
                //list of items
                InGameMenu.Drawlist(new Vector2(pos, 90), inventory[playerNo].Keys.ToList(), character, playerStats, itemSelected[playerNo], playerStats.padNo == PlayerStats.playerPads.keyboard && !playerStats.mouseDisabled ? false : true, inventory[playerNo], MenuType.inventory, playerNo, true);
                //take all
                Sprite.drawText(new Vector2(pos + 265, 80), "A quick search found", 3.0f, Color.White, Justification.centered);
                playerStats.drawbutton(GameAction.takeAll, new Vector2(pos + 50, 585), 2, new Vector2(12, 12.5f), Color.White);
                Sprite.drawText(new Vector2(pos + 84, 570), "Take all", 3.0f);
            }
            //draw back if keyboard
            if (playerStats.padNo == PlayerStats.playerPads.keyboard && !playerStats.mouseDisabled)
            {
                playerStats.drawbutton(GameAction.back, new Vector2(340 + pos, 645), 2);
                Sprite.drawText(new Vector2(400 + pos, 652), "Back", 3.0f);
            }

        }
        /// <summary>
        /// Writes the fields the load constructor reads: building number, state, alarm and both
        /// shares, with keys stored as ints. Position and interior are not written; on load,
        /// position comes from the caller and the interior is rolled again. A trader made by
        /// makeTrader has no inventory, so two empty dictionaries are written for it.
        /// </summary>
        public SaveFile.saveBuilding Save()
        {
            SaveFile.saveBuilding save = new SaveFile.saveBuilding();

            save.buildingNo = buildingNo;
            save.state = state;
            save.alarmed = alarmed;

            save.inventory = new SerializableDictionary<int, int>[2];

            save.inventory[0] = new SerializableDictionary<int, int>();

            if (inventory != null)
            {
                foreach (KeyValuePair<Item.Name, int> pair in inventory[0])
                {
                    save.inventory[0].Add((int)pair.Key, pair.Value);
                }
            }

            save.inventory[1] = new SerializableDictionary<int, int>();
            if (inventory != null)
            {
                foreach (KeyValuePair<Item.Name, int> pair in inventory[1])
                {
                    save.inventory[1].Add((int)pair.Key, pair.Value);
                }
            }
            if (traider != null)
                save.traider = traider.Save();
            return save;
        }
    }
}
