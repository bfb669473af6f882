/// <summary>
/// Notice, EnemyDetail and ItemDetail at 0 to 2, matching the Explorer and FallenHero popup enums.
/// </summary>
public enum RuinedBuildingsPopupType
{
    Notice,
    EnemyDetail,
    ItemDetail,
}
