/*
 * Shows the player's skill point count; the buy handler, after the 0.3-second tap check, opens
 * popup 2 of popupNode.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroSkillPointInfo : MonoBehaviour {
	public BasePopup	popupNode;
	public Text			skillPointLabel;
	public Text			skillPointTime;
	public Button		skillPointBuyBtn;




	public void initSkillPointInfo ()
	{
		skillPointLabel.text = GlobalSingleton<GameData>.instance.PlayerData.SkillPoint.ToString();
	}

	public void pressedBuySkillPoint () {
		if (CGame.Instance.TimeDelay_is (0.3f)) {
			return;
		}
		popupNode.showPopup (2);
		SoundManager.instance.PlaySound ("eff_ui_botton_com");
	}
}
