/// <summary>
/// Two values, Lobby as 0 and Dungeon as 1, so Lobby is the default.
/// </summary>
public enum DungeonBackStack
{
    Lobby,
    Dungeon,
}
