/*
 * Holds one player's account state on top of the Photon load-balancing Player: profile values in
 * kPlayerInfo, lists of heroes, decks, items, missions, messages, achievements, friends and
 * rankings, and raid and PvP counters. Each list has a pair of methods that write it as
 * tab-separated text (a count, then one field per element's ToString) and rebuild it from that
 * text. ToString_player and SetString_player do the same for several lists at once, in one fixed
 * order. Rebuilding mostly goes through the _insert methods, so their key rules decide which
 * duplicate entries survive. Currency and ticket methods change kPlayerInfo in place and return
 * the new amount, and the level methods turn experience into level-ups using game table values.
 */
using System.Text;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using System;

public class MyPlayer : ExitGames.Client.Photon.LoadBalancing.Player
{
	public string playerID				= string.Empty;
	public string roomID				= string.Empty;

	public int player_uid				= -1;
	public string user_id				= string.Empty;
	public string nickname				= string.Empty;
	public string user_id_Test			= string.Empty;
	public string nickname_Test			= string.Empty;
	public string user_id_Deve			= string.Empty;
	public string nickname_Deve			= string.Empty;

	// 플레이어 정보 버전, 날짜
	public string sPlayerVersion		= "0";
	public string sLastDateTime			= string.Empty;
	/// <summary>
	/// Set to the local clock when the object is built; nothing in this class changes it
	/// afterwards.
	/// </summary>
	public DateTime SeverTime			= DateTime.Now;

	// 플레이어 정보
	public NetPlayerInfo kPlayerInfo	= new NetPlayerInfo();	

	public List<HeroInfo> HeroList		= new List<HeroInfo>();
	public List<DeckInfo> DeckList		= new List<DeckInfo>();
	public List<ItemInfo> ItemList		= new List<ItemInfo>();
	public List<MissionInfo> MissionList= new List<MissionInfo>();
	public List<MessageInfo> MessageList= new List<MessageInfo>();
	public List<AchieveInfo> AchieveList= new List<AchieveInfo>();
	public List<TowerRankInfo> TowerRankList= new List<TowerRankInfo>();

	public List<FriendInfo> FriendCurList = new List<FriendInfo>();
	public List<FriendInfo> FriendReqList = new List<FriendInfo>();
	public List<FriendInfo> FriendRecList = new List<FriendInfo>();

	public List<RaidFriendInfo> RaidFriendList = new List<RaidFriendInfo>();
	public float raid_event_per = 1.0f;
	public int raid_count				= 0;
	public int raid_mission				= 0;
	public int raid_progress			= 0;
	public int raid_progress_old		= 0;
	public RaidFriendInfo kRaidFriendInfo= null;
	public BattleEnemySlot raid_boss	= null;
	public int raid_boss_index			= 0;

	public int pvp_point				= 0;
	public int pvp_count				= 0;
	public int pvp_win					= 0;
	public int pvp_lose					= 0;
	public int pvp_wins					= 0;
	public int pvp_bonus				= 0;
	public PvpHeroList kPvpHeroList		= null;
	public PvpHeroInfo kPvpHeroInfo		= null;
	public List<PvpRankInfo> PvpRankList= new List<PvpRankInfo>();

	public int login_reward_is			= 0;
	/// <summary>
	/// Stays null only until the constructor replaces it with a started time point.
	/// </summary>
	public CTimePoint kTP_stamina		= null;

	public MyPlayer(string nickName, int actorID, bool isLocal, ExitGames.Client.Photon.Hashtable actorProperties)
	: base(nickName, actorID, isLocal, actorProperties)

	{
		if (isLocal)
		{
		}
		kTP_stamina		= new CTimePoint();
		// Started from CGameTime's current time, so the stamina time point counts from the moment
		// this player object is created.
		kTP_stamina.TimePoint_init_client(300, 0, 500, CGameTime.Instance.GetNowTime());

		// Field initializers have already run here, so kPlayerInfo and every list exist when
		// PlayerClear calls Clear on them.
		PlayerClear();
	}

	public int ActorNr { get; set;}

	/// <summary>
	/// Resets identity and game data. The message, friend and raid lists, the raid fields and the
	/// pvp counters are left as they are.
	/// </summary>
	public void PlayerClear()
	{
		// -1 marks "no actor", matching the player_uid default.
		this.ActorNr				= -1;
		this.player_uid				= -1;
		this.user_id				= string.Empty;
		this.nickname				= string.Empty;

		this.kPlayerInfo.Clear();

		// Hero, deck and item entries are reset one by one and stay in their lists, so the counts
		// are kept; the mission, achievement, tower rank and PvP rank lists below are emptied.
		foreach (HeroInfo kInfo in this.HeroList)
			kInfo.Clear();

		foreach (DeckInfo kInfo in this.DeckList)
			kInfo.Clear();

		foreach (ItemInfo kInfo in this.ItemList)
			kInfo.Clear();

		this.MissionList.Clear();

		this.AchieveList.Clear();

		this.TowerRankList.Clear();

		// New objects replace the old ones, so any reference taken earlier keeps its old contents.
		this.kPvpHeroList	= new PvpHeroList();
		this.kPvpHeroInfo	= new PvpHeroInfo();

		this.PvpRankList.Clear();
		
	}

