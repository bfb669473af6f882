// Stand-in for the game server: answers the game's operations in process, at the addresses
// that MyServer's "Deve" settings name, keeping every account in memory while it runs (and in a
// save file when one is given).
// Events raised while an operation is handled reach the client before its reply.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.LoadBalancing;

namespace GameServer
{
	public class Server : IPeerHost
	{
		public const string MasterAddress = "127.0.0.1:4530";
		public const string GameAddress = "127.0.0.1:4531";

		public List<Account> Accounts = new List<Account>();
		// "nickname:command:param" of each store_r / log master request
		public List<string> Log = new List<string>();
		// the PvP season's state that Pvp_start reports (0: closed)
		public int PvpState = 1;

		delegate void Op(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r);

		// what changed, to tell the client by event
		const int MONEY = 1, HERO = 2, ITEM = 4, LEVEL = 8, STAMINA = 16;

		// codes the stand-in accepts once per account: reward index, count
		static readonly Dictionary<string, int[]> s_coupons = new Dictionary<string, int[]>
		{
			{ "WELCOME", new[] { 80001, 1000 } },
			{ "CASH100", new[] { 80000, 100 } },
		};

		// the server's clock; the host sets the game's own so that times agree with the client's
		public static Func<DateTime> Now = () => DateTime.Now;

		static readonly JsonSerializerOptions s_json = new JsonSerializerOptions { IncludeFields = true };

		readonly string m_assets, m_save;
		readonly Dictionary<PhotonPeer, Account> m_sessions = new Dictionary<PhotonPeer, Account>();
		readonly Dictionary<int, Op> m_ops;
		readonly Random m_random = new Random();
		int m_uid;
		long m_serial;
		Table m_heroInfo, m_storeList, m_itemList, m_rewardList, m_raidList, m_achieve, m_pstore, m_towerstore, m_levelup, m_rewardlogin, m_system;

		/// <summary>savePath (may be null): a file keeping the accounts from one run to the next.</summary>
		public Server(string assetsPath, string savePath = null)
		{
			m_assets = assetsPath;
			m_save = savePath;
			m_ops = new Dictionary<int, Op>
			{
				{ 3, Login },
				{ 5, (p, a, q, r) => Broadcast(30, S(q, 1)) },
				{ 6, MasterRequest },
				{ 11, PlayerRemove },
				{ 13, PlayerMarketID },
				{ 20, PlayerInfo },
				{ 21, (p, a, q, r) => a.SetInfo(S(q, 1), false) },
				{ 22, (p, a, q, r) => a.market_id = S(q, 1) },
				{ 23, Stamina_add },
				{ 24, (p, a, q, r) => { a.coin = I(q, 1); a.cashFree = I(q, 2); a.cashPaid = I(q, 3); } },
				{ 25, DarkArea },
				{ 26, (p, a, q, r) => a.storeHeroList = S(q, 1) },
				{ 27, (p, a, q, r) => a.SetInfo(S(q, 1), true) },
				{ 28, (p, a, q, r) => a.soulstone = I(q, 1) },
				{ 29, SetValue },
				{ 30, HeroCreate },
				{ 31, HeroUpdate },
				{ 32, HeroRemove },
				{ 33, DeckSet },
				{ 34, ItemCreate },
				{ 35, ItemUpdate },
				{ 36, (p, a, q, r) => a.items.RemoveAll(i => i.item_uid == Account.ParseItem(S(q, 1)).item_uid) },
				{ 39, MissionReward },
				{ 41, ShopBuy },
				{ 42, PShopBuy },
				{ 43, (p, a, q, r) => Event(a, 38, a.MailList()) },
				{ 44, MessageReward },
				{ 45, (p, a, q, r) => r[1] = a.mails.Count },
				{ 47, AchieveValueAdd },
				{ 48, AchieveReward },
				{ 51, (p, a, q, r) => { a.tower_cur = I(q, 1) % 10000; a.ticket_tower = Math.Max(0, a.ticket_tower - 1); } },
				{ 52, TowerReward },
				{ 53, (p, a, q, r) => Ranks(a, b => b.tower_point, r) },
				{ 54, (p, a, q, r) => Accounts.ForEach(b => b.tower_point = 0) },
				{ 55, TowerStoreBuy },
				{ 56, (p, a, q, r) => FriendEvent(a, 39) },
				{ 57, (p, a, q, r) => FriendEvent(a, 40) },
				{ 58, FriendRecommendList },
				{ 59, FriendSearch },
				{ 60, FriendRequest },
				{ 61, FriendResponse },
				{ 62, FriendDelete },
				{ 63, (p, a, q, r) => { r[1] = a.raid_count; r[2] = a.raid_mission; r[3] = a.raid_progress; } },
				{ 64, RaidResult },
				{ 65, (p, a, q, r) => r[1] = Account.List(Friends(a.friends).Select(b => b.RaidFriendInfo())) },
				{ 66, (p, a, q, r) => a.raid_friend = I(q, 1) },
				{ 67, RaidMissionSet },
				{ 68, (p, a, q, r) => { r[1] = PvpInfo(a); r[2] = PvpState; } },
				{ 69, PvpHeroList },
				{ 70, PvpHeroSelect },
				{ 71, PvpReward },
				{ 72, (p, a, q, r) => Ranks(a, b => b.pvp_point, r) },
				{ 74, DungeonStart },
				{ 75, DungeonReward },
				{ 76, (p, a, q, r) => { a.dungeon_cur = 10001; r[1] = a.dungeon_cur; r[2] = a.dungeon_max; } },
				{ 77, PlayerInfoByName },
				{ 78, MessageSend },
				{ 79, MessageSendAll },
				{ 81, CouponReward },
			};
		}

