/*
 * Shows the outcome of a PVP fight and claims its reward. Setup sets the labels, shows the win or
 * lose title and effect, and sends 1 for a win or 0 otherwise to the reward request. The callback
 * stores the returned coin, ticket and PVP info on the player and displays points, wins and bonus.
 * OK then continues to the next opponent after a win, or returns to PVP init after a loss.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class PvpResult : MonoBehaviour {

	public PvpMain	kPvpMain;

	MyPlayer kPlayer;

	string	Result = string.Empty;

	public GameObject	title_win;
	public GameObject	title_lose;

	public GameObject	castingEffNode;

	public Text	point_text;
	public Text	wins_text;
	public Text elemental_text;

	public Text	point_txt_text;
	public Text	wins_txt_text;
	public Text elemental_txt_text;

	public Text btn_ok_text;
	public Text btn_stop_text;

	public void Setup(string _result) {

		gameObject.SetActive(true);

		// Clears any effect left over from an earlier showing before a new one is spawned under
		// the same node.
		CGame.Instance.GameObject_del_child(castingEffNode);

		kPlayer = CGame.Instance.GetPlayer();

		print ("PvpResult "+_result);
		Result = _result;

		int	_winlose = 0;

		point_txt_text.text = CGameTable.Instance.Get_text(2135);
		wins_txt_text.text = CGameTable.Instance.Get_text(2136);
		elemental_txt_text.text = CGameTable.Instance.Get_text(2114);

		btn_ok_text.text = CGameTable.Instance.Get_text(1070);
		btn_stop_text.text = CGameTable.Instance.Get_text(1069);

		// A result string other than "win" or "lose" leaves both titles as they were and sends 0
		// to the server.
		if(Result == "win") {
			_winlose = 1;

			title_win.SetActive(true);
			title_lose.SetActive(false);
		}
		if(Result == "lose") {
			_winlose = 0;

			title_win.SetActive(false);
			title_lose.SetActive(true);
		}

		if(Result == "win") {
			CGame.Instance.EffectStart("effect4_pvp_victory", 5.0f, castingEffNode.transform);
		}
		else
		if(Result == "lose") {
			CGame.Instance.EffectStart("effect4_pvp_lose", 5.0f, castingEffNode.transform);
		}

		MyServer.Instance.Rq_Pvp_reward(_winlose, Callback_Rq_Pvp_reward);

	}

	/// <summary>
	/// Reply keys: 0 is the status, 1 the PVP info string, 2 the coin total, 3 the ticket count.
	/// The displayed point, wins and bonus values are read back from the player after
	/// SetString_pvpinfo parses key 1.
	/// </summary>
	public void Callback_Rq_Pvp_reward(Hashtable _data) {
		string	_result = (string)_data[(byte)0];

		print ("Callback_Rq_Pvp_reward : "+_result);

		if(_result == "ok") {
			string _string_rank_list = (string)_data[(byte)1];
			int _pvp_coin = (int)_data[(byte)2];

			kPlayer.kPlayerInfo.ticket_pvp = (int)_data[(byte)3];

			kPlayer.SetString_pvpinfo(_string_rank_list);

			kPlayer.kPlayerInfo.tower_coin = _pvp_coin;

			point_text.text = "" + kPlayer.pvp_point;
			wins_text.text = "" + kPlayer.pvp_wins;
			elemental_text.text = "" + kPlayer.pvp_bonus;

			// The bonus label is visible only when the bonus is positive. For example, a bonus of
			// 0 hides it.
			if(kPlayer.pvp_bonus > 0) {
				elemental_text.gameObject.SetActive(true);	
			}
			else {
				elemental_text.gameObject.SetActive(false);	
			}
		}
	}

	// Update is called once per frame
	void Update () {
	}

	public void	OnClick_stop() {

		print ("pressedBackBtn");

		CGame.Instance.Window_yesno("Notice", CGameTable.Instance.Get_text(2137), delegate(string rt) {
			if (rt == "yes") {
				kPvpMain.Start_PvpInit();
			}
		});

	}

	public void	OnClick_ok() {

		gameObject.SetActive(false);

		if(Result == "win") {
			kPvpMain.Start_PvpSelect();
		}
		if(Result == "lose") {
			kPvpMain.Start_PvpInit();
		}
	}

	public void	OnClick_lobby() {
	}

}
