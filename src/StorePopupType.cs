/// <summary>
/// Four popup kinds, from IAPPopup at 0 through refreshHeroList at 3.
/// </summary>
public enum StorePopupType
{
	IAPPopup,
	successPopup,
	failedPopup,
	refreshHeroList,
}