		/// <summary>Reads the tables and listens at the master and game addresses.</summary>
		public void Start()
		{
			string lists = Path.Combine(m_assets, "Resources", "tablelists"), cdn = Path.Combine(m_assets, "cdn", "table");
			m_heroInfo = new Table(Path.Combine(lists, "heroInfo.csv"), ',');
			m_storeList = new Table(Path.Combine(lists, "storeList.csv"), ',');
			m_itemList = new Table(Path.Combine(lists, "itemList.csv"), ',');
			m_rewardList = new Table(Path.Combine(lists, "rewardList.csv"), ',');
			m_raidList = new Table(Path.Combine(lists, "raidlist.csv"), ',');
			m_achieve = new Table(Path.Combine(cdn, "achieve.txt"), '\t');
			m_pstore = new Table(Path.Combine(cdn, "pakagestore.txt"), '\t');
			m_towerstore = new Table(Path.Combine(cdn, "towerstore.txt"), '\t');
			m_levelup = new Table(Path.Combine(cdn, "levelup.txt"), '\t');
			m_rewardlogin = new Table(Path.Combine(cdn, "rewardlogin.txt"), '\t');
			m_system = new Table(Path.Combine(cdn, "system.txt"), '\t');

			if (m_save != null && File.Exists(m_save))
			{
				Accounts = JsonSerializer.Deserialize<List<Account>>(File.ReadAllText(m_save), s_json);
				m_uid = Accounts.Select(a => a.uid).DefaultIfEmpty().Max();
				m_serial = Accounts.SelectMany(a => a.items.Select(i => i.item_uid).Concat(a.decks.Select(d => d.uid)).Concat(a.mails.Select(m => m.uid))).DefaultIfEmpty().Max();
			}

			PeerHosts.Listen(MasterAddress, this);
			PeerHosts.Listen(GameAddress, this);
		}

		/// <summary>Stops listening; connected clients are disconnected.</summary>
		public void Stop()
		{
			PeerHosts.Close(MasterAddress);
			PeerHosts.Close(GameAddress);
			foreach (PhotonPeer p in m_sessions.Keys)
				p.DisconnectByServer();
			m_sessions.Clear();
		}

		public Account FindAccount(string nickname)
		{
			return Accounts.Find(a => a.nickname == nickname);
		}

		#region IPeerHost
		public void OnConnect(PhotonPeer peer)
		{
			m_sessions[peer] = null;
		}

		public void OnDisconnect(PhotonPeer peer)
		{
			m_sessions.Remove(peer);
		}

		public void OnOperationRequest(PhotonPeer peer, OperationRequest request)
		{
			OperationResponse res = new OperationResponse { OperationCode = request.OperationCode };
			Account a;
			m_sessions.TryGetValue(peer, out a);
			if (request.OperationCode == OperationCode.JoinGame)
			{
				// the master names the game server; the game server puts the player in the room
				if (peer.ServerAddress == MasterAddress)
					res.Parameters[ParameterCode.Address] = GameAddress;
				else
				{
					res.Parameters[ParameterCode.ActorNr] = 1;
					res.Parameters[ParameterCode.RoomName] = request.Parameters[ParameterCode.RoomName];
				}
			}
			else
				Dispatch(peer, a, request.OperationCode, request.Parameters, res.Parameters);
			if (m_save != null)
				File.WriteAllText(m_save, JsonSerializer.Serialize(Accounts, s_json));
			peer.SendOperationResponse(res);
		}
		#endregion

