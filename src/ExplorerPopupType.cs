/// <summary>
/// Three popup kinds numbered 0 to 2; Notice, at 0, is the default.
/// </summary>
public enum ExplorerPopupType
{
    Notice,
    EnemyDetail,
    ItemDetail,
}
