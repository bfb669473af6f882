using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Reads comma separated tables: a cell holding a comma, quote or line break is quoted, with ""
/// for a quote. Lines end in LF or CRLF; blank lines are skipped.
/// </summary>
public class CSVReader
{
    /// <summary>
    /// Skips the caption row. Each row's list holds every cell, column 0 included; the key is
    /// column 0 unless getKey gives one. A repeated key keeps the last row.
    /// </summary>
    public Dictionary<string, List<string>> loadCSVListToDic(string text, Func<List<string>, string> getKey = null)
    {
        Dictionary<string, List<string>> dic = new Dictionary<string, List<string>>();

        List<List<string>> rows = SplitCsvRows(text);
        for (int i = 1; i < rows.Count; i++)
        {
            string key = (getKey != null) ? getKey(rows[i]) : rows[i][0];
            dic[key] = rows[i];
        }
        return dic;
    }

    /// <summary>
    /// Every row, caption included, as grid[column, row]; cells past a short row's end are null.
    /// </summary>
    public static string[,] SplitCsvGrid(string csv)
    {
        List<List<string>> rows = SplitCsvRows(csv);

        int width = 0;
        foreach (List<string> row in rows)
            width = Math.Max(width, row.Count);

        string[,] grid = new string[width, rows.Count];
        for (int y = 0; y < rows.Count; y++)
        {
            for (int x = 0; x < rows[y].Count; x++)
                grid[x, y] = rows[y][x];
        }
        return grid;
    }

    static List<List<string>> SplitCsvRows(string text)
    {
        List<List<string>> rows = new List<List<string>>();
        List<string> row = new List<string>();
        StringBuilder cell = new StringBuilder();
        bool quoted = false;
        bool blank = true;      // 아무것도 없는 줄

        for (int i = 0; i <= text.Length; i++)
        {
            char c = (i < text.Length) ? text[i] : '\n';

            if (quoted && i < text.Length)
            {
                if (c != '"') { cell.Append(c); }
                else if (i + 1 < text.Length && text[i + 1] == '"') { cell.Append('"'); i++; }
                else { quoted = false; }
                continue;
            }

            if (c == '"') { quoted = true; blank = false; }
            else if (c == ',') { row.Add(cell.ToString()); cell.Length = 0; blank = false; }
            else if (c == '\r') { }
            else if (c == '\n')
            {
                if (!blank || cell.Length > 0)
                {
                    row.Add(cell.ToString());
                    rows.Add(row);
                }
                row = new List<string>();
                cell.Length = 0;
                blank = true;
            }
            else { cell.Append(c); }
        }
        return rows;
    }
}