		void Dispatch(PhotonPeer p, Account a, int code, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			r[0] = "ok";
			Op op;
			if (!m_ops.TryGetValue(code, out op))
			{
				Fail(r, "unknown operation " + code);
				return;
			}
			// these work before login (login itself, lookups, the admin tool's requests)
			if (a == null && Array.IndexOf(new[] { 3, 5, 6, 11, 13, 20, 77, 78, 79 }, code) < 0)
			{
				Fail(r, "not logged in");
				return;
			}
			try
			{
				op(p, a, q, r);
			}
			catch (Exception e)
			{
				Fail(r, e.Message);
			}
		}

		#region helpers
		static void Fail(Dictionary<byte, object> r, string reason)
		{
			r[0] = "80002";
			r[1] = reason;
		}

		static int I(Dictionary<byte, object> q, int k)
		{
			return Convert.ToInt32(q[(byte)k]);
		}

		static string S(Dictionary<byte, object> q, int k)
		{
			object v;
			return q.TryGetValue((byte)k, out v) && v != null ? v.ToString() : string.Empty;
		}

		/// <summary>Fields of "count\tx\tx\t..." after the count.</summary>
		static List<string> Entries(string s)
		{
			string[] f = s.Split('\t');
			return f.Skip(1).Take(int.Parse(f[0])).ToList();
		}

		static void Send(PhotonPeer p, byte code, object[] v)
		{
			EventData e = new EventData { Code = code };
			for (int i = 0; i < v.Length; i++)
				e.Parameters[(byte)(i + 1)] = v[i];
			p.SendEvent(e);
		}

		/// <summary>Event to every client logged in as a.</summary>
		void Event(Account a, byte code, params object[] v)
		{
			foreach (KeyValuePair<PhotonPeer, Account> s in m_sessions)
				if (s.Value == a)
					Send(s.Key, code, v);
		}

		void Broadcast(byte code, string text)
		{
			foreach (PhotonPeer p in m_sessions.Keys)
				Send(p, code, new object[] { text });
		}

		/// <summary>Tells a's clients what the server changed.</summary>
		void Changes(Account a, int flags)
		{
			if ((flags & MONEY) != 0)
				Event(a, 33, a.coin, a.cashFree, a.cashPaid, a.soulstone, a.ticket_dungeon, a.ticket_tower, a.ticket_raid, a.ticket_pvp);
			if ((flags & HERO) != 0)
				Event(a, 34, a.HeroList());
			if ((flags & ITEM) != 0)
				Event(a, 35, a.ItemList());
			if ((flags & LEVEL) != 0)
				Event(a, 32, a.level, a.exp);
			if ((flags & STAMINA) != 0)
				Event(a, 31, Now().ToString("yyyy-MM-dd"), a.battleTicket, Account.Time(a.stamina_time));
		}

		Account ByUid(int uid)
		{
			return Accounts.Find(b => b.uid == uid);
		}

		IEnumerable<Account> Friends(List<int> uids)
		{
			return uids.Select(ByUid).Where(b => b != null);
		}

		/// <summary>Event 39 (friends) or 40 (friend requests) with a's list.</summary>
		void FriendEvent(Account a, byte code)
		{
			Event(a, code, Account.List(Friends(code == 39 ? a.friends : a.friend_reqs).Select(b => b.FriendInfo())));
		}

		Account.Hero NewHero(int heroIdx, int star, int level)
		{
			int s = Table.Int(m_heroInfo.Row(heroIdx), 5);
			return new Account.Hero { heroIdx = heroIdx, star = star > 0 ? star : (s > 0 ? s : 1), level_cur = Math.Max(1, level) };
		}

		Account.Item AddItem(Account a, int index, int count, int level)
		{
			Account.Item i = index < 82000 ? a.items.Find(x => x.item_index == index) : null;
			if (i != null)
			{
				i.item_count += count;
				return i;
			}
			// equipment carries its slot type in equipSlot, as the client writes it back and reads it
			i = new Account.Item { item_uid = ++m_serial, item_index = index, item_count = count, level_cur = level, equipSlot = Table.Int(m_itemList.Row(index), 8) };
			a.items.Add(i);
			return i;
		}

		void AddExp(Account a, int add)
		{
			int max = Table.Int(m_system.Row(1006), 2);
			a.exp += add;
			while (a.level < (max > 0 ? max : 99))
			{
				int need = Table.Int(m_levelup.Row(a.level), 1);
				if (need <= 0 || a.exp < need)
					break;
				a.exp -= need;
				a.level++;
			}
		}

