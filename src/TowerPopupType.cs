/// <summary>
/// Its only member, Notice, is 0.
/// </summary>
public enum TowerPopupType
{
    Notice,
}
