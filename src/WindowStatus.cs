/// <summary>
/// Five statuses numbered 0 to 4 in declaration order.
/// </summary>
public enum WindowStatus
{
    Detail_status,
    ItemLevelUp_status,
    Enchant_status,
    HeroLevelUp_staus,
    ItemSell_status
}
