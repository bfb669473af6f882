/*
 * Pauses the game while the popup is active. Enabling it sets localized button labels, sets
 * timeScale to 0 and disables every iTween found. Disabling re-enables those same tweens and skips
 * any destroyed meanwhile.
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePopUp : MonoBehaviour
{
	private iTween[] tweens;
	public Text m_btn_text_gamestop;
	public Text m_btn_text_gamego;

	void OnEnable()
	{

		m_btn_text_gamestop.text = CGameTable.Instance.Get_text(1069);
		m_btn_text_gamego.text = CGameTable.Instance.Get_text(1070);
		Time.timeScale = 0;
		tweens = (iTween[])FindObjectsOfType(typeof(iTween));
		foreach (iTween curTween in tweens)
		{
			curTween.enabled = false;
		}
	}


	void OnDisable()
	{
		if (tweens != null)
		{
			foreach (iTween curTween in tweens)
			{
				if (curTween)
					curTween.enabled = true;
			}
		}
		Search.bSpeedFast = Search.bSpeedFast;
		
	}
}