	public string ToString_player()
	{
		// Fields come out in this order: version, last date, player info, then for heroes, decks,
		// items, missions and achievements a count followed by that many entries. SetString_player
		// reads back in the same order.
		StringBuilder kBuilder = new StringBuilder();

		// Each field ends with a tab, including the last, so the text ends in a tab and Split
		// later yields one trailing empty field that is never read.
		kBuilder.AppendFormat("{0}" + "\t" + "{1}" + "\t", this.sPlayerVersion.ToString(), this.sLastDateTime.ToString());
		kBuilder.AppendFormat("{0}" + "\t", this.kPlayerInfo.ToString());

		kBuilder.AppendFormat("{0}" + "\t", this.HeroList.Count.ToString());
		// The format relies on no element's ToString containing a tab; one would shift every later
		// index in SetString_player.
		foreach (HeroInfo kInfo in this.HeroList)
			kBuilder.AppendFormat("{0}" + "\t", kInfo.ToString());
		kBuilder.AppendFormat("{0}" + "\t", this.DeckList.Count.ToString());
		foreach (DeckInfo kInfo in this.DeckList)
			kBuilder.AppendFormat("{0}" + "\t", kInfo.ToString());
		kBuilder.AppendFormat("{0}" + "\t", this.ItemList.Count.ToString());
		foreach (ItemInfo kInfo in this.ItemList)
			kBuilder.AppendFormat("{0}" + "\t", kInfo.ToString());
		kBuilder.AppendFormat("{0}" + "\t", this.MissionList.Count.ToString());
		foreach (MissionInfo kInfo in this.MissionList)
			kBuilder.AppendFormat("{0}" + "\t", kInfo.ToString());
		kBuilder.AppendFormat("{0}" + "\t", this.AchieveList.Count.ToString());
		foreach (AchieveInfo kInfo in this.AchieveList)
			kBuilder.AppendFormat("{0}" + "\t", kInfo.ToString());

		return kBuilder.ToString();
	}

	public void SetString_player(string kStr)
	{
		// index moves forward through the fields in the order ToString_player wrote them, so the
		// two methods must change together.
		string[] strSplit			= kStr.Split('\t');
		int index					= 0;

		// The stored version is read only to move the index on; this.sPlayerVersion keeps its own
		// value.
		string sPlayerVersion		= strSplit[index++];
		if(sPlayerVersion != this.sPlayerVersion)
		{
		}

		this.sLastDateTime			= strSplit[index++];

		this.kPlayerInfo.SetString(strSplit[index++]);

		// Each list is emptied before its count is parsed, so a failed parse leaves earlier lists
		// rebuilt, this one partly filled and later ones untouched.
		this.HeroList_clear();
		// Convert.ToInt32 throws FormatException on a non-numeric count, and too few fields cause
		// an IndexOutOfRangeException inside the loop.
		int cnt						= Convert.ToInt32(strSplit[index++]);
		for(int i =  0 ; i < cnt ; ++i)
		{
			HeroInfo info			= new HeroInfo();
			info.SetString(strSplit[index++]);
			// Going through HeroList_insert means a second hero with the same heroIdx in the text
			// is dropped.
			this.HeroList_insert(info);
		}
		this.DeckList_clear();
		cnt							= Convert.ToInt32(strSplit[index++]);
		for(int i =  0 ; i < cnt ; ++i)
		{
			DeckInfo info			= new DeckInfo();
			info.SetString(strSplit[index++]);
			this.DeckList_insert(info);
		}
		this.ItemList_clear();
		cnt							= Convert.ToInt32(strSplit[index++]);
		for(int i =  0 ; i < cnt ; ++i)
		{
			ItemInfo info			= new ItemInfo();
			info.SetString(strSplit[index++]);
			this.ItemList_insert(info);
		}

		this.MissionList_clear();
		cnt							= Convert.ToInt32(strSplit[index++]);
		for(int i =  0 ; i < cnt ; ++i)
		{
			MissionInfo info		= new MissionInfo();
			info.SetString(strSplit[index++]);
			this.MissionList_insert(info);
		}

		this.AchieveList_clear();
		cnt							= Convert.ToInt32(strSplit[index++]);
		for(int i =  0 ; i < cnt ; ++i)
		{
			AchieveInfo info		= new AchieveInfo();
			info.SetString(strSplit[index++]);
			this.AchieveList_insert(info);
		}
	}

	/// HeroList
	public string ToString_HeroList()
	{
		// Writes the count and then each hero, in the same layout as the hero section of
		// ToString_player.
		StringBuilder kBuilder		= new StringBuilder();
		kBuilder.AppendFormat("{0}" + "\t", this.HeroList.Count.ToString());
		foreach (HeroInfo kInfo in this.HeroList)
			kBuilder.AppendFormat("{0}" + "\t", kInfo.ToString());

		return kBuilder.ToString();
	}

	/// <summary>
	/// Replaces the whole hero list; the same failure rules as SetString_player apply to a bad
	/// count or short input.
	/// </summary>
	public void SetString_HeroList(string kStr)
	{
		string[] strSplit			= kStr.Split('\t');
		int index					= 0;

		this.HeroList_clear();
		int cnt						= Convert.ToInt32(strSplit[index++]);
		for(int i =  0 ; i < cnt ; ++i)
		{
			HeroInfo info			= new HeroInfo();
			info.SetString(strSplit[index++]);
			this.HeroList_insert(info);
		}
	}

	#region HeroList
	public void HeroList_clear()
	{
		this.HeroList.Clear();
	}

	/// <summary>
	/// Linear search that returns the first hero whose heroIdx matches, or null.
	/// </summary>
	public HeroInfo HeroList_find(int _index)
	{
		foreach(HeroInfo info in this.HeroList)
		{
			if(info.heroIdx	== _index)
				return info;
		}
		return null;
	}

