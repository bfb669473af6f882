/// <summary>
/// Five values from 0 to 4, with heroViewType first.
/// </summary>
public enum LeftSideType
{
    heroViewType,
    itemLevelUpType,
    enchantBoxType,
    heroLevelUpType,
    itemSell
}