		/// <summary>Gives a reward (hero, currency, item) to a; returns what changed.</summary>
		int Grant(Account a, int index, int count, int star, int level)
		{
			if (index <= 0)
				return 0;
			if (index < 10000)
			{
				if (a.FindHero(index) != null)
					return 0;
				a.heroes.Add(NewHero(index, star, level));
				return HERO;
			}
			switch (index)
			{
				case 80000: a.cashFree += count; return MONEY;
				case 80001: a.coin += count; return MONEY;
				case 80003: AddExp(a, count); return LEVEL;
				case 80004:
					a.Stamina_update(Now());
					a.battleTicket += count;
					return STAMINA;
				case 80005: a.skillPoint += count; return 0;
				case 80006: a.soulstone += count; return MONEY;
				case 80007: a.tower_coin += count; return 0;
				case 80008: a.tower_point += count; return 0;
				case 80009: a.ticket_dungeon += count; return MONEY;
				case 80010: a.ticket_tower += count; return MONEY;
				case 80011: a.ticket_raid += count; return MONEY;
				case 80012: a.ticket_pvp += count; return MONEY;
			}
			if (index > 81000 && index < 81018)
				AddItem(a, index, count, 0);
			else if (index >= 82000)
				for (int i = 0; i < count; i++)
					AddItem(a, index, 1, level);
			else
				return 0;
			return ITEM;
		}

		/// <summary>Grants each (index, count) and gives the RewardInfo list "n\tindex@count@0@0\t...".</summary>
		string GrantList(Account a, List<int[]> rewards)
		{
			int flags = 0;
			foreach (int[] v in rewards)
				flags |= Grant(a, v[0], v[1], 0, 0);
			Changes(a, flags);
			return Account.List(rewards.Select(v => v[0] + "@" + v[1] + "@0@0"));
		}

		void Ranks(Account a, Func<Account, int> point, Dictionary<byte, object> r)
		{
			List<Account> list = Accounts.OrderByDescending(point).ToList();
			r[1] = Account.List(list.Take(50).Select((b, i) => b.uid + "@" + b.nickname + "@" + (i + 1) + "@" + point(b)));
			r[2] = list.IndexOf(a) + 1;
		}

		// point, count, win, lose, wins, bonus (none)
		static string PvpInfo(Account a)
		{
			return string.Join("\t", a.pvp_point, a.pvp_count, a.pvp_win, a.pvp_lose, a.pvp_wins, 0) + "\t";
		}

		/// <summary>Mails b (from a; the admin tool when null); b's clients get the new list.</summary>
		void SendMail(Account a, Account b, string text, int index, int count)
		{
			b.mails.Add(new Account.Mail
			{
				uid = ++m_serial, from_uid = a != null ? a.uid : 0, reward_index = index, reward_count = count, regist_time = Account.Time(Now()),
				text = text.Replace('@', ' ').Replace('\t', ' ').Replace('\n', ' '),
			});
			Event(b, 38, b.MailList());
		}
		#endregion

		#region account
		Account NewAccount(string nickname)
		{
			DateTime now = Now();
			Account a = new Account { uid = ++m_uid, nickname = nickname, stamina_time = now, last_login = DateTime.MinValue };
			a.user_id = "HR" + a.uid.ToString("D4") + m_random.Next(10000, 100000);
			for (int i = 1; i <= 4; i++)
				a.heroes.Add(NewHero(i, 0, 1));
			for (int t = 1; t <= 3; t++)
				for (int s = 0; s < 4; s++)
					a.decks.Add(new Account.Deck { uid = ++m_serial, deckType = t, deckSlot = s, heroIdx = t == 1 && s < 3 ? s + 1 : 0 });
			foreach (string[] row in m_achieve.Rows)
				a.achieves.Add(new Account.Achieve { index = Table.Int(row, 0), value_max = Table.Int(row, 2), sRequest_time = Account.Time(now) });
			Accounts.Add(a);
			return a;
		}

		/// <summary>First login of a day: attendance reward, daily counts.</summary>
		void DailyLogin(Account a)
		{
			DateTime now = Now();
			if (a.last_login.Date != now.Date)
			{
				if (a.attendanceMonth != now.Month)
				{
					a.attendanceMonth = now.Month;
					a.attendance = 0;
				}
				// the month's row holds a reward a day up to its last; later days are not counted
				string[] row = m_rewardlogin.Row(now.Month);
				if (row != null && a.attendance < (row.Length - 1) / 2)
				{
					a.login_reward_is = 1;
					a.attendance++;
					a.attendanceDay = now.Day;
					Grant(a, Table.Int(row, 2 * a.attendance - 1), Table.Int(row, 2 * a.attendance), 0, 0);
				}
				a.darkAreaCount = 0;
				a.darkAreaDay = (int)now.DayOfWeek;
			}
			a.last_login = now;
			a.Stamina_update(now);
		}

