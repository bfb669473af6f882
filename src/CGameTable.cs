/*
 * Loads tab-separated game data tables from text resources into arrays of row objects held by one
 * scene component, and offers lookups on them; a second class keeps small key-value text files on
 * disk. InitTableData runs a fixed list of loaders. Each loader fetches its resource through
 * ResourceManager.loadText, drops the header row, splits rows on tabs and stores the result in a
 * field that also acts as a loaded flag, so a second call returns at once. The text and achieve
 * tables go through LineSplit, which honours quoted cells; the others split on raw newlines. The
 * Get_TableInfo_ getters scan their array in order, skip null slots and return the first match or
 * null.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System;
using System.Linq;



/// <summary>
/// Scene component that owns every loaded table. Each kInfo_ array is null until its loader runs,
/// and a non-null array is what makes that loader skip on later calls.
/// </summary>
public class CGameTable : MonoBehaviour 
{
    // 시스템
    public TableInfo_system[] kInfo_system = null;
	public TableInfo_text[]   kInfo_text = null;
	public TableInfo_sound[]  kInfo_sound = null;
	public TableInfo_fx[]     kInfo_fx = null;
	public TableInfo_achieve[] kInfo_achieve = null;
	public TableInfo_levelup[] kInfo_levelup = null;
	public TableInfo_rewardstore[] kInfo_rewardstore = null;
	public TableInfo_rewardlogin[] kInfo_rewardlogin = null;
	public TableInfo_quest[] kInfo_quest = null;
	public TableInfo_guidetip[] kInfo_guidetip = null;
	public TableInfo_pstore[]   kInfo_pstore = null;
	public TableInfo_cast [] kInfo_cast = null;
	public TableInfo_towerstore [] kInfo_towerstore = null;
	public TableInfo_itemsend[] kInfo_itemsend = null;

	/// <summary>
	/// Filled on first access by searching the scene. If no CGameTable exists it stays null, and
	/// the search repeats on every access until one is found.
	/// </summary>
	private static CGameTable s_Instance = null;
	public static CGameTable Instance 
	{
		get 
		{
			if(s_Instance == null) {
				s_Instance = FindObjectOfType(typeof(CGameTable)) as CGameTable;
			}
			
			return s_Instance;
		}
	}
	// Use this for initialization
	void Start () 
	{


	}
	/// <summary>
	/// Loads system and text first, then the remaining tables in the listed order. Each loader
	/// returns early once its array is set, so calling this again reloads nothing. Sound, fx,
	/// rewardstore and itemsend are not in this list, so their arrays stay null until their own
	/// loader runs.
	/// </summary>
	public void InitTableData()
	{
		print("InitTableData");

		Load_TableInfo_system();
		Load_TableInfo_text();

		Load_TableInfo_achieve();
		Load_TableInfo_levelup();
		Load_TableInfo_cast();
		Load_TableInfo_rewardlogin();
		Load_TableInfo_quest();
		Load_TableInfo_guidetip ();

		Load_TableInfo_pstore();
		Load_TableInfo_towerstore ();
	}
	/// <summary>
	/// Every loader fetches its resource through this one call and reads .text from the result
	/// directly.
	/// </summary>
	private TextAsset LoadTextAsset(string _txtFile)
	{
		TextAsset text = ResourceManager.loadText(_txtFile);
		return text;
	}



	/// <summary>
	/// Reads csvtest.txt relative to the process working directory with the euc-kr encoding. It
	/// then walks the rows and their tab-separated cells, skipping the header row.
	/// </summary>
	public void ReadCSV()
	{
		StreamReader re = new StreamReader("csvtest.txt",Encoding.GetEncoding("euc-kr") ); 
		List<string> list = LineSplit(re.ReadToEnd());
		re.Close();
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] == null)
				continue;
			// 제일 위에 캡션은 제외 한다.
			if (i == 0)
				continue;
			
			string[] split = list[i].Split(char.Parse("\t"));
			for (int j = 0; j < split.Length; j++)
			{  
				if (split[j] == string.Empty)
					continue;
			}
		}
	}
	// 라인 스플릿
	public List<string> LineSplit(string text)
	{

		// Splits text into rows and honours double-quoted cells: inside quotes, newlines and
		// carriage returns stay as cell text, and a doubled quote becomes one literal quote. The
		// enclosing quote characters are not copied into the row.
		char[] chars = text.ToCharArray();
		List<string> list = new List<string>();


		int curIndex = 0;


		// True between an opening quote and its closing quote. While it is set, '\n' and '\r' are
		// stored as text instead of ending or being dropped from the row.
		bool isOpen = false;
		StringBuilder sb = new StringBuilder(string.Empty);
		for (int i = 0; i < text.Length; i++)
		{
			char tempChar = chars[i];

			#region  칸 안에 에서 "" 따음표 처리 부분
			// Trace: the input "a""b" followed by a tab yields a"b and then the tab. The first
			// quote opens the cell, and its next character 'a' is taken in the same step. The
			// doubled quote appends one quote. The last quote closes the cell, and the tab after
			// it is taken in its place. A closing quote followed by a newline ends the row in that
			// same step.
			if (tempChar == '\"')
			{
				char nextChar = chars[i + 1];
				// For two quotes in a row, the second is skipped and tempChar stays a quote, so
				// one quote is appended. This check comes before the open/close test.
				if (nextChar == '\"')
				{
					i++;
				}
				else if (!isOpen)// 이전 문자가 ,"21"충전"" 때문에 isOpen 조건을 세운다.
				{
					isOpen = true;
					tempChar = nextChar;
					i++;
				}
				else
				{
					isOpen = false;
					tempChar = nextChar;
					i++;
				}
			}
			#endregion

			//라인별로 스트리터에 넣을때..!
			if (tempChar == '\n' && !isOpen)
			{
				// A newline right after another newline adds no row, so bare blank lines are
				// dropped. With \r\n endings the character before the second \n is \r, so such a
				// blank line still adds an empty string.
				char beforeChar = chars[i - 1];
				if (beforeChar != '\n')
				{
					list.Add(sb.ToString());
					// Empties the builder so the next row starts clean.
					sb.Remove(0, sb.Length);
					curIndex++;
				}
			}
			else if (tempChar == '\r' && !isOpen)
			{
				// Carriage returns outside quotes are dropped, so \r\n and \n endings give the
				// same row text.
				continue;
			}
			else/// 문자 저장
			{
				sb.Append( tempChar);
			}
		}
		// Text after the final newline is added as the last row.
		if (sb.Length > 0)
			list.Add(sb.ToString());
		return list;
	}

    // system
    public float Get_system_value(int _index)
    {
        // Returns 0f for an id with no row, so a caller cannot tell a missing id from a stored
        // zero.
        TableInfo_system temp = Get_TableInfo_system(_index);
        if (temp == null)
            return 0f;
        return temp.fValue;
    }
    /// <summary>
    /// Linear scan of the array. If an id appears twice, the row that comes first in the file is
    /// returned; the other getters below behave the same way.
    /// </summary>
    public TableInfo_system Get_TableInfo_system(int _index)
    {
        foreach (TableInfo_system sf in kInfo_system)
        {
            if (sf != null && sf.iID == _index)
            {
                return sf;
            }
        }
        return null;
    }
    /// <summary>
    /// Every loader follows this shape. Row i of the file lands in array[i - 1], the header is
    /// skipped, and a row whose first cell is empty is skipped, leaving a null slot. The array has
    /// one slot per line, header included. Example: a header, three rows and a final newline split
    /// into five strings. Slots 0 to 2 hold rows, slot 3 stays null because the empty last string
    /// is skipped, and slot 4 is never written. A cell rejected by int.Parse or float.Parse throws,
    /// and the field stays null.
    /// </summary>
    private void Load_TableInfo_system()
    {
        if (kInfo_system != null)
            return;
        #region 테이블 정보를 로드한후
        string table = "system";
        TextAsset text = LoadTextAsset(table);
        // Splits on '\n' only, so a '\r' from \r\n endings remains at the end of each line's last
        // cell. int.Parse and float.Parse accept it as trailing white space.
        string[] textbyline = text.text.Split('\n'); // 00라인 부터 읽는다.
        TableInfo_system[] array = new TableInfo_system[textbyline.Length];
        for (int i = 0; i < textbyline.Length; i++)
        {
            if (textbyline[i] == null)
                continue;

            // 제일 위에 캡션은 제외 한다.
            if (i == 0)
                continue;
            string[] split = textbyline[i].Split(char.Parse("\t"));
            if (split[0] == string.Empty)
                continue;
            array[i - 1] = new TableInfo_system();
            array[i - 1].iID = int.Parse(split[0]);
            // Column 1 is not read; the value comes from column 2. It is parsed with the invariant
            // culture, so "0.5" reads as one half whatever the device locale is.
            array[i - 1].fValue = float.Parse(split[2], System.Globalization.CultureInfo.InvariantCulture);
        }
        #endregion
        kInfo_system = array;
    }

	// text
	public string Get_text(int _index)
	{
		// Returns an empty string when the table is not loaded or the id is not found.
		if (kInfo_text == null)
			return string.Empty;
		TableInfo_text temp = null;
		foreach (TableInfo_text f in kInfo_text)
		{
			if (f != null && f.iID == _index)
			{
				temp = f;
				break;
			}
		}
		if (temp == null)
			return string.Empty;
		
		// English is the default, and only the language string "Korean" switches to the Korean
		// column. The Japanese column is loaded but never returned here.
		string slang = temp.English;
		switch (CGame.Instance.sLanguage) 
		{
		case "Korean" :		slang = temp.Korean;		break;
		}
		return slang;
	}
	/// <summary>
	/// Returns the whole row, with every language, or null when no row has that id.
	/// </summary>
	public TableInfo_text TableInfo_text(int _index)
	{
		foreach(TableInfo_text f in kInfo_text)
		{
			if (f != null && f.iID == _index)
			{
				return f;
			}
		}
		return null;
	}
	public void Load_TableInfo_text()
	{
		if (kInfo_text != null)
			return;
		#region 테이블 정보를 로드한후
		string table = "text";
		// Unlike most tables, rows come from LineSplit, so a quoted cell may hold line breaks.
		// Tabs are still split below, quoted or not.
		TextAsset text = LoadTextAsset(table);

		// 라인 스플릿
		List<string> textbyline = LineSplit(text.text);

		TableInfo_text[] array = new TableInfo_text[textbyline.Count];
		for (int i = 0; i < textbyline.Count; i++)
		{
			if (textbyline[i] == null)
				continue;
			
			// 제일 위에 캡션은 제외 한다.
			if (i == 0)
				continue;
			
			string[] split = textbyline[i].Split(char.Parse("\t"));
			if (split[0] == string.Empty)
				continue;
			
			array[i - 1] = new TableInfo_text();
			array[i - 1].iID = int.Parse(split[0]);
			// Columns 1 to 3 hold Korean, English and Japanese. Chinese is not assigned and stays
			// null.
			array[i - 1].Korean = split[1];
			array[i - 1].English = split[2];
			array[i - 1].Japanese = split[3];

		}
		#endregion
		kInfo_text = array;
	}

	// sound

	public TableInfo_sound Get_TableInfo_sound(int _index)
	{
		foreach(TableInfo_sound f in kInfo_sound)
		{
			if (f != null && f.iID == _index)
			{
				return f;
			}
		}
		return null;
	}
	private void Load_TableInfo_sound()
	{
		if (kInfo_sound != null)
			return;
		#region 테이블 정보를 로드한후
		string table = "sound";
		TextAsset text = LoadTextAsset(table);
		string[] textbyline = text.text.Split('\n'); // 00라인 부터 읽는다.
		TableInfo_sound[] array = new TableInfo_sound[textbyline.Length];
		for (int i = 0; i < textbyline.Length; i++)
		{
			if (textbyline[i] == null)
				continue;
			
			// 제일 위에 캡션은 제외 한다.
			if (i == 0)
				continue;
			
			string[] split = textbyline[i].Split(char.Parse("\t"));
			if (split[0] == string.Empty)
				continue;
			array[i - 1] = new TableInfo_sound();
			array[i - 1].iID = int.Parse(split[0]);
			// Column 1 is skipped, so sDesc stays null. The parsed iVolume replaces the class
			// default of 100.
			array[i - 1].sResource = split[2];
			array[i - 1].iType = int.Parse(split[3]);
			array[i - 1].iVolume = int.Parse(split[4]);
			array[i - 1].iLoop = int.Parse(split[5]);
		}
		#endregion
		kInfo_sound = array;
	}
	

	// fx
	public TableInfo_fx Get_TableInfo_fx(int _index)
	{
		foreach(TableInfo_fx f in kInfo_fx)
		{
			if (f != null && f.iID == _index)
			{
				return f;
			}
		}
		return null;
	}
	private void Load_TableInfo_fx()
	{
		if (kInfo_fx != null)
			return;
		#region 테이블 정보를 로드한후
		// Unlike the other tables, this resource name carries a table/ folder prefix.
		string table = "table/fx";
		TextAsset text = LoadTextAsset(table);
		string[] textbyline = text.text.Split('\n'); // 00라인 부터 읽는다.
		TableInfo_fx[] array = new TableInfo_fx[textbyline.Length];
		for (int i = 0; i < textbyline.Length; i++)
		{
			if (textbyline[i] == null)
				continue;
			
			// 제일 위에 캡션은 제외 한다.
			if (i == 0)
				continue;
			string[] split = textbyline[i].Split(char.Parse("\t"));
			if (split[0] == string.Empty)
				continue;
			array[i - 1] = new TableInfo_fx();
			array[i - 1].iID = int.Parse(split[0]);
			array[i - 1].sDesc = split[1];
			array[i - 1].sResource = split[2];
			array[i - 1].iLoop = int.Parse(split[3]);
		}
		#endregion
		kInfo_fx = array;
	}

	// 업적
	public TableInfo_achieve Get_TableInfo_achieve(int _index)
	{
		foreach(TableInfo_achieve f in kInfo_achieve)
		{
			if (f != null && f.index == _index)
			{
				return f;
			}
		}
		return null;
	}		
	void Load_TableInfo_achieve()
	{
		if (kInfo_achieve != null)
			return;
		#region 테이블 정보를 로드한후
		string table = "achieve";
		TextAsset text = LoadTextAsset(table);

		// 라인 스플릿
		List<string> textbyline = LineSplit(text.text);
		
		// Also built from LineSplit rows. A row needs at least 11 tab-separated cells, or the
		// column reads below throw IndexOutOfRangeException.
		TableInfo_achieve[] array = new TableInfo_achieve[textbyline.Count];
		for (int i = 0; i < textbyline.Count; i++)
		{
			if (textbyline[i] == null)
				continue;
			
			// 제일 위에 캡션은 제외 한다.
			if (i == 0)
				continue;
			string[] split = textbyline[i].Split(char.Parse("\t"));
			if (split[0] == string.Empty)
				continue;
			array[i - 1] = new TableInfo_achieve();
			array[i - 1].index = int.Parse(split[0]);
			// sDesc is parsed as a number, not kept as text.
			array[i - 1].sDesc = int.Parse(split[1]);
			array[i - 1].value_need = int.Parse(split[2]);
			array[i - 1].reward_desc = split[3];
			array[i - 1].reward_index = int.Parse(split[4]);
			array[i - 1].reward_count = int.Parse(split[5]);
			array[i - 1].reward_star = int.Parse(split[6]);
			array[i - 1].reward_level = int.Parse(split[7]);
			// Drops the first character of the cell and keeps the rest as text, so a cell of
			// length n yields n - 1 characters. An empty cell throws ArgumentOutOfRangeException.
			array[i - 1].request_time = split[8].ToString().Substring(1); // 스트링값으로해서 빼준다
			array[i - 1].req_open = int.Parse(split[9]);
			array[i - 1].reset = int.Parse(split[10]);
		}
		#endregion
		kInfo_achieve = array;
	}




	// 로그인보상
	public TableInfo_rewardlogin Get_TableInfo_rewardlogin(int _index)
	{
		foreach(TableInfo_rewardlogin f in kInfo_rewardlogin)
		{
			if (f != null && f.index == _index)
			{
				return f;
			}
		}
		return null;
	}	
	void Load_TableInfo_rewardlogin()
	{
		
		if (kInfo_rewardlogin != null)
			return;
		#region 테이블 정보를 로드한후
		string table = "rewardlogin";
		TextAsset text = LoadTextAsset(table);
		string[] textbyline = text.text.Split('\n'); // 00라인 부터 읽는다.
		TableInfo_rewardlogin[] array = new TableInfo_rewardlogin[textbyline.Length];
		for (int i = 0; i < textbyline.Length; i++)
		{
			if (textbyline[i] == null)
				continue;
			
			// 제일 위에 캡션은 제외 한다.
			if (i == 0)
				continue;
			
			string[] split = textbyline[i].Split(char.Parse("\t"));
			if (split[0] == string.Empty)
				continue;
			
			array[i - 1] = new TableInfo_rewardlogin();
			array[i - 1].index = int.Parse(split[0]);
			
			// Reads 28 index/count pairs from columns 1 to 56. Pair j uses columns 1 + 2j and 2 +
			// 2j, so j = 0 reads columns 1 and 2, and j = 27 reads columns 55 and 56. The loop
			// count matches the 28-slot arrays in TableInfo_rewardlogin.
			for (int j = 0; j < 28; j++)
			{
				array[i - 1].reward_index[j] = int.Parse(split[1 + (j * 2)]);
				array[i - 1].reward_count[j] = int.Parse(split[1 + (j * 2) + 1]);
			}
		}
		#endregion
		kInfo_rewardlogin = array;
	}
	// 팔리기 보상
	public TableInfo_cast Get_TableInfo_cast(int _index)
	{
		foreach(TableInfo_cast f in kInfo_cast)
		{
			if (f != null && f.index == _index)
			{
				return f;
			}
		}
		return null;
	}	
	void Load_TableInfo_cast()
	{
		
		if (kInfo_cast != null)
			return;
		#region 테이블 정보를 로드한후
		string table = "cast";
		TextAsset text = LoadTextAsset(table);
		string[] textbyline = text.text.Split('\n'); // 00라인 부터 읽는다.
		TableInfo_cast[] array = new TableInfo_cast[textbyline.Length];
		for (int i = 0; i < textbyline.Length; i++)
		{
			if (textbyline[i] == null)
				continue;
			
			// 제일 위에 캡션은 제외 한다.
			if (i == 0)
				continue;
			
			
			string[] split = textbyline[i].Split(char.Parse("\t"));
			if (split[0] == string.Empty)
				continue;
			
			array[i - 1] = new TableInfo_cast();
			array[i - 1].index = int.Parse(split[0]);

			array[i - 1].name = split[1];
			// Three option groups of name, description and pay occupy columns 2 to 10 in that
			// order. reward1 to reward4 come from columns 11 to 14, so a row needs 15 cells.
			array[i - 1].cast1_name = split[2];
			array[i - 1].cast1_desc = split[3];
			array[i - 1].cast1_pay = int.Parse(split[4]);
			array[i - 1].cast2_name = split[5];
			array[i - 1].cast2_desc = split[6];
			array[i - 1].cast2_pay = int.Parse(split[7]);
			array[i - 1].cast3_name = split[8];
			array[i - 1].cast3_desc = split[9];
			array[i - 1].cast3_pay = int.Parse(split[10]);

			array[i - 1].reward1 = int.Parse(split[11]);
			array[i - 1].reward2 = int.Parse(split[12]);
			array[i - 1].reward3 = int.Parse(split[13]);
			array[i - 1].reward4 = int.Parse(split[14]);

		}
		#endregion
		kInfo_cast = array;
	}
	// 기본테이블
	public TableInfo_rewardstore Get_TableInfo_rewardstore(int _index)
	{
		foreach(TableInfo_rewardstore f in kInfo_rewardstore)
		{
			if (f != null && f.index == _index)
			{
				return f;
			}
		}
		return null;
	}
	// 조건이 벗어나지 않는 한에서 추첨을 한다
	public TableInfo_rewardstore Pick_TableInfo_rewardstore(int _cast_type, int _sub_type)
	{
		// Draws uniformly among rows whose item_type equals the first argument and whose sub_type
		// equals the second; three matches give each a one-in-three chance. Returns null when
		// nothing matches. The weights in item_per play no part in this choice.
		List<TableInfo_rewardstore> vals = new List<TableInfo_rewardstore>();

		// 조건에 맞는 보상테이블을 모아준다
		foreach(TableInfo_rewardstore f in kInfo_rewardstore)
		{
			if (f == null)
				continue;

			if(f.item_type != _cast_type)
				continue;

			if(f.sub_type != _sub_type)
				continue;

			vals.Add(f);
		}
		if(vals.Count == 0)
			return null;

		// Random.Range with int bounds excludes the upper bound, so the result runs from 0 to
		// Count - 1.
		int random_value = UnityEngine.Random.Range(0, vals.Count);
		return vals[random_value];
	}


	void Load_TableInfo_rewardstore()
	{
		
		if (kInfo_rewardstore != null)
			return;
		#region 테이블 정보를 로드한후
		string table = "rewardstore";
		TextAsset text = LoadTextAsset(table);
		string[] textbyline = text.text.Split('\n'); // 00라인 부터 읽는다.
		TableInfo_rewardstore[] array = new TableInfo_rewardstore[textbyline.Length];
		for (int i = 0; i < textbyline.Length; i++)
		{
			if (textbyline[i] == null)
				continue;
			
			// 제일 위에 캡션은 제외 한다.
			if (i == 0)
				continue;
			
			string[] split = textbyline[i].Split(char.Parse("\t"));
			if (split[0] == string.Empty)
				continue;
			
			array[i - 1] = new TableInfo_rewardstore();
			array[i - 1].index = int.Parse(split[0]);
			array[i - 1].item_type = int.Parse(split[1]);
			array[i - 1].sub_type = int.Parse(split[2]);
			
			// 아이템별 확률 정보 값.
			for (int j = 0; j < 10; j++)
			{
				array[i - 1].item_index[j] = int.Parse(split[3 + (j * 2)]);
				// Ten item/percent pairs start at column 3: pair j uses columns 3 + 2j and 4 + 2j,
				// ending at columns 21 and 22. Each item_per entry becomes a running total. Inputs
				// 50, 30 and 20 are stored as 50, 80 and 100, and slot 9 ends up holding the sum
				// of all ten.
				array[i - 1].item_per[j] = float.Parse(split[3 + (j * 2) + 1], System.Globalization.CultureInfo.InvariantCulture);

				// 합계 퍼센트 값을 입력해서 뽑기를 한다
				if(j > 0)
					array[i - 1].item_per[j] += array[i - 1].item_per[j-1];
			}
			
		}
		#endregion
		kInfo_rewardstore = array;
	}
	// 이벤트 정보
	public TableInfo_quest Get_TableInfo_quest(int _index)
	{
		foreach(TableInfo_quest f in kInfo_quest)
		{
			if (f != null && f.quest_index == _index)
			{
				return f;
			}
		}
		return null;
	}
	
	void Load_TableInfo_quest()
	{
		
		if (kInfo_quest != null)
			return;
		#region 테이블 정보를 로드한후
		string table = "quest";
		TextAsset text = LoadTextAsset(table);
		string[] textbyline = text.text.Split('\n'); // 00라인 부터 읽는다.
		TableInfo_quest[] array = new TableInfo_quest[textbyline.Length];
		for (int i = 0; i < textbyline.Length; i++)
		{
			if (textbyline[i] == null)
				continue;
			
			// 제일 위에 캡션은 제외 한다.
			if (i == 0)
				continue;
			
			string[] split = textbyline[i].Split(char.Parse("\t"));
			if (split[0] == string.Empty)
				continue;
			
			array[i - 1] = new TableInfo_quest();
			array[i - 1].quest_index = int.Parse(split[0]);
			array[i - 1].quest_type = int.Parse(split[1]);
			array[i - 1].quest_desc = int.Parse(split[2]);
			array[i - 1].req_open = int.Parse(split[3]);
			array[i - 1].action_type = int.Parse(split[4]);
			array[i - 1].action_count = int.Parse(split[5]);
			array[i - 1].action_lct = int.Parse(split[6]);

			// Column 7 is skipped, and reward_desc is never assigned, so it stays 0. questface
			// comes from column 10; its "idle" default remains only on objects not filled by this
			// loader.
			array[i - 1].reward_index = int.Parse(split[8]);
			array[i - 1].reward_count = int.Parse(split[9]);

			array[i - 1].questface = split[10];
		}
		#endregion
		kInfo_quest = array;
	}
	// 가이드 팁 
	public TableInfo_guidetip Get_TableInfo_guidetip(int _index)
	{
		foreach(TableInfo_guidetip f in kInfo_guidetip)
		{
			if (f != null && f.index == _index)
			{
				return f;
			}
		}
		return null;
	}

	void Load_TableInfo_guidetip()
	{
		
		if (kInfo_guidetip != null)
			return;
		#region 테이블 정보를 로드한후
		string table = "guidetip";
		TextAsset text = LoadTextAsset(table);
		string[] textbyline = text.text.Split('\n'); // 00라인 부터 읽는다.
		TableInfo_guidetip[] array = new TableInfo_guidetip[textbyline.Length];
		for (int i = 0; i < textbyline.Length; i++)
		{
			if (textbyline[i] == null)
				continue;
			
			// 제일 위에 캡션은 제외 한다.
			if (i == 0)
				continue;
			
			string[] split = textbyline[i].Split(char.Parse("\t"));
			if (split[0] == string.Empty)
				continue;
			
			array[i - 1] = new TableInfo_guidetip();
			array[i - 1].index = int.Parse(split[0]);
			array[i - 1].tip_name = split[1];
			array[i - 1].tip_url = split[2];
		}
		#endregion
		kInfo_guidetip = array;
	}

	// 패키지구성
	public TableInfo_pstore Get_TableInfo_pstore(int _index)
	{
		foreach(TableInfo_pstore f in kInfo_pstore)
		{
			if (f != null && f.index == _index)
			{
				return f;
			}
		}
		return null;
	}
	/// <summary>
	/// Compares with string equality, so the ID must match the stored cell exactly, including case
	/// and any trailing characters.
	/// </summary>
	public TableInfo_pstore Get_TableInfo_pstore_by_onestoreid(string _oid)
	{
		foreach(TableInfo_pstore f in kInfo_pstore)
		{
			if (f != null && f.oneStoreID == _oid)
			{
				return f;
			}
		}
		return null;
	}
	
	void Load_TableInfo_pstore()
	{
		
		if (kInfo_pstore != null)
			return;
		#region 테이블 정보를 로드한후
		string table = "pakagestore";
		TextAsset text = LoadTextAsset(table);
		string[] textbyline = text.text.Split('\n'); // 00라인 부터 읽는다.
		TableInfo_pstore[] array = new TableInfo_pstore[textbyline.Length];
		for (int i = 0; i < textbyline.Length; i++)
		{
			if (textbyline[i] == null)
				continue;
			
			// 제일 위에 캡션은 제외 한다.
			if (i == 0)
				continue;
			
			string[] split = textbyline[i].Split(char.Parse("\t"));
			if (split[0] == string.Empty)
				continue;
			
			array[i - 1] = new TableInfo_pstore();
			array[i - 1].index = int.Parse(split[0]);

			// Column 1 is skipped. Ten reward index/count pairs fill columns 7 to 26, with pair j
			// at columns 7 + 2j and 8 + 2j. The two store IDs follow in columns 27 and 28, so a
			// row needs 29 cells.
			array[i - 1].name_index = int.Parse(split[2]);
			array[i - 1].pimage = split[3];
			array[i - 1].pimage_en = split[4];

			array[i - 1].pay_value = int.Parse(split[5]);
			array[i - 1].pay_count = int.Parse(split[6]);
			
			for (int j = 0; j < 10; j++)
			{
				array[i - 1].reward_index[j] = int.Parse(split[7 + (j * 2)]);
				array[i - 1].reward_count[j] = int.Parse(split[7 + (j * 2) + 1]);
			}

			array[i - 1].googleStoreID = split[27];
			array[i - 1].oneStoreID = split[28];


		}
		#endregion
		kInfo_pstore = array;
	}

	// 타워스토어
	public TableInfo_towerstore Get_TableInfo_towerstore(int index)
	{
		foreach(TableInfo_towerstore f in kInfo_towerstore)
		{
			if (f != null && f.index == index)
			{
				return f;
			}
		}
		return null;
	}
	void Load_TableInfo_towerstore()
	{
		if (kInfo_towerstore != null)
			return;

		string table = "towerstore";
		TextAsset text = LoadTextAsset(table);
		string[] textbyline = text.text.Split('\n');

		TableInfo_towerstore[] array = new TableInfo_towerstore[textbyline.Length];
		for (int i = 0; i < textbyline.Length; i++)
		{
			if (textbyline[i] == null)
				continue;
			if (i == 0)
				continue;
			string[] split = textbyline[i].Split(char.Parse("\t"));
			if (split[0] == string.Empty)
				continue;

			array[i - 1] = new TableInfo_towerstore();
			array[i - 1].index = int.Parse(split[0]);
			array[i - 1].type = int.Parse(split[1]);
			array[i - 1].name = int.Parse(split[2]);
			array[i - 1].desc = int.Parse(split[3]);
			array[i - 1].icon = split[4];
			array[i - 1].item_index = int.Parse(split[5]);
			array[i - 1].item_count = int.Parse(split[6]);
			array[i - 1].pay_value = int.Parse(split[7]);
			// The field is set inside the loop after each parsed row. It is the same array each
			// time, so a complete load ends the same as a single assignment. A parse error partway
			// through leaves the field set with its later slots null. A file with no data rows
			// leaves the field null, so the next call loads again.
			kInfo_towerstore = array;
		}
	}

	// 레벨업 테이블
	public TableInfo_levelup Get_TableInfo_levelup(int _index)
	{
		foreach(TableInfo_levelup f in kInfo_levelup)
		{
			if (f != null && f.index == _index)
			{
				return f;
			}
		}
		return null;
	}
	void Load_TableInfo_levelup()
	{
		
		if (kInfo_levelup != null)
			return;
		#region 테이블 정보를 로드한후
		string table = "levelup";
		TextAsset text = LoadTextAsset(table);
		string[] textbyline = text.text.Split('\n'); // 00라인 부터 읽는다.
		TableInfo_levelup[] array = new TableInfo_levelup[textbyline.Length];
		for (int i = 0; i < textbyline.Length; i++)
		{
			if (textbyline[i] == null)
				continue;
			
			// 제일 위에 캡션은 제외 한다.
			if (i == 0)
				continue;
			
			string[] split = textbyline[i].Split(char.Parse("\t"));
			if (split[0] == string.Empty)
				continue;
			
			array[i - 1] = new TableInfo_levelup();
			array[i - 1].index = int.Parse(split[0]);
			array[i - 1].player_exp = int.Parse(split[1]);
			
		}
		#endregion
		kInfo_levelup = array;
	}

	public TableInfo_itemsend Get_TableInfo_itemsend(int index)
	{
		foreach(TableInfo_itemsend f in kInfo_itemsend)
		{
			if (f != null && f.index == index)
			{
				return f;
			}
		}
		return null;
	}

	public void Load_TableInfo_itemsend()
	{
		
		if (kInfo_itemsend != null)
			return;
		#region 테이블 정보를 로드한후
		string table = "itemsend";
		TextAsset text = LoadTextAsset(table);
		string[] textbyline = text.text.Split('\n'); // 00라인 부터 읽는다.
		TableInfo_itemsend[] array = new TableInfo_itemsend[textbyline.Length];
		for (int i = 0; i < textbyline.Length; i++)
		{
			if (textbyline[i] == null)
				continue;
			
			// 제일 위에 캡션은 제외 한다.
			if (i == 0)
				continue;
			
			string[] split = textbyline[i].Split(char.Parse("\t"));
			if (split[0] == string.Empty)
				continue;			
		
			array[i - 1] = new TableInfo_itemsend();


			// The column order differs from the other tables: name and text come first, and the
			// numeric index is in column 2. The empty-first-cell skip above therefore tests the
			// name.
			array[i - 1].name = split[0];
			array[i - 1].text = split[1];
			array[i - 1].index = int.Parse(split[2]);
			array[i - 1].count = int.Parse(split[3]);

			// As in the tower store loader, the field is assigned per row, so a file with no data
			// rows leaves it null.
			kInfo_itemsend = array;
		}
		#endregion
	}

 
}

/// <summary>
/// One row of the system table: an id and a single float value read through Get_system_value.
/// </summary>
public class TableInfo_system
{
    public int iID = 0;
    public float fValue = 0f;
}

/// <summary>
/// One row of the text table with a string per language. Get_text chooses between Korean and
/// English.
/// </summary>
public class TableInfo_text
{
	public int iID = 0;
	public string Korean;
	public string English;
	public string Japanese;
	public string Chinese;

}


/// <summary>
/// Filled by Load_TableInfo_sound. The field defaults apply only to objects that loader did not
/// fill.
/// </summary>
public class TableInfo_sound
{
	public int iID = 0;
	public string sDesc;
	public string sResource;
	public int iType = 0;
	public int iLoop = 0;
	public int iVolume = 100;
}

public class TableInfo_fx
{
	public int iID = 0;
	public string sDesc;
	public string sResource;
	public int iLoop = 0;
}


/// <summary>
/// quest_index is the key Get_TableInfo_quest matches on. quest_desc and reward_desc are numbers,
/// not text.
/// </summary>
public class TableInfo_quest
{
	
	public int quest_index = 0;
	public int quest_type = 0;
	public int quest_desc = 0;
	public int req_open = 0;
	
	public int action_type = 0;
	public int action_count = 0;
	public int action_lct = 0;
	
	public int reward_desc = 0;
	public int reward_index = 0;
	public int reward_count = 0;

	public string questface = "idle";
}
// 업적
public class TableInfo_achieve
{
	public int index = 0;
	public int sDesc = 0;			//ACHIVE_DR_INFO_1_1,업적 달성 정보
	public int value_need = 0;
	
	public string reward_desc = string.Empty;
	public int reward_index = 0;	//ITEM_ID_GOLD,보상 재화
	public int reward_count = 0;	//5000,보상 재화 갯수(옵션*100을 해준다)
	public int reward_star = 0;		//1,보상 별
	public int reward_level = 0;	//1,보상 lv
	
	public string request_time = string.Empty;
	public int req_open = 0;		//-1 | 0 | 1 | 2(회차),이벤트 업적을 위해 추가
	public int reset = 0; 

}

public class TableInfo_levelup
{
	public int index = 0;
	public int player_exp = 0;
}


// 로그인보상
public class TableInfo_rewardlogin
{
	public int index;


	/// <summary>
	/// Fixed at 28 entries, indices 0 to 27, the count the login reward loader reads.
	/// </summary>
	public int[] reward_index = new int[28];
	public int[] reward_count = new int[28];
}
// 팔리기
public class TableInfo_cast
{
	public int index;
	
	
	public string name = string.Empty;
	public string cast1_name = string.Empty;
	public string cast1_desc = string.Empty;
	
	public int cast1_pay = 0;
	public string cast2_name = string.Empty;
	public string cast2_desc = string.Empty;
	
	public int cast2_pay = 0;
	public string cast3_name = string.Empty;
	public string cast3_desc = string.Empty;
	
	public int cast3_pay = 0;
	
	// 1 -> 2 -> 3 -> 4
	public int reward1 = 0;
	public int reward2 = 0;
	public int reward3 = 0;
	public int reward4 = 0;
}

// 뽑기레벨
public class TableInfo_rewardstore
{
    public int index;
	public int item_type;
	public int sub_type;
	
	public int[] item_index = new int[10];
	/// <summary>
	/// After loading, holds running totals rather than the per-item percentages from the file.
	/// </summary>
	public float[] item_per = new float[10];
}

// 도움말 툽
public class TableInfo_guidetip
{
	public int index;
	
	public string tip_name = string.Empty;
	public string tip_url = string.Empty;
}





//-----------------
// 패키지 구성
public class TableInfo_pstore
{
	public int index;
	public int name_index;
	public int pay_value;
	public int pay_count;
	
	public string pimage = string.Empty;
	public string pimage_en = string.Empty;

	/// <summary>
	/// Ten entries, matching the ten pairs the package store loader reads.
	/// </summary>
	public int[] reward_index = new int[10];
	public int[] reward_count = new int[10];

	public string googleStoreID = string.Empty;
	public string oneStoreID = string.Empty;

}

// 타워스토어
public class TableInfo_towerstore
{
	public int index = 0;
	public int type = 0;
	public int name = 0;
	public int desc = 0;
	public string icon = string.Empty;
	public int item_index = 0;
	public int item_count = 0;
	public int pay_value = 0;
}

/// <summary>
/// Row of the itemsend table, looked up by index even though the file puts name first.
/// </summary>
public class TableInfo_itemsend
{
	public int index;
	public int count;

	public string name = string.Empty;
	public string text = string.Empty;
}

/// <summary>
/// Keeps small key-value files under a base directory, with each line holding a key, a tab and a
/// value. The static Instance is shared, but the public constructor allows other instances, each
/// with its own base directory.
/// </summary>
class MyFile 
{ 
	private XmlReader m_reader = null;
	
	/// <summary>
	/// Base directory; only InitFileDB assigns it.
	/// </summary>
	private string m_datapath = string.Empty;
	/// <summary>
	/// Path of the most recent file, rebuilt by each method before use.
	/// </summary>
	private string m_filename = string.Empty;

	StringBuilder sb = new StringBuilder();


	public static readonly MyFile Instance = new MyFile();
	public MyFile()
	{


	}

	/// <summary>
	/// Sets the base directory to the process working directory. Every file method below builds its
	/// path from it, so this must run first.
	/// </summary>
	public void InitFileDB()
	{
		m_datapath = Environment.CurrentDirectory;
	}
	
	/// <summary>
	/// File.Delete does not throw when the file is absent, so clearing a missing file does nothing.
	/// </summary>
	public void ClearFileDB(string filedbname)
	{
		m_filename = m_datapath + "/" + filedbname;
		File.Delete(m_filename); // 있으면 지우고..
	}

	/// <summary>
	/// Rewrites the whole file. All lines are read first, then the file is recreated in UTF-8 with
	/// each line cut to its first two cells. Every line whose key equals arg1 gets arg2 as its
	/// value, and if no key matched, the pair is appended. Example: a line volume\t5 becomes
	/// volume\t7 for (volume, 7), while a call with lang adds a new line. Every existing line must
	/// contain a tab.
	/// </summary>
	public void WriteFileDB(string filedbname, string arg1, string arg2)
	{
		if (!Directory.Exists(m_datapath))
		{
			Directory.CreateDirectory(m_datapath);
		}
		List<string> vals = new List<string>();
		// 화일을 읽고 라인별로 저장한다.
		m_filename = m_datapath + "/" + filedbname;
		if (File.Exists(m_filename)) 
		{
			using (StreamReader sr = File.OpenText(m_filename))
			{
				string s = string.Empty;
				while ((s = sr.ReadLine()) != null)
				{
					vals.Add(s);
				}
			}
		}
		
		// The false argument means overwrite, so the reading above must finish and release the
		// file first.
		using (StreamWriter sw = new StreamWriter(m_filename, false, Encoding.UTF8))
		{	
			bool isSameParam = false;	
			foreach(string str in vals)
			{
				string[] split = str.Split(char.Parse("\t"));
				if (split[0].Equals(arg1) == true)
				{
					split[1] = arg2;
					isSameParam = true;
				}
				string params_string = split[0] + "\t" + split[1];
				sw.WriteLine(params_string);					
			}
			if (isSameParam == false)
			{
				string params_string = arg1 + "\t" + arg2;
				sw.WriteLine(params_string);
			}
			sw.Flush();
			sw.Close();
		}
		
	}
	/// <summary>
	/// Returns the value of the first line whose key equals arg, or an empty string when the file
	/// or the key is missing.
	/// </summary>
	public string ReadFileDB(string fileDBname, string arg)
	{
		string ret = string.Empty;
		// 화일을 읽고 라인별로 저장한다.
		List<string> vals = new List<string>();
		
		m_filename = m_datapath + "/" + fileDBname;
		if (File.Exists(m_filename)) 
		{
			using (StreamReader sr = File.OpenText(m_filename))
			{
				
				string s =string.Empty;
				while ((s = sr.ReadLine()) != null)
				{
					vals.Add(s);
				}
			}
		}
		foreach(string str in vals)
		{
			string[] split = str.Split(char.Parse("\t"));
			if (split[0].Equals(arg) == true)
			{
				ret = split[1].ToString();
				break;
			}
		}
		return ret;
	}
		
	// 화일만들기...!
	public void WriteFile(string filedbname, string arg)
	{
		// Appends arg as one new line, creating the directory and file when needed; existing
		// content is kept.
		if (!Directory.Exists(m_datapath))
		{
			Directory.CreateDirectory(m_datapath);
		}
		List<string> vals = new List<string>();
		m_filename = m_datapath + "/" + filedbname;
		if (File.Exists(m_filename)) 
		{
			using (File.OpenText(m_filename))
			{
			}
		}
		
		// The true argument opens the file for appending instead of replacing it.
		using (StreamWriter sw = new StreamWriter(m_filename, true, Encoding.UTF8))
		{							
			sw.WriteLine(arg);		
			sw.Flush();
			sw.Close();
		}
		
	}
	


	/// <summary>
	/// Walks the XML string node by node and writes each element's attributes, the document type
	/// value and each comment to Console. End elements and other node kinds produce no output. The
	/// reader remains in m_reader afterwards.
	/// </summary>
	public void XmlParser(string strXML)
	{
		StringReader sr = new StringReader(strXML);
		m_reader = XmlReader.Create(sr);

		while (m_reader.Read())
		{
			switch (m_reader.NodeType)
			{
			case XmlNodeType.Element:
				while (m_reader.MoveToNextAttribute()) // Read the attributes.
				{
					Console.WriteLine("Attribute : [" + m_reader.Name + "] = " + m_reader.Value);
				}
				break;
			case XmlNodeType.DocumentType:
				Console.WriteLine("Document : " + m_reader.Value);
				break;
			case XmlNodeType.Comment:
				Console.WriteLine("Comment : " + m_reader.Value);
				break;
			case XmlNodeType.EndElement:
				break;
			}
		}
	}


}
