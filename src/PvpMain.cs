/*
 * Coordinates the PvP screens by turning the init, hero, select and battle panels on and off and
 * calling Setup on the one it opens. It also holds the state they share: both heroes, Pvp_state,
 * the attack buff flag and Pvp_PlayList_done, which is kept in PlayerPrefs. It handles the top
 * bar's back button too. Start loads that list before opening the init panel.
 */
using UnityEngine;
using System.Collections.Generic;
using ExitGames.Client.Photon;

public class PvpMain : MonoBehaviour 
{
	public PvpInit 				kPvpInit;
	public PvpMyHero 			kPvpMyHero;
	public PvpSelect 			kPvpSelect;
	public PvpBattle 			kPvpBattle;
	
	public TopBar				topbar;
	
	private MyPlayer			kPlayer;
	
	public List<string> 			Pvp_PlayList_done = new List<string>();	
	
	public Hero						MyHero;
	public Hero						OpHero;
	public int						Pvp_state;
	/// <summary>
	/// A non-zero value makes PvpBattle add 30% to the damage dealt when the player's hero attacks.
	/// </summary>
	public int						MyHero_buf_ap;

	void Start()
	{	
		kPlayer = CGame.Instance.GetPlayer();
		
		MyHero = null;
		MyHero_buf_ap = 0;
		
		Pvp_PlayList_load();
		
		Start_PvpInit();
		
		topbar.initTopBar(14);
		topbar.changeStack(1);
		topbar.titleLabel.text = GlobalSingleton<Common>.instance.topbarTitleToString((int)TopbarTitleType.PvpMain);
	}
	
	/// <summary>
	/// Stored as a count followed by each entry, every one comma-terminated: entries a and b give
	/// "2,a,b,".
	/// </summary>
	public void Pvp_PlayList_save()
	{
		string pvp_play_done = Pvp_PlayList_done.Count + ",";
		for(int i = 0; i<Pvp_PlayList_done.Count; i++)
		{
			pvp_play_done+= Pvp_PlayList_done[i] + ",";
		}

		PlayerPrefs.SetString("pvp_hero_done", pvp_play_done);
	}
	
	/// <summary>
	/// A missing key writes an empty list ("0,"). Otherwise the leading count says how many entries
	/// to read, so the empty piece after the final comma is ignored. Entries are appended to the
	/// list, not replacing it.
	/// </summary>
	public void Pvp_PlayList_load()
	{
		if(PlayerPrefs.HasKey("pvp_hero_done") == false)
		{
			Pvp_PlayList_save();
			return;
		}
		
		string pvp_play_done = PlayerPrefs.GetString("pvp_hero_done");		
		string[] str = pvp_play_done.Split(',');
		int count = int.Parse(str[0]);
		for(int i = 0; i<count; i++)
		{
			Pvp_PlayList_done.Add(str[i+1]);
		}

	}	
	
	public void pressedBackBtn()
	{
		// Ignores presses within the 0.3 s delay. Action 1 leaves for the lobby scene and action 3
		// returns to the init panel at stack 1; other values do nothing.
		if(CGame.Instance.TimeDelay_is(0.3f)) return;

		switch(topbar.popBackAction())
		{
		case 1:
			
			LoadingGirl.instance.changeScene("scLobby");
			break;

		case 3:
			topbar.CurStack = 1;
			topbar.titleLabel.text = GlobalSingleton<Common>.instance.topbarTitleToString((int)TopbarTitleType.PvpMain);
			Start_PvpInit();
			break;
		}
	}
	
	public void		Start_PvpInit()
	{
		kPvpInit.gameObject.SetActive(true);
		kPvpInit.Setup();

		kPvpMyHero.gameObject.SetActive(false);
		kPvpSelect.gameObject.SetActive(false);
		kPvpBattle.gameObject.SetActive(false);
	}

	public void		Start_PvpMyHero()
	{
		kPvpMyHero.gameObject.SetActive(true);
		kPvpMyHero.Setup();
		
		kPvpInit.gameObject.SetActive(false);

	}
	
	public void		Start_PvpSelect()
	{
		kPvpSelect.gameObject.SetActive(true);
		kPvpSelect.Setup();

		kPvpMyHero.gameObject.SetActive(false);
		kPvpBattle.gameObject.SetActive(false);
	}
	
	public void 	Start_PvpBattle()
	{
		kPvpBattle.gameObject.SetActive(true);
		kPvpBattle.Setup();

		kPvpSelect.gameObject.SetActive(false);

	}

	/// <summary>
	/// Keys T and 1 to 4 bypass the screens. T puts two newly made heroes on the nodes found by
	/// name. The digit keys send server requests with fixed arguments, and the callbacks below
	/// store data[1] in the player data when the status is ok.
	/// </summary>
	void	Update()
	{
		
		if(Input.GetKeyDown(KeyCode.T))
		{
			GameObject node1 = GameObject.Find("Player1Node");
			GameObject node2 = GameObject.Find("Player2Node");
			
			Hero hero1 = new Hero();
			hero1.initHero("1", 1, 1);
			CGame.Instance.HeroImage_set(hero1, node1.transform);
			
			Hero hero2 = new Hero();
			hero2.initHero("2", 1 , 1);
			CGame.Instance.HeroImage_set(hero2, node2.transform);
		}

		if(Input.GetKeyDown(KeyCode.Alpha1))
		{
			MyServer.Instance.Rq_Pvp_start(Callback_Rq_Pvp_start);	
		}

		if(Input.GetKeyDown(KeyCode.Alpha2))
		{
			MyServer.Instance.Rq_Pvp_hero_list(Callback_Rq_Pvp_hero_list);	
		}

		if(Input.GetKeyDown(KeyCode.Alpha3))
		{
			MyServer.Instance.Rq_Pvp_hero_select(1, 1, Callback_Rq_Pvp_hero_select);	
		}

		if(Input.GetKeyDown(KeyCode.Alpha4))
		{
			MyServer.Instance.Rq_Pvp_reward(1, Callback_Rq_Pvp_reward);	
		}
	}
	
	public void		Callback_Rq_Pvp_start(Hashtable _data)
	{
		string msg = (string)_data[0]; 
		print("Rq_Pvp_start : " + msg);

		if(msg == "ok")
		{
			string _info = (string)_data[1]; 
			kPlayer.SetString_pvpinfo(_info);
		}	

	}

	public void		Callback_Rq_Pvp_hero_list(Hashtable _data)
	{
		string	msg = (string)_data[0]; 
		print("Callback_Rq_Pvp_hero_list : " + msg);
		
		if(msg == "ok")
		{
			string _list = (string)_data[1]; 
			kPlayer.kPvpHeroList.SetString(_list);
		}			
	}

	public void		Callback_Rq_Pvp_hero_select(Hashtable _data)
	{
		string	msg = (string)_data[0]; 
		print("Callback_Rq_Pvp_hero_select : " + msg);
		
		if(msg == "ok")
		{
			string _info = (string)_data[1]; 
			kPlayer.kPvpHeroInfo.SetString(_info);
		}			
	}

	public void		Callback_Rq_Pvp_reward(Hashtable _data)
	{
		string	msg = (string)_data[0]; 
		print("Callback_Rq_Pvp_reward : " + msg);
		
		if(msg == "ok")
		{
			string _info = (string)_data[1]; 
			kPlayer.SetString_pvpinfo(_info);
		}			
	}
}