	/// <summary>
	/// Keeps heroIdx unique: _item is added only when no hero has that heroIdx. The result is false
	/// whether or not it was added.
	/// </summary>
	public bool HeroList_insert(HeroInfo _item)
	{
		HeroInfo info = HeroList_find(_item.heroIdx);
		if(info == null)
		{
			this.HeroList.Add(_item);
		}
		return false;
	}

	/// <summary>
	/// _uid is matched against heroIdx through HeroList_find; _play is not read. True only when a
	/// hero was removed.
	/// </summary>
	public bool HeroList_delete(int _uid, int _play)
	{
		HeroInfo info = HeroList_find(_uid);
		if(info == null)
			return false;

		this.HeroList.Remove(info);
		return true;
	}

	/// <summary>
	/// Adds _item when its heroIdx is new. Otherwise the existing object is overwritten through a
	/// ToString/SetString round trip, so references held elsewhere see the new values.
	/// </summary>
	public bool HeroList_update(HeroInfo _item)
	{
		HeroInfo info = HeroList_find(_item.heroIdx);
		if(info == null)
		{
			this.HeroList_insert(_item);
			return true;
		}
		info.SetString(_item.ToString());
		return true;
	}
	#endregion HeroList



	/// DekList
	public string ToString_DeckList()
	{
		StringBuilder kBuilder		= new StringBuilder();
		kBuilder.AppendFormat("{0}" + "\t", this.DeckList.Count.ToString());
		
		foreach (DeckInfo kInfo in this.DeckList)
			kBuilder.AppendFormat("{0}" + "\t", kInfo.ToString());

		return kBuilder.ToString();
	}

	public void SetString_DeckList(string kStr)
	{
		string[] strSplit			= kStr.Split('\t');
		int index					= 0;

		this.DeckList_clear();
		// Decks go through DeckList_insert, which keeps every entry, so duplicates in the text are
		// all loaded.
		int cnt						= Convert.ToInt32(strSplit[index++]);
		for(int i =  0 ; i < cnt ; ++i)
		{
			DeckInfo info			= new DeckInfo();
			info.SetString(strSplit[index++]);
			this.DeckList_insert(info);
		}
	}
	
	
	#region DeckList
	public void DeckList_clear()
	{
		this.DeckList.Clear();
	}

	/// <summary>
	/// Looks up by uid; the other overload below looks up by type and slot.
	/// </summary>
	public DeckInfo DeckList_find(long _uid)
	{
		foreach(DeckInfo info in this.DeckList)
		{
			if(info.uid == _uid)
				return info;
		}
		return null;
	}

	public bool DeckList_delete(int _uid)
	{
		// The int uid is widened to long to match the uid overload.
		DeckInfo info = DeckList_find((long)_uid);
		if(info == null)
			return false;

		this.DeckList.Remove(info);
		return true;
	}	

	/// <summary>
	/// Unlike the other inserts there is no key check, so the same deck can be listed twice. Always
	/// returns false.
	/// </summary>
	public bool DeckList_insert(DeckInfo _item)
	{
		this.DeckList.Add(_item);
		return false;
	}

	/// <summary>
	/// First deck whose deckType and deckSlot both match, or null.
	/// </summary>
	public DeckInfo DeckList_find(int _decktype, int _deckslot)
	{
		foreach( DeckInfo info in this.DeckList )
		{
			if( info.deckType == _decktype && info.deckSlot == _deckslot )
				return info;
		}
		return null;
	}
	
	/// <summary>
	/// Keyed by type and slot. When absent, _item itself is added and found again, so the following
	/// SetString rewrites _item from its own string.
	/// </summary>
	public bool DeckList_update(DeckInfo _item)
	{
		DeckInfo info = DeckList_find(_item.deckType, _item.deckSlot);
		if( info == null )
		{
			this.DeckList.Add(_item);
			info = DeckList_find(_item.deckType, _item.deckSlot);
		}
		info.SetString(_item.ToString());
		return true;
	}	
	
	/// <summary>
	/// True when any deck's heroIdx equals the argument.
	/// </summary>
	public bool DeckList_find_hero(int _hero_index)
	{
		foreach( DeckInfo info in this.DeckList )
		{
			if( info.heroIdx == _hero_index )
				return true;
		}
		return false;
	}	
	#endregion


	/// ItemList
	public string ToString_ItemList()
	{
		StringBuilder kBuilder		= new StringBuilder();
		kBuilder.AppendFormat("{0}" + "\t", this.ItemList.Count.ToString());
		
		foreach (ItemInfo kInfo in this.ItemList)
			kBuilder.AppendFormat("{0}" + "\t", kInfo.ToString());

		return kBuilder.ToString();
	}

	public void SetString_ItemList(string kStr)
	{
		string[] strSplit			= kStr.Split('\t');
		int index					= 0;

		this.ItemList_clear();
		int cnt						= Convert.ToInt32(strSplit[index++]);
		for(int i =  0 ; i < cnt ; ++i)
		{
			ItemInfo info			= new ItemInfo();
			info.SetString(strSplit[index++]);
			this.ItemList_insert(info);
		}
	}

	/// ItemList
	#region ItemList
	public void ItemList_clear()
	{
		this.ItemList.Clear();
	}

	/// <summary>
	/// Matches on item_uid, not on item_index.
	/// </summary>
	public ItemInfo ItemList_find(long _uid)
	{
		foreach(ItemInfo info in this.ItemList)
		{
			if(info.item_uid	== _uid)
				return info;
		}
		return null;
	}

	/// <summary>
	/// Returns the first item with the given item_index, or null.
	/// </summary>
	public ItemInfo ItemList_find_index(int _index)
	{
		foreach(ItemInfo info in this.ItemList)
		{
			if(info.item_index	== _index)
				return info;
		}
		return null;
	}

