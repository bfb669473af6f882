/*
 * Fills the victory window. For Scenario, Dungeon, DarkArea, RuinedBuildings and FallenHero it
 * grants player exp, gives each deck hero exp and draws an icon for it. It also rolls the reward
 * table, checks quests by mission index and sends mode-specific server updates. Tower instead
 * shows tower points and coins, reusing the exp and reward-index values from BattleModeManager.
 * The last block picks which buttons appear in each mode; modes without a branch keep the scene's
 * default button states.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class ResultWindowWin : MonoBehaviour {

	GameObject heroChr = null;
	public Transform heroNode;

	public UnityEngine.UI.Text reward_player_exp;

	public GameObject heroGridObj;
	public GameObject rewardGridObj;
	public GameObject heroImage_prefab;
	public GameObject itemImage_prefab;

	public GameObject retryBtn;
	public GameObject nextBtn;
	public GameObject confirmBtn;
	public GameObject towerconfirmBtn;
	public GameObject DeckBtn;

	public UnityEngine.UI.Text reward_tower_point;
	public UnityEngine.UI.Text reward_tower_coin;

	public UnityEngine.UI.Text m_btn_text_reward;
	public UnityEngine.UI.Text m_btn_text_retry;
	public UnityEngine.UI.Text m_btn_text_giveup;
	public UnityEngine.UI.Text m_btn_text_ok;
	public UnityEngine.UI.Text m_btn_text_next;

	public UnityEngine.UI.Text Text_notice;

	public ResultLevelup kResultLevelup;

	void Start() {
		print ("ResultWindowWin");
		// The level-up panel starts hidden and is set up later only when addPlayerExp returns
		// "levelup".
		kResultLevelup.gameObject.SetActive (false);

		reward_tower_point.gameObject.SetActive(false);
		reward_tower_coin.gameObject.SetActive(false);
		DeckBtn.gameObject.SetActive(false);

		m_btn_text_reward.text = CGameTable.Instance.Get_text (1063);
		m_btn_text_retry.text = CGameTable.Instance.Get_text (1072);
		m_btn_text_giveup.text = CGameTable.Instance.Get_text (1073);
		m_btn_text_ok.text = CGameTable.Instance.Get_text (1004);
		m_btn_text_next.text = CGameTable.Instance.Get_text (1074);

		Text_notice.text = string.Empty;
		if (GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.Tower
			|| GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.Dungeon)
		{
 			Text_notice.text = CGameTable.Instance.Get_text (2129);
		}
		//mission_idx
		int missionIdx = GlobalSingleton<BattleModeManager>.instance.getMissionIdx();

		// World-map missions too (Quest_check names their indices).
		if (GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.Scenario
			|| GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.Dungeon
			|| GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.DarkArea
			|| GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.RuinedBuildings
			|| GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.FallenHero) {

			// Player exp is granted only when positive; otherwise the exp label keeps its scene
			// text.
			int rewardExp = GlobalSingleton<BattleModeManager>.instance.getRewardExp ();
			if( rewardExp > 0 )
			{
				reward_player_exp.text = "Player EXP : +" + rewardExp;
				string sRtn = GlobalSingleton<GameData>.instance.PlayerData.addPlayerExp (rewardExp, true);
				if (sRtn == "levelup") {

					kResultLevelup.Setup();
				}
			}

			Dictionary<int, Hero> tmpSelectedDeck = GlobalSingleton<GameData>.instance.PlayerData.SelectedDeck_get();
			heroChr = null;

			// Deck slots 0 to 3 are checked and empty ones skipped. The first hero found is also
			// shown as the large character at heroNode.
			for (int swapIdx = 0; swapIdx < 4; swapIdx++ )
			{
				if (!tmpSelectedDeck.ContainsKey (swapIdx)) continue;

				Hero tmpHero = tmpSelectedDeck[swapIdx];

				if( heroChr == null )
				{
					heroChr = CGame.Instance.HeroImage_set(tmpHero, heroNode);
				}


				int level = tmpHero.Level;
				int level_max = tmpHero.Get_max_level();

				// Each hero gets the same battle reward scaled by its luck bonus, truncated to
				// int: 100 with Luck_exp_add 0.2 gives 120. Heroes at full level get 0.
				int plus_exp = GlobalSingleton<BattleModeManager>.instance.getRewardExp();
				plus_exp = (int)(plus_exp * (1f + tmpHero.Luck_exp_add));

				//레벨이 max작은 캐릭터만 필살 경험치 추가
				if(tmpHero.Is_full_level()){
					plus_exp = 0;
				}

				// The hero's new exp is sent to the server right after it is added, one request
				// per hero.
				tmpHero.addExp (plus_exp);
				GlobalSingleton<GameData>.instance.PlayerData.heroInfoToServer (tmpHero);

				// level was read before addExp, so comparing it with level_now marks heroes that
				// levelled up in this battle.
				int level_now = tmpHero.Level;


				ResultHeroIconImage heroImage = Instantiate(heroImage_prefab).GetComponent<ResultHeroIconImage>();
				UnityHelper.setParent(heroImage.transform, heroGridObj.transform);
				heroImage.transform.localScale = new Vector3(1f, 1f, 1f);
				
				heroImage.printHeroImage( tmpHero.IconImage );
			
				heroImage.printLevel(tmpHero.Level);
				heroImage.printStar(tmpHero.Star);

				// print level up
				if (level < level_now) {
					heroImage.levelUpImageObj.SetActive(true);
				} else {
					heroImage.levelUpImageObj.SetActive(false);
				}
				// The max badge compares the level from before exp was added, not level_now.
				if (level == level_max) {
					heroImage.levelUp_max.SetActive(true);
				} else {
					heroImage.levelUp_max.SetActive(false);
				}

				float expPercent = 0;
				// When Exp is above 0 the gauge is Exp / TargetExp, e.g. 30 / 120 = 0.25.
				// Otherwise the gauge stays at 0 and no division is done.
				if (tmpHero.Exp > 0) {
					expPercent = (float)tmpHero.Exp/(float)tmpHero.TargetExp;
				}
				heroImage.expGageObj.GetComponent<BaseProgress>().setProgressPercent(expPercent);
				// The gauge label copies levelLabel after printLevel has set it.
				heroImage.expGageObj.GetComponent<BaseProgress>().setProgressLabel(heroImage.levelLabel.text);


			}
			
			string rewardIdx = GlobalSingleton<BattleModeManager>.instance.getRewardIdx();
			// A reward index of "0" means the battle has no reward table entry, so nothing is
			// rolled.
			if (rewardIdx != "0") {
				Reward_display ( rewardIdx );
			}

			Quest_check( missionIdx);

			if (GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.Dungeon)
			{
				// Dungeon only; Callback_Rq_Dungeon_reward stores the values the server returns.
				MyServer.Instance.Rq_Dungeon_reward( 0, Callback_Rq_Dungeon_reward );
			}

			if (GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.DarkArea) {

				// DarkArea runs are counted on a win here, just as on a defeat.
				GlobalSingleton<GameData>.instance.PlayerData.DarkAreaCount++;
				
				MyServer.Instance.Rq_PlayerInfo_set_darkarea(
					GlobalSingleton<GameData>.instance.PlayerData.DarkAreaCount);
			}
		}
		else if (GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.Tower)
		{
			reward_tower_point.gameObject.SetActive(true);
			reward_tower_coin.gameObject.SetActive(true);

			// In Tower mode getRewardExp is read as tower points and getRewardIdx is parsed as the
			// coin count. A negative value leaves that label's text as it was.
			int rewardPoint = GlobalSingleton<BattleModeManager>.instance.getRewardExp();
			if( rewardPoint >= 0)
			{
				reward_tower_point.text = CGameTable.Instance.Get_text(2060) + " : " + rewardPoint;
			}

			int rewardCoin = int.Parse(GlobalSingleton<BattleModeManager>.instance.getRewardIdx());
			if( rewardCoin >= 0)
			{
				reward_tower_coin.text = "" + rewardCoin;
			}
		}


		if (GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.Scenario) {
			retryBtn.SetActive(true);
			towerconfirmBtn.SetActive(false);
			confirmBtn.SetActive(true);
			nextBtn.SetActive(true);
		}
		else if (GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.Dungeon) {
			confirmBtn.SetActive(false);
			retryBtn.SetActive(false);
			towerconfirmBtn.SetActive(true);
			nextBtn.SetActive(true);
			DeckBtn.gameObject.SetActive(true);
		}
		else if (GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.DarkArea) {
			retryBtn.SetActive(false);
			nextBtn.SetActive(false);
			towerconfirmBtn.SetActive(false);
			confirmBtn.SetActive(true);
		}
		else if (GlobalSingleton<BattleModeManager>.instance.BattleMode == (int)BattleModeType.Tower) {
			// Tower hides the exp, hero and reward rows, which Start never fills in this mode.
			reward_player_exp.gameObject.SetActive(false);
			heroGridObj.SetActive(false);
			rewardGridObj.SetActive(false);
			confirmBtn.SetActive(false);
			retryBtn.SetActive(false);
			towerconfirmBtn.SetActive(true);
			nextBtn.SetActive(true);
		}
	}


	public void Callback_Rq_Dungeon_reward(Hashtable _data)
	{
		// The status is read from key 0 here, while ResultRaid reads it from MESSAGE.STRING. Keys
		// 1 to 3 are copied into the player's dungeon fields only on "ok".
		string rtn = (string)_data[0];
		Debug.Log ("Callback_Rq_Dungeon_reward : " + rtn);
		if (rtn == "ok") 
		{
			MyPlayer kPlayer = CGame.Instance.GetPlayer();
			kPlayer.kPlayerInfo.dungeon_cur = (int)_data[1];
			kPlayer.kPlayerInfo.dungeon_max = (int)_data[2];
			kPlayer.kPlayerInfo.ticket_dungeon = (int)_data[3];


		}
	}

	void Reward_display( string _rewardIdx )
	{
		// The row holds up to ten rewards as triples of type, kind and percent, starting at column
		// 1. Entry 0 uses columns 1–3, entry 1 uses 4–6 and entry 2 uses 7–9. A type of "0" ends
		// the list early.
		List<string> rewardInfo = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.RewardListSequence_dic, _rewardIdx);
		for (int i = 0; i < 10; i++) {
			int a;
			if (i == 0) {
				a = 1;
			} else {
				a = 1+(i*3);
			}
			int b = a + 1;
			int c = b + 1;
			
			string type = rewardInfo [a];
			if (type == "0") {
				break;
			}
			
			string kind = rewardInfo [b];
			string percent = rewardInfo [c];
			
			// Each entry is rolled on its own, so any number of them may be granted. Each winner
			// is displayed and credited to the player.
			bool isReward = itemCalculator (percent);
			
			if (isReward) {
				
				string get = type + " item " + kind;
				CGame.Instance.RewardButtonDisplay( int.Parse( type ), int.Parse( kind ), itemImage_prefab, rewardGridObj );
				
				
				GlobalSingleton<GameData>.instance.PlayerData.Reward_to_player (int.Parse (type), int.Parse (kind), true);
			}
		}

	}

	void Quest_check( int _mission_index )
	{
		// Only the listed mission indices check a quest, each mapped to one quest id. When the
		// check passes the quest dialog opens, and a "0" result from it returns to the lobby.
		// Other indices do nothing.
		if (_mission_index == 101) {
			if( CQuest.Instance.QuestCheck( 1000 ) )
				CGame.Instance.Quest_ok( string.Empty,
					delegate(string rtn) {
						if (rtn == "0" ) { 
							LoadingGirl.instance.changeScene ("scLobby");
						}
					} 
				);
		} else if (_mission_index == 102) {
			if( CQuest.Instance.QuestCheck( 1003 ) )
				CGame.Instance.Quest_ok( string.Empty,
				                        delegate(string rtn) {
					if (rtn == "0" ) { 
						LoadingGirl.instance.changeScene ("scLobby");
					}
				} 
				                        );
		} else if (_mission_index == 105) {
			if( CQuest.Instance.QuestCheck( 1008 ) )
				CGame.Instance.Quest_ok( string.Empty,
				                        delegate(string rtn) {
					if (rtn == "0" ) { 
						LoadingGirl.instance.changeScene ("scLobby");
					}
				} 
				                        );
		} else if (_mission_index == 110) {
			if( CQuest.Instance.QuestCheck( 1009 ) )
				CGame.Instance.Quest_ok( string.Empty,
				                        delegate(string rtn) {
					if (rtn == "0" ) { 
						LoadingGirl.instance.changeScene ("scLobby");
					}
				} 
				);
		} else if (_mission_index == 205) {
			if( CQuest.Instance.QuestCheck( 1010 ) )
				CGame.Instance.Quest_ok( string.Empty,
				                        delegate(string rtn) {
					if (rtn == "0" ) { 
						LoadingGirl.instance.changeScene ("scLobby");
					}
				} 
				);
		} else if (_mission_index == 210) {
			if( CQuest.Instance.QuestCheck( 1011 ) )
				CGame.Instance.Quest_ok( string.Empty,
				                        delegate(string rtn) {
					if (rtn == "0" ) { 
						LoadingGirl.instance.changeScene ("scLobby");
					}
				} 
				);
		} else if (_mission_index == 305) {
			if( CQuest.Instance.QuestCheck( 1012 ) )
				CGame.Instance.Quest_ok( string.Empty,
				                        delegate(string rtn) {
					if (rtn == "0" ) { 
						LoadingGirl.instance.changeScene ("scLobby");
					}
				} 
				);
		} else if (_mission_index == 310) {
			if( CQuest.Instance.QuestCheck( 1013 ) )
				CGame.Instance.Quest_ok( string.Empty,
				                        delegate(string rtn) {
					if (rtn == "0" ) { 
						LoadingGirl.instance.changeScene ("scLobby");
					}
				} 
				);
		} else if (_mission_index == 405) {
			if( CQuest.Instance.QuestCheck( 1014 ) )
				CGame.Instance.Quest_ok( string.Empty,
				                        delegate(string rtn) {
					if (rtn == "0" ) { 
						LoadingGirl.instance.changeScene ("scLobby");
					}
				} 
				);
		} else if (_mission_index == 410) {
			if( CQuest.Instance.QuestCheck( 1015 ) )
				CGame.Instance.Quest_ok( string.Empty, 
					delegate(string rtn) {
						if (rtn == "0" ) { 
							LoadingGirl.instance.changeScene ("scLobby");
						}
					} 
				);
		} else if (_mission_index == 505) {
			if( CQuest.Instance.QuestCheck( 1016 ) )
				CGame.Instance.Quest_ok( string.Empty,
					delegate(string rtn) {
						if (rtn == "0" ) { 
							LoadingGirl.instance.changeScene ("scLobby");
						}
					} 
				);
		} else if (_mission_index == 510) {
			if( CQuest.Instance.QuestCheck( 1017 ) )
				CGame.Instance.Quest_ok( string.Empty,
					delegate(string rtn) {
						if (rtn == "0" ) { 
							LoadingGirl.instance.changeScene ("scLobby");
						}
					} 
				);
		} else if (_mission_index == 605) {
			if( CQuest.Instance.QuestCheck( 1018 ) )
				CGame.Instance.Quest_ok( string.Empty,
					delegate(string rtn) {
						if (rtn == "0" ) { 
							LoadingGirl.instance.changeScene ("scLobby");
						}
					} 
				);
		} else if (_mission_index == 610) {
			if( CQuest.Instance.QuestCheck( 1019 ) )
				CGame.Instance.Quest_ok( string.Empty,
					delegate(string rtn) {
						if (rtn == "0" ) { 
							LoadingGirl.instance.changeScene ("scLobby");
						}
					} 
				);
		} else if (_mission_index == 710) {
			if( CQuest.Instance.QuestCheck( 1020 ) )
				CGame.Instance.Quest_ok( string.Empty, 
					delegate(string rtn) {
						if (rtn == "0" ) { 
							LoadingGirl.instance.changeScene ("scLobby");
						}
					} 
				);
		}
	}

	/// itemCalculator
	/// 아이템 확률 계산하기
	bool itemCalculator(string itemPercent) {
		// Invariant culture makes "12.5" parse the same on every locale. Unity's float
		// Random.Range can return 100, and the roll succeeds at or below the percent. So "25"
		// succeeds about a quarter of the time, and any value of 100 or more always succeeds.
		float percent = float.Parse(itemPercent, System.Globalization.CultureInfo.InvariantCulture);
		float randAmount = UnityEngine.Random.Range(0f, 100f);

		if (randAmount <= percent) {
			return true;
		}
		return false;
	}
}
