// Stand-in for the game server: the data tables its replies read (tablelists CSV, cdn/table TAB).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace GameServer
{
	/// <summary>
	/// Rows of a data file: caption row skipped, rows keyed by column 0, quoted cells allowed.
	/// A missing file is an empty table.
	/// </summary>
	public class Table
	{
		public List<string[]> Rows = new List<string[]>();
		readonly Dictionary<string, string[]> m_rows = new Dictionary<string, string[]>();

		public Table(string path, char sep)
		{
			if (!File.Exists(path))
				return;
			string text = File.ReadAllText(path);
			List<string> cells = new List<string>();
			StringBuilder cell = new StringBuilder();
			bool quoted = false, caption = true;
			for (int i = 0; i <= text.Length; i++)
			{
				char c = i < text.Length ? text[i] : '\n';
				if (quoted)
				{
					if (c != '"') cell.Append(c);
					else if (i + 1 < text.Length && text[i + 1] == '"') { cell.Append('"'); i++; }
					else quoted = false;
				}
				else if (c == '"' && cell.Length == 0) quoted = true;
				else if (c == sep) { cells.Add(cell.ToString()); cell.Clear(); }
				else if (c == '\n')
				{
					cells.Add(cell.ToString());
					cell.Clear();
					if (!caption && cells[0].Trim() != string.Empty)
					{
						string[] row = cells.ToArray();
						Rows.Add(row);
						m_rows.TryAdd(row[0].Trim(), row);
					}
					caption = false;
					cells.Clear();
				}
				else if (c != '\r') cell.Append(c);
			}
		}

		public string[] Row(int key)
		{
			string[] row;
			return m_rows.TryGetValue(key.ToString(), out row) ? row : null;
		}

		/// <summary>Column col of row as an int; 0 when missing.</summary>
		public static int Int(string[] row, int col)
		{
			double v;
			if (row == null || col >= row.Length || !double.TryParse(row[col].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out v))
				return 0;
			return (int)v;
		}
	}
}