	/// <summary>
	/// Items with item_index below 82000 are kept unique by item_index, the rest by item_uid. For
	/// example index 81999 is refused when any item already has 81999, while index 82000 is refused
	/// only for an equal uid. True only when added.
	/// </summary>
	public bool ItemList_insert(ItemInfo _item)
	{
		if(_item.item_index < 82000)
		{
			ItemInfo info = this.ItemList_find_index(_item.item_index);
			if(info == null)
			{
				this.ItemList.Add(_item);
				return true;
			}
		}
		else
		{
			ItemInfo info = this.ItemList_find(_item.item_uid);
			if(info == null)
			{
				this.ItemList.Add(_item);
				return true;
			}
		}
		return false;
	}

	public bool ItemList_delete(long _uid, int _playcode = 0)
	{
		ItemInfo info = this.ItemList_find(_uid);
		if(info == null)
			return false;

		this.ItemList.Remove(info);
		return true;
	}

	public bool ItemList_update(ItemInfo _item)
	{
		// Looks up by uid. When it is missing, ItemList_insert decides, so an item below 82000
		// whose item_index is already held is still not added, yet the result is true.
		ItemInfo info = this.ItemList_find(_item.item_uid);
		if(info == null)
		{
			this.ItemList_insert(_item);
			return true;
		}
		// Overwrites the found item through a string round trip, keeping its identity for other
		// holders.
		info.SetString(_item.ToString());
		return true;
	}
	#endregion ItemList






	/// MissionList
	public string ToString_MissionList()
	{
		StringBuilder kBuilder		= new StringBuilder();
		kBuilder.AppendFormat("{0}" + "\t", this.MissionList.Count.ToString());
		
		foreach (MissionInfo kInfo in this.MissionList)
			kBuilder.AppendFormat("{0}" + "\t", kInfo.ToString());

		return kBuilder.ToString();
	}

	public void SetString_MissionList(string kStr)
	{
		string[] strSplit			= kStr.Split('\t');
		int index					= 0;

		this.MissionList_clear();
		int cnt						= Convert.ToInt32(strSplit[index++]);
		for(int i =  0 ; i < cnt ; ++i)
		{
			MissionInfo info		= new MissionInfo();
			info.SetString(strSplit[index++]);
			this.MissionList_insert(info);
		}
	}

	/// MissionList
	#region MissionList
	public void MissionList_clear()
	{
		this.MissionList.Clear();
	}

	/// <summary>
	/// Linear search by mission_index, returning null when absent.
	/// </summary>
	public MissionInfo MissionList_find(int _index)
	{
		foreach(MissionInfo info in this.MissionList)
		{
			if(info.mission_index ==  _index)
				return info;
		}
		return null;
	}

	/// <summary>
	/// Adds only a mission whose mission_index is not yet listed; returns false in both cases.
	/// </summary>
	public bool MissionList_insert(MissionInfo _info)
	{
		MissionInfo info = this.MissionList_find(_info.mission_index);
		if(info == null)
		{
			this.MissionList.Add(_info);
		}
		return false;
	}

	public bool MissionList_delete(int _index)
	{
		MissionInfo info = this.MissionList_find(_index);
		if(info == null)
			return false;

		this.MissionList.Remove(info);
		return true;
	}

	/// <summary>
	/// Packs three parts into one index: type 2, region 3, sub 5 gives 20000 + 300 + 5 = 20305.
	/// Region and sub must stay in 0..99 for the getters below to recover them.
	/// </summary>
	public int Mission_index(int _type, int _region, int _sub)
	{
		int n = _type * 10000 + _region * 100 + _sub;
		return n;
	}

	public int Mission_get_region(int _index)
	{
		// Drops the type and then the sub: 20305 % 10000 = 305, and 305 / 100 = 3.
		int n = _index % 10000 / 100;
		return n;
	}

	public int Mission_get_sub(int _index)
	{
		// Last two digits: 20305 % 100 = 5.
		int n = _index % 100;
		return n;
	}

	/// <summary>
	/// A mission not in the list counts as 0 clears rather than an error.
	/// </summary>
	public int Mission_clear_count(int _mission)
	{
		MissionInfo info = this.MissionList_find(_mission);
		if(info != null)
			return info.clear_count;
		return 0;
	}

	/// <summary>
	/// Returns 0 stars for a mission that is not listed.
	/// </summary>
	public int Mission_star_count(int _mission)
	{
		MissionInfo info = this.MissionList_find(_mission);
		if(info != null)
			return info.star_count;
		return 0;
	}
	#endregion MissionList


	/// MessageList
	public string ToString_MessageList()
	{
		StringBuilder kBuilder		= new StringBuilder();
		kBuilder.AppendFormat("{0}" + "\t", this.MessageList.Count.ToString());
		
		foreach (MessageInfo kInfo in this.MessageList)
			kBuilder.AppendFormat("{0}" + "\t", kInfo.ToString());

		return kBuilder.ToString();
	}

	public void SetString_MessageList(string kStr)
	{
		string[] strSplit			= kStr.Split('\t');
		int index					= 0;

		this.MessageList_clear();
		int cnt						= Convert.ToInt32(strSplit[index++]);
		for(int i =  0 ; i < cnt ; ++i)
		{
			MessageInfo info		= new MessageInfo();
			info.SetString(strSplit[index++]);
			this.MessageList_insert(info);
		}
	}

	/// MessageList
	#region MessageList
	public void MessageList_clear()
	{
		this.MessageList.Clear();
	}

	/// <summary>
	/// Messages are keyed by their long uid; null when none matches.
	/// </summary>
	public MessageInfo MessageList_find(long _uid)
	{
		foreach(MessageInfo info in this.MessageList)
		{
			if(info.uid ==  _uid)
				return info;
		}
		return null;
	}

