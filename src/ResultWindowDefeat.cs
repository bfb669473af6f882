/*
 * Fills the defeat window. It sets the button labels and a random tip, hides the exp line and the
 * retry button, then adjusts by battle mode. Scenario shows retry, Dungeon grants half the reward
 * exp, and DarkArea counts the run and sends the new count to the server.
 */
using UnityEngine;

public class ResultWindowDefeat : MonoBehaviour {

	public GameObject retryBtn;
	public GameObject confirmBtn;

	public UnityEngine.UI.Text reward_player_exp;

	public UnityEngine.UI.Text tip_text;
	public UnityEngine.UI.Text msg_text;

	public UnityEngine.UI.Text m_btn_text_retry;
	public UnityEngine.UI.Text m_btn_text_ok;
	public UnityEngine.UI.Text m_btn_text_hero;
	public UnityEngine.UI.Text m_btn_text_store;

	public ResultLevelup kResultLevelup;
	void Start() {
		print ("ResultWindowDefeat");

		msg_text.text = CGameTable.Instance.Get_text (1075);

		m_btn_text_retry.text = CGameTable.Instance.Get_text (1072);
		m_btn_text_ok.text = CGameTable.Instance.Get_text (1004);
		m_btn_text_hero.text = CGameTable.Instance.Get_text (1006);
		m_btn_text_store.text = CGameTable.Instance.Get_text (1005);

		// Random.Range with int arguments excludes the upper bound, so the tip comes from text ids
		// 1100 to 1103.
		int tipIdx = UnityEngine.Random.Range(1100, 1104);
		tip_text.text = CGameTable.Instance.Get_text(tipIdx);

		int missionIdx = GlobalSingleton<BattleModeManager>.instance.getMissionIdx();

		reward_player_exp.gameObject.SetActive(false);
		retryBtn.SetActive(false);

		if (GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.Scenario) {
			//mission일때에만 retry버튼보인다.
			retryBtn.SetActive(true);
		}
		else if (GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.Dungeon) {
			int rewardExp = GlobalSingleton<BattleModeManager>.instance.getRewardExp ();
			// The reward is halved and truncated toward zero: 75 gives 37. A reward of 1 gives 0,
			// which leaves the exp line hidden and grants nothing.
			rewardExp = (int)(rewardExp * 0.5f);
			if( rewardExp > 0 )
			{
				reward_player_exp.gameObject.SetActive(true);
				reward_player_exp.text = "Player EXP : +" + rewardExp;
				string sRtn = GlobalSingleton<GameData>.instance.PlayerData.addPlayerExp (rewardExp, true);
				if (sRtn == "levelup") {
					// The level-up panel is set up only when addPlayerExp returns "levelup".
					kResultLevelup.Setup();
				}
			}
		}
		else if (GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.DarkArea) {
			if (GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.DarkArea) {

				// The count is raised locally first and then the new value is sent. A defeat
				// therefore counts as a DarkArea run, just as a win does in ResultWindowWin.
				GlobalSingleton<GameData>.instance.PlayerData.DarkAreaCount++;

				MyServer.Instance.Rq_PlayerInfo_set_darkarea(
					GlobalSingleton<GameData>.instance.PlayerData.DarkAreaCount);
			}
	

		}
		else if (GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.Tower) {
		}
		else if (GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.Raid) {
		}
	}


	void Update() {
		
	}
}
