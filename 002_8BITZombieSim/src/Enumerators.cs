namespace _8_BIT_Zombie_Sim
{
    public enum InventoryView { main, items, detailed, floor, detailedFloor, status, confirm, prevpackages, dropPoint}
    public enum BuildingInventoryState { enteringBuilding, exitingBuilding, inBuilding}
    public enum StreetType { normal, tunnel, mall, tutorial, lastStandMall, last, airport, roadToPowerplant, powerPlant }
    public enum BuildingState { normal, raided, trader, boardedUp }
    public enum MenuType { inventory, selling, buying, found, CoopFound, floor, orderSystem }
    /// <summary>
    /// Member values follow declaration order, so inserting a kind renumbers every later member,
    /// including random (30) and the ten kinds after it, R to hunter (31 to 40).
    /// </summary>
    public enum ZombieType { armyButcher, boneJob, crispy, culu, flayer, ted, speedButcher, armySpitter, normal, butcher, runner, spitter, screamer, army, fed, survivor, decayed, fresh, streetWalker, venus, character1, character2, character3, character4, character5, character6, character7, character8, character9, character10, random, R, boarder, mama, catalyst, lickerMutant, hound, brute, cracker, protecterMutant, hunter }
    internal enum SteamType { top, player, friends, size }
    /// <summary>
    /// Explicit start at 4 makes the members 4, 5, 6, 7 and 8 (onlineSize); inserting or
    /// reordering members shifts these numbers.
    /// </summary>
    internal enum ScoreBoard { localSingleSurvival = 4, localCoopSurvival, localSingleTimed, localCoopTimed, onlineSize };
    internal enum Justification { left, centered, right }
}
