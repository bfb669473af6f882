/// <summary>
/// Five values, from Lobby at 0 through TowerRank at 4.
/// </summary>
public enum TowerBackStack
{
    Lobby,
    TowerSelect,
    TowerMain,
    TowerStore,
    TowerRank
}
