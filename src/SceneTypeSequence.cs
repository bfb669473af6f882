/// <summary>
/// Seventeen scene values numbered 0 to 16 by declaration order; Lobby, at 0, is the default.
/// </summary>
public enum SceneTypeSequence
{
    Lobby,
    HeroManager,
    Letter,
    Mission,
    Store,
    WorldMap,
    Achievement,
    Inventory,
    Dungeon,
    DarkArea,
    Tower,
    Raid,
    RuinedBuildings,
    FallenHero,
    Pvp,
    Explorer,
    Friend,
}
