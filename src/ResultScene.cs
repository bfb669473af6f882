/*
 * Runs the post-battle result screen. Start closes the popup, reads the battle mode from player
 * data and loads that mode's background, adding an extra effect in Tower mode. It then shows one
 * of three result windows. Wins in some modes start a timed coroutine that presses retry or next
 * on the player's behalf. The button handlers go back to the mode's map scene, retry, advance to
 * the next mission or open other scenes. They share the bMissionContinue flag in player data,
 * which decides whether a Scenario win retries by itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;

public class ResultScene : MonoBehaviour {

	public BasePopup popupNode;

	public GameObject backgroundObj;
	GameObject background_fx = null;

	public GameObject winResultWindowObj;
	public GameObject defeatResultWindowObj;
	public GameObject raidResultWindowObj;

	public GameObject deckWindowObj;


	/// <summary>
	/// Holds only the auto-next coroutine of Dungeon and Tower wins, so that pressedDeckBtn can
	/// stop it. The Scenario auto-retry is started without being stored here.
	/// </summary>
	private IEnumerator coroutine;
	int battleMode;

	void Start () {
		popupNode.closePopup();

		battleMode = GlobalSingleton<GameData>.instance.PlayerData.BattleMode;

		//backgroundObj
		string sDir = "background/";
		string sFilename = sDir + GlobalSingleton<BattleModeManager>.instance.getBackgroundName();
		ImageHelper.setBackground(backgroundObj.GetComponent<UnityEngine.UI.Image>(), sFilename);

		if (battleMode == (int)BattleModeType.Tower) {
			string sDir2 = "effect/tower/";
			TowerBattleManager tmpMode = GlobalSingleton<BattleModeManager>.instance.currentBattleMode() as TowerBattleManager;
			string sFilename2 = sDir2 + tmpMode.getBackgroundFxName();

			GameObject backgroundFxObj = ResourceManager.loadEffect(sFilename2);
			// The effect is parented to the background and its local transform is reset, so it
			// sits at the background's origin with its prefab scale.
			background_fx = Instantiate(backgroundFxObj) as GameObject;

			background_fx.transform.SetParent(backgroundObj.transform);
			background_fx.transform.localPosition = Vector3.zero;
			background_fx.transform.localRotation = Quaternion.identity;
			background_fx.transform.localScale = Vector3.one;
		}

		showResultWindow();
	}

	private void showResultWindow() {
		SoundManager.instance.StopBGM();

		// Raid mode always gets the raid window, whatever getIsMissionCompleted returns. Every
		// other mode chooses between win and defeat by that result.
		if (battleMode == (int)BattleModeType.Raid) 
		{
			raidResultWindowObj.SetActive(true);
			winResultWindowObj.SetActive(false);
			defeatResultWindowObj.SetActive(false);
		}
		else if (GlobalSingleton<BattleModeManager>.instance.getIsMissionCompleted()) {
			SoundManager.instance.PlaySound("eff_battle_victory");
			winResultWindowObj.SetActive(true);
			defeatResultWindowObj.SetActive(false);
			raidResultWindowObj.SetActive(false);

			// Retry fires by itself after 2 s only while bMissionContinue is set. pressedRetryBtn
			// does not clear the flag when the retry succeeds.
			if (battleMode == (int)BattleModeType.Scenario && GlobalSingleton<GameData>.instance.PlayerData.bMissionContinue) {
				StartCoroutine(MissionRetry(2.0f));
			}

			if (battleMode == (int)BattleModeType.Dungeon) {
				coroutine = MissionNext(3.0f);
				StartCoroutine(coroutine);
			}

			if (battleMode == (int)BattleModeType.Tower) {
				print ("Tower win");
				coroutine = MissionNext(3.0f);
				StartCoroutine(coroutine);
			}
		}
		else {
			SoundManager.instance.PlaySound("eff_battle_fail");
			defeatResultWindowObj.SetActive(true);
			winResultWindowObj.SetActive(false);
			raidResultWindowObj.SetActive(false);
			CPlayer mPlayer = GlobalSingleton<GameData>.instance.PlayerData;
			// Clearing the flag on defeat means a later Scenario win will not auto-retry until
			// something sets it again.
			mPlayer.bMissionContinue = false;
		}
	}

	private IEnumerator MissionRetry(float _time) {
		// Wait for a number of seconds specified
		yield return new WaitForSeconds(_time);
		pressedRetryBtn ();
	}

	private IEnumerator MissionNext(float _time) {
		// Wait for a number of seconds specified
		yield return new WaitForSeconds(_time);
		pressedNextBtn ();
	}


	public void pressedConfirmBtn() {

		// Every handler except pressedDeckBtn starts with this 0.3-second delay check and does
		// nothing when it returns true.
		if (CGame.Instance.TimeDelay_is (0.3f))
			return;

		SoundManager.instance.PlaySound("eff_ui_botton_com");
		
		// Leaving for a map clears the flag, so the Scenario auto-retry condition no longer holds.
		GlobalSingleton<GameData>.instance.PlayerData.bMissionContinue = false;
		// Here the mode comes from BattleModeManager, while Start reads it from player data. Modes
		// without a branch leave the scene unchanged.
		if (GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.Scenario) {
			LoadingGirl.instance.changeScene("scWorldMap");
		}
		else if (GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.Dungeon) {
			LoadingGirl.instance.changeScene("scDungeon");
		}
		else if (GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.DarkArea) {
			LoadingGirl.instance.changeScene("scDarkArea");
		}
		else if (GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.Tower) {
			LoadingGirl.instance.changeScene("scTower");
		}
		else if (GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.Raid) {
			LoadingGirl.instance.changeScene("scRaid");
		}
		else if (GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.RuinedBuildings) {
			LoadingGirl.instance.changeScene("scRuinedBuildings");
		}
		else if (GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.FallenHero) {
			LoadingGirl.instance.changeScene("scFallenHero");
		}
		else if (GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.Arena) {
			LoadingGirl.instance.changeScene("scArena");
		}
	}

	public void pressedRetryBtn() {

		if (CGame.Instance.TimeDelay_is (0.3f))
			return;

		SoundManager.instance.PlaySound("eff_ui_botton_com");

		// Tower has no retry; the click sound has already played before this return.
		if (GlobalSingleton<GameData>.instance.PlayerData.BattleMode == (int)BattleModeType.Tower) {
			return;
		}

		int needBattleTicket = GlobalSingleton<BattleModeManager>.instance.getNeedBattleTicket();
		// When tickets fall short, the message is shown and the flag is cleared, which ends the
		// auto-retry. Otherwise the cost is deducted before retryMission and the flag is left as
		// it was.
		if (needBattleTicket > GlobalSingleton<GameData>.instance.PlayerData.BattleTicket) {
			CGame.Instance.Window_ok (CGameTable.Instance.Get_text (2006), null);

			GlobalSingleton<GameData>.instance.PlayerData.bMissionContinue = false;
		} else {
			GlobalSingleton<GameData>.instance.PlayerData.subBattleTicket(needBattleTicket, true);

			LoadingGirl.instance.gameObject.SetActive(true);
			GlobalSingleton<BattleModeManager>.instance.retryMission();
		}
	}

	public void pressedNextBtn() {

		if (CGame.Instance.TimeDelay_is (0.3f))
			return;

		SoundManager.instance.PlaySound("eff_ui_botton_com");
		
		GlobalSingleton<GameData>.instance.PlayerData.bMissionContinue = false;
		
		if (GlobalSingleton<GameData>.instance.PlayerData.BattleMode == (int)BattleModeType.Dungeon) {
			// Dungeon stops with a message once the mission index reaches the configured last
			// index. With a last index of 50, mission 50 cannot advance.
			int lastIdx = (int)CGameTable.Instance.Get_system_value(CONST_SYS_TYPE.DUNGEON_ALL_CLEAR);
			int missionIdx = GlobalSingleton<BattleModeManager>.instance.getMissionIdx();
			if (missionIdx >= lastIdx) {
				CGame.Instance.Window_ok (CGameTable.Instance.Get_text (2037), null);
				return;
			}

			LoadingGirl.instance.gameObject.SetActive(true);
			GlobalSingleton<BattleModeManager>.instance.nextMission();
		}
		else if (GlobalSingleton<GameData>.instance.PlayerData.BattleMode == (int)BattleModeType.DarkArea) {
			return;
		}
		else if (GlobalSingleton<GameData>.instance.PlayerData.BattleMode == (int)BattleModeType.Tower) {
			int goalStage = (int)CGameTable.Instance.Get_system_value(CONST_SYS_TYPE.TOWER_ALL_CLEAR);

			int missionIdx = GlobalSingleton<BattleModeManager>.instance.getMissionIdx();
			// The stage sits in the last four digits of a Tower index: 30012 % 10000 gives stage
			// 12, which is then compared with the configured goal stage.
			int stage = missionIdx%10000;
			if (stage >= goalStage) {
				CGame.Instance.Window_ok (CGameTable.Instance.Get_text (2037), null);
				return;
			}

			LoadingGirl.instance.gameObject.SetActive(true);
			GlobalSingleton<BattleModeManager>.instance.nextMission();
		}
		else if (GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.Scenario) {
			// This branch reads the mode from BattleModeManager, unlike the Dungeon and Tower
			// branches, which read player data.
			int missionIdx = GameData.nextMissionIdx(GlobalSingleton<BattleModeManager>.instance.getMissionIdx());

			print ("pressedNextBtn " + missionIdx);
                                                                       
			List<string> missionInfo = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.MissionSequence_dic, missionIdx.ToString());
			// Column 7 of the next mission's row is its ticket cost and column 3 its required
			// level. Both are parsed before the cap check below, so the row is read even when the
			// cap message is then shown.
			int needTicket = int.Parse(missionInfo[7]);
			int needLevel = int.Parse(missionInfo[3]);

			// The checks run in order: the index cap at 20101, then tickets, then level. Tickets
			// are deducted and nextMission called only when all three pass.
			if (missionIdx >= 20101) {
				CGame.Instance.Window_ok (CGameTable.Instance.Get_text (2038), null);
			} else if (needTicket > GlobalSingleton<GameData>.instance.PlayerData.BattleTicket) {
				CGame.Instance.Window_ok (CGameTable.Instance.Get_text (2006), null);
			}
			else if (needLevel > GlobalSingleton<GameData>.instance.PlayerData.Level )
			{
				CGame.Instance.Window_ok (CGameTable.Instance.Get_text (2039), null);
			}
			else {
				GlobalSingleton<GameData>.instance.PlayerData.subBattleTicket(needTicket, true);
				
				LoadingGirl.instance.gameObject.SetActive(true);
				GlobalSingleton<BattleModeManager>.instance.nextMission();
			}
		}
	}

	public void pressedHeroManagerBtn() {
		if (CGame.Instance.TimeDelay_is (0.3f))
			return;
		SoundManager.instance.PlaySound("eff_ui_botton_com");
		LoadingGirl.instance.changeScene("scHeroManager");
	}

	public void pressedStoreBtn() {
		if (CGame.Instance.TimeDelay_is (0.3f))
			return;
		SoundManager.instance.PlaySound("eff_ui_botton_com");
		LoadingGirl.instance.changeScene("scStore");
	}

	public void pressedDeckBtn() {
		SoundManager.instance.PlaySound("eff_ui_botton_com");

		// This handler has no delay guard. Opening the deck window also stops a pending Dungeon or
		// Tower auto-next, so the scene does not change while the deck is open.
		deckWindowObj.SetActive(true);
		DeckWindow deckWindow = deckWindowObj.GetComponent<DeckWindow>();
		deckWindow.resetDeckWindow();

		if (coroutine != null)
			StopCoroutine (coroutine);
	}
}
