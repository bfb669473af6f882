/// <summary>
/// Its only member, SellPopup, is also the default value, 0.
/// </summary>
public enum InventoryPopupSequence
{
	SellPopup,
}
