/*
 * Parses the tutorial CSV table into Tutorial.Data entries. Each row's first cell is a keyword:
 * createdata and sub push a new entry onto a stack, and enddata and endsub pop it. The keywords l,
 * r, lt and rt add dialog steps to the entry on top. Most of the other keywords change the step
 * created last.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class TutorialLoader
{
	/// <summary>
	/// Reads one row of a grid indexed [column, row]. Past the last column, Next returns an empty
	/// string.
	/// </summary>
	public class CSVLineReader
	{
		private int col;

		private int line;

		private string[,] grid;

		public CSVLineReader(string[,] grid)
		{
			this.grid = grid;
		}

		public void SetLine(int line)
		{
			this.line = line;
			this.col = 0;
		}

		public string Next()
		{
			if (this.col >= this.grid.GetLength(0))
			{
				return string.Empty;
			}
			return this.grid[this.col++, this.line];
		}
    }

	/// <summary>
	/// Turns literal backslash-n pairs from the table into newlines.
	/// </summary>
	private static Tutorial.Step dlgL(string msg, string btn = null, GuideGirlState state = GuideGirlState.none)
	{
		msg = msg.Replace("\\n", "\n");
		return new Tutorial.Step
		{
			msg = msg,
			btn = btn,
			state = state,
			left = true
		};
	}

	private static Tutorial.Step dlgR(string msg, string btn = null, GuideGirlState state = GuideGirlState.none)
	{
		msg = msg.Replace("\\n", "\n");
		return new Tutorial.Step
		{
			msg = msg,
			btn = btn,
			state = state,
			left = false
		};
	}

	/// <summary>
	/// Registers a sub entry holding the given steps and returns a step that makes DoPlay run it.
	/// </summary>
	private static Tutorial.Step subdata(string subname, params Tutorial.Step[] steps)
	{
		Tutorial.createData(subname, null, null, true, null, steps);
		return new Tutorial.Step
		{
			subdata = subname
		};
	}

	public static void load()
	{
		GameData.getAllTexts("tablelists/tutorialdatas", delegate (string txt)
		{
			doLoad(txt);
		});
	}

	private static void doLoad(string csv)
	{
		string[,] grid = CSVReader.SplitCsvGrid(csv);
		int lenC = grid.GetLength(1);
		var reader = new CSVLineReader(grid);
		List<Tutorial.Data> datas = new List<Tutorial.Data>();
		Tutorial.Step tstep = null;
		for (int i = 0; i < lenC; i++)
		{
			reader.SetLine(i);
			var key = reader.Next();
			// Empty or unknown keywords fall through every branch and are ignored.
			if (key == null)
				continue;
            
			key = key.ToLower();
			if (key == "createdata")
			{
                string name = reader.Next();
                string scene = reader.Next();
                string pretutorial = reader.Next(); 
                // A duplicate name returns an unregistered Data that still gets the following
                // steps.
                var data = Tutorial.createData(name, scene, pretutorial, null);
				string aut = reader.Next();
				if (!String.IsNullOrEmpty(aut))
				{
					// Convert.ToBoolean accepts true or false in any letter case and throws on
					// other text.
					data.autoplay = System.Convert.ToBoolean(aut);
				}
				datas.Add(data);
				continue;
			}
			if (key == "enddata")
			{
				datas.RemoveAt(datas.Count - 1);
				continue;
			}
			if (key == "sub")
			{
				string name = reader.Next();
				// The sub entry is registered globally and linked from the current top entry
				// through a subdata step. It then becomes the top so the following rows fill it.
				var data = Tutorial.createData(name, null, null, true, null);
				tstep = new Tutorial.Step
				{
					subdata = name,
				};

				var data3 = datas[datas.Count - 1];
				data3.steps.Add(tstep);
				datas.Add(data);
				continue;
			}
			if (key == "endsub")
			{
				datas.RemoveAt(datas.Count - 1);
				continue;
			}
			if (key == "l")
			{
				tstep = dlgL(reader.Next());
				var data = datas[datas.Count - 1];
				data.steps.Add(tstep);
				continue;
			}
			if (key == "r")
			{
				tstep = dlgR(reader.Next());
				var data = datas[datas.Count - 1];
				data.steps.Add(tstep);
				continue;
			}
			if (key == "lt")
			{
				tstep = dlgL(reader.Next());
				tstep.setfullscreen(false);
				// These steps are not fullscreen and end 3 s after their text, unless a later btn
				// row sets a button, which makes StartStep use 0.
				tstep.autoskip = 3f;
				var data = datas[datas.Count - 1];
				data.steps.Add(tstep);
				continue;
			}
			if (key == "rt")
			{
				tstep = dlgR(reader.Next());
				tstep.setfullscreen(false);
				tstep.autoskip = 3f;
				var data = datas[datas.Count - 1];
				data.steps.Add(tstep);
				continue;
			}
			// Modifier rows act on tstep, the step created last by l, r, lt, rt or sub, so they
			// must come after it.
			if (key == "waitfor")
			{
				tstep.setwaitfor(reader.Next());
				continue;
			}
			if (key == "waitscene")
			{
				tstep.setwaitscene(reader.Next());
				continue;
			}
			if (key == "btn")
			{
				tstep.setbtn(reader.Next());
				continue;
			}
			if (key == "btnr")
			{
				tstep.setbtn(reader.Next(), true);
				continue;
			}
			if (key == "indicate")
			{
				tstep.setindicate(reader.Next());
				continue;
			}
			if (key == "indicater")
			{
				tstep.setindicate(reader.Next(), true);
				continue;
			}
			if (key == "state")
			{
				// The state name is parsed ignoring case.
				GuideGirlState gg = (GuideGirlState)Enum.Parse(typeof(GuideGirlState), reader.Next(), true);
				tstep.setstate(gg);
				continue;
			}
			if (key == "clear")
			{
				tstep.setcleared();
				continue;
			}
			if (key == "hide")
			{
				tstep.sethide();
			}
		}
	}
}
