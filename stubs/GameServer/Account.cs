// Stand-in for the game server: one player account, kept in memory, and its wire strings
// (the formats of the game's NetPlayerInfo, HeroInfo, DeckInfo, ItemInfo, ... SetString methods).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace GameServer
{
	public class Account
	{
		public class Hero { public int heroIdx, level_cur = 1, star = 1, exp_cur, skill_1_level = 1, skill_2_level = 1; }
		public class Deck { public long uid; public int deckType, deckSlot, heroIdx; }
		public class Item { public long item_uid; public int item_index, item_count, level_cur, enchantNum, exp_cur, equipSlot, equipHeroIdx; }
		public class Mission { public int mission_index, clear_count, star_count; }
		public class Achieve { public int index, value_max, value_cur, reward_ok; public string sRequest_time; }
		public class Mail { public long uid; public int from_uid, reward_index, reward_count; public string text, regist_time; }

		public string user_id, nickname, market_id = string.Empty;
		public int uid;
		public bool blocked;
		public DateTime block_until = DateTime.MaxValue;
		public DateTime last_login;
		public int login_reward_is;

		// NetPlayerInfo
		public int iconIdx = 1, level = 1, exp, battleTicket = 500, coin = 10000, cashFree = 1000, cashPaid, skillPoint = 10, soulstone = 100;
		public int attendanceMonth, attendanceDay, attendance;
		public string storeHeroList = string.Empty;
		public int storeCashPurchased, darkAreaCount, darkAreaDay, selectedDeck = 1;
		public long storeHeroResetTime, storeSoulStoneResetTime, storeSkillPointResetTime, storeEquipResetTime, storeStoneResetTime, storeTicketResetTime, storeCoinResetTime;
		public int quest_cur = 1000, tower_cur, tower_max, tower_point, tower_coin;
		public int ticket_dungeon = 5, ticket_tower = 5, ticket_raid = 5, ticket_pvp = 5, dungeon_cur = 10001, dungeon_max = 10001;
		// battleTicket (stamina) as of this time; one point comes back every 300 s up to 500
		public DateTime stamina_time = Server.Now();

		public List<Hero> heroes = new List<Hero>();
		public List<Deck> decks = new List<Deck>();
		public List<Item> items = new List<Item>();
		public List<Mission> missions = new List<Mission>();
		public List<Achieve> achieves = new List<Achieve>();
		public List<Mail> mails = new List<Mail>();

		public List<int> friends = new List<int>();
		// uids of the accounts asking to be friends
		public List<int> friend_reqs = new List<int>();

		public int raid_count, raid_mission, raid_progress, raid_friend;
		public int pvp_point, pvp_count, pvp_win, pvp_lose, pvp_wins;

		// pstore index → times bought; coupon codes used
		public Dictionary<int, int> pstore_bought = new Dictionary<int, int>();
		public List<string> coupons = new List<string>();

		public static string Time(DateTime t) { return t.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); }

		public Hero FindHero(int heroIdx) { return heroes.Find(h => h.heroIdx == heroIdx); }

		public Item FindItem(long item_uid) { return items.Find(i => i.item_uid == item_uid); }

		/// <summary>Brings stamina up to date (one point per 300 s, up to 500).</summary>
		public void Stamina_update(DateTime now)
		{
			int n = (int)((now - stamina_time).TotalSeconds / 300);
			if (battleTicket >= 500 || n <= 0)
			{
				if (battleTicket >= 500) stamina_time = now;
				return;
			}
			battleTicket = Math.Min(500, battleTicket + n);
			stamina_time = battleTicket >= 500 ? now : stamina_time.AddSeconds(n * 300);
		}

		#region strings
		public string Info()
		{
			object[] v = { uid, nickname, iconIdx, level, exp, battleTicket, coin, cashFree, cashPaid, skillPoint, soulstone,
				attendanceMonth, attendanceDay, attendance, storeHeroList, storeCashPurchased, darkAreaCount, darkAreaDay, selectedDeck,
				storeHeroResetTime, storeSoulStoneResetTime, storeSkillPointResetTime, storeEquipResetTime, storeStoneResetTime, storeTicketResetTime, storeCoinResetTime,
				quest_cur, tower_cur, tower_max, tower_point, tower_coin, ticket_dungeon, ticket_tower, ticket_raid, ticket_pvp, dungeon_cur, dungeon_max };
			return string.Join("@", v);
		}

		/// <summary>Takes a NetPlayerInfo string (puid and nickname stay); only the store fields when storeOnly.</summary>
		public void SetInfo(string s, bool storeOnly)
		{
			string[] f = s.Split('@');
			Func<int, int> I = k => int.Parse(f[k], CultureInfo.InvariantCulture);
			Func<int, long> L = k => long.Parse(f[k], CultureInfo.InvariantCulture);
			storeHeroList = f[14];
			storeHeroResetTime = L(19); storeSoulStoneResetTime = L(20); storeSkillPointResetTime = L(21); storeEquipResetTime = L(22);
			storeStoneResetTime = L(23); storeTicketResetTime = L(24); storeCoinResetTime = L(25);
			if (storeOnly)
				return;
			iconIdx = I(2); level = I(3); exp = I(4); battleTicket = I(5); coin = I(6); cashFree = I(7); cashPaid = I(8); skillPoint = I(9); soulstone = I(10);
			attendanceMonth = I(11); attendanceDay = I(12); attendance = I(13); storeCashPurchased = I(15); darkAreaCount = I(16); darkAreaDay = I(17); selectedDeck = I(18);
			quest_cur = I(26); tower_cur = I(27); tower_max = I(28); tower_point = I(29); tower_coin = I(30);
			ticket_dungeon = I(31); ticket_tower = I(32); ticket_raid = I(33); ticket_pvp = I(34); dungeon_cur = I(35); dungeon_max = I(36);
		}

		public string Str(Hero h)
		{
			return h == null ? uid + "@0@0@0@0@0@0" : string.Join("@", uid, h.heroIdx, h.level_cur, h.star, h.exp_cur, h.skill_1_level, h.skill_2_level);
		}

		public string Str(Item i)
		{
			return i == null ? uid + "@0@0@0@0@0@0@0@0" : string.Join("@", uid, i.item_uid, i.item_index, i.item_count, i.level_cur, i.enchantNum, i.exp_cur, i.equipSlot, i.equipHeroIdx);
		}

		public string Str(Deck d) { return string.Join("@", d.uid, uid, d.deckType, d.deckSlot, d.heroIdx, 0); }

		public string Str(Mission m) { return string.Join("@", m.mission_index, m.mission_index / 10000, m.clear_count, m.star_count); }

		public string Str(Achieve a) { return string.Join("@", uid, a.index, a.value_max, a.value_cur, a.reward_ok, a.sRequest_time); }

		public string Str(Mail m)
		{
			return string.Join("@", m.uid, uid, m.from_uid, m.text, m.reward_index, m.reward_count, 0, 0, m.regist_time);
		}

		/// <summary>"count\tentry\t...\t", the game's list form.</summary>
		public static string List(IEnumerable<string> entries)
		{
			StringBuilder sb = new StringBuilder();
			int n = 0;
			foreach (string e in entries) { sb.Append(e).Append('\t'); n++; }
			return n + "\t" + sb;
		}

		public string HeroList() { return List(heroes.Select(Str)); }
		public string ItemList() { return List(items.Select(Str)); }
		public string MailList() { return List(mails.Select(Str)); }

		/// <summary>The player blob (MyPlayer.SetString_player).</summary>
		public string Blob()
		{
			return "1\t" + Time(last_login) + "\t" + Info() + "\t" + HeroList() + List(decks.Select(Str)) + ItemList()
				+ List(missions.Select(Str)) + List(achieves.Select(Str));
		}

		public Hero DeckHero(int deckType, int slot)
		{
			Deck d = decks.Find(x => x.deckType == deckType && x.deckSlot == slot);
			return d == null ? null : FindHero(d.heroIdx);
		}

		string Head() { return uid + "#" + nickname + "#" + iconIdx + "#" + Time(last_login) + "#" + level; }

		public string FriendInfo() { return Head() + "#" + Str(DeckHero(selectedDeck, 0) ?? heroes.FirstOrDefault()); }

		public string RaidFriendInfo() { return Head() + "#" + string.Join("#", Enumerable.Range(0, 4).Select(s => Str(DeckHero(selectedDeck, s)))); }

		public string PvpHeroList() { return Head() + "#" + string.Join("#", Enumerable.Range(0, 3).Select(k => Str(heroes.ElementAtOrDefault(k)))); }

		/// <summary>Hero with the items it wears in slots 1-6 (PvpHeroInfo).</summary>
		public string PvpHeroInfo(int heroIdx)
		{
			return Str(FindHero(heroIdx)) + "#" + string.Join("#", Enumerable.Range(1, 6).Select(s => Str(items.Find(i => i.equipHeroIdx == heroIdx && i.equipSlot == s))));
		}

		public static Hero ParseHero(string s)
		{
			int[] v = s.Split('@').Select(int.Parse).ToArray();
			return new Hero { heroIdx = v[1], level_cur = v[2], star = v[3], exp_cur = v[4], skill_1_level = v[5], skill_2_level = v[6] };
		}

		public static Item ParseItem(string s)
		{
			long[] v = s.Split('@').Select(long.Parse).ToArray();
			return new Item { item_uid = v[1], item_index = (int)v[2], item_count = (int)v[3], level_cur = (int)v[4], enchantNum = (int)v[5], exp_cur = (int)v[6], equipSlot = (int)v[7], equipHeroIdx = (int)v[8] };
		}
		#endregion
	}
}
