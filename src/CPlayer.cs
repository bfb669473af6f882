/*
 * Holds the signed-in player's client-side state and the operations that change it. Most scalar
 * properties read and write straight through to kPlayer.kPlayerInfo, the record received from the
 * server. Heroes, owned items, decks and a region-to-mission table live in local collections on
 * this object. initPlayerInfo has to run first: it binds kPlayer, empties the collections and
 * builds the deck and mission tables, and after that HeroAddFromServer and addItemFromServer
 * refill them. Mutating methods change the local value and, usually when isSendServer is true,
 * send a MyServer.Instance request; the achievement helpers turn game events into achievement
 * increments applied both locally and on the server.
 */
using System.Collections.Generic;
using System.Text;

using UnityEngine;

public class CPlayer
{
	// ==============

	public MyPlayer kPlayer;	// 서버에서 가져온 정보...

	/// <summary>
	/// Copied from the server record in initPlayerInfo; the hero requests below use
	/// kPlayer.player_uid instead.
	/// </summary>
	public int puid;

	private string nickName = "nickName";
	/// <summary>
	/// nickName is held only on this object until playerInfoToServer copies it back into
	/// kPlayer.kPlayerInfo before saving.
	/// </summary>
	public string NickName { get { return nickName; } set { nickName = value; } }

	private string iconName;
	/// <summary>
	/// Filled by changeIconName from the hero table, not from kPlayerInfo.
	/// </summary>
	public string IconName { get { return iconName; } set { iconName = value; } }

	/// <summary>
	/// Every property that forwards to kPlayer.kPlayerInfo needs kPlayer to be set, which
	/// initPlayerInfo does; reading one earlier dereferences a null field.
	/// </summary>
	public int IconIdx { get { return kPlayer.kPlayerInfo.iconIdx; } set { kPlayer.kPlayerInfo.iconIdx = value; } }

	public int Level { get { return kPlayer.kPlayerInfo.level; } set { kPlayer.kPlayerInfo.level = value; } }

	public int Exp { get { return kPlayer.kPlayerInfo.exp; } set { kPlayer.kPlayerInfo.exp = value; } }

	private int targetLevel;
	/// <summary>
	/// targetLevel and targetExp start as the server's level and exp, then addPlayerExp replaces
	/// them with the next level and the cap Exp_max_get returns for the current level.
	/// </summary>
	public int TargetLevel { get { return targetLevel; } set { targetLevel = value; } }

	private int targetExp;
	public int TargetExp { get { return targetExp; } set { targetExp = value; } }

	public int BattleTicket { get { return kPlayer.kPlayerInfo.battleTicket; } set { kPlayer.kPlayerInfo.battleTicket = value; } }

	public int Coin { get { return kPlayer.kPlayerInfo.coin; } set { kPlayer.kPlayerInfo.coin = value; } }

	/// <summary>
	/// Read-only sum of both pools, for example 3 paid plus 10 free gives 13; change the parts
	/// through addCash and subCash.
	/// </summary>
	public int Cash { get { return kPlayer.kPlayerInfo.cashPaid + kPlayer.kPlayerInfo.cashFree; } }

	public int CashPaid { get { return kPlayer.kPlayerInfo.cashPaid; } set { kPlayer.kPlayerInfo.cashPaid = value; } }

	public int CashFree { get { return kPlayer.kPlayerInfo.cashFree; } set { kPlayer.kPlayerInfo.cashFree = value; } }
	public int SkillPoint { get { return kPlayer.kPlayerInfo.skillPoint; } set { kPlayer.kPlayerInfo.skillPoint = value; } }
	public float SkillPointSeconds { get { return skillPointSeconds; } set { skillPointSeconds = value; } }

	private float skillPointSeconds;

	public int Soulstone { get { return kPlayer.kPlayerInfo.soulstone; } set { kPlayer.kPlayerInfo.soulstone = value; } }

	public int AttendanceMonth { get { return kPlayer.kPlayerInfo.attendanceMonth; } set { kPlayer.kPlayerInfo.attendanceMonth = value; } }

	public int AttendanceDay { get { return kPlayer.kPlayerInfo.attendanceDay; } set { kPlayer.kPlayerInfo.attendanceDay = value; } }

	public int Attendance { get { return kPlayer.kPlayerInfo.attendance; } set { kPlayer.kPlayerInfo.attendance = value; } }

	// 오늘의 상품....

	public string StoreHeroList { get { return kPlayer.kPlayerInfo.storeHeroList; } set { kPlayer.kPlayerInfo.storeHeroList = value; } }