		void Login(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			string id = S(q, 1), name = S(q, 2).Trim();
			if (id == string.Empty)
			{
				// the nickname goes into '@', '#' and ':' separated strings
				if (name == string.Empty || name.IndexOfAny("@#:\t\n".ToCharArray()) >= 0 || FindAccount(name) != null)
				{
					Fail(r, FindAccount(name) != null ? "nickname in use" : "bad nickname");
					return;
				}
				a = NewAccount(name);
			}
			else
				a = Accounts.Find(b => b.user_id == id);
			if (a == null)
			{
				Fail(r, "no such account");
				return;
			}
			if (a.blocked && Now() < a.block_until)
			{
				r[0] = "80001";
				r[1] = "blocked";
				return;
			}
			DailyLogin(a);
			m_sessions[p] = a;
			r[1] = a.user_id;
			r[2] = a.nickname;
			r[3] = a.uid;
			r[4] = a.Blob();
		}

		void PlayerInfo(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			a = ByUid(I(q, 1));
			if (a == null)
			{
				Fail(r, "no such player");
				return;
			}
			m_sessions[p] = a;
			a.Stamina_update(Now());
			Changes(a, STAMINA);
			r[2] = a.Blob();
			r[3] = Account.Time(Now());
			r[4] = a.login_reward_is;
			a.login_reward_is = 0;
		}

		void PlayerMarketID(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			string id = S(q, 1);
			Account b = Accounts.Find(x => id != string.Empty && x.market_id == id && x != a);
			if (b == null)
			{
				Fail(r, "no such market id");
				return;
			}
			r[1] = b.user_id;
			r[2] = b.nickname;
		}

		void PlayerInfoByName(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			Account b = FindAccount(S(q, 1));
			if (b == null)
			{
				Fail(r, "no such player");
				return;
			}
			r[1] = b.uid.ToString();
			r[2] = b.Blob();
		}

		void PlayerRemove(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			Account b = FindAccount(S(q, 1));
			if (b == null)
			{
				Fail(r, "no such player");
				return;
			}
			Accounts.Remove(b);
			foreach (Account x in Accounts)
			{
				x.friends.Remove(b.uid);
				x.friend_reqs.Remove(b.uid);
			}
			foreach (PhotonPeer peer in m_sessions.Where(s => s.Value == b).Select(s => s.Key).ToList())
				m_sessions[peer] = null;
		}

		void MasterRequest(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			string cmd = S(q, 1), param = S(q, 2);
			Account b = null;
			switch (cmd)
			{
				case "nicknamebyuserid":
				case "useridbynickname":
					b = cmd == "nicknamebyuserid" ? Accounts.Find(x => x.user_id == param) : FindAccount(param);
					if (b == null)
						Fail(r, "no such account");
					else
						r[1] = b.nickname + ":" + b.user_id;
					break;
				case "store_r":
				case "log":
					Log.Add((a != null ? a.nickname : string.Empty) + ":" + cmd + ":" + param);
					break;
				case "system_notice":
					Broadcast(30, param);
					break;
				case "block":
					// "nickname:1:hours:0" blocks, "nickname:2:0:0" unblocks; [1] "0" = done
					string[] f = param.Split(':');
					b = FindAccount(f[0]);
					r[1] = b == null ? "1" : "0";
					if (b != null)
					{
						b.blocked = f[1] == "1";
						int hours = int.Parse(f[2]);
						b.block_until = hours > 0 ? Now().AddHours(hours) : DateTime.MaxValue;
					}
					break;
				case "raid_clear":
					foreach (Account x in Accounts)
						x.raid_count = x.raid_mission = x.raid_progress = 0;
					break;
				default:
					Fail(r, "unknown request " + cmd);
					break;
			}
		}
		#endregion

		#region player info
		void Stamina_add(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			DateTime now = Now();
			a.Stamina_update(now);
			a.battleTicket = Math.Max(0, a.battleTicket + I(q, 1));
			if (a.battleTicket >= 500)
				a.stamina_time = now;
			Changes(a, STAMINA);
		}

		void DarkArea(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			a.darkAreaCount = I(q, 1);
			a.darkAreaDay = (int)Now().DayOfWeek;
			r[1] = a.darkAreaDay;
			r[2] = a.darkAreaCount;
		}

