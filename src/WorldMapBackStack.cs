/// <summary>
/// Three values: Lobby 0, BattleField 1 and DetailMap 2.
/// </summary>
public enum WorldMapBackStack
{
    Lobby,
    BattleField,
    DetailMap,
}
