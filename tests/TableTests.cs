using System.Linq;
using UnityEngine;
using Xunit;

// The table readers the start rests on: CGameTable.LineSplit (text, achieve) and CSVReader (GameData's tables).
public class TableTests
{
	[Fact]
	public void LineSplitKeepsQuotedCellsAndDropsLineBreaks()
	{
		GameHost.Start(scene: null);
		CGameTable table = new GameObject("table", typeof(CGameTable)).GetComponent<CGameTable>();

		string text = "id\tname\r\n1\t\"a\tb\"\r\n\r\n2\t\"say \"\"hi\"\"\"x\r\n3\t\"two\nlines\"\r\n";
		var rows = table.LineSplit(text).Where(r => r != "").ToList();

		Assert.Equal(new[] { "id\tname", "1\ta\tb", "2\tsay \"hi\"x", "3\ttwo\nlines" }, rows);
	}

	[Fact]
	public void CsvRowsAreKeyedByTheirFirstColumnAndKeepQuotedCommas()
	{
		var dic = new CSVReader().loadCSVListToDic("idx,name,desc\r\n1,Aria,\"brave, \"\"bold\"\"\"\r\n\r\n2,Brin,plain\n");

		Assert.Equal(new[] { "1", "2" }, dic.Keys);
		Assert.Equal(new[] { "1", "Aria", "brave, \"bold\"" }, dic["1"]);
		Assert.Equal(new[] { "2", "Brin", "plain" }, dic["2"]);
	}
}
