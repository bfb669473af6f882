/// <summary>
/// Tabs 0 to 3; each category tab is its InventoryItemSequence value plus one, for example Equip 1
/// becomes 2.
/// </summary>
public enum InventoryTabSequence
{
	All = 0,
	Consumable = 1,
    Equip = 2,
    SoulStone = 3,
}