	/// <summary>
	/// Duplicate uids are ignored; the result is false either way.
	/// </summary>
	public bool MessageList_insert(MessageInfo _info)
	{
		MessageInfo info = this.MessageList_find(_info.uid);
		if(info == null)
		{
			this.MessageList.Add(_info);
		}
		return false;
	}

	public bool MessageList_delete(long _uid)
	{
		MessageInfo info = this.MessageList_find(_uid);
		if(info == null)
			return false;

		this.MessageList.Remove(info);
		return true;
	}
	#endregion MessageList


	public string ToString_FriendCurList()
	{
		StringBuilder kBuilder		= new StringBuilder();
		kBuilder.AppendFormat("{0}" + "\t", this.FriendCurList.Count.ToString());
		
		foreach (FriendInfo kInfo in this.FriendCurList)
			kBuilder.AppendFormat("{0}" + "\t", kInfo.ToString());

		return kBuilder.ToString();
	}

	public void SetString_FriendCurList(string kStr)
	{
		string[] strSplit			= kStr.Split('\t');
		int index					= 0;

		this.FriendCurList_clear();
		int cnt						= Convert.ToInt32(strSplit[index++]);
		for(int i =  0 ; i < cnt ; ++i)
		{
			FriendInfo info		= new FriendInfo();
			info.SetString(strSplit[index++]);
			this.FriendCurList_insert(info);
		}
	}


	#region 
	public void FriendCurList_clear()
	{
		this.FriendCurList.Clear();
	}

	/// <summary>
	/// Friends are keyed by player_uid in this list and the request list.
	/// </summary>
	public FriendInfo FriendCurList_find(int _puid)
	{
		foreach(FriendInfo info in this.FriendCurList)
		{
			if(info.player_uid ==  _puid)
				return info;
		}
		return null;
	}

