/*
 * Feeds CGameTable.LineSplit a small tab-separated text and checks that quotes group a cell,
 * doubled quotes become one, CRLF ends a row and quoted line breaks stay.
 */
using System.Linq;
using Xunit;

// The table reader the start rests on: CGameTable.LineSplit (text, achieve).
public class TableTests
{
	[Fact]
	public void LineSplitKeepsQuotedCellsAndDropsLineBreaks()
	{
		GameHost.Start();
		CGameTable table = GameHost.Find<CGameTable>();

		string text = "id\tname\r\n1\t\"a\tb\"\r\n\r\n2\t\"say \"\"hi\"\"\"x\r\n3\t\"two\nlines\"\r\n";
		var rows = table.LineSplit(text).Where(r => r != "").ToList();

		Assert.Equal(new[] { "id\tname", "1\ta\tb", "2\tsay \"hi\"x", "3\ttwo\nlines" }, rows);
		// A last row without a line break after it is still returned.
		Assert.Equal("4\tlast", table.LineSplit("id\n4\tlast").Last());
	}
}