		void SetValue(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			int v = I(q, 2);
			switch (S(q, 1))
			{
				case "selectdeck": a.selectedDeck = v; break;
				case "exp_add": AddExp(a, v); break;
				case "skillPoint": a.skillPoint = v; break;
				case "quest_cur": a.quest_cur = v; break;
				case "iconIdx": a.iconIdx = v; break;
				default: Fail(r, "unknown value " + S(q, 1)); break;
			}
		}
		#endregion

		#region hero, deck, item, mission
		void HeroCreate(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			Account.Hero h = Account.ParseHero(S(q, 1));
			if (a.FindHero(h.heroIdx) != null)
			{
				Fail(r, "hero owned");
				return;
			}
			a.heroes.Add(h);
			r[1] = a.Str(h);
		}

		void HeroUpdate(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			Account.Hero h = Account.ParseHero(S(q, 1));
			a.heroes.RemoveAll(x => x.heroIdx == h.heroIdx);
			a.heroes.Add(h);
		}

		void HeroRemove(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			int idx = I(q, 1);
			if (a.heroes.RemoveAll(x => x.heroIdx == idx) == 0)
				Fail(r, "no such hero");
			foreach (Account.Deck d in a.decks.Where(d => d.heroIdx == idx))
				d.heroIdx = 0;
		}

		void DeckSet(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			Account.Deck d = a.decks.Find(x => x.deckType == I(q, 1) && x.deckSlot == I(q, 2));
			if (d == null)
				Fail(r, "no such deck slot");
			else
				d.heroIdx = I(q, 3);
		}

		/// <summary>Adds an item (a stack of the same consumable grows); the list follows by event.</summary>
		void ItemCreate(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			Account.Item i = Account.ParseItem(S(q, 1));
			r[1] = a.Str(AddItem(a, i.item_index, i.item_count, i.level_cur));
			Changes(a, ITEM);
		}

		void ItemUpdate(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			Account.Item i = Account.ParseItem(S(q, 1));
			int k = a.items.FindIndex(x => x.item_uid == i.item_uid);
			if (k < 0)
				Fail(r, "no such item");
			else
				a.items[k] = i;
		}

		void MissionReward(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			int idx = I(q, 1);
			Account.Mission m = a.missions.Find(x => x.mission_index == idx);
			if (m == null)
				a.missions.Add(m = new Account.Mission { mission_index = idx });
			if (S(q, 2) == "win")
			{
				m.clear_count++;
				m.star_count = Math.Max(m.star_count, I(q, 3));
			}
		}
		#endregion

		#region shop
		/// <summary>Buys a storeList row: charges coin/cash rows their price, gives the row's goods.</summary>
		void ShopBuy(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			string[] row = m_storeList.Row(I(q, 1));
			if (row == null)
			{
				Fail(r, "no such store item");
				return;
			}
			int type = Table.Int(row, 4), min = Table.Int(row, 5), pay = Table.Int(row, 7), price = Table.Int(row, 8);
			int count = m_random.Next(min, Math.Max(min, Table.Int(row, 6)) + 1);
			if ((pay == 1 && a.coin < price) || (pay == 2 && a.cashFree + a.cashPaid < price))
			{
				Fail(r, "not enough money");
				return;
			}
			if (pay == 1)
				a.coin -= price;
			if (pay == 2)
			{
				int paid = Math.Min(price, a.cashPaid);
				a.cashPaid -= paid;
				a.cashFree -= price - paid;
			}
			// StoreItemTypeSequence: Coin, Cash, SkillPoint, BattleTicket, SoulStone, Equipment, Hero, EnchantStone, LuckyStone, Portion
			int[] goods = { 0, 80001, 80000, 80005, 80004, 80006, 0, 0, 81004, 81009, 81001 };
			List<int[]> rewards = new List<int[]>();
			if (type == 6 && m_itemList.Rows.Count > 0)
				for (int i = 0; i < count; i++)
					rewards.Add(new[] { RandomItem(), 1 });
			else if (type == 7)
			{
				string[] hero = m_heroInfo.Rows.FirstOrDefault(h => Table.Int(h, 6) != 0 && a.FindHero(Table.Int(h, 0)) == null);
				if (hero != null)
					rewards.Add(new[] { Table.Int(hero, 0), 1 });
			}
			else if (type > 0 && type < goods.Length && goods[type] != 0)
				rewards.Add(new[] { goods[type], count });
			r[1] = GrantList(a, rewards);
			r[2] = Account.Time(Now());
		}

		/// <summary>An item table row at random, weighted by its store percent (column 4).</summary>
		int RandomItem()
		{
			int roll = m_random.Next(m_itemList.Rows.Sum(row => Table.Int(row, 4)));
			foreach (string[] row in m_itemList.Rows)
				if ((roll -= Table.Int(row, 4)) < 0)
					return Table.Int(row, 0);
			return Table.Int(m_itemList.Rows[0], 0);
		}

