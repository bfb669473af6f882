/*
 * Popup shown after a failed store action; buying hands itemType to the store window's
 * toggleBtnIsOn, and cancelling only closes it.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Purchasing;
public class StoreFailedPopup : MonoBehaviour {
	
	public StoreWindow storeWindow;
	public StorePopup popupNodeWindow;
	
	public Text titleLabel;
	public Text descLabel;
	public Image payTypeImage;
	
	public Button cancelBtn;
	public Button buyBtn;
	
	public StoreItemTypeSequence itemType{get;set;}
	
	
	/**/
	public void pressedBuyBtn(){
		if (CGame.Instance.TimeDelay_is ()) {
			return;
		}
		// itemType must be set by the caller before the popup is shown.
		storeWindow.toggleBtnIsOn (itemType);
		popupNodeWindow.closePopup ();
	}
	
	/**/
	public void pressedCancelBtn(){
		if (CGame.Instance.TimeDelay_is ()) {
			return;
		}
		popupNodeWindow.closePopup ();
	}
	
	
}
