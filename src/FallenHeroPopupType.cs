/// <summary>
/// Same members and order as ExplorerPopupType, but declared as a distinct type.
/// </summary>
public enum FallenHeroPopupType
{
    Notice,
    EnemyDetail,
    ItemDetail,
}
