/*
 * Notice popup whose OK button closes it, unless the shared 0.3 second delay check reports true.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoticePopup : MonoBehaviour
{
    public BasePopup popupNode;

    public Text titleLabel;
    public Text descLabel;

    public Button okBtn;

    public void pressedOkBtn()
    {
        if (CGame.Instance.TimeDelay_is(0.3f)) {
            return;
        }

        popupNode.closePopup();
    }
}
