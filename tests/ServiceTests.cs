using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ServiceTests
{
	// Issue 8: the tables as the start loads them (InitTableData in Logo.GameStart, initGameData in GameStart2).
	[Fact]
	public void TheStartLoadsEveryTableAndEachKindOfLookupGivesTheFileValue()
	{
		GameHost.NewPlayer("t1Data");
		GameData data = GlobalSingleton<GameData>.instance;
		CGameTable table = CGameTable.Instance;
		// playerExpDic and missionStory are never loaded by the game; sound, fx, rewardstore and itemsend not by InitTableData
		foreach (FieldInfo f in typeof(GameData).GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
			.Where(f => f.FieldType.Name.StartsWith("Dictionary") && f.Name != "playerExpDic" && f.Name != "missionStory"))
			Assert.True(f.GetValue(data) != null, f.Name);
		foreach (FieldInfo f in typeof(CGameTable).GetFields().Where(f => f.Name.StartsWith("kInfo_")
			&& !new[] { "kInfo_sound", "kInfo_fx", "kInfo_rewardstore", "kInfo_itemsend" }.Contains(f.Name)))
			Assert.True(f.GetValue(table) != null, f.Name);

		Assert.Equal("OK", table.Get_text(1004));
		Assert.Equal(1.2f, table.Get_system_value(1001));
		Assert.Equal("Brin", data.getDataDicData(DicSequenceType.HeroInfoSequence_dic, "2", 1));
		Assert.Equal("60", data.getDataDoubleDicLine(DoubleDicSequenceType.HeroDataSequence_dic, "1", "2")[(int)HeroDataSequence.exp]);
	}

	// Issue 5: CSVReader as GameData.loadcsvList calls it.
	[Fact]
	public void CsvRowsAreKeyedByTheirFirstColumnAndKeepQuotedCommas()
	{
		var dic = new CSVReader().loadCSVListToDic("idx,name,desc\r\n1,Aria,\"brave, \"\"bold\"\"\"\r\n\r\n2,Brin,plain\n");

		Assert.Equal(new[] { "1", "2" }, dic.Keys);
		Assert.Equal(new[] { "1", "Aria", "brave, \"bold\"" }, dic["1"]);
		Assert.Equal(new[] { "2", "Brin", "plain" }, dic["2"]);
	}

	// Issue 6: a mailbox list shows one row per mail, calls back with the tapped row's mail and reuses its rows.
	[Fact]
	public void MessageListShowsOneRowPerMailAndCallsBackWithTheTappedOne()
	{
		GameHost.NewPlayer("t1Mail");
		MyServer.Instance.Rq_MessageSend("t1Mail", "t1 first", 80001, 100, null);
		MyServer.Instance.Rq_MessageSend("t1Mail", "t1 second", 80001, 200, null);
		var mails = CGame.Instance.GetPlayer().MessageList;
		Assert.True(GameHost.RunUntil(() => mails.Count == 2));

		MessageScrollList list = new GameObject("list", typeof(MessageScrollList)).GetComponent<MessageScrollList>();
		long uid = 0;
		string order = null;
		list.Setup((u, o) => { uid = u; order = o; }, "");
		EngineHost.Frame();
		Transform rows = list.contentPanel;
		Assert.Equal(new[] { "t1 first", "t1 second" }, Enumerable.Range(0, rows.childCount).Select(i => rows.GetChild(i).GetComponent<MessageScrollElement>().desc_text.text));

		rows.GetChild(1).GetComponent<MessageScrollElement>().get_button.onClick.Invoke();
		Assert.Equal(mails[1].uid, uid);
		Assert.Equal("get", order);
		list.Setup(null, "");
		Assert.Equal(2, rows.childCount);
	}
}
