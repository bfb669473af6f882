/*
 * Holds a success popup's title, description and OK button; pressedOkBtn closes the popup shown in
 * popupNodeWindow.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreSuccessPopup : MonoBehaviour
{
    public StorePopup popupNodeWindow;
    public Text titleLabel;
    public Text descLabel;
    public Button okBtn;

    public void pressedOkBtn()
    {
        popupNodeWindow.closePopup();
    }
}
