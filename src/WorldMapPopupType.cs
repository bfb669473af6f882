/// <summary>
/// EnemyDetail 0, ItemDetail 1 and NoticePopup 2, an order that differs from the other popup enums,
/// where Notice is 0.
/// </summary>
public enum WorldMapPopupType
{
    EnemyDetail,
    ItemDetail,
    NoticePopup,
}
