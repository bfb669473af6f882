/*
 * Drives the PvP entry screen. Start fills labels from the text table, and Setup asks the server
 * for PvP status. The callback shows tickets and points and stores Pvp_state in PvpMain. The
 * buttons check those values before handing off to PvpMain or to the rank and reward panels.
 */
using UnityEngine;
using UnityEngine.UI;
using ExitGames.Client.Photon;

public class PvpInit : MonoBehaviour 
{
	public PvpMain	kPvpMain;
	public PvpRank	kPvpRank;
	public PvpReward kPvpReward;

	public Text 	ticket_text;
	public Text 	ticket_value;

	public Text 	m_point;
	public Text 	m_myrank;

	public Text 	m_pvp_count_text;
	public Text 	m_point_text;
	public Text 	m_myrank_text;
	
	public Text 	m_rank_btn;
	public Text 	m_reward_btn;
	public Text 	m_start_btn;
	
	private MyPlayer	kPlayer;
	
	void Start()
	{
		m_pvp_count_text.text 	= CGameTable.Instance.Get_text(2081);		
		m_point_text.text		= CGameTable.Instance.Get_text(2116);
		
		m_rank_btn.text			= CGameTable.Instance.Get_text(2130);		
		m_reward_btn.text		= CGameTable.Instance.Get_text(2131);		
		m_start_btn.text		= CGameTable.Instance.Get_text(1064);		
	}
	
	public void Setup()
	{
		kPlayer = CGame.Instance.GetPlayer();
		
		MyServer.Instance.Rq_Pvp_start(Callback_Rq_Pvp_start);
	}
	
	/// <summary>
	/// Slot 0 holds the status, slot 1 the info string and slot 2 Pvp_state, which the unboxing
	/// cast needs as an int. Only an ok status changes anything; a zero pvp_count also empties
	/// PvpMain.Pvp_PlayList_done.
	/// </summary>
	public void		Callback_Rq_Pvp_start(Hashtable _data)
	{
		
		string msg = (string)_data[0]; 
		print("Rq_Pvp_start : " + msg);
		if(msg == "ok")
		{
			string _info = (string)_data[1]; 
			kPvpMain.Pvp_state 	= (int)_data[2];
			kPlayer.SetString_pvpinfo(_info);
			ticket_text.text = CGameTable.Instance.Get_text(1206);
			ticket_value.text = string.Empty + kPlayer.kPlayerInfo.ticket_pvp;
			m_point.text		= string.Empty + kPlayer.pvp_point;
			m_myrank.text = string.Empty;

			if (kPlayer.pvp_count == 0)
			{
				kPvpMain.Pvp_PlayList_done.Clear();
			}
		}	
		
	}
	
	void Update()
	{
	}
	
	/// <summary>
	/// Needs at least one PvP ticket and a non-zero Pvp_state; either failure shows a text-table
	/// message and stops.
	/// </summary>
	public void pressedStartBtn()
	{
		if (kPlayer.kPlayerInfo.ticket_pvp < 1)
		{
			CGame.Instance.Window_ok(CGameTable.Instance.Get_text(1205));
			return;
		}
		if(kPvpMain.Pvp_state == 0)
		{
			CGame.Instance.Window_notice(CGameTable.Instance.Get_text(2140), null);
			return;
		}
		kPvpMain.Start_PvpMyHero();
	}
	
	public void pressedRankBtn()
	{
		if (kPvpMain.Pvp_state == 0)
		{
			CGame.Instance.Window_notice(CGameTable.Instance.Get_text(2140), null);
			return;
		}
		kPvpRank.Setup();
	}

	public void pressedRankRewardBtn()
	{
		kPvpReward.Setup();
	}
}
