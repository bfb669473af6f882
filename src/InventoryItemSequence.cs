/// <summary>
/// Item categories 0 to 2; InventoryTabSequence gives the same categories values one higher, after
/// All.
/// </summary>
public enum InventoryItemSequence
{
    Consumable = 0,
    Equip = 1,
    SoulStone = 2,
}
