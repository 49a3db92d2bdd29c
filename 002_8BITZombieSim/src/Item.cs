/*
 * Defines the item categories and the full set of item identifiers, which other code uses as
 * dictionary keys for building loot and character inventories.
 */
using System;

namespace _8_BIT_Zombie_Sim
{
    public class Item
    {
        public enum Type { valuable, usable, ammo, weapon, throwable };
        /// <summary>
        /// Saves store these names as their int values and loading casts them back, so member order
        /// fixes what each saved number means: inserting or reordering a member would change the
        /// items in existing saves. none is 0, the default value.
        /// </summary>
        public enum Name {
            none, boxOf12Shells, boxOf18Shells, boxOf24Shells, boxOf200ninemm, boxOf400ninemm, smallGas, shotgunShells, nineMM, gas, boxOf100ninemm, incendiaryGrenade, grenade, fragGrenade, tankGrenade, molotov, dynamite, pipebomb, holyhandgrenade, smallMedKit, mediumMedKit, largeMedkit, cuddlyToy, lighter, water, boxOf10fivemm, boxOf20fivemm, boxOf30fivemm, fivemm, canOfMysteryMeat, disinfectant, rope, batteries, soap, medicineBox, radio, toiletPaper, canOpener, laptop, sleepingBag, boltAction1, Shotgun1, boltAction2, canLauncher, SawnOff2, SawnOff1, carbine1, boltAction3, Double2, Double1, Double3, carbine2, boltAction4, Shotgun3, assultRifle1, Shotgun2, boomstick, SawnOff3, carbine3, Shotgun4, boltAction5, assultRifle2, carbine4, SawnOff4, assultRifle3, minigun, chainsaw, Double4, assultRifle4, quadBarrelled, lastTwinky, oozeJar, oozeVile, fireworks, adrenilin, painkillers, flare, flaregun, gps, phone, flamethrower, homemadeflamethrower, freshFruit, junkFood, uzi1, uzi2, uzi3, uzi4, handGun1, handGun2, handGun3, handGun4, smallCash, mediumCash, stove, tv, booze, bigCash, chocolate, binoculars, fags, usRadio, inkRibbon, fiftyCaliber, sniperRifle1, freezeGrenades, shockGrenades, boxOf50caliber, energyUnits, energycell, arrows, packOfArrows, crossbow, infernoRifle, teslaRifle, arcCannon, stunGun, RiotShotgun, chainsaw2, freezer, experimentalRifle, handgun0, weskerAmmo, elephantRifle, liquidNitrogen, liquidNitrogenTank
        };



    }
}