	/// <summary>
	/// Splits on ';' and drops empty entries, so "a;b;" gives ["a","b"]; a null or empty string
	/// returns null rather than an empty list, so callers must check for null.
	/// </summary>
	internal List<string> StoreHeroList_get()
	{
		if (string.IsNullOrEmpty(kPlayer.kPlayerInfo.storeHeroList)) { return null; }
		return new List<string>(kPlayer.kPlayerInfo.storeHeroList.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries));
	}
	/// <summary>
	/// Writes each entry followed by ';', so ["a","b"] becomes "a;b;", which StoreHeroList_get
	/// reads back as the same two entries; the string is stored locally and then sent to the
	/// server.
	/// </summary>
	internal void StoreHeroList_set(List<string> list)
	{
		StringBuilder builder = new StringBuilder();
		foreach (string item in list) { builder.Append(item); builder.Append(';'); }
		kPlayer.kPlayerInfo.storeHeroList = builder.ToString();
		MyServer.Instance.Rq_PlayerInfo_set_herolist(kPlayer.kPlayerInfo.storeHeroList);
	}

	public int StoreCashPurchased { get { return kPlayer.kPlayerInfo.storeCashPurchased; } set { kPlayer.kPlayerInfo.storeCashPurchased = value; } }

	public int DarkAreaCount { get { return kPlayer.kPlayerInfo.darkAreaCount; } set { kPlayer.kPlayerInfo.darkAreaCount = value; } }

	public int DarkAreaDay { get { return kPlayer.kPlayerInfo.darkAreaDay; } set { kPlayer.kPlayerInfo.darkAreaDay = value; } }

	// -----

	private List<Hero> haveHeroes;  // 모든 보유영웅
	//-------
	private List<EquipItem> haveEquipItems;    // 모든 보유장비
	private List<ConsumableItem> haveConsumableItems;   // 모든 소모아이템
	/// <summary>
	/// Receives both consumable and equipment items through addHaveAllItem, so
	/// getHaveAllItemAtUseIdx can find either kind by UseIdx.
	/// </summary>
	private List<BaseItem> haveAllItems;    // 모든 아이템

	public int SelectedDeck { get { return kPlayer.kPlayerInfo.selectedDeck; } set { kPlayer.kPlayerInfo.selectedDeck = value; } }
	/// <summary>
	/// Holds maxDeckCount decks, each mapping a slot from 0 to maxDeckSlot-1 to a Hero; decks are
	/// numbered from 1, so deck n is element n-1. This store is separate from kPlayer's DeckInfo
	/// list, which the Deck_is_* methods read.
	/// </summary>
	private List<Dictionary<int, Hero>> kDeck;  // 덱.... 
	private const int maxDeckCount = 3;
	private const int maxDeckSlot = 4;

	private long itemUseIdx;
	public long ItemUseIdx { get { return itemUseIdx; } set { itemUseIdx = value; } }

	/// <summary>
	/// Maps a (region, sub-region) pair to a running mission number; built by initRegionMissionDic.
	/// </summary>
	private Dictionary<Vector2, int> regionMissionDic;

	public bool bMissionContinue;

	public bool bFakeScreen;

	// The one battle mode holder is BattleModeManager's; ResultScene reads it through here.
	public int BattleMode { get { return GlobalSingleton<BattleModeManager>.instance.BattleMode; } set { GlobalSingleton<BattleModeManager>.instance.BattleMode = value; } }

	// ---- load saved gamedata....
	public void initPlayerInfo(NetPlayerInfo info)
	{
		// kPlayer must be bound before anything else here, because changeIconName and every
		// forwarding property write through kPlayer.kPlayerInfo.
		kPlayer = CGame.Instance.GetPlayer();

		kPlayer.kPlayerInfo = info;

		puid = info.puid;

		nickName = info.nickName;

		changeIconName(info.iconIdx);

		targetLevel = info.level;
		targetExp = info.exp;

		// Existing lists are cleared rather than replaced, so any list a caller got earlier from
		// getHaveHeroes or getItem_Equips is emptied too.
		if (haveHeroes == null) { haveHeroes = new List<Hero>(); }
		haveHeroes.Clear();
		//==============

		if (haveAllItems == null) { haveAllItems = new List<BaseItem>(); }
		haveAllItems.Clear();
		//================

		if (haveEquipItems == null) { haveEquipItems = new List<EquipItem>(); }
		haveEquipItems.Clear();
		if (haveConsumableItems == null) { haveConsumableItems = new List<ConsumableItem>(); }
		haveConsumableItems.Clear();
		//==========

		initDeckCheck();
		// SelectedDeck_get reads element SelectedDeck-1, so a stored 0 is bumped to deck 1 to keep
		// that index at 0 instead of -1.
		if (SelectedDeck == 0) { SelectedDeck = 1; }
		//============

		initRegionMissionDic();

		// 경험치만 갱신시켜준다. 실제 레벨은 서버이용.
		addPlayerExp(0);

		bMissionContinue = false;
	}

	public void changeIconName(int idx)
	{
		// Index 0 is treated as icon 1, and the 1 is written back into kPlayerInfo.
		if (idx == 0) { idx = 1; }
		kPlayer.kPlayerInfo.iconIdx = idx;

		// Looks up the hero table row keyed by the index as a string and takes its fifth column,
		// at position 4, as the icon name.
		List<string> data = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.HeroInfoSequence_dic, idx.ToString());
		iconName = data[4];
	}
	/// <summary>
	/// Zero-pads the index to three digits: 7 gives "icon/hero/hero_007_icon", 42 gives
	/// "icon/hero/hero_042_icon" and 123 gives "icon/hero/hero_123_icon"; indexes of 1000 or more
	/// are written in full.
	/// </summary>
	public string convertIdxToIconName(int iconIdx)
	{
		string str = "icon/hero/";
		if (iconIdx < 10)
		{
			str = str + "hero_00" + iconIdx + "_icon";
		}
		else if (iconIdx < 100)
		{
			str = str + "hero_0" + iconIdx + "_icon";
		}
		else
		{
			str = str + "hero_" + iconIdx + "_icon";
		}

		return str;
	}

	// ... test code....
	public void defaultHeroInit()
	{
	}

	/// <summary>
	/// Indexes of 82000 and above count as equipment; addItemFromServer splits EquipItem from
	/// ConsumableItem on the same threshold.
	/// </summary>
	public bool isEquip(int _index) { if (_index < 82000) { return false; } return true; }

	/// <summary>
	/// Applies one reward by item index and always returns true. Indexes below 10000 are skipped.
	/// Equipment and the 81001 to 81017 range only create a server item record when isSendServer is
	/// set, and the 8000x cases go to the add* helpers with the same flag. Any other index does
	/// nothing. For example, (80001, 500, true) adds 500 coin and sends the new money totals.
	/// </summary>
	public bool Reward_to_player(int _index, int _count, bool isSendServer = false)
	{
		if (_index < 10000) { return true; }

		if (isEquip(_index))
		{
			if (isSendServer) { addItemToServer(_index, _count); }
			return true;
		}

		switch (_index)
		{
			case 80000: addCash(_count, false, isSendServer); break;
			case 80001: addCoin(_count, isSendServer); break;
			case 80003: addPlayerExp(_count, isSendServer); break;
			case 80004: addBattleTicket(_count, isSendServer); break;
			case 80006: addSoulStone(_count, isSendServer); break;
			case 80005: addSkillPoint(_count, isSendServer); break;
			// These two go straight to kPlayer and take no server flag.
			case 80007: kPlayer.TowerCoin_add(_count); break;
			case 80008: kPlayer.TowerPoint_add(_count); break;

			case 81001:
			case 81002:
			case 81003:
			case 81004:
			case 81005:
			case 81006:
			case 81007:
			case 81008:
			case 81009:
			case 81010:
			case 81011:
			case 81012:
			case 81013:
			case 81014:
			case 81015:
			case 81016:
			case 81017:
				if (isSendServer) { addItemToServer(_index, _count); }
				break;

			default:
				break;
		}

		return true;
	}

    /// <summary>
    /// Sends a message carrying an item index and count to the named player and returns true as
    /// soon as the request is issued; the outcome arrives later in Callback_Reward_to_message.
    /// </summary>
    public bool Reward_to_message(string _playername, string _text, int _index, int _count)
    {
        string email = _playername;
        string text = _text;
        int index = _index;
        int count = _count;

        MyServer.Instance.Rq_MessageSend(email, text, index, count, Callback_Reward_to_message);
        return true;
    }
    /// <summary>
    /// The reply carries its status string at key 0; here it is only logged.
    /// </summary>
    public void Callback_Reward_to_message(ExitGames.Client.Photon.Hashtable _data)
    {
        string result = (string)_data[0];
        Debug.Log("Callback_Reward_to_message : " + result);

        if (result == "ok")
        {
            //ok
        }
    }

    /// <summary>
    /// Creates a hero at star 0 and level 1 and adds it only to the local list; no server record is
    /// created, unlike HeroAddToServer.
    /// </summary>
    public void addHero(string idx, bool isSendServer = false)
	{
		if (haveHeroes == null) { haveHeroes = new List<Hero>(); }
		// 

		Hero _temp = new Hero();
		_temp.initHero(idx, 0, 1);
		haveHeroes.Add(_temp);
	}
	

	/// <summary>
	/// Adds the hero locally and creates a server record from its level, star, experience and the
	/// levels of its first two equipped skills; HeroIdx must parse as an integer or int.Parse
	/// throws.
	/// </summary>
	public void HeroAddToServer(Hero hero)
	{
		if (haveHeroes == null) { haveHeroes = new List<Hero>(); }
		haveHeroes.Add(hero);

		HeroInfo hi = new HeroInfo();
		hi.puid = kPlayer.player_uid;
		hi.heroIdx = int.Parse(hero.HeroIdx);
		hi.level_cur = hero.Level;
		hi.star = hero.Star;
		hi.exp_cur = hero.Exp;

		hi.skill_1_level = hero.getEquipSkillLevel(0);
		hi.skill_2_level = hero.getEquipSkillLevel(1);

		MyServer.Instance.Rq_HeroInfo_create(hi);
    }

    /// <summary>
    /// Order matters: the hero's equipment is removed first, by hero index through the shared
    /// GameData.PlayerData instance, then the hero leaves the local list, and last the server
    /// record is removed.
    /// </summary>
    public void HeroRemoveToServer(Hero hero)
    {
		int hero_index = int.Parse(hero.HeroIdx);

		//해당히어로 장비아이템 제거
		GlobalSingleton<GameData>.instance.PlayerData.subItemOfHero(hero_index, true);

		haveHeroes.Remove(hero);

		MyServer.Instance.Rq_HeroInfo_remove(hero_index);
    }
	
	/// <summary>
	/// Rebuilds a hero from a server record: star and level go to initHero, both skill levels and
	/// experience are applied, and Hp is filled to MaxHp last.
	/// </summary>
	public void HeroAddFromServer(HeroInfo _info)
	{
		if (haveHeroes == null) { haveHeroes = new List<Hero>(); }
		//
		Hero _temp = new Hero();
		_temp.initHero(_info.heroIdx.ToString(), _info.star, _info.level_cur);
		_temp.setEquipSkillLevel(0, _info.skill_1_level);
		_temp.setEquipSkillLevel(1, _info.skill_2_level);

		_temp.Exp = _info.exp_cur;
		_temp.Hp = _temp.MaxHp;

		haveHeroes.Add(_temp);
	}
	

	/// <summary>
	/// Builds a hero exactly as HeroAddFromServer does, but returns it without adding it to the
	/// owned list; a null record or heroIdx 0 returns null.
	/// </summary>
	public Hero HeroCreate(HeroInfo _info)
	{
		if (_info == null) { return null; }
		if (_info.heroIdx == 0) { return null; }

		Hero _temp = new Hero();
		_temp.initHero(_info.heroIdx.ToString(), _info.star, _info.level_cur);
		_temp.setEquipSkillLevel(0, _info.skill_1_level);
		_temp.setEquipSkillLevel(1, _info.skill_2_level);
		_temp.Exp = _info.exp_cur;
		_temp.Hp = _temp.MaxHp;
		return _temp;
	}

	/// <summary>
	/// Returns the live list, so a caller's changes alter this object's state.
	/// </summary>
	public List<Hero> getHaveHeroes()
	{
		return haveHeroes;
	}

    /// <summary>
    /// Linear search on the HeroIdx string that returns the first match or null; this method and
    /// isHaveHero expect haveHeroes to exist, which initPlayerInfo ensures.
    /// </summary>
    public Hero getHero(string idx)
    {
		foreach (Hero hero in haveHeroes)
        {
            if (hero.HeroIdx==idx)
            {
				return hero;
            }
        }
		return null;
    }

    public bool isHaveHero(string idx)
    {
		foreach (Hero hero in haveHeroes)
		{
			if (hero.HeroIdx == idx) { return true; }
		}
		return false;
    }

	//--------------------------------------------
	public int getHeroSkillLevel()
	{
		// Total of getSkillLevel over all owned heroes, 0 with none; Achieve_add_hero_skill uses
		// this sum for the skill achievements.
		int value = 0;
		foreach (Hero hero in haveHeroes)
		{
			value += hero.getSkillLevel();
		}
		return value;
	}

	//--------------------------------------------
	//--------------------------------------------
	//--------------------------------------------
	//--------------------------------------------

	public void addItemToServer(int _index, int _count)
	{
		// Creates a new server item record with only index and count set; nothing is added to the
		// local lists here.
		ItemInfo _item = new ItemInfo();
		_item.item_index = _index;
		_item.item_count = _count;

		MyServer.Instance.Rq_ItemInfo_create(_item);
	}

	// 보유아이템...

	public void EquipItem_clear()
	{
		if (haveEquipItems == null) { haveEquipItems = new List<EquipItem>(); }
		haveEquipItems.Clear();
	}
	public int EquipItem_count() { return haveEquipItems.Count; }

	/// <summary>
	/// Sorts server items by index: below 82000 becomes a ConsumableItem with its count, otherwise
	/// an EquipItem with level, enchant, slot and experience, and both kinds also go into
	/// haveAllItems. A worn item is attached through GameData.PlayerData.getHero, so heroes must be
	/// loaded before items, or the lookup returns null and the item stays unattached.
	/// </summary>
	public void addItemFromServer(ItemInfo item)
	{
		int idx = item.item_index;
		int count = item.item_count;

		if (idx < 82000)	// 소비 item
		{
			if (haveConsumableItems == null) { haveConsumableItems = new List<ConsumableItem>(); }

			//
			ConsumableItem _temp = new ConsumableItem();
			_temp.initItemConsumable(idx.ToString(), count);
			_temp.UseIdx = item.item_uid;
			_temp.Level = 0;
			_temp.EnchantNum = 0;
			haveConsumableItems.Add(_temp);

			addHaveAllItem(_temp);
		}
		else
		{
			if (haveEquipItems == null) { haveEquipItems = new List<EquipItem>(); }

			//
			EquipItem _temp = new EquipItem();
			//-----------------------
			int _level = item.level_cur;
			if (_level < 1) { _level = 1; }

			int _enchant = item.enchantNum;
			int heroIdx = item.equipHeroIdx;
			_temp.initItemEquip(idx.ToString(), _level, _enchant, heroIdx);
			//--------------

			// 장비레벨은 1 이하로 내려가지 않음...

			_temp.UseIdx = item.item_uid;
			_temp.Exp = item.exp_cur;
			_temp.SlotType = item.equipSlot;
			haveEquipItems.Add(_temp);

			addHaveAllItem(_temp);

			// An EquipHeroIdx of 0 means no hero wears the item.
			if (_temp.EquipHeroIdx != 0)
			{
				string equipHeroIdx = _temp.EquipHeroIdx.ToString();
				Hero _hero = GlobalSingleton<GameData>.instance.PlayerData.getHero(equipHeroIdx);
				if (_hero != null) { _hero.itemEquip(_temp.SlotType, _temp); }
			}
		}
	}

	/// <summary>
	/// Removes the first equipment entry with this UseIdx. With isSendServer the server record is
	/// deleted before the entry leaves the list, and a missing UseIdx only logs an error.
	/// </summary>
	public void subItem(long useIdx, bool isSendServer = false)
	{
		EquipItem removeItem = null;
		for (int i = 0; i < haveEquipItems.Count; i++)
		{
			if (haveEquipItems[i].UseIdx == useIdx)
			{
				removeItem = haveEquipItems[i];
				break;
			}
		}

		if (removeItem != null)
		{
			if (isSendServer) { removeEquipItemInfoToServer(removeItem); }
			haveEquipItems.Remove(removeItem);

			Debug.Log("subItem  " + useIdx);
		}
		else { Debug.Log("ERROR : subItem " + useIdx); }
	}

	/// <summary>
	/// Makes six passes, each removing the first equipment item still tied to hero_index, so at
	/// most six items go per call. A pass that finds nothing logs an error, so a hero wearing two
	/// items produces four error lines.
	/// </summary>
	public void subItemOfHero(int hero_index, bool isSendServer = false)
	{
		for (int ii = 0; ii < 6; ii++)
		{
			EquipItem removeItem = null;
			for (int i = 0; i < haveEquipItems.Count; i++)
			{
				if (haveEquipItems[i].EquipHeroIdx == hero_index)
				{
					removeItem = haveEquipItems[i];
					break;
				}
			}

			if (removeItem != null)
			{
				if (isSendServer) { removeEquipItemInfoToServer(removeItem); }
				haveEquipItems.Remove(removeItem);
			}
			else { Debug.Log("ERROR : subItemOfHero " + hero_index); }
			//
		}
	}

	public List<EquipItem> getItem_Equips ()
	{
		if (haveEquipItems == null) { haveEquipItems = new List<EquipItem>(); }

		return haveEquipItems;
	}

	public EquipItem getItem_equip(long useIdx)
	{
		if (haveEquipItems == null) { haveEquipItems = new List<EquipItem>(); }

		foreach (EquipItem item in haveEquipItems)
		{
			if (item.UseIdx == useIdx) { return item; }
		}
		return null;
	}

	public List<EquipItem> getHaveSlotItem(int slotType)
	{
		// Builds a new list of unequipped items whose SlotType matches; items with IsEquip set are
		// skipped, and the result is empty when none match.
		List<EquipItem> _list = new List<EquipItem>();
		if (haveEquipItems != null)
		{
			foreach (EquipItem item in haveEquipItems)
			{
				if (item.IsEquip) { continue; }

				if (item.SlotType==slotType)
				{
					_list.Add(item);
				}
			}
		}
		return _list;
	}
	
	// 소모 아이템....

	public void subConsumableItem(long useIdx, bool isSendServer = false)
	{
		subConsumableItem(useIdx, 1, isSendServer);
	}
	/// <summary>
	/// Subtracts count from each entry whose UseIdx matches and clamps at 0, so HaveCount 2 minus 3
	/// becomes 0. Entries that reach 0 stay in the list, and getHaveConsumableItemCount leaves them
	/// out.
	/// </summary>
	public void subConsumableItem(long useIdx, int count, bool isSendServer = false)
	{
		if (haveConsumableItems == null) { haveConsumableItems = new List<ConsumableItem>(); }

		for (int i = 0; i < haveConsumableItems.Count; i++)
		{
			if (useIdx == haveConsumableItems[i].UseIdx)
			{
				int _count = haveConsumableItems[i].HaveCount - count;
				if (_count < 0)
				{ haveConsumableItems[i].HaveCount = 0; }
				else
				{ haveConsumableItems[i].HaveCount = _count; }

				Debug.Log("subConsumableItem "+useIdx+" HaveCount:" + haveConsumableItems[i].HaveCount);

				if (isSendServer) { consumableItemInfoToServer(haveConsumableItems[i]); }
			}
		}
	}

	public List<ConsumableItem> getItem_ConsumableItems()
	{
		if (haveConsumableItems == null) { haveConsumableItems = new List<ConsumableItem>(); }

		return haveConsumableItems;
	}

	/// <summary>
	/// Counts entries with a positive HaveCount, not the sum of counts: entries holding 5, 0 and 1
	/// give 2.
	/// </summary>
	public int getHaveConsumableItemCount()
	{
		if (haveConsumableItems == null) { haveConsumableItems = new List<ConsumableItem>(); }
		int _count = 0;
		for(int i=0;i< haveConsumableItems.Count;i++)
		{
			if (haveConsumableItems[i].HaveCount > 0) { _count++; }
		}
		return _count;
	}

	public ConsumableItem getItem_consumable(long useIdx)
	{
		foreach (ConsumableItem item in haveConsumableItems)
		{
			if (item.UseIdx == useIdx) { return item; }
		}
		return null;
	}

	

	// 보유아이템

	public void addHaveAllItem(BaseItem baseItem)
	{
		if (haveAllItems == null) { haveAllItems = new List<BaseItem>(); }

		haveAllItems.Add(baseItem);
	}
	/// <summary>
	/// Finds an item of either kind by UseIdx, or returns null.
	/// </summary>
	public BaseItem getHaveAllItemAtUseIdx(long useIdx)
	{
		foreach (BaseItem item in haveAllItems)
		{
			if (item.UseIdx == useIdx) { return item; }
		}
		return null;
	}

	// 덱영웅...

	public void initDeckCheck()
	{
		// The decks are created only once, so repeated calls keep the existing deck contents.
		if (kDeck == null)
		{
			kDeck = new List<Dictionary<int, Hero>>();
			for (int i = 0; i < maxDeckCount; i++) { kDeck.Add(new Dictionary<int, Hero>()); }
		}
	}

	/// <summary>
	/// Changes the local selection and sends it to the server under the key "selectdeck".
	/// </summary>
	public void SelectDeck_set(int deck)
	{
		SelectedDeck = deck;
		MyServer.Instance.Rq_PlayerInfo_set_value("selectdeck", SelectedDeck);
	}
	/// <summary>
	/// Ensures the decks exist, then returns element SelectedDeck-1; see the bump to 1 in
	/// initPlayerInfo.
	/// </summary>
	public Dictionary<int, Hero> SelectedDeck_get()
	{
		initDeckCheck();

		return kDeck.Get(SelectedDeck-1);
	}

	/// <summary>
	/// Does not call initDeckCheck, so the decks must already exist from initPlayerInfo or another
	/// deck method.
	/// </summary>
	public Dictionary<int, Hero> Deck_get(int decknum)
	{
		return kDeck.Get(decknum-1);
	}

	/// <summary>
	/// Reads kPlayer's DeckInfo records, not kDeck: a missing record and a heroIdx of 0 both mean
	/// an empty slot.
	/// </summary>
	public bool Deck_is_empty(int _deck, int _slot)
	{
		DeckInfo _info = kPlayer.DeckList_find(_deck, _slot);
		if (_info == null) { return true; }
		if (_info.heroIdx == 0) { return true; }	// 비어있다.
		return false;
	}
	public bool Deck_is_hero(int heroIdx)
	{
		return kPlayer.DeckList_find_hero(heroIdx);
	}

	/// <summary>
	/// True only when the selected deck's DeckInfo record for that slot holds exactly heroIdx.
	/// </summary>
	public bool Deck_is_same(int slotIdx, int heroIdx)
	{
		DeckInfo _info = kPlayer.DeckList_find(SelectedDeck, slotIdx);
		if (_info != null && _info.heroIdx == heroIdx) { return true; }
		return false;
	}

	public void addHeroToSelectedDeck(int slotIdx, string heroIdx, bool isSendServer = false)
	{
		addHeroToDeck(SelectedDeck, slotIdx, heroIdx, isSendServer);
	}
	/// <summary>
	/// Puts the owned hero with this index into a slot of deck decknum, counted from 1. The index
	/// "0" and slots outside 0 to 3 are rejected, and an occupied slot is overwritten. With
	/// isSendServer, kPlayer's DeckInfo list is updated and the server told, which keeps the two
	/// deck stores in step.
	/// </summary>
	public void addHeroToDeck(int decknum, int slotIdx, string heroIdx, bool isSendServer = false)
	{
		if (heroIdx == "0") { return; }

		initDeckCheck();

		if (slotIdx < 0 || slotIdx >= maxDeckSlot) { Debug.Log("Hero Deck slotIdx error...."); return; }

		Dictionary<int, Hero> _deck = kDeck.Get(decknum - 1);	//1번방부터 시작함...영웅덱이
		if (_deck == null) { Debug.Log("Hero Deck error...."); return; }

		Hero _hero = getHero(heroIdx);

		bool b = _deck.ContainsKey(slotIdx);
		if (b) { _deck[slotIdx] = _hero; } else { _deck.Add(slotIdx, _hero); }

		if (isSendServer)
        {
			int deckType = decknum;
			int deckSlot = slotIdx;
			int _heroIdx = int.Parse(heroIdx);
			DeckInfo _info = new DeckInfo();
			_info.deckType = deckType;
			_info.deckSlot = deckSlot;
			_info.heroIdx = _heroIdx;
			kPlayer.DeckList_update(_info);

			MyServer.Instance.Rq_Deck_set(deckType, deckSlot, _heroIdx);
		}
		//
	}
	// 선택된 덱에서만 해지...
	public void releaseHeroFromSelectedDeck(string heroIdx, bool isSendServer = false)
	{
		// Clears the hero from the selected deck only: the local kDeck entry and, with
		// isSendServer, the matching DeckInfo record.
		initDeckCheck();

		Dictionary<int, Hero> _deck = SelectedDeck_get();

		// 100 is a marker no slot can have, since slots run 0 to 3. Removal waits until after the
		// loop because removing a key while enumerating a Dictionary throws
		// InvalidOperationException. If the hero sits in several slots, only the last one found is
		// removed locally, though each match clears its server record.
		int _slotIdx = 100;

		foreach (int key in _deck.Keys)
		{
			if (_deck[key].HeroIdx == heroIdx)
			{
				_slotIdx = key;
				if (isSendServer)
				{
					Debug.Log("--- deck 제거 ---" + SelectedDeck + " " + key + "  hero : " + heroIdx);

					int deckType = SelectedDeck;
					int deckSlot = key;
					DeckInfo _info = kPlayer.DeckList_find(deckType, deckSlot);
					// The server is told only when kPlayer already has a record for the slot; its
					// heroIdx becomes 0, the empty marker Deck_is_empty checks.
					if (_info != null)
					{
						_info.heroIdx = 0;
						MyServer.Instance.Rq_Deck_set(deckType, deckSlot, 0);
					}
				}
			}
		}
		if (_slotIdx < 100) { _deck.Remove(_slotIdx); }
	}

	// 영웅이 덱에 포함되어 있는지....

	public bool isHeroInDeck(string idx)
	{
		// Checks the three decks in turn; the fixed indexes 0 to 2 match maxDeckCount of 3.
		initDeckCheck();

		Dictionary<int, Hero> _deck = kDeck.Get(0);
		foreach (int key in _deck.Keys)
		{
			if (_deck[key].HeroIdx == idx) { return true; }
		}
		_deck = kDeck.Get(1);
		foreach (int key in _deck.Keys)
		{
			if (_deck[key].HeroIdx == idx) { return true; }
		}
		_deck = kDeck.Get(2);
		foreach (int key in _deck.Keys)
		{
			if (_deck[key].HeroIdx == idx) { return true; }
		}
		return false;
	}
	public bool isHeroInSelectedDeck(string idx)
	{
		initDeckCheck();

		Dictionary<int, Hero> _deck = SelectedDeck_get();
		foreach (int key in _deck.Keys)
		{
			if (_deck[key].HeroIdx == idx) { return true; }
		}
		return false;
	}
	// 덱이 비어있는지 확인....
	public bool isEmptyDeck()
	{
		initDeckCheck();
		return isEmptyDeck(SelectedDeck);
	}
    /// <summary>
    /// Parses each slot's HeroIdx; any positive index makes the deck non-empty, and a deck with no
    /// keys counts as empty.
    /// </summary>
    public bool isEmptyDeck(int _decknum)
	{
		Dictionary<int, Hero> _deck = Deck_get(_decknum);
		foreach (int key in _deck.Keys)
		{
			int heroIdx = int.Parse(_deck[key].HeroIdx);
			if (heroIdx > 0) { return false; }
		}
		return true;
	}

	public int cardCount() { return haveHeroes.Count; }

	// ---- 경험치 추가.
	public string addPlayerExp(int iExp, bool isSendServer = false)
	{
		// Works on the player from CGame.Instance.GetPlayer(), the same source initPlayerInfo
		// stores in kPlayer, and sends an "exp_add" request with the amount, including the zero
		// sent during initPlayerInfo. Returns "levelup" when Exp_add changed the level, after
		// passing the new level to the level achievements, and "ok" otherwise.
		var _my = CGame.Instance.GetPlayer();

		int oldLevel = _my.kPlayerInfo.level;
		_my.Exp_add(iExp);

		MyServer.Instance.Rq_PlayerInfo_set_value("exp_add", iExp);

		// 목표경험치 재설정
		targetLevel = this.Level + 1;
		// After a level-up from 4 to 5, targetLevel becomes 6 and targetExp becomes
		// Exp_max_get(5).
		targetExp = _my.Exp_max_get(this.Level);

		if (_my.kPlayerInfo.level != oldLevel)
		{
			GlobalSingleton<GameData>.instance.PlayerData.Achieve_add_player_level(_my.kPlayerInfo.level);
			return "levelup";
		}
		return "ok";
    }

	// ---- 코인 추가,차감.
	public void addCoin(int iCoin, bool isSendServer = false)
	{
		Coin += iCoin;

		if (isSendServer)
		{
			// The money request carries all three balances, coin, free cash and paid cash, not the
			// change.
			MyServer.Instance.Rq_PlayerInfo_set_money(kPlayer.kPlayerInfo.coin, kPlayer.kPlayerInfo.cashFree, kPlayer.kPlayerInfo.cashPaid);
		}
	}
	public void subCoin(int value, bool isSendServer = false)
	{
		// Takes at most the current balance: with Coin 30, subtracting 50 leaves 0.
		int _value = System.Math.Min(value, Coin);
		Coin -= _value;

		if (isSendServer)
		{
			MyServer.Instance.Rq_PlayerInfo_set_money(kPlayer.kPlayerInfo.coin, kPlayer.kPlayerInfo.cashFree, kPlayer.kPlayerInfo.cashPaid);
		}
	}
    
	// ---- 캐쉬 추가,차감.
	public void addCash(int iCash, bool paid, bool isSendServer)
	{
		// paid picks which pool grows; Reward_to_player credits free cash only.
		if (paid) { CashPaid += iCash; } else { CashFree += iCash; }

		if (isSendServer)
		{
			MyServer.Instance.Rq_PlayerInfo_set_money(kPlayer.kPlayerInfo.coin, kPlayer.kPlayerInfo.cashFree, kPlayer.kPlayerInfo.cashPaid);
		}
	}
    /// <summary>
    /// Spends paid cash first and then free cash, with neither going below zero: with 3 paid and 10
    /// free, spending 5 leaves 0 paid and 8 free, and a value above the total empties both pools.
    /// </summary>
    public void subCash(int value, bool isSendServer = false)
	{
		if (CashPaid > 0)
		{
			int _value = System.Math.Min(value, CashPaid);
			CashPaid -= _value;
			value -= _value;
		}

		if (value>0)
		{
			int _value = System.Math.Min(value, CashFree);
			CashFree -= _value;
		}

		if (isSendServer)
		{
			MyServer.Instance.Rq_PlayerInfo_set_money(kPlayer.kPlayerInfo.coin, kPlayer.kPlayerInfo.cashFree, kPlayer.kPlayerInfo.cashPaid);
		}
    }

	// ---- 이용권 추가,차감.
	public void addBattleTicket(int iTicket, bool isSendServer = false)
	{
		// Battle tickets change only on the server, as a signed amount through
		// Rq_PlayerInfo_add_stamina, and subBattleTicket sends the negated count; BattleTicket is
		// not touched locally here.
		MyServer.Instance.Rq_PlayerInfo_add_stamina(iTicket);
	}
	public void subBattleTicket(int iTicket, bool isSendServer)
	{
		MyServer.Instance.Rq_PlayerInfo_add_stamina(-iTicket);
    }

	// ---- 영혼석 추가,차감.
	public void addSoulStone(int count, bool isSendServer = false)
	{
		Soulstone += count;

		if (isSendServer)
		{
			MyServer.Instance.Rq_PlayerInfo_set_soulstone(Soulstone);
		}
	}
	public void subSoulStone(int count, bool isSendServer = false)
	{
		// Clamped after subtracting, so 5 minus 8 leaves 0.
		Soulstone -= count;
		if (Soulstone < 0) { Soulstone = 0; }

		if (isSendServer)
		{
			MyServer.Instance.Rq_PlayerInfo_set_soulstone(Soulstone);
		}
	}

	// ---- 보유 skillpoint 추가,차감.
	public void addSkillPoint(int count, bool isSendServer = false)
	{
		SkillPoint += count;

		if (isSendServer)
		{
			MyServer.Instance.Rq_PlayerInfo_set_value("skillPoint", SkillPoint);
		}
	}
	public void subSkillPoint(int count, bool isSendServer = false)
	{
		// Clamps at 0 the same way as subSoulStone; the server receives the new total under
		// "skillPoint", not the change.
		SkillPoint -= count;
		if (SkillPoint < 0) { SkillPoint = 0; }

		if (isSendServer)
		{
			MyServer.Instance.Rq_PlayerInfo_set_value("skillPoint", SkillPoint);
		}
	}




	public void loadQuestMission()
	{
	}

	// db에 데이터 save....

	public void playerInfoToServer()
	{
		// Copies nickName into the record, since it is kept only on this object, and then sends
		// the whole record.
		kPlayer.kPlayerInfo.nickName = nickName;    //save시 갱신해주자..

		MyServer.Instance.Rq_PlayerInfo_set(kPlayer.kPlayerInfo);
    }

	public void heroInfoToServer(Hero hero)
	{
		// Updates the HeroInfo already in kPlayer's hero list rather than creating one; a hero
		// with no record is only logged.
		HeroInfo hi = kPlayer.HeroList_find(int.Parse(hero.HeroIdx));
		if (hi == null) { Debug.Log("heroInfoToServer   not hero " + hero.HeroIdx); return; }
		//
		hi.puid = kPlayer.player_uid;
		hi.heroIdx = int.Parse(hero.HeroIdx);
		hi.level_cur = hero.Level;
		hi.star = hero.Star;
		hi.exp_cur = hero.Exp;

		hi.skill_1_level = hero.getEquipSkillLevel(0);
		hi.skill_2_level = hero.getEquipSkillLevel(1);

		MyServer.Instance.Rq_HeroInfo_update(hi);
    }
	
	public void equipItemInfoToServer(EquipItem item)
	{
		// Looks the record up by UseIdx and overwrites every tracked field, including the wearing
		// hero and slot, before sending the update.
		ItemInfo _item = kPlayer.ItemList_find(item.UseIdx);
		if (_item == null) { Debug.Log("equipItemInfoToServer   not " + item.UseIdx); return; }
		//
		_item.item_uid = item.UseIdx;
		_item.item_index = int.Parse(item.ItemIdx);
		_item.level_cur = item.Level;
		_item.enchantNum = item.EnchantNum;
		_item.exp_cur = item.Exp;
		_item.equipSlot = item.SlotType;
		_item.equipHeroIdx = item.EquipHeroIdx;

		MyServer.Instance.Rq_ItemInfo_update(_item);
	}
	/// <summary>
	/// Sends the removal, then deletes the record from kPlayer's local item list by its uid.
	/// </summary>
	public void removeEquipItemInfoToServer(EquipItem item)
    {
		ItemInfo _item = kPlayer.ItemList_find(item.UseIdx);
		if (_item == null)
		{
			Debug.Log("removeEquipItemInfoToServer   not " + item.UseIdx);
			return;
		}

		MyServer.Instance.Rq_ItemInfo_remove(_item);
		kPlayer.ItemList_delete(_item.item_uid);
	}
	public void consumableItemInfoToServer(ConsumableItem item)
    {
		// Finds the server record by item index, not by UseIdx, then writes this entry's UseIdx
		// and count into it before updating.
		ItemInfo _item = kPlayer.ItemList_find_index(int.Parse(item.ItemIdx));
		if (_item == null) { Debug.Log("consumableItemInfoToServer   not " + item.ItemIdx); return; }

		//
		_item.item_uid = item.UseIdx;
		_item.item_index = int.Parse(item.ItemIdx);
		_item.item_count = item.HaveCount;

		MyServer.Instance.Rq_ItemInfo_update(_item);
	}
	//---
	public void deckInfoToServer()
    {


	}
	//-------------------- mission -----------
	public void addClearSubRegion(int regionIdx, int subIdx, int star, int difficultLevel)
	{
		// Mission_index folds difficulty, region and sub-region into one key. A first clear
		// inserts a record with clear_count 1, and later clears increment it, while star_count is
		// replaced by the latest star result.
		int _index = kPlayer.Mission_index(difficultLevel, regionIdx, subIdx);

		MissionInfo _info = kPlayer.MissionList_find(_index);
		if (_info == null)
		{
			_info = new MissionInfo();
			_info.mission_index = _index;
			_info.mission_type = difficultLevel;
			_info.clear_count = 1;
			_info.star_count = star;
			kPlayer.MissionList_insert(_info);
		}
		else
		{
			_info.clear_count++;
			_info.star_count = star;
		}

		// The reward request reports "win" with the star count; the reply is only compared with
		// "ok".
		MyServer.Instance.Rq_MissionReward(_index, "win", star, Callback_Rq_MissionReward);
    }
	public void Callback_Rq_MissionReward(ExitGames.Client.Photon.Hashtable _data)
	{
		string result = (string)_data[0];

		if (result== "ok")
		{
			//ok
		}
	}
	

	public void addClearSubRegion(NetRegionInfo info)
	{

	}

	// 현재 선택한 영역에서 마지막으로 클리어한 지역을 찾는다.
	public int getClearRegionIdx(int difficultLevel)
	{
		// Takes the highest mission_index of that difficulty as the latest clear; with no clears
		// it stays 0, and Mission_get_region receives 0.
		int index = 0;
		foreach (MissionInfo mi in kPlayer.MissionList)
		{
			if (mi.mission_type != difficultLevel) { continue; }
			if (mi.mission_index > index) { index = mi.mission_index; }
		}

		int _output = kPlayer.Mission_get_region(index);

		return _output;
	}
	public int getClearSubRegionIdx(int difficultLevel)
	{
		int index = 0;
		foreach (MissionInfo mi in kPlayer.MissionList)
		{
			if (mi.mission_type != difficultLevel) { continue; }
			if (mi.mission_index > index) { index = mi.mission_index; }
		}

		// Same scan as getClearRegionIdx, decoded to the sub-region by Mission_get_sub.
		int _output = kPlayer.Mission_get_sub(index);

		return _output;
	}
	// 스타 갯수 가져오기........
	public int getTotalStarCountForRegion(int rIdx, int difficultLevel)
	{
		// Adds star_count for this difficulty's missions whose index decodes to region rIdx; a
		// region with no clears gives 0.
		int index = 0;
		foreach (MissionInfo mi in kPlayer.MissionList)
		{
			if (mi.mission_type != difficultLevel) { continue; }
			int _region = kPlayer.Mission_get_region(mi.mission_index);
			if (_region != rIdx) { continue; }

			index += mi.star_count;
		}
		return index;
	}
	public int getClearStarForSubRegion(int rIdx, int sIdx, int difficultLevel)
	{
		int index = kPlayer.Mission_index(difficultLevel, rIdx, sIdx);
		MissionInfo mi = kPlayer.MissionList_find(index);
		// A sub-region never cleared has no record and reports 0 stars.
		if (mi == null) { return 0; }
		return mi.star_count;
	}
	//--

	public void initRegionMissionDic()
	{
		// Numbers the 70 pairs of regions 1 to 7 and sub-regions 1 to 10 from 1, so the mission is
		// (rIdx - 1) * 10 + sIdx: (3, 4) maps to 24 and (7, 10) to 70. The table is rebuilt from
		// scratch on each call.
		int index = 1;
		regionMissionDic = new Dictionary<Vector2, int>();
		for (int rIdx = 1; rIdx < 8; rIdx++)
		{
			for (int sIdx = 1; sIdx < 11; sIdx++)
			{
				regionMissionDic.Add(new Vector2(rIdx, sIdx), index);
				index++;
			}
		}
	}

	public int getMissionIdxFromRegion(int rIdx, int sIdx)
	{
		// Scans every key and compares x and y as floats; a pair outside the table returns 0.
		foreach (Vector2 vec in regionMissionDic.Keys)
		{
			if (vec.x == rIdx && vec.y == sIdx) { return regionMissionDic[vec]; }
		}
		return 0;
	}

	// 가장 높은 미션 가져오기.....

	public int getClearMissionIdx(int difficultLevel)	//0:normal
    {
		// Both lookups go through the shared GameData.PlayerData instance. A result of 0 and 0
		// means nothing was cleared, and otherwise (3, 10) yields mission 30.
		int _rIdx = GlobalSingleton<GameData>.instance.PlayerData.getClearRegionIdx(difficultLevel);
		int _sIdx = GlobalSingleton<GameData>.instance.PlayerData.getClearSubRegionIdx(difficultLevel);

		if (_rIdx == 0 && _sIdx == 0) { return 0; }

		return getMissionIdxFromRegion(_rIdx, _sIdx);
	}




	//------------------상점 	
	public long getStoreResetTime(StoreItemTypeSequence storeItemType)
    {
        // Each store type has its own reset-time field in kPlayerInfo; any other type reads as 0.
        switch (storeItemType)
        {
			case StoreItemTypeSequence.Hero:			return kPlayer.kPlayerInfo.storeHeroResetTime;
			case StoreItemTypeSequence.SoulStone:		return kPlayer.kPlayerInfo.storeSoulStoneResetTime;
			case StoreItemTypeSequence.SkillPoint:		return kPlayer.kPlayerInfo.storeSkillPointResetTime;
			case StoreItemTypeSequence.Equipment:		return kPlayer.kPlayerInfo.storeEquipResetTime;
			case StoreItemTypeSequence.EnchantStone:	return kPlayer.kPlayerInfo.storeStoneResetTime;
			case StoreItemTypeSequence.BattleTicket:	return kPlayer.kPlayerInfo.storeTicketResetTime;
			case StoreItemTypeSequence.Coin:			return kPlayer.kPlayerInfo.storeCoinResetTime;
			default: return 0;
        }
    }

	public void setStoreResetTime(StoreItemTypeSequence storeItemType, long time)
	{
        switch (storeItemType)
        {
			case StoreItemTypeSequence.Hero:			kPlayer.kPlayerInfo.storeHeroResetTime = time; break;
			case StoreItemTypeSequence.SoulStone:		kPlayer.kPlayerInfo.storeSoulStoneResetTime = time; break;
			case StoreItemTypeSequence.SkillPoint:		kPlayer.kPlayerInfo.storeSkillPointResetTime = time; break;
			case StoreItemTypeSequence.Equipment:		kPlayer.kPlayerInfo.storeEquipResetTime = time; break;
			case StoreItemTypeSequence.EnchantStone:	kPlayer.kPlayerInfo.storeStoneResetTime = time; break;
			case StoreItemTypeSequence.BattleTicket:	kPlayer.kPlayerInfo.storeTicketResetTime = time; break;
			case StoreItemTypeSequence.Coin:			kPlayer.kPlayerInfo.storeCoinResetTime = time; break;
        }

		// The whole player record is sent even when no case matched and nothing changed.
		MyServer.Instance.Rq_PlayerInfo_set_resettime(this.kPlayer.kPlayerInfo);
    }

	// 업적 -----------------------

	private void Achieve_set(int _index, int _val)
	{
		// Raises an achievement to at least _val by adding only the missing difference: current 3
		// with _val 5 adds 2, while _val 2 or 3 changes nothing, so level-style targets are never
		// counted twice.
		AchieveInfo info = kPlayer.AchieveList_find(_index);
		int diff = _val - info.value_cur;
		if (diff <= 0) { return; }

		Achieve_add(_index, diff);
	}

	private void Achieve_add(int _index, int _add)
    {
		// Each accepted call updates the local value and sends its own request; a rejected call
		// changes neither.
		if (kPlayer.Achieve_is_add(_index) == false) { return; }	// 이미 모두 달성  ...

		// data 서버에 추가시키고 local 에도 적용.
		kPlayer.Achieve_value_add(_index, _add);

		MyServer.Instance.Rq_AchieveValueAdd(_index, _add, Callback_Rq_AchieveValueAdd);
		
		Debug.Log("Achieve_add " + _index);
    }

	private void Callback_Rq_AchieveValueAdd(ExitGames.Client.Photon.Hashtable _data)
	{
		string result = (string)_data[0];

		if (result == "ok")
		{
			//ok
		}
	}


	// 영웅 ....

	//-- 스테이지 클리어 .... 10001
	//-- 노말모드
	public void Achieve_add_mission(int _type, int _region, int _sub)
	{
		// 10001 reaches at least 1 on every call. The three blocks map difficulty type 0, 1 or 2
		// and sub-regions 1, 5 and 10 of regions 1 to 7 to consecutive ids, id = 51001 + 21*type +
		// 3*(region-1) + the sub-region's position, so type 1, region 2, sub 10 gives 51027; other
		// sub-regions trigger no milestone.
		Achieve_set(10001, 1);

		if (_type == 0)
		{
			if (_region == 1 && _sub == 1) { Achieve_set(51001, 1); }
			if (_region == 1 && _sub == 5) { Achieve_set(51002, 1); }
			if (_region == 1 && _sub == 10) { Achieve_set(51003, 1); }
			if (_region == 2 && _sub == 1) { Achieve_set(51004, 1); }
			if (_region == 2 && _sub == 5) { Achieve_set(51005, 1); }
			if (_region == 2 && _sub == 10) { Achieve_set(51006, 1); }
			if (_region == 3 && _sub == 1) { Achieve_set(51007, 1); }
			if (_region == 3 && _sub == 5) { Achieve_set(51008, 1); }
			if (_region == 3 && _sub == 10) { Achieve_set(51009, 1); }
			if (_region == 4 && _sub == 1) { Achieve_set(51010, 1); }
			if (_region == 4 && _sub == 5) { Achieve_set(51011, 1); }
			if (_region == 4 && _sub == 10) { Achieve_set(51012, 1); }
			if (_region == 5 && _sub == 1) { Achieve_set(51013, 1); }
			if (_region == 5 && _sub == 5) { Achieve_set(51014, 1); }
			if (_region == 5 && _sub == 10) { Achieve_set(51015, 1); }
			if (_region == 6 && _sub == 1) { Achieve_set(51016, 1); }
			if (_region == 6 && _sub == 5) { Achieve_set(51017, 1); }
			if (_region == 6 && _sub == 10) { Achieve_set(51018, 1); }
			if (_region == 7 && _sub == 1) { Achieve_set(51019, 1); }
			if (_region == 7 && _sub == 5) { Achieve_set(51020, 1); }
			if (_region == 7 && _sub == 10) { Achieve_set(51021, 1); }
		}

		if (_type == 1)
		{
			if (_region == 1 && _sub == 1) { Achieve_set(51022, 1); }
			if (_region == 1 && _sub == 5) { Achieve_set(51023, 1); }
			if (_region == 1 && _sub == 10) { Achieve_set(51024, 1); }
			if (_region == 2 && _sub == 1) { Achieve_set(51025, 1); }
			if (_region == 2 && _sub == 5) { Achieve_set(51026, 1); }
			if (_region == 2 && _sub == 10) { Achieve_set(51027, 1); }
			if (_region == 3 && _sub == 1) { Achieve_set(51028, 1); }
			if (_region == 3 && _sub == 5) { Achieve_set(51029, 1); }
			if (_region == 3 && _sub == 10) { Achieve_set(51030, 1); }
			if (_region == 4 && _sub == 1) { Achieve_set(51031, 1); }
			if (_region == 4 && _sub == 5) { Achieve_set(51032, 1); }
			if (_region == 4 && _sub == 10) { Achieve_set(51033, 1); }
			if (_region == 5 && _sub == 1) { Achieve_set(51034, 1); }
			if (_region == 5 && _sub == 5) { Achieve_set(51035, 1); }
			if (_region == 5 && _sub == 10) { Achieve_set(51036, 1); }
			if (_region == 6 && _sub == 1) { Achieve_set(51037, 1); }
			if (_region == 6 && _sub == 5) { Achieve_set(51038, 1); }
			if (_region == 6 && _sub == 10) { Achieve_set(51039, 1); }
			if (_region == 7 && _sub == 1) { Achieve_set(51040, 1); }
			if (_region == 7 && _sub == 5) { Achieve_set(51041, 1); }
			if (_region == 7 && _sub == 10) { Achieve_set(51042, 1); }
		}
		if (_type == 2)
		{
			if (_region == 1 && _sub == 1) { Achieve_set(51043, 1); }
			if (_region == 1 && _sub == 5) { Achieve_set(51044, 1); }
			if (_region == 1 && _sub == 10) { Achieve_set(51045, 1); }
			if (_region == 2 && _sub == 1) { Achieve_set(51046, 1); }
			if (_region == 2 && _sub == 5) { Achieve_set(51047, 1); }
			if (_region == 2 && _sub == 10) { Achieve_set(51048, 1); }
			if (_region == 3 && _sub == 1) { Achieve_set(51049, 1); }
			if (_region == 3 && _sub == 5) { Achieve_set(51050, 1); }
			if (_region == 3 && _sub == 10) { Achieve_set(51051, 1); }
			if (_region == 4 && _sub == 1) { Achieve_set(51052, 1); }
			if (_region == 4 && _sub == 5) { Achieve_set(51053, 1); }
			if (_region == 4 && _sub == 10) { Achieve_set(51054, 1); }
			if (_region == 5 && _sub == 1) { Achieve_set(51055, 1); }
			if (_region == 5 && _sub == 5) { Achieve_set(51056, 1); }
			if (_region == 5 && _sub == 10) { Achieve_set(51057, 1); }
			if (_region == 6 && _sub == 1) { Achieve_set(51058, 1); }
			if (_region == 6 && _sub == 5) { Achieve_set(51059, 1); }
			if (_region == 6 && _sub == 10) { Achieve_set(51060, 1); }
			if (_region == 7 && _sub == 1) { Achieve_set(51061, 1); }
			if (_region == 7 && _sub == 5) { Achieve_set(51062, 1); }
			if (_region == 7 && _sub == 10) { Achieve_set(51063, 1); }
		}

		if (_type==0)
        {
			// Unlike the milestones, these eight counters per difficulty grow by 1 on every clear.
			for(int i=52001;i<=52008;i++) { Achieve_add(i, 1); }
		}

		if (_type == 1)
		{
			for (int i = 53001; i <= 53008; i++) { Achieve_add(i, 1); }
		}

		if (_type == 2)
		{
			for (int i = 54001; i <= 54008; i++) { Achieve_add(i, 1); }
		}
	}

	// 20001 레벨 업
	public void Achieve_add_player_level(int _level)
	{
		// Raises all 59 ids from 20001 to 20059 to at least the new level; ids already at or above
		// it send nothing.
		for (int ii=20001;ii<=20059;ii++)
        {
			Achieve_set(ii, _level);
        }
	}

	// 10004 : 영웅 오픈
	public void Achieve_add_hero_open(int _v)
    {
		// Achieve_set only lifts 10004 to 1, so repeated calls add nothing further.
		Achieve_set(10004, 1);
	}

	// 10002 : 영웅 진급
	public void Achieve_add_hero_promote(int _v)
    {
		Achieve_set(10002, 1);
	}
	// 10003 : 영웅 강화
	public void Achieve_add_hero_enchant(long _uid)
	{
		// 영웅강화 . . 중복에 상관없음.
		Achieve_set(10003, 1);

		// 10003 stops at 1, while the six ids 70001 to 70006 each grow by 1 on every enchant.
		for (int ii=70001; ii<=70006; ii++)
        {
			Achieve_add(ii, 1);
		}
    }
	// 스킬 강화..... 전체 합으로 계산....
	public void Achieve_add_hero_skill()
    {
		// Uses the skill-level total across all heroes, so heroes with skill levels 3 and 4 raise
		// each of 30001 to 30050 to at least 7.
		int _level = getHeroSkillLevel();

		for(int ii=30001; ii<=30050;ii++)
        {
			Achieve_set(ii, _level);
        }
	}
}
