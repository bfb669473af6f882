/*
 * Popup offering to buy skill points. Start fills the description from text 2054. The buy button
 * selects the store's SkillPoint tab, loads scStore and closes the popup, and cancel only closes
 * it. Both buttons ignore presses while TimeDelay_is(0.3f) returns true.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class BuySkillPointPopup : MonoBehaviour
{
	public TopBar topbar;
	public BasePopup popupNode;

	public HeroSkillPointInfo skillPointInfo;

	public Button buyBtn;
	public Button cancelBtn;
	public Text titleLabel;
	public Text descLabel;
	// Use this for initialization
	public void Start () {
            descLabel.text = CGameTable.Instance.Get_text(2054);
	}
		
	public void pressedBuySkillPointBtn(){
        if (CGame.Instance.TimeDelay_is(0.3f)) return;

		Debug.Log("pressedBuySkillPointBtn");
		GlobalSingleton<GameData>.instance.SelectStoreTab = StoreItemTypeSequence.SkillPoint;
		LoadingGirl.instance.changeScene("scStore");
		popupNode.closePopup ();
	}

	public void pressedCancelBtn(){
        if (CGame.Instance.TimeDelay_is(0.3f)) return;

		popupNode.closePopup ();
	}
}