		/// <summary>Package store: tid "99999" only asks whether the package may be bought.</summary>
		void PShopBuy(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			int idx = I(q, 1);
			string[] row = m_pstore.Row(idx);
			if (row == null)
			{
				Fail(r, "no such package");
				return;
			}
			int bought, limit = Table.Int(row, 6);
			a.pstore_bought.TryGetValue(idx, out bought);
			if (limit > 0 && bought >= limit)
			{
				r[0] = "80000";
				return;
			}
			if (S(q, 2) == "99999")
				return;
			a.pstore_bought[idx] = bought + 1;
			List<int[]> rewards = new List<int[]>();
			for (int j = 0; j < 10; j++)
				if (Table.Int(row, 7 + 2 * j) != 0)
					rewards.Add(new[] { Table.Int(row, 7 + 2 * j), Table.Int(row, 8 + 2 * j) });
			r[1] = GrantList(a, rewards);
			r[2] = S(q, 2);
		}

		void TowerStoreBuy(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			string[] row = m_towerstore.Row(I(q, 1));
			int price = Table.Int(row, 7);
			if (row == null || a.tower_coin < price)
			{
				Fail(r, row == null ? "no such item" : "not enough tower coin");
				return;
			}
			a.tower_coin -= price;
			r[1] = GrantList(a, new List<int[]> { new[] { Table.Int(row, 5), Table.Int(row, 6) } });
			r[2] = a.tower_coin;
		}

		void CouponReward(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			string code = S(q, 1).Trim();
			int[] v;
			if (!s_coupons.TryGetValue(code, out v) || a.coupons.Contains(code))
			{
				Fail(r, "coupon refused");
				return;
			}
			a.coupons.Add(code);
			GrantList(a, new List<int[]> { v });
		}
		#endregion

		#region mail, achievements
		void MessageReward(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			List<string> done = new List<string>();
			int flags = 0;
			foreach (string uid in Entries(S(q, 1)))
			{
				Account.Mail m = a.mails.Find(x => x.uid.ToString() == uid);
				if (m == null)
					continue;
				flags |= Grant(a, m.reward_index, m.reward_count, 0, 0);
				a.mails.Remove(m);
				done.Add(uid);
			}
			Changes(a, flags);
			r[1] = Account.List(done);
		}

		void MessageSend(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			Account b = FindAccount(S(q, 1));
			if (b == null)
				Fail(r, "no such player");
			else
				SendMail(a, b, S(q, 2), I(q, 3), I(q, 4));
			r[2] = S(q, 1);
		}

		void MessageSendAll(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			foreach (Account b in Accounts)
				SendMail(a, b, S(q, 1), I(q, 2), I(q, 3));
		}

		void AchieveValueAdd(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			Account.Achieve x = a.achieves.Find(v => v.index == I(q, 1));
			if (x == null)
				Fail(r, "no such achievement");
			else if (x.reward_ok == 0)
				x.value_cur = Math.Min(x.value_max, x.value_cur + I(q, 2));
		}

		/// <summary>Rewards each ended achievement of the list ("count\tindex\t...") from achieve.txt.</summary>
		void AchieveReward(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			List<string> done = new List<string>();
			int flags = 0;
			foreach (string idx in Entries(S(q, 1)))
			{
				Account.Achieve x = a.achieves.Find(v => v.index.ToString() == idx);
				if (x == null || x.reward_ok != 0 || x.value_cur < x.value_max)
					continue;
				x.reward_ok = 1;
				x.sRequest_time = Account.Time(Now());
				string[] row = m_achieve.Row(x.index);
				flags |= Grant(a, Table.Int(row, 4), Table.Int(row, 5), Table.Int(row, 6), Table.Int(row, 7));
				done.Add(idx);
			}
			Changes(a, flags);
			r[1] = Account.List(done);
		}
		#endregion

		#region friends
		void FriendRecommendList(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			List<Account> list = Accounts.Where(b => b != a && !a.friends.Contains(b.uid) && !a.friend_reqs.Contains(b.uid) && !b.friend_reqs.Contains(a.uid)).Take(10).ToList();
			r[1] = list.Count;
			for (int i = 0; i < list.Count; i++)
				r[(byte)(2 + i)] = list[i].FriendInfo();
		}

		void FriendSearch(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			Account b = FindAccount(S(q, 1));
			if (b == null || b == a)
				Fail(r, "no such player");
			else
				r[1] = b.FriendInfo();
		}

