/*
 * Shows the PVP ranking panel. Setup activates the panel and asks the server for the rank list. On
 * an "ok" reply, the list string is stored on the player and the scroll list is built from it. The
 * player's own rank is then shown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class PvpRank : MonoBehaviour {

	public RankScrollList	kRankScroll;

	public Text	my_ranknum;
	public Text	my_rankpoint;
	public Text my_desc;
	
	MyPlayer kPlayer;

	void Awake () {
		kPlayer = CGame.Instance.GetPlayer();
	}
	
	public void Setup() {

		gameObject.SetActive(true);

		my_desc.text = CGameTable.Instance.Get_text(1218);

		Init();
	}

	void Update () {

	}

	public void OnClick_close() {
		gameObject.SetActive(false);
	}

	public void Init() {
		MyServer.Instance.Rq_Pvp_rank_list(Callback_Rq_RankList);
	}

	/// <summary>
	/// Reply keys: 0 holds the status, 1 the rank list string, 2 the player's rank as an int. Any
	/// other status leaves the panel unchanged.
	/// </summary>
	void Callback_Rq_RankList(Hashtable _data) {

		string	_result = (string)_data[(byte)0];

		if(_result == "ok") {
			string _string_rank_list = (string)_data[(byte)1];
			
			kPlayer.SetString_TowerRankList(_string_rank_list);
		
			kRankScroll.Setup(this.OnEvent_RankScroll, string.Empty);

			int	Pvp_rank = (int)_data[(byte)2];

			my_ranknum.text = Pvp_rank + "";

		}
	}
	void OnEvent_RankScroll(long _uid, string _order) {
		print ("OnEvent_RankScroll "+_uid+" "+_order);
	}
}
