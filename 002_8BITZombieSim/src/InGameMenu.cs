/*
 * Draws the in-game item menus through the Sprite helpers and Sprite.batch: a detail panel for one
 * item, a trader "wanted" panel, an upgrade panel, and item lists with prices and amounts. The
 * detail panel colours each weapon stat against the equipped weapon or grenade. Its action buttons
 * depend on the MenuType passed in, on the player's money and on whether the item is the last copy
 * of the equipped weapon. Lists show at most seven 72-pixel rows; with eight or more items a
 * window around the selection scrolls and a scroll bar is drawn. Row name colours come from
 * textColor, which groups items by ammo family. The methods only read game state and draw; they
 * change nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace _8_BIT_Zombie_Sim
{
    static class InGameMenu
    {
        /// <summary>
        /// Starting tint for list names; textColor replaces it on every row before anything is
        /// drawn.
        /// </summary>
        static Color normal = Color.White;
        /// <summary>
        /// Tints for each ammo family, used by textColor. Note that nineMM maps to assRifle and
        /// fivemm to boltRifle, and special (magenta) marks weapons whose ammo is not one of the
        /// listed families.
        /// </summary>
        static Color shotShell = new Color(255, 89, 89);
        static Color boltRifle = new Color(102, 191, 255);
        static Color assRifle = new Color(146, 255, 79);
        static Color gas = new Color(255, 255, 109);
        static Color fiftyCaliber = new Color(255, 149, 99);
        static Color energy = new Color(149, 255, 185);
        static Color nitrogen = new Color(171, 135, 255);
        static Color arrow = new Color(202, 255, 112);
        static Color special = new Color(255, 0, 255);


        /// <summary>
        /// Detail panel for selectedItem. value is the price shown in the orderSystem, buying and
        /// selling cases, and ammount is printed at the bottom and gates "Take all". The box is 500
        /// pixels tall for CoopFound instead of 440 to make room for the extra "Pass to buddy" row
        /// at y 445.
        /// </summary>
        public static void DrawDetailed(Vector2 pos, Character character, PlayerStats playerStats, Item.Name selectedItem, int value, int ammount, MenuType type)
        {
            // Per-call colours: unavailable greys out buttons and labels, better and worse colour
            // a stat or price in green or red.
            Color unavailable = new Color(30, 30, 30);
            Color better = new Color(75, 186, 10);
            Color worse = new Color(216, 0, 0);

            // Only filled in the selling case, by TryGetValue.
            int owned;

            Sprite.drawMsgbox(new Rectangle((int)pos.X, (int)pos.Y, 507, type == MenuType.CoopFound ? 500 : 440)); //Master box
            // Name is wrapped to 470 pixels so long names stay inside the 507-pixel box.
            Sprite.drawText(pos + new Vector2(21, 15), Stats.item[selectedItem].cleanName, 3, Color.White, Justification.left, true, 470, false); //Name
            // Weapons and throwables get a stat block starting at y 95; all other items get only
            // their description at that height.
            if (Stats.item[selectedItem].type == Item.Type.weapon || Stats.item[selectedItem].type == Item.Type.throwable)
            {
                if (Stats.item[selectedItem].type == Item.Type.weapon)
                {
                    Texture2D ammoType;
                    // Chooses the ammo icon from the weapon's ammoType; any ammo type not listed
                    // falls through to defaultAmmo.
                    switch (Stats.weapon[selectedItem].ammoType)
                    {
                        case Item.Name.shotgunShells:
                            ammoType = Sprite.shotgunAmmo;
                            break;
                        case Item.Name.gas:
                            ammoType = Sprite.gasAmmo;
                            break;
                        case Item.Name.nineMM:
                            ammoType = Sprite.nineMmAmmo;
                            break;
                        case Item.Name.fivemm:
                            ammoType = Sprite.fiveMmAmmo;
                            break;
                        case Item.Name.canOfMysteryMeat:
                            ammoType = Sprite.tinAmmo;
                            break;
                        case Item.Name.flare:
                            ammoType = Sprite.flare;
                            break;
                        case Item.Name.liquidNitrogen:
                            ammoType = Sprite.nitrogenAmmo;
                            break;
                        case Item.Name.energyUnits:
                            ammoType = Sprite.energyAmmo;
                            break;
                        case Item.Name.arrows:
                            ammoType = Sprite.arrowAmmo;
                            break;
                        case Item.Name.fiftyCaliber:
                            ammoType = Sprite.caliberyAmmo;
                            break;
                        default:
                            ammoType = Sprite.defaultAmmo;
                            break;
                    }
                    // Icon drawn at the top right at scale 5 with a zero origin and layer depth 1.
                    Sprite.batch.Draw(ammoType, pos + new Vector2(440, 95), null, Color.White, 0, new Vector2(), 5, SpriteEffects.None, 1);
                    // Every stat row compares the selected weapon with
                    // Stats.weapon[character.equipedWeapon]: equal is white, higher is better
                    // (green), lower is worse (red). For example, selected damage 40 against
                    // equipped 25 gives a green "Dmg 40". The equipped weapon must have a
                    // Stats.weapon entry for the lookup to succeed.
                    if (Stats.weapon[selectedItem].damage == Stats.weapon[character.equipedWeapon].damage) { Sprite.drawText(pos + new Vector2(21, 95), "Dmg " + Stats.weapon[selectedItem].damage.ToString(), 3, Color.White); }
                    else if (Stats.weapon[selectedItem].damage > Stats.weapon[character.equipedWeapon].damage) { Sprite.drawText(pos + new Vector2(21, 95), "Dmg " + Stats.weapon[selectedItem].damage.ToString(), 3, better); }
                    else { Sprite.drawText(pos + new Vector2(21, 95), "Dmg " + Stats.weapon[selectedItem].damage.ToString(), 3, worse); }

                    // Range row at y 135, using the same equal/higher/lower colouring as damage.
                    if (Stats.weapon[selectedItem].range == Stats.weapon[character.equipedWeapon].range) { Sprite.drawText(pos + new Vector2(21, 135), "Rng " + Stats.weapon[selectedItem].range.ToString(), 3, Color.White); }
                    else if (Stats.weapon[selectedItem].range > Stats.weapon[character.equipedWeapon].range) { Sprite.drawText(pos + new Vector2(21, 135), "Rng " + Stats.weapon[selectedItem].range.ToString(), 3, better); }
                    else { Sprite.drawText(pos + new Vector2(21, 135), "Rng " + Stats.weapon[selectedItem].range.ToString(), 3, worse); }

                    // Higher shotsPerSecond counts as better here, so a faster weapon shows green;
                    // string concatenation formats the number without ToString.
                    if (Stats.weapon[selectedItem].shotsPerSecond == Stats.weapon[character.equipedWeapon].shotsPerSecond) { Sprite.drawText(pos + new Vector2(21, 175), "Fire Rate " + Stats.weapon[selectedItem].shotsPerSecond, 3, Color.White); }
                    else if (Stats.weapon[selectedItem].shotsPerSecond > Stats.weapon[character.equipedWeapon].shotsPerSecond) { Sprite.drawText(pos + new Vector2(21, 175), "Fire Rate " + Stats.weapon[selectedItem].shotsPerSecond, 3, better); }
                    else { Sprite.drawText(pos + new Vector2(21, 175), "Fire Rate " + Stats.weapon[selectedItem].shotsPerSecond, 3, worse); }

                    // Penetration row at y 215, the last of the four stats, which are spaced 40
                    // pixels apart.
                    if (Stats.weapon[selectedItem].penetration == Stats.weapon[character.equipedWeapon].penetration) { Sprite.drawText(pos + new Vector2(21, 215), "Penetration " + Stats.weapon[selectedItem].penetration.ToString(), 3, Color.White); }
                    else if (Stats.weapon[selectedItem].penetration > Stats.weapon[character.equipedWeapon].penetration) { Sprite.drawText(pos + new Vector2(21, 215), "Penetration " + Stats.weapon[selectedItem].penetration.ToString(), 3, better); }
                    else { Sprite.drawText(pos + new Vector2(21, 215), "Penetration " + Stats.weapon[selectedItem].penetration.ToString(), 3, worse); }
                }
                else
                {
                    // When no grenade is equipped the comparison is skipped and the stat is drawn
                    // in white. The || short-circuits, so Stats.weapon is not looked up for
                    // none.
                    if (character.equipedGrenade == Item.Name.none || Stats.weapon[selectedItem].damage == Stats.weapon[character.equipedGrenade].damage) { Sprite.drawText(pos + new Vector2(21, 95), "Dmg " + Stats.weapon[selectedItem].damage.ToString(), 3, Color.White); }
                    else if (Stats.weapon[selectedItem].damage > Stats.weapon[character.equipedGrenade].damage) { Sprite.drawText(pos + new Vector2(21, 95), "Dmg " + Stats.weapon[selectedItem].damage.ToString(), 3, better); }
                    else { Sprite.drawText(pos + new Vector2(21, 95), "Dmg " + Stats.weapon[selectedItem].damage.ToString(), 3, worse); }
                    // Throwables show only damage, so their description is wrapped in below it at
                    // y 135.
                    Sprite.drawText(pos + new Vector2(21, 135), Stats.item[selectedItem].description, 3, Color.White, Justification.left, true, 470, false);

                }
            }
            else
            { Sprite.drawText(pos + new Vector2(21, 95), Stats.item[selectedItem].description, 3, Color.White, Justification.left, true, 470, false); }//Discription

            // Draws the action rows for the menu type. Each button icon sits about 20 pixels below
            // its label's y and 34 pixels to the left of it (for example button y 350, label y
            // 330).
            switch (type)
            {
                case MenuType.inventory:
                    {
                        // The inventory case shows the catalogue sellPrice and ignores the value
                        // parameter.
                        Sprite.drawText(pos + new Vector2(492, 270), "Value:$" + Stats.item[selectedItem].sellPrice.ToString(), 2, Color.White, Justification.right);
                        //DISCARD
                        // not currently equiped
                        if (selectedItem != character.equipedWeapon || character.inventory[(character.equipedWeapon)] > 1)
                        {
                            // Discard is enabled when the item is not the equipped weapon, or when
                            // more than one copy is held. For example, an equipped weapon with 2
                            // copies can still be discarded because one remains. The dictionary
                            // indexer is only reached when selectedItem is the equipped weapon,
                            // because || short-circuits.
                            playerStats.drawbutton(GameAction.drop, pos + new Vector2(51, 300), 2, new Vector2(12, 12.5f));
                            Sprite.drawText(pos + new Vector2(85, 280), "Discard", 3);
                        }
                        // currently equiped in weapon slot
                        else
                        {
                            // Last copy of the equipped weapon: the button and label are drawn
                            // greyed.
                            playerStats.drawbutton(GameAction.drop, pos + new Vector2(51, 300), 2, new Vector2(12, 12.5f),unavailable);
                            Sprite.drawText(pos + new Vector2(85, 280), "Discard", 3,unavailable);
                        }
                        // Discard All shares y 350 with Equip. The two never collide, because ammo
                        // is never a weapon, throwable or usable type.
                        if (Stats.item[selectedItem].type == Item.Type.ammo)
                        {
                            playerStats.drawbutton(GameAction.dropAll, pos + new Vector2(51, 350), 2, new Vector2(12, 12.5f));
                            Sprite.drawText(pos + new Vector2(85, 330), "Discard All", 3);
                        }
                        //USE
                        if (Stats.item[selectedItem].type == Item.Type.weapon || Stats.item[selectedItem].type == Item.Type.throwable || Stats.item[selectedItem].type == Item.Type.usable)
                        {
                            // Equip is offered only when the item is in none of the three equipped
                            // slots. Otherwise the button is greyed and the label reads "Equipped"
                            // in white.
                            if (selectedItem != character.equipedWeapon && selectedItem != character.equipedItem && selectedItem != character.equipedGrenade)
                            {
                                playerStats.drawbutton(GameAction.accept, pos + new Vector2(51, 350), 2, new Vector2(12, 12.5f));
                                Sprite.drawText(pos + new Vector2(85, 330), "Equip", 3);
                            }

                            else
                            {
                                playerStats.drawbutton(GameAction.accept, pos + new Vector2(51, 350), 2, new Vector2(12, 12.5f),unavailable);
                                Sprite.drawText(pos + new Vector2(85, 330), "Equipped", 3);
                            }
                        }
                        // Usable items also get a Use row at y 400, below Equip.
                        if (Stats.item[selectedItem].type == Item.Type.usable)
                        {
                            playerStats.drawbutton(GameAction.useItem, pos + new Vector2(51, 400), 2, new Vector2(12, 12.5f));
                            Sprite.drawText(pos + new Vector2(85, 380), "Use", 3);
                        }
                        break;
                    }
                case MenuType.orderSystem:
                    {
                        Sprite.drawText(pos + new Vector2(21, 255), "cost $" + value, 3);
                        // Equality counts as affordable: value 100 with money 100 enables Buy;
                        // value 101 greys it out and colours the cost red.
                        if (value <= character.money)
                        {
                            Sprite.drawText(pos + new Vector2(21, 255), "cost $" + value, 3);
                            playerStats.drawbutton(GameAction.accept, pos + new Vector2(51, 350), 2, new Vector2(12, 12.5f));
                            Sprite.drawText(pos + new Vector2(85, 330), "Buy", 3);
                        }
                        else
                        {
                            Sprite.drawText(pos + new Vector2(21, 255), "cost $" + value, 3,worse);
                            playerStats.drawbutton(GameAction.accept, pos + new Vector2(51, 350), 2, new Vector2(12, 12.5f), unavailable);
                            Sprite.drawText(pos + new Vector2(85, 330), "Buy", 3, unavailable);
                        }
                        break;
                    }
                // Trader purchase case. It is like orderSystem, plus a second buyAndEquip row for
                // items that can be equipped or used.
                case MenuType.buying:
                    {
                        Sprite.drawText(pos + new Vector2(21, 255), "cost $" + value, 3);
                        // if player has sufient funds
                        if (value <= character.money)
                        {
                            Sprite.drawText(pos + new Vector2(21, 255), "cost $" + value, 3);
                            playerStats.drawbutton(GameAction.accept, pos + new Vector2(51, 350), 2, new Vector2(12, 12.5f));
                            Sprite.drawText(pos + new Vector2(85, 330), "Buy", 3);
                            if( Stats.item[selectedItem].type == Item.Type.usable|| Stats.item[selectedItem].type == Item.Type.throwable || Stats.item[selectedItem].type == Item.Type.weapon)
                            {
                                playerStats.drawbutton(GameAction.buyAndEquip, pos + new Vector2(51, 400), 2, new Vector2(12, 12.5f));
                                // The second row reads "Buy and use" only for the three medkits
                                // when health is below max. For example, health 80 of 100 with
                                // smallMedKit selected gives "Buy and use", while at 100 of 100 it
                                // reads "Buy and equip". Both labels sit on the same
                                // GameAction.buyAndEquip button.
                                if(character.health < character.maxHealth && (selectedItem == Item.Name.largeMedkit || selectedItem == Item.Name.mediumMedKit || selectedItem == Item.Name.smallMedKit))
                                {
                                    Sprite.drawText(pos + new Vector2(85, 380), "Buy and use", 3);
                                }
                                else
                                {
                                    Sprite.drawText(pos + new Vector2(85, 380), "Buy and equip", 3);
                                }
                            }
                        }
                        // if player has insufient funds
                        else
                        {
                            // With too little money, the cost turns red and both buttons and
                            // labels are greyed. The label choice follows the same medkit rule as
                            // above.
                            Sprite.drawText(pos + new Vector2(21, 255), "cost $" + value, 3,worse);
                            playerStats.drawbutton(GameAction.accept, pos + new Vector2(51, 350), 2, new Vector2(12, 12.5f), unavailable);
                            Sprite.drawText(pos + new Vector2(85, 330), "Buy", 3, unavailable);
                            if (Stats.item[selectedItem].type == Item.Type.usable || Stats.item[selectedItem].type == Item.Type.throwable || Stats.item[selectedItem].type == Item.Type.weapon )
                            {
                                playerStats.drawbutton(GameAction.buyAndEquip, pos + new Vector2(51, 400), 2, new Vector2(12, 12.5f),unavailable);
                                if (character.health < character.maxHealth && ( selectedItem == Item.Name.largeMedkit || selectedItem == Item.Name.mediumMedKit || selectedItem == Item.Name.smallMedKit))
                                {
                                    Sprite.drawText(pos + new Vector2(85, 380), "Buy and use", 3,unavailable);
                                }
                                else
                                {
                                    Sprite.drawText(pos + new Vector2(85, 380), "Buy and equip", 3,unavailable);
                                }
                            
                            }
                        }
                        break;
                    }
                // Selling shows the value parameter, which is the trader's offer, rather than the
                // catalogue price.
                case MenuType.selling:
                    {
                        Sprite.drawText(pos + new Vector2(21, 255), "Value $" + value, 3);

                        //Accept
                        if (selectedItem == character.equipedWeapon && character.inventory[(character.equipedWeapon)] == 1)
                        {
                            // The last copy of the equipped weapon cannot be sold: no button is
                            // drawn, only a red "Equipped" label.
                            Sprite.drawText(pos + new Vector2(85, 330), "Equipped", 3,worse);
                        }
                        else
                        {
                            playerStats.drawbutton(GameAction.accept, pos + new Vector2(51, 350), 2, new Vector2(12, 12.5f));
                            Sprite.drawText(pos + new Vector2(85, 330), "sell", 3);
                        }
                        // TryGetValue leaves owned at 0 when the item is absent, so "sell all"
                        // stays hidden rather than throwing.
                        character.inventory.TryGetValue(selectedItem, out owned);
                        // "sell all" needs at least two copies; with exactly one, the single
                        // "sell" action covers it.
                        if (owned > 1)
                        {
                            playerStats.drawbutton(GameAction.sellAll, pos + new Vector2(51, 400), 2, new Vector2(12, 12.5f));
                            Sprite.drawText(pos + new Vector2(85, 380), "sell all", 3);
                        }
                        break;
                    }
                // Found loot: "Take" is always drawn, and "Take all" is added only when more than
                // one is lying there.
                case MenuType.found:
                    {
                        Sprite.drawText(pos + new Vector2(21, 255), "Value $" + Stats.item[selectedItem].sellPrice, 3);

                        //TAKE
                        playerStats.drawbutton(GameAction.accept, pos + new Vector2(51, 325), 2, new Vector2(12, 12.5f));
                        Sprite.drawText(pos + new Vector2(85, 310), "Take", 3);

                        if (ammount > 1)
                        {
                            playerStats.drawbutton(GameAction.takeAll, pos + new Vector2(51, 385), 2, new Vector2(12, 12.5f));
                            Sprite.drawText(pos + new Vector2(85, 370), "Take all", 3);
                        }
                        break;
                    }
                // Same as found, plus a "Pass to buddy" row at y 445, which is why the box is
                // taller for this type.
                case MenuType.CoopFound:
                    {

                        Sprite.drawText(pos + new Vector2(21, 255), "Value $" + Stats.item[selectedItem].sellPrice, 3);

                        //TAKE
                        playerStats.drawbutton(GameAction.accept, pos + new Vector2(51, 325), 2, new Vector2(12, 12.5f));
                        Sprite.drawText(pos + new Vector2(85, 310), "Take", 3);

                        if (ammount > 1)
                        {
                            playerStats.drawbutton(GameAction.takeAll, pos + new Vector2(51, 385), 2, new Vector2(12, 12.5f));
                            Sprite.drawText(pos + new Vector2(85, 370), "Take all", 3);
                        }

                        //PASS
                        playerStats.drawbutton(GameAction.pass, pos + new Vector2(51, 445), 2, new Vector2(12, 12.5f));
                        Sprite.drawText(pos + new Vector2(85, 420), "Pass to buddy", 3);
                        break;
                    }
            }
            // Per-unit weight and amount are drawn for every menu type, right-aligned at x 492
            // under the value row.
            Sprite.drawText(pos + new Vector2(492, 295), Stats.item[selectedItem].weight + "WG", 2, Color.White, Justification.right);//Weight

            Sprite.drawText(pos + new Vector2(492, 320), "Amount:" + ammount, 2, Color.White, Justification.right); //Ammount
        }

        /// <summary>
        /// Overload for a trader's wanted item: it shows the offer and a sell row if the character
        /// holds the item. Item.Name.none shows a refusal message instead.
        /// </summary>
        public static void DrawDetailed(Vector2 pos, Character character, PlayerStats playerStats, Item.Name wantedItem)
        {
            Color unavailable = new Color(30, 30, 30);
            Color better = new Color(75, 186, 10);
            Color worse = new Color(216, 0, 0);

            // Output-only; its value is never read, only the success of TryGetValue.
            int ammount;

            Sprite.drawMsgbox(new Rectangle((int)pos.X, (int)pos.Y, 507, 440)); //Master box
            Sprite.drawText(pos + new Vector2(21, 15), "Wanted", 3, Color.White, Justification.left, true, 470, false); //Name
            // none means the trader wants nothing right now.
            if (wantedItem != Item.Name.none)
            {
                // The offer is 2.5 times sellPrice, truncated by the int cast. For example,
                // sellPrice 15 gives 37.5, shown as $37.
                Sprite.drawText(pos + new Vector2(21, 100), "Im looking for a " + Stats.item[wantedItem].cleanName + ". I will be willing to pay $" + (int)(Stats.item[wantedItem].sellPrice * 2.5), 3, Color.White, Justification.left, true, 470, false);
                // The sell row appears whenever the key exists in the inventory; the count itself
                // is not checked here.
                if (character.inventory.TryGetValue(wantedItem, out ammount))
                {
                    

                    // currently equiped in weapon slot
                    if (wantedItem == character.equipedWeapon && character.inventory[(character.equipedWeapon)] == 1)
                    {
                        // Selling the last copy of the equipped weapon is blocked: the button is
                        // greyed and the label is red.
                        playerStats.drawbutton(GameAction.accept, pos + new Vector2(51, 345), 2, new Vector2(12, 12.5f), unavailable);
                        Sprite.drawText(pos + new Vector2(85, 330), "Equipped", 3, worse);
                    }
                    else
                    {
                        playerStats.drawbutton(GameAction.accept, pos + new Vector2(51, 345), 2, new Vector2(12, 12.5f));
                        Sprite.drawText(pos + new Vector2(85, 330), "sell", 3);
                    }
                }
            }
            else
            {
                Sprite.drawText(pos + new Vector2(21, 100), "Sorry but im not looking for anything just now", 3, Color.White, Justification.left, true, 470, false);
            }
        }


        /// <summary>
        /// List for a trader screen. itemSelected indexes itemlist, and inventory must hold a key
        /// for every listed item because amounts are read with the indexer. playerNo 0 gets a green
        /// selector and any other number red. The buying type uses the trader's buy price and every
        /// other type uses its sell price.
        /// </summary>
        public static void Drawlist(Vector2 pos, List<Item.Name> itemlist, Character character, PlayerStats playerStats, int itemSelected, Traider trader, bool drawSelector, Dictionary<Item.Name, int> inventory, MenuType type,int  playerNo, bool highlightMouseSelection)
        {
            // Visible row index to highlight under the pointer; -1 means none.
            int selectionColors = -1;
            //find mouse pos/selection
            if(highlightMouseSelection)
            {
                // A result of 99 from pointerArea(99) is treated as "no area". Otherwise the row
                // is pointerArea(-1) plus 3, so a result of -3 marks row 0 and -1 marks row 2.
                if (playerStats.pointerArea(99) != 99)
                {
                    selectionColors = 3 + playerStats.pointerArea(-1);
                }
            }
            // Colour for the keyboard selector frame and the pointer highlight.
            Color selectionColor;
            if (playerNo == 0) { selectionColor = Color.Green; }
            else                { selectionColor = Color.Red; }

            Color textTint = normal;
            Sprite.drawMsgbox(new Rectangle((int)pos.X, (int)pos.Y, 510, 575));
            // Text cursor. Each row advances it by 72 (two 36 steps), so row i starts at 30 + 72i,
            // matching the selector's 20 + 72i frame 10 pixels above.
            int yPos = 30;

            float priceFactor;

            // Seven rows fit the 575-pixel box (30 + 7 × 72 = 534), so lists under eight items
            // draw without scrolling.
            if (itemlist.Count() < 8)
            {
                if (drawSelector)
                {
                    // With no scrolling, the selector goes straight to slot itemSelected.
                    Sprite.drawMsgbox(new Rectangle((int)pos.X + 10, (int)pos.Y + 20 + (itemSelected * 72), 490, 80), selectionColor);
                }
                for (int i = 0; i < itemlist.Count; i++)
                {

                    textTint = textColor(itemlist[i]);

                    Color priceColor = Color.White;

                    //selection highlighter
                    if (i == selectionColors)
                    {
                        // Pointer highlight block, 72 pixels tall and starting 5 pixels above the
                        // row text.
                        Sprite.batch.Draw(Sprite.block, new Rectangle(15 + (int)pos.X, yPos + (int)pos.Y - 5, 485, 72), selectionColor);
                    }
                    #region selections
                    // Multiplying a Color by 0.5 scales all four channels, so items the character
                    // cannot afford are drawn dimmed and half transparent.
                    priceFactor = 1;
                    if(type == MenuType.buying)
                    {
                        // Affordability uses the trader's price for this character, not the
                        // catalogue buyPrice.
                        if (trader.itemBuyprice(character, Stats.item[itemlist[i]].buyPrice) > character.money)
                        {
                            priceFactor = .5f;
                        }
                    }
                    Sprite.drawText(pos + new Vector2(20, yPos), Stats.item[itemlist[i]].cleanName, 3, textTint * priceFactor, Justification.left, true, 470, true);
                    if (type == MenuType.buying)
                    {
                        // The += inside the argument moves the cursor down 36 before drawing the
                        // price, so the amount on the next line shares the price's y.
                        Sprite.drawText(pos + new Vector2(20, yPos += 36), "$" + trader.itemBuyprice(character, Stats.item[itemlist[i]].buyPrice), 2, priceColor* priceFactor);
                    }
                    else
                    {
                        Sprite.drawText(pos + new Vector2(20, yPos += 36), "$" + trader.itemSellprice(character, Stats.item[itemlist[i]].sellPrice), 2, priceColor* priceFactor);
                    }
                    // The indexer throws KeyNotFoundException if an item in itemlist is missing
                    // from inventory.
                    Sprite.drawText(pos + new Vector2(485, yPos), "Amount:" + inventory[itemlist[i]].ToString(), 2, priceColor*priceFactor, Justification.right);
                    yPos += 36;
                    #endregion

                }
            }
            else
            {

                #region drawselection
                // Maps the selection to a visible slot. The first three items keep their own slot,
                // middle items stay pinned at slot 3, and the last three use 7 − (count − index).
                // With 10 items, index 1 goes to slot 1, index 5 to slot 3, and index 8 to slot 5.
                int drawSelect = itemSelected;
                if(itemSelected >2)
                {
                    if(itemSelected < itemlist.Count() -3 )
                    {drawSelect = 3;}
                    else
                    {drawSelect = 7 - (itemlist.Count() - itemSelected);}
                }
                if (drawSelector)
                {
                    // This scrolling selector is drawn in Color.Green whatever playerNo is.
                    Sprite.drawMsgbox(new Rectangle((int)pos.X + 10, (int)pos.Y + 20 + (drawSelect * 72), 490, 80), Color.Green);
                }
                #endregion

                int itemTopicSelected;
                // Index of the first visible item: selection minus 3, clamped to 0..count−7, so
                // the window never runs past the end. For 8 items the upper bound 1 is the same as
                // count−7. With 10 items and index 9, clamp(6, 0, 3) = 3 shows items 3 to 9.
                if (itemlist.Count() == 8)
                {
                    itemTopicSelected = MathHelper.Clamp(itemSelected - 3, 0, 1);//3 = 0 , 4 = 1                
                }
                else
                {
                    itemTopicSelected = MathHelper.Clamp(itemSelected - 3, 0, itemlist.Count() - 7);
                }
                // Exactly seven rows are drawn. The top index is at most count−7, so
                // itemTopicSelected + 6 is always a valid index.
                for (int i = 0; i < 7; i++ )
                {


                    Item.Name itemToDraw = itemlist[itemTopicSelected + i];
                    textTint = textColor(itemToDraw);

                    //selection highlighter
                    if (i == selectionColors)
                    {
                        Sprite.batch.Draw(Sprite.block, new Rectangle(15 + (int)pos.X, yPos + (int)pos.Y - 5, 485, 72), selectionColor);
                    }

                    Color priceColor = Color.White;
                    #region selections
                    priceFactor = 1;
                    if (type == MenuType.buying)
                    {
                        if (trader.itemBuyprice(character, Stats.item[itemToDraw].buyPrice) > character.money)
                        {
                            priceFactor = .5f;
                        }
                    }
                    Sprite.drawText(pos + new Vector2(20, yPos), Stats.item[itemToDraw].cleanName, 3, textTint * priceFactor, Justification.left, true, 470, true);
                    if (type == MenuType.buying)
                    {
                        Sprite.drawText(pos + new Vector2(20, yPos += 36), "$" + trader.itemBuyprice(character, Stats.item[itemToDraw].buyPrice), 2, priceColor*priceFactor);
                    }
                    else
                    {
                        Sprite.drawText(pos + new Vector2(20, yPos += 36), "$" + trader.itemSellprice(character, Stats.item[itemToDraw].sellPrice), 2, priceColor*priceFactor);
                    }
                    Sprite.drawText(pos + new Vector2(485, yPos), "Amount:" + inventory[itemToDraw].ToString(), 2, priceColor*priceFactor, Justification.right);
                    yPos += 36;
                    #endregion
                }
                #region scroll bar
                // Track height 504 split evenly per item. The thumb is 7 items tall and offset by
                // the top index. With 14 items, each item is 36 pixels, the thumb is 252 pixels,
                // and top index 3 puts it 108 pixels down.
                float barSizeInPixel = 504f / itemlist.Count;
                Sprite.batch.Draw(Sprite.block, new Rectangle((int)pos.X + 490, (int)pos.Y + 30, 10, 504), Color.Gray);
                Sprite.batch.Draw(Sprite.block, new Rectangle((int)pos.X + 490, (int)pos.Y + 30 + (int)(itemTopicSelected * barSizeInPixel), 10, (int)(barSizeInPixel * 7)), Color.White);
                #endregion
            }
        }
        /// <summary>
        /// List for the ordering system. Prices always come from orderingSystem.itemBuyPrice
        /// whatever the type, and only buying dims unaffordable rows. The short-list branch draws
        /// no Amount column, so inventory is read only when the list has eight or more items.
        /// </summary>
        public static void Drawlist(Vector2 pos, List<Item.Name> itemlist, Character character, PlayerStats playerStats, int itemSelected, TheSolution.OrderingSystem orderingSystem, bool drawSelector, Dictionary<Item.Name, int> inventory, MenuType type,int playerNo, bool highlightMouseSelection)
        {
            // Same pointer-row index as in the trader list: -1 for none, otherwise pointerArea(-1)
            // plus 3.
            int colorMousePointed = -1;
            //find mouse pos/selection
            if (highlightMouseSelection)
            {
                if (playerStats.pointerArea(99) != 99)
                {
                    colorMousePointed = 3 + playerStats.pointerArea(-1);
                }
            }
            Color selectionColor;
            if (playerNo == 0) { selectionColor = Color.Green; }
            else { selectionColor = Color.Red; }

            Color textTint = normal;
            Sprite.drawMsgbox(new Rectangle((int)pos.X, (int)pos.Y, 510, 575));
            int yPos = 30;

            // Lists of up to seven items draw without scrolling, the same as the other overloads.
            if (itemlist.Count() < 8)
            {
                if (drawSelector)
                {
                    Sprite.drawMsgbox(new Rectangle((int)pos.X + 10, (int)pos.Y + 20 + (itemSelected * 72), 490, 80), selectionColor);
                }
                for (int i = 0; i < itemlist.Count; i++)
                {

                    textTint = textColor(itemlist[i]);
                    // Reset again inside the selections region before the affordability check;
                    // only buying can lower it to 0.5.
                    float priceFactor = 1;

                    Color priceColor = Color.White;

                    //selection highlighter
                    if (i == colorMousePointed)
                    {
                        Sprite.batch.Draw(Sprite.block, new Rectangle(15 + (int)pos.X, yPos + (int)pos.Y - 5, 485, 72), selectionColor);
                    }

                    #region selections
                    priceFactor = 1;
                    if (type == MenuType.buying)
                    {
                        if (orderingSystem.itemBuyPrice(character, Stats.item[itemlist[i]].buyPrice) > character.money)
                        {
                            priceFactor = .5f;
                        }
                    }
                    Sprite.drawText(pos + new Vector2(20, yPos), Stats.item[itemlist[i]].cleanName, 3, textTint * priceFactor, Justification.left, true, 470, true);
                    // Name and price only; the second 36 step below moves on to the next row.
                    Sprite.drawText(pos + new Vector2(20, yPos += 36), "$" + orderingSystem.itemBuyPrice(character, Stats.item[itemlist[i]].buyPrice), 2, priceColor*priceFactor);

                    yPos += 36;
                    #endregion

                }
            }
            else
            {

                #region drawselection
                // Same slot mapping as the trader list: three leading slots, pinned slot 3, then 7
                // − (count − index) near the end.
                int drawSelect = itemSelected;
                if (itemSelected > 2)
                {
                    if (itemSelected < itemlist.Count() - 3)
                    { drawSelect = 3; }
                    else
                    { drawSelect = 7 - (itemlist.Count() - itemSelected); }
                }
                if (drawSelector)
                {
                    Sprite.drawMsgbox(new Rectangle((int)pos.X + 10, (int)pos.Y + 20 + (drawSelect * 72), 490, 80), Color.Green);
                }
                #endregion

                int itemTopicSelected;
                // Same window clamp as the other overloads, keeping seven rows within the list.
                if (itemlist.Count() == 8)
                {
                    itemTopicSelected = MathHelper.Clamp(itemSelected - 3, 0, 1);//3 = 0 , 4 = 1                
                }
                else
                {
                    itemTopicSelected = MathHelper.Clamp(itemSelected - 3, 0, itemlist.Count() - 7);
                }
                for (int i = 0; i < 7; i++)
                {


                    Item.Name itemToDraw = itemlist[itemTopicSelected + i];
                    textTint = textColor(itemToDraw);


                    Color priceColor = Color.White;

                    //selection highlighter
                    if (i == colorMousePointed)
                    {
                        Sprite.batch.Draw(Sprite.block, new Rectangle(15 + (int)pos.X, yPos + (int)pos.Y - 5, 485, 72), selectionColor);
                    }
                    #region selections
                    float priceFactor = 1;
                    if (type == MenuType.buying)
                    {
                        // Dims rows whose ordering-system price exceeds the character's money, as
                        // in the short branch.
                        if (orderingSystem.itemBuyPrice(character, Stats.item[itemToDraw].buyPrice) > character.money)
                        {
                            priceFactor = .5f;
                        }
                    }
                    Sprite.drawText(pos + new Vector2(20, yPos), Stats.item[itemToDraw].cleanName, 3, textTint*priceFactor, Justification.left, true, 470, true);

                    Sprite.drawText(pos + new Vector2(20, yPos += 36), "$" + orderingSystem.itemBuyPrice(character, Stats.item[itemToDraw].buyPrice), 2, priceColor * priceFactor);

                    // In this branch inventory must contain every item in the visible window.
                    Sprite.drawText(pos + new Vector2(485, yPos), "Amount:" + inventory[itemToDraw].ToString(), 2, priceColor * priceFactor, Justification.right);
                    yPos += 36;
                    #endregion
                }
                #region scroll bar
                // Scroll thumb sized and placed from the same per-item pixel share as the trader
                // list.
                float barSizeInPixel = 504f / itemlist.Count;
                Sprite.batch.Draw(Sprite.block, new Rectangle((int)pos.X + 490, (int)pos.Y + 30, 10, 504), Color.Gray);
                Sprite.batch.Draw(Sprite.block, new Rectangle((int)pos.X + 490, (int)pos.Y + 30 + (int)(itemTopicSelected * barSizeInPixel), 10, (int)(barSizeInPixel * 7)), Color.White);
                #endregion
            }
        }
        /// <summary>
        /// List with no pricing service; highlightMouseSelection defaults to false. The second line
        /// depends on type: orderSystem shows buyPrice with no amount, inventory shows total
        /// weight, and any other type shows sellPrice with the amount.
        /// </summary>
        public static void Drawlist(Vector2 pos, List<Item.Name> itemlist, Character character, PlayerStats playerStats, int itemSelected, bool drawSelector, Dictionary<Item.Name, int> inventory, MenuType type, int playerNo, bool highlightMouseSelection = false)
        {

            // Pointer-highlighted row, computed the same way as in the other overloads.
            int selectionColors = -1;
            //find mouse pos/selection
            if (highlightMouseSelection)
            {
                if (playerStats.pointerArea(99) != 99)
                {
                    selectionColors = 3 + playerStats.pointerArea(-1);
                }
            } 
            Color selectionColor;
            if (playerNo == 0) { selectionColor = Color.Green; }
            else { selectionColor = Color.Red; }

            Color textTint = normal;
            Sprite.drawMsgbox(new Rectangle((int)pos.X, (int)pos.Y, 510, 575));
            int yPos = 30;

            // Up to seven items draw unscrolled; the selector frame here is 485 pixels wide
            // instead of 490.
            if (itemlist.Count() < 8)
            {
                if (drawSelector)
                {
                    Sprite.drawMsgbox(new Rectangle((int)pos.X + 10, (int)pos.Y + 20 + (itemSelected * 72), 485, 80), selectionColor);
                }
                for (int i = 0; i < itemlist.Count; i++)
                {

                    textTint = textColor(itemlist[i]);

                    Color priceColor = Color.White;

                    //selection highlighter
                    if (i == selectionColors)
                    {
                        Sprite.batch.Draw(Sprite.block, new Rectangle(15 + (int)pos.X, yPos + (int)pos.Y - 5, 485, 72), selectionColor);
                    }


                    #region selections
                    // Names are never dimmed here, because no price is checked against money.
                    Sprite.drawText(pos + new Vector2(20, yPos), Stats.item[itemlist[i]].cleanName, 3, textTint, Justification.left, true, 470, true);

                    if (type == MenuType.orderSystem)
                    {
                        Sprite.drawText(pos + new Vector2(20, yPos += 36), "value:" + Stats.item[itemlist[i]].buyPrice, 2, priceColor);

                    }
                    else
                    {

                        // Total weight is count times unit weight; 3 items of weight 2 show "Total
                        // wg:6".
                        if (type == MenuType.inventory)
                        { Sprite.drawText(pos + new Vector2(20, yPos += 36), "Total wg:" + (inventory[itemlist[i]] * Stats.item[itemlist[i]].weight), 2, priceColor); }
                        else
                        { Sprite.drawText(pos + new Vector2(20, yPos += 36), "value:" + Stats.item[itemlist[i]].sellPrice, 2, priceColor); }

                        // The amount is read from inventory for every type except orderSystem.
                        Sprite.drawText(pos + new Vector2(485, yPos), "Amount:" + inventory[itemlist[i]].ToString(), 2, priceColor, Justification.right);
                    }
                    yPos += 36;
                    #endregion

                }
            }
            else
            {

                #region drawselection
                // Visible-slot mapping for the selector, the same as in the other two list
                // overloads.
                int drawSelect = itemSelected;
                if (itemSelected > 2)
                {
                    if (itemSelected < itemlist.Count() - 3)
                    { drawSelect = 3; }
                    else
                    { drawSelect = 7 - (itemlist.Count() - itemSelected); }
                }
                if (drawSelector)
                {
                    Sprite.drawMsgbox(new Rectangle((int)pos.X + 10, (int)pos.Y + 20 + (drawSelect * 72), 485, 80), Color.Green);
                }
                #endregion

                int itemTopicSelected;
                // First visible index: selection minus 3, clamped so the seven-row window stays
                // inside the list.
                if (itemlist.Count() == 8)
                {
                    itemTopicSelected = MathHelper.Clamp(itemSelected - 3, 0, 1);//3 = 0 , 4 = 1                
                }
                else
                {
                    itemTopicSelected = MathHelper.Clamp(itemSelected - 3, 0, itemlist.Count() - 7);
                }
                for (int i = 0; i < 7; i++)
                {


                    Item.Name itemToDraw = itemlist[itemTopicSelected + i];
                    textTint = textColor(itemToDraw);


                    Color priceColor = Color.White;

                    //selection highlighter
                    if (i == selectionColors)
                    {
                        Sprite.batch.Draw(Sprite.block, new Rectangle(15 + (int)pos.X, yPos + (int)pos.Y - 5, 485, 72),selectionColor);
                    }

                    #region selections
                    Sprite.drawText(pos + new Vector2(20, yPos), Stats.item[itemToDraw].cleanName, 3, textTint, Justification.left, true, 470, true);

                    // Same second-line choice as the short branch, written as an else-if chain.
                    if (type == MenuType.inventory)
                    { Sprite.drawText(pos + new Vector2(20, yPos += 36), "Total wg:" + (inventory[itemToDraw] * Stats.item[itemToDraw].weight), 2, priceColor); }
                    else if (type == MenuType.orderSystem)
                    { Sprite.drawText(pos + new Vector2(20, yPos += 36), "value:" + Stats.item[itemToDraw].buyPrice, 2, priceColor); }
                    else
                    { Sprite.drawText(pos + new Vector2(20, yPos += 36), "value:" + Stats.item[itemToDraw].sellPrice, 2, priceColor); }

                    // orderSystem rows have no amount, so inventory need not hold those items.
                    if (type != MenuType.orderSystem)
                    { Sprite.drawText(pos + new Vector2(485, yPos), "Amount:" + inventory[itemToDraw].ToString(), 2, priceColor, Justification.right); }
                    yPos += 36;
                    #endregion
                }
                #region scroll bar
                // Scroll bar: a grey 504-pixel track with a white thumb seven items tall.
                float barSizeInPixel = 504f / itemlist.Count;
                Sprite.batch.Draw(Sprite.block, new Rectangle((int)pos.X + 490, (int)pos.Y + 30, 10, 504), Color.Gray);
                Sprite.batch.Draw(Sprite.block, new Rectangle((int)pos.X + 490, (int)pos.Y + 30 + (int)(itemTopicSelected * barSizeInPixel), 10, (int)(barSizeInPixel * 7)), Color.White);
                #endregion
            }
        }
        /// <summary>
        /// Tint for an item name. A weapon takes the colour of its ammo family, with special
        /// (magenta) for any ammo not listed, such as flare or canOfMysteryMeat. A non-weapon takes
        /// its own family colour if it is an ammo item or box, and every other item stays white.
        /// </summary>
        public static Color textColor(Item.Name item)
        {
            Color color = Color.White;
            if (Stats.item[item].type == Item.Type.weapon)
            {
                // Weapon colours map from ammoType to the same family colour as the ammo itself,
                // so a gun and its ammo boxes match in lists.
                switch (Stats.weapon[item].ammoType)
                {
                    case Item.Name.shotgunShells: { color = shotShell; break; }
                    case Item.Name.gas: { color = gas; break; }
                    case Item.Name.nineMM: { color = assRifle; break; }
                    case Item.Name.fivemm: { color = boltRifle; break; }
                    case Item.Name.fiftyCaliber: { color = fiftyCaliber; break; }
                    case Item.Name.energyUnits: { color = energy; break; }
                    case Item.Name.arrows: { color = arrow; break; }
                    case Item.Name.liquidNitrogen: { color = nitrogen; break; }
                    default:  { color = special; break; }
                }
                
            }
            else switch (item)
                {
                    // Loose ammo and its boxes share one colour per family.
                    case Item.Name.shotgunShells:
                    case Item.Name.boxOf18Shells:
                    case Item.Name.boxOf12Shells:
                    case Item.Name.boxOf24Shells:
                    {
                        color = shotShell; break;
                    }
                    case Item.Name.gas:
                    case Item.Name.smallGas:
                    {   color = gas;            break;  }
                    case Item.Name.fivemm:
                    case Item.Name.boxOf10fivemm:
                    case Item.Name.boxOf20fivemm:
                    case Item.Name.boxOf30fivemm:
                    {   color = boltRifle;      break;  }
                    case Item.Name.nineMM:
                    case Item.Name.boxOf100ninemm:
                    case Item.Name.boxOf200ninemm:
                    case Item.Name.boxOf400ninemm:
                    {   color = assRifle;       break;  }
                    case Item.Name.fiftyCaliber:
                    case Item.Name.boxOf50caliber:
                    {   color = fiftyCaliber;   break;  }
                    case Item.Name.energyUnits:
                    case Item.Name.energycell:
                    { color = energy;break; }
                    case Item.Name.arrows:
                    case Item.Name.packOfArrows:
                    { color = arrow; break; }
                    case Item.Name.liquidNitrogen:
                    case Item.Name.liquidNitrogenTank:
                    { color = nitrogen; break; }
                    // Unlisted non-weapon items keep the white set at the start.
                    default: break;
                }
            return color;
        }
        /// <summary>
        /// Upgrade panel. itemSelected 0 to 6 picks the name, the description, and a 40×40 cell at
        /// x = 40 × index on the perks sheet, drawn at scale 5 (200 pixels). buy false draws the
        /// Buy row in grey.
        /// </summary>
        public static void DrawUpgrade(Vector2 pos, Character character, PlayerStats playerStats, int itemSelected, bool buy)
        {
            Sprite.drawMsgbox(new Rectangle((int)pos.X, (int)pos.Y, 507, 440)); //Master box
            Sprite.drawText(pos + new Vector2(21, 15), upgradeName(itemSelected), 3, Color.White, Justification.left, true, 470, false); //Name
            Sprite.drawText(pos + new Vector2(21, 95), upgradeDescription(itemSelected), 2, Color.White, Justification.left, true, 470, false); //Description
            Sprite.batch.Draw(Sprite.perks, pos + new Vector2(21, 160), new Rectangle(40 * itemSelected, 0, 40, 40), Color.White, 0, new Vector2(), 5, SpriteEffects.None, 1);
            if (buy)
            {
                playerStats.drawbutton(GameAction.accept, pos + new Vector2(51, 380), 2, new Vector2(12, 12.5f));
                Sprite.drawText(pos + new Vector2(85, 360), "Buy", 3);
            }
            else
            {
                playerStats.drawbutton(GameAction.accept, pos + new Vector2(51, 380), 2, new Vector2(12, 12.5f),Color.Gray);
                Sprite.drawText(pos + new Vector2(85, 360), "Buy", 3,Color.Gray);
            }
        }
        /// <summary>
        /// Index 0 to 6 gives an upgrade name; any other index returns "XXX".
        /// </summary>
        private static string upgradeName(int selection)
        {
            switch (selection)
            {
                case 0: { return ("Max health"); }
                case 1: { return ("Running speed"); }
                case 2: { return ("Weapon Skill"); }
                case 3: { return ("Melee skill"); }
                case 4: { return ("strength"); }
                case 5: { return ("Bargaining skill"); }
                case 6: { return ("Luck"); }
                default: { return ("XXX"); }
            }
        }
        /// <summary>
        /// Descriptions use the same 0 to 6 order as upgradeName and the perks sheet cells; any
        /// other index returns "XXX".
        /// </summary>
        private static string upgradeDescription(int selection)
        {
            switch (selection)
            {
                case 0: { return ("Increases your maximum health."); }
                case 1: { return ("Increases you running speed."); }
                case 2: { return ("Increases damage done when shooting."); }
                case 3: { return ("Increases the stun time and the chance of a critical when using your melee attack."); }
                case 4: { return ("Increases the amount of things you can carry."); }
                case 5: { return ("Brings down the price you pay and puts up your selling price."); }
                case 6: { return ("Increases the chance of good things happening when you need them most."); }
                default: { return ("XXX"); }

            }
        }

    }
}
