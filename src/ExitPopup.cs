/*
 * Exit confirmation: OK quits the application and cancel closes the popup. Both ignore presses
 * during the CGame time delay.
 */
using UnityEngine;

public class ExitPopup : MonoBehaviour
{
	public BasePopup				popupNode;
	
	// 나가기 버튼 누름
	public void pressedExitOKBtn()
	{
		if (CGame.Instance.TimeDelay_is ())
			return;

		Application.Quit ();
	}

	public void pressedCancelBtn()
	{
		if (CGame.Instance.TimeDelay_is ())
			return;

		popupNode.closePopup ();
	}
}