		void FriendRequest(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			Account b = ByUid(I(q, 1));
			if (b == null || b == a || a.friends.Contains(b.uid))
			{
				Fail(r, "cannot ask");
				return;
			}
			if (!b.friend_reqs.Contains(a.uid))
				b.friend_reqs.Add(a.uid);
			FriendEvent(b, 40);
			r[1] = b.uid;
		}

		/// <summary>[2] 1 accepts the request of [1], anything else refuses it.</summary>
		void FriendResponse(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			int uid = I(q, 1);
			Account b = ByUid(uid);
			a.friend_reqs.Remove(uid);
			if (b != null && I(q, 2) == 1 && !a.friends.Contains(uid))
			{
				a.friends.Add(uid);
				b.friends.Add(a.uid);
				b.friend_reqs.Remove(a.uid);
				FriendEvent(b, 39);
			}
			FriendEvent(a, 39);
			FriendEvent(a, 40);
			r[1] = uid;
		}

		void FriendDelete(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			int uid = I(q, 1);
			Account b = ByUid(uid);
			a.friends.Remove(uid);
			if (b != null)
			{
				b.friends.Remove(a.uid);
				FriendEvent(b, 39);
			}
			FriendEvent(a, 39);
			r[1] = uid;
		}
		#endregion

		#region raid, pvp, tower, dungeon
		void RaidMissionSet(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			if (a.raid_mission != I(q, 1))
			{
				a.raid_mission = I(q, 1);
				a.raid_progress = 0;
			}
		}

		/// <summary>Keeps the raid state; the reward is the first of the boss's rewardList row (else 100 coins).</summary>
		void RaidResult(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			a.raid_count = I(q, 1);
			a.raid_mission = I(q, 2);
			a.raid_progress = I(q, 3);
			a.ticket_raid = Math.Max(0, a.ticket_raid - 1);
			string[] row = m_rewardList.Row(Table.Int(m_raidList.Row(a.raid_mission), 10));
			int[] reward = row != null && Table.Int(row, 1) != 0 ? new[] { Table.Int(row, 1), Table.Int(row, 2) } : new[] { 80001, 100 };
			r[1] = GrantList(a, new List<int[]> { reward });
			r[2] = a.ticket_raid;
		}

		/// <summary>Another account with heroes is the opponent; a pvp ticket is spent.</summary>
		void PvpHeroList(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			List<Account> list = Accounts.Where(b => b != a && b.heroes.Count > 0).ToList();
			if (list.Count == 0)
			{
				Fail(r, "no opponent");
				return;
			}
			a.ticket_pvp = Math.Max(0, a.ticket_pvp - 1);
			r[1] = list[m_random.Next(list.Count)].PvpHeroList();
			r[2] = a.ticket_pvp;
		}

		void PvpHeroSelect(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			Account b = ByUid(I(q, 1));
			if (b == null)
				Fail(r, "no such player");
			else
				r[1] = b.PvpHeroInfo(I(q, 2));
		}

		/// <summary>Win: +10 points, 10 coins; loss: -5 points, 2 coins (the coins go to tower_coin).</summary>
		void PvpReward(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			bool win = I(q, 1) == 1;
			a.pvp_count++;
			if (win)
			{
				a.pvp_win++;
				a.pvp_wins++;
				a.pvp_point += 10;
			}
			else
			{
				a.pvp_lose++;
				a.pvp_wins = 0;
				a.pvp_point = Math.Max(0, a.pvp_point - 5);
			}
			a.tower_coin += win ? 10 : 2;
			r[1] = PvpInfo(a);
			r[2] = a.tower_coin;
			r[3] = a.ticket_pvp;
		}

		void TowerReward(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			a.tower_cur = I(q, 1);
			a.tower_max = Math.Max(a.tower_max, a.tower_cur);
			a.tower_point += I(q, 2);
			a.tower_coin += I(q, 3);
			r[3] = a.ticket_tower;
		}

		void DungeonStart(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			a.dungeon_cur = I(q, 1);
			a.ticket_dungeon = Math.Max(0, a.ticket_dungeon - 1);
		}

		/// <summary>The stage played is cleared: the next one becomes current, up to the last (system 1050).</summary>
		void DungeonReward(PhotonPeer p, Account a, Dictionary<byte, object> q, Dictionary<byte, object> r)
		{
			if (a.dungeon_cur < Table.Int(m_system.Row(1050), 2))
				a.dungeon_cur++;
			a.dungeon_max = Math.Max(a.dungeon_max, a.dungeon_cur);
			r[1] = a.dungeon_cur;
			r[2] = a.dungeon_max;
			r[3] = a.ticket_dungeon;
		}
		#endregion
	}
}
