/// <summary>
/// Fourteen titles, from BattleField, explicitly 0, through PvpSelect at 13.
/// </summary>
public enum TopbarTitleType
{
    BattleField = 0,
    HeroList,
    HeroInfo,
    EquipmentManagement,
    DeckChange,
    Dungeon,
    DarkArea,
    Tower,
    TowerStore,
    TowerRank,
    Raid,
    Friend,
    PvpMain,
    PvpSelect
}