	/// <summary>
	/// Exact, case-sensitive name comparison; true on the first match.
	/// </summary>
	public bool FriendCurList_is(string _name)
	{
		foreach(FriendInfo info in this.FriendCurList)
		{
			if(info.name ==  _name)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Adds only when no current friend has the same player_uid; always returns false.
	/// </summary>
	public bool FriendCurList_insert(FriendInfo _info)
	{
		FriendInfo info = this.FriendCurList_find(_info.player_uid);
		if(info == null)
		{
			this.FriendCurList.Add(_info);
		}
		return false;
	}

	public bool FriendCurList_delete(int _puid)
	{
		FriendInfo info = this.FriendCurList_find(_puid);
		if(info == null)
			return false;

		this.FriendCurList.Remove(info);
		return true;
	}
	#endregion

	public string ToString_FriendReqList()
	{
		StringBuilder kBuilder		= new StringBuilder();
		kBuilder.AppendFormat("{0}" + "\t", this.FriendReqList.Count.ToString());
		
		foreach (FriendInfo kInfo in this.FriendReqList)
			kBuilder.AppendFormat("{0}" + "\t", kInfo.ToString());

		return kBuilder.ToString();
	}

	public void SetString_FriendReqList(string kStr)
	{
		string[] strSplit			= kStr.Split('\t');
		int index					= 0;

		this.FriendReqList_clear();
		int cnt						= Convert.ToInt32(strSplit[index++]);
		for(int i =  0 ; i < cnt ; ++i)
		{
			FriendInfo info		= new FriendInfo();
			info.SetString(strSplit[index++]);
			this.FriendReqList_insert(info);
		}
	}


	#region 
	public void FriendReqList_clear()
	{
		this.FriendReqList.Clear();
	}

	/// <summary>
	/// Same lookup as FriendCurList_find, over the request list.
	/// </summary>
	public FriendInfo FriendReqList_find(int _puid)
	{
		foreach(FriendInfo info in this.FriendReqList)
		{
			if(info.player_uid ==  _puid)
				return info;
		}
		return null;
	}

	/// <summary>
	/// Drops a request whose player_uid is already listed; returns false either way.
	/// </summary>
	public bool FriendReqList_insert(FriendInfo _info)
	{
		FriendInfo info = this.FriendReqList_find(_info.player_uid);
		if(info == null)
		{
			this.FriendReqList.Add(_info);
		}
		return false;
	}

	public bool FriendReqList_delete(int _puid)
	{
		FriendInfo info = this.FriendReqList_find(_puid);
		if(info == null)
			return false;

		this.FriendReqList.Remove(info);
		return true;
	}
	#endregion

	// 우정 던전 정보
	public string ToString_RaidFriendList()
	{
		StringBuilder kBuilder		= new StringBuilder();
		kBuilder.AppendFormat("{0}" + "\t", this.RaidFriendList.Count.ToString());
		
		foreach (RaidFriendInfo kInfo in this.RaidFriendList)
			kBuilder.AppendFormat("{0}" + "\t", kInfo.ToString());

		return kBuilder.ToString();
	}

	public void SetString_RaidFriendList(string kStr)
	{
		// Raid friends are added directly without a key check, so every entry in the text is kept.
		string[] strSplit			= kStr.Split('\t');
		int index					= 0;

		this.RaidFriendList.Clear();
		int cnt						= Convert.ToInt32(strSplit[index++]);
		for(int i =  0 ; i < cnt ; ++i)
		{
			RaidFriendInfo info		= new RaidFriendInfo();
			info.SetString(strSplit[index++]);
			this.RaidFriendList.Add(info);
		}
	}

	/// <summary>
	/// First raid friend with the given player_uid, or null.
	/// </summary>
	public RaidFriendInfo RaidFriendList_find(int _puid)
	{
		foreach(RaidFriendInfo info in this.RaidFriendList)
		{
			if(info.player_uid ==  _puid)
				return info;
		}
		return null;
	}

	// 업적
	public string ToString_AchieveList()
	{
		StringBuilder kBuilder		= new StringBuilder();
		kBuilder.AppendFormat("{0}" + "\t", this.AchieveList.Count.ToString());
		
		foreach (AchieveInfo kInfo in this.AchieveList)
			kBuilder.AppendFormat("{0}" + "\t", kInfo.ToString());

		return kBuilder.ToString();
	}

	public void SetString_AchieveList(string kStr)
	{
		string[] strSplit			= kStr.Split('\t');
		int index					= 0;

		this.AchieveList_clear();
		int cnt						= Convert.ToInt32(strSplit[index++]);
		for(int i =  0 ; i < cnt ; ++i)
		{
			AchieveInfo info		= new AchieveInfo();
			info.SetString(strSplit[index++]);
			this.AchieveList_insert(info);
		}
	}

	/// AchieveList
	#region AchieveList
	public void AchieveList_clear()
	{
		this.AchieveList.Clear();
	}

	/// <summary>
	/// Achievements are keyed by index; null when absent.
	/// </summary>
	public AchieveInfo AchieveList_find(int _index)
	{
		foreach(AchieveInfo info in this.AchieveList)
		{
			if(info.index	== _index)
				return info;
		}
		return null;
	}

	/// <summary>
	/// A repeated index is ignored; the result is false in both cases.
	/// </summary>
	public bool AchieveList_insert(AchieveInfo _info)
	{
		AchieveInfo info = this.AchieveList_find(_info.index);
		if(info == null)
		{
			this.AchieveList.Add(_info);
		}
		return false;
	}

	public bool AchieveList_delete(int _index)
	{
		AchieveInfo info = this.AchieveList_find(_index);
		if(info == null)
			return false;

		this.AchieveList.Remove(info);
		return true;
	}

	/// <summary>
	/// Caps at value_max: with value_max 10 and value_cur 8, adding 5 gives 13 and is cut to 10.
	/// Negative _add has no lower bound. The index must be listed, since the result of the find is
	/// used without a null check.
	/// </summary>
	public void Achieve_value_add(int _index, int _add)
	{
		AchieveInfo info = this.AchieveList_find(_index);
		info.value_cur = info.value_cur + _add;
		if(info.value_max < info.value_cur)
			info.value_cur = info.value_max;
	}

	/// <summary>
	/// Same cap as Achieve_value_add, applied to a directly set value.
	/// </summary>
	public void Achieve_value_set(int _index, int _val)
	{
		AchieveInfo info = this.AchieveList_find(_index);
		info.value_cur = _val;
		if(info.value_max < info.value_cur)
			info.value_cur = info.value_max;
	}

	/// <summary>
	/// Passes IsEnd of the listed achievement straight through.
	/// </summary>
	public bool Achieve_is_end(int _index)
	{
		AchieveInfo info = this.AchieveList_find(_index);
		if(info.IsEnd() == true)
			return true;
		return false;
	}

	/// <summary>
	/// Passes IsReward of the listed achievement straight through.
	/// </summary>
	public bool Achieve_is_reward(int _index)
	{
		AchieveInfo info = this.AchieveList_find(_index);
		if(info.IsReward() == true)
			return true;
		return false;
	}

	/// <summary>
	/// True only when the achievement is neither rewarded nor ended and, if the table names a
	/// prerequisite, that prerequisite has ended.
	/// </summary>
	public bool Achieve_is_add(int _index)
	{
		AchieveInfo info = this.AchieveList_find(_index);
		if(info.IsReward() == true)	// 완료
			return false;

		if(info.IsEnd() == true)	// 달성
			return false;

		// 전제 조건 체크
		TableInfo_achieve info_table = CGameTable.Instance.Get_TableInfo_achieve(_index);
		// A req_open of 0 means no prerequisite; any other value is looked up as another
		// achievement index in this list.
		if(info_table.req_open != 0)	// 전제조건
		{
			AchieveInfo info_pre = this.AchieveList_find(info_table.req_open);
			if(info_pre.IsEnd() == false)
				return false;
		}
			

		return true;
	}

	// 업적 달성 되어 있는가?
	public bool AchieveList_is_end()
	{
		// True as soon as one achievement has ended but is not yet rewarded.
		foreach( AchieveInfo info in this.AchieveList )
			if(info.IsReward() == false && info.IsEnd() == true)
				return true;
		return false;
	}
	#endregion const

	public string ToString_TowerRankList()
	{
		StringBuilder kBuilder		= new StringBuilder();
		kBuilder.AppendFormat("{0}" + "\t", this.TowerRankList.Count.ToString());
		
		foreach (TowerRankInfo kInfo in this.TowerRankList)
			kBuilder.AppendFormat("{0}" + "\t", kInfo.ToString());

		return kBuilder.ToString();
	}	

	public void SetString_TowerRankList(string kStr)
	{
		string[] strSplit			= kStr.Split('\t');
		int index					= 0;

		// Ranks are added directly, keeping every entry and the order of the text.
		this.TowerRankList.Clear();
		int cnt						= Convert.ToInt32(strSplit[index++]);
		for(int i =  0 ; i < cnt ; ++i)
		{
			TowerRankInfo info		= new TowerRankInfo();
			info.SetString(strSplit[index++]);
			this.TowerRankList.Add(info);
		}
	}


	// 전투 정보
	public string ToString_pvpinfo()
	{
		StringBuilder kBuilder		= new StringBuilder();
		kBuilder.AppendFormat("{0}" + "\t", this.pvp_point.ToString());
		kBuilder.AppendFormat("{0}" + "\t", this.pvp_count.ToString());
		kBuilder.AppendFormat("{0}" + "\t", this.pvp_win.ToString());
		kBuilder.AppendFormat("{0}" + "\t", this.pvp_lose.ToString());
		kBuilder.AppendFormat("{0}" + "\t", this.pvp_wins.ToString());
		kBuilder.AppendFormat("{0}" + "\t", this.pvp_bonus.ToString());

		return kBuilder.ToString();
	}	

	public void SetString_pvpinfo(string kStr)
	{
		// Reads six integers in the order ToString_pvpinfo writes them: point, count, win, lose,
		// wins, bonus.
		string[] strSplit			= kStr.Split('\t');
		int index					= 0;

		this.pvp_point				= Convert.ToInt32(strSplit[index++]);
		this.pvp_count				= Convert.ToInt32(strSplit[index++]);
		this.pvp_win				= Convert.ToInt32(strSplit[index++]);
		this.pvp_lose				= Convert.ToInt32(strSplit[index++]);
		this.pvp_wins				= Convert.ToInt32(strSplit[index++]);
		this.pvp_bonus				= Convert.ToInt32(strSplit[index++]);
	}

	public string ToString_PvpHeroList()
	{
		StringBuilder kBuilder		= new StringBuilder();
		// The whole object goes in as one field, so its ToString must contain no tab.
		kBuilder.AppendFormat("{0}" + "\t", this.kPvpHeroList.ToString());
	
		return kBuilder.ToString();
	}	

	public void SetString_PvpHeroList(string kStr)
	{
		string[] strSplit			= kStr.Split('\t');
		int index					= 0;

		// Only the first field is used; anything after it is ignored.
		this.kPvpHeroList.SetString(strSplit[index++]);
	}

	public string ToString_PvpHeroInfo()
	{
		StringBuilder kBuilder		= new StringBuilder();
		kBuilder.AppendFormat("{0}" + "\t", this.kPvpHeroInfo.ToString());
	
		return kBuilder.ToString();
	}	

	public void SetString_PvpHeroInfo(string kStr)
	{
		string[] strSplit			= kStr.Split('\t');
		int index					= 0;

		// Reads only the first field, matching the single field ToString_PvpHeroInfo writes.
		this.kPvpHeroInfo.SetString(strSplit[index++]);
	}

	public string ToString_PvpRankList()
	{
		StringBuilder kBuilder		= new StringBuilder();
		kBuilder.AppendFormat("{0}" + "\t", this.PvpRankList.Count.ToString());
		
		foreach (PvpRankInfo kInfo in this.PvpRankList)
			kBuilder.AppendFormat("{0}" + "\t", kInfo.ToString());

		return kBuilder.ToString();
	}	

	public void SetString_PvpRankList(string kStr)
	{
		string[] strSplit			= kStr.Split('\t');
		int index					= 0;

		this.PvpRankList.Clear();
		// Entries are added without a key check, so duplicates are kept.
		int cnt						= Convert.ToInt32(strSplit[index++]);
		for(int i =  0 ; i < cnt ; ++i)
		{
			PvpRankInfo info		= new PvpRankInfo();
			info.SetString(strSplit[index++]);
			this.PvpRankList.Add(info);
		}
	}

	#region Cash
	/// <summary>
	/// A positive or zero amount goes to the paid or free balance chosen by paid; a negative amount
	/// is removed by subCash from both. Returns the sum of the two. _playcode is not read.
	/// </summary>
	public int Cash_add(int _v, bool paid, int _playcode)
	{
		if(_v >= 0)
		{
			addCash(_v, paid);
		}
		else
		{
			subCash(-_v);
		}

		// 전체 큐빅 반환
		return (this.kPlayerInfo.cashPaid + this.kPlayerInfo.cashFree);
	}

	private void addCash(int iCash, bool paid)
	{
		if(paid == true)
			this.kPlayerInfo.cashPaid += iCash;
		else
			this.kPlayerInfo.cashFree += iCash;
	}

	/// <summary>
	/// Spends paid cash first, then free. With 30 paid and 50 free, removing 50 leaves 0 paid and
	/// 30 free. An amount above both balances empties them and the rest is dropped, so neither goes
	/// below zero.
	/// </summary>
	private void subCash(int iCash)
	{
		// 유료 재화 차감
		if(this.kPlayerInfo.cashPaid > 0)
		{
			int iIn = System.Math.Min(iCash, this.kPlayerInfo.cashPaid);
			this.kPlayerInfo.cashPaid -= iIn;
			iCash -= iIn;
		}

		// 무료 재화 차감
		if(iCash > 0)
		{
			int iIn = System.Math.Min(iCash, this.kPlayerInfo.cashFree);
			this.kPlayerInfo.cashFree -= iIn;
		}
	}
	#endregion Cash

	#region Coin
	/// <summary>
	/// Keeps coin between 0 and 100000000 after adding _v, which may be negative.
	/// </summary>
	public int Coin_add(int _v, int _playcode)
	{
		this.kPlayerInfo.coin += _v;
		if(this.kPlayerInfo.coin < 0)
			this.kPlayerInfo.coin = 0;
		if(this.kPlayerInfo.coin > 100000000)
			this.kPlayerInfo.coin = 100000000;
		return this.kPlayerInfo.coin;
	}
	#endregion Coin

	#region BattleTicket
	/// <summary>
	/// The ticket, point and stone counters below all follow this pattern: add _v, floor at 0, no
	/// upper cap, return the new value.
	/// </summary>
	public int BattleTicket_add(int _v, int _playcode)
	{
		this.kPlayerInfo.battleTicket += _v;
		if(this.kPlayerInfo.battleTicket < 0)
			this.kPlayerInfo.battleTicket = 0;
		return this.kPlayerInfo.battleTicket;
	}
	#endregion BattleTicket

	#region SkillPoint
	public int SkillPoint_add(int _v, int _playcode)
	{
		this.kPlayerInfo.skillPoint += _v;
		if(this.kPlayerInfo.skillPoint < 0)
			this.kPlayerInfo.skillPoint = 0;
		return this.kPlayerInfo.skillPoint;
	}
	#endregion SkillPoint

	#region SoulStone
	public int SoulStone_add(int _v, int _playcode)
	{
		this.kPlayerInfo.soulstone += _v;
		if(this.kPlayerInfo.soulstone < 0)
			this.kPlayerInfo.soulstone = 0;
		return this.kPlayerInfo.soulstone;
	}
	#endregion SoulStone

	#region Tower
	public int TowerPoint_add(int _v, int _playcode = 0)
	{
		this.kPlayerInfo.tower_point += _v;
		if(this.kPlayerInfo.tower_point < 0)
			this.kPlayerInfo.tower_point = 0;
		return this.kPlayerInfo.tower_point;
	}

	public int TowerCoin_add(int _v, int _playcode = 0)
	{
		this.kPlayerInfo.tower_coin += _v;
		if(this.kPlayerInfo.tower_coin < 0)
			this.kPlayerInfo.tower_coin = 0;
		return this.kPlayerInfo.tower_coin;
	}
	#endregion Tower

	#region Ticket
	public int Ticket_add_dungeon(int _v, int _playcode)
	{
		this.kPlayerInfo.ticket_dungeon += _v;
		if(this.kPlayerInfo.ticket_dungeon < 0)
			this.kPlayerInfo.ticket_dungeon = 0;
		return this.kPlayerInfo.ticket_dungeon;
	}
	
	public int Ticket_add_tower(int _v, int _playcode)
	{
		this.kPlayerInfo.ticket_tower += _v;
		if(this.kPlayerInfo.ticket_tower < 0)
			this.kPlayerInfo.ticket_tower = 0;
		return this.kPlayerInfo.ticket_tower;
	}
	#endregion Ticket

	#region Raid
	public int Ticket_add_raid(int _v, int _playcode)
	{
		this.kPlayerInfo.ticket_raid += _v;
		if(this.kPlayerInfo.ticket_raid < 0)
			this.kPlayerInfo.ticket_raid = 0;
		return this.kPlayerInfo.ticket_raid;
	}
	#endregion Raid

	#region Raid
	public int Ticket_add_pvp(int _v, int _playcode)
	{
		this.kPlayerInfo.ticket_pvp += _v;
		if(this.kPlayerInfo.ticket_pvp < 0)
			this.kPlayerInfo.ticket_pvp = 0;
		return this.kPlayerInfo.ticket_pvp;
	}
	#endregion Raid


	#region Level
	// 경험치 추가
	public int Exp_add(int _value)
	{
		// 최고레벨 체크
		if(Level_max_is())
			return -1;

		// The counter caps the loop at 100 level steps, which also bounds it when Exp_max_get
		// returns 0 for a level missing from the table.
		int _add = _value;
		int ct = 0;
		while(ct++ < 100)
		{
			// Each pass feeds the experience left over after one level-up into the next level.
			_add = Exp_add_one(_add);

			// 최고레벨 체크
			if(Level_max_is())
				break;

			// 종료
			if(_add <= 0)
				break;
		}
		// Returns 0 even when the maximum is reached inside the loop; -1 comes only when the
		// player was already at the maximum on entry.
		return 0;
	}

	// 최고 레벨 도달
	public bool Level_max_is()
	{
		// The level cap is a float system value, truncated to int.
		float fMax 		= CGameTable.Instance.Get_system_value(1006);
		int iMax 		= (int)fMax;
		int iMaxExp		= Exp_max_get(this.kPlayerInfo.level);

		// Being at the top level is not enough; exp must also have reached that level's
		// requirement.
		if(this.kPlayerInfo.level >= iMax && this.kPlayerInfo.exp >=  iMaxExp)
			return true;
		return false;
	}

	public int Exp_max_get(int _level)
	{
		// A level with no table row yields a requirement of 0.
		TableInfo_levelup info = CGameTable.Instance.Get_TableInfo_levelup(_level);
		if(info == null)
			return 0;
		return info.player_exp;
	}

	/// <summary>
	/// Adds experience to the current level and returns how far it passed the requirement. At level
	/// 5 needing 100 with exp 80, adding 150 gives 230, level 6, exp 0 and a return of 130. A
	/// negative return means no level-up.
	/// </summary>
	public int Exp_add_one(int _value)
	{
		int exp_max = Exp_max_get(this.kPlayerInfo.level);
		this.kPlayerInfo.exp += _value;
		int exp_left = this.kPlayerInfo.exp - exp_max;
		if(exp_left >= 0)
		{
			if(Level_max_is())
			{
				// At the cap, exp is pinned to the requirement and the surplus is returned but not
				// kept.
				this.kPlayerInfo.exp = exp_max;
				return exp_left;
			}
			this.kPlayerInfo.level++;
			// Exp restarts at 0; Exp_add passes the returned surplus in on its next pass.
			this.kPlayerInfo.exp	= 0;
			return exp_left;
		}
		return exp_left;
	}
	#endregion Player Level

}
