/*
 * Shows the player's current level with a level-up effect, then the Hide coroutine deactivates the
 * whole object after 1.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class ResultLevelup : MonoBehaviour {
	public UnityEngine.UI.Text level_text;
	public UIEff levelUpEff;

	public void Setup()
	{
		level_text.text = string.Empty + GlobalSingleton<GameData>.instance.PlayerData.Level;
		
		gameObject.SetActive(true);
		levelUpEff.gameObject.SetActive(true);
		
		levelUpEff.Show(()=>{});
		StartCoroutine("Hide");
	}
	
	private IEnumerator Hide()
	{
		yield return new WaitForSeconds(1.5f);		
		gameObject.SetActive(false);
	}
}
