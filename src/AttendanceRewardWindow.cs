/*
 * Builds the monthly attendance popup. Start reads 28 reward entries from the login-reward table
 * for the server's month. Grid_set then fills the active AttendanceRewardBtn children in order and
 * marks earlier days as received. Close plays the receive animation on today's cell and closes the
 * popup one second later. PlayerData.Attendance is used as a 1-based day count.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AttendanceRewardWindow : MonoBehaviour
{
    public SmartGrid grid;
    public BasePopup popupNode;
    public GameObject grid_obj;
    public class Reward
    {
        public string idx;
        public int num;
    }

    List<Reward> rewards;

    // 팝업관련
    public Text desc_text;
	public Text ok_button_text;
	
    void Start()
    {
        var player = GlobalSingleton<GameData>.instance.PlayerData.kPlayer;
		
		desc_text.text = CGameTable.Instance.Get_text(2058);	// 아래에 출석 보상을 확인하세요!
		ok_button_text.text = CGameTable.Instance.Get_text(1004); // 확인
		

        // 출석 리스트 출력
        // 테이블에서 읽어와 정보 채우기.
        rewards = new List<Reward>();
        TableInfo_rewardlogin _info = CGameTable.Instance.Get_TableInfo_rewardlogin(player.SeverTime.Month);
        // Indexing reward_index and reward_count up to 27 requires the month's row to hold at
        // least 28 entries.
        for (int i = 0; i < 28; i++)
        {
            var idx = _info.reward_index[i].ToString();
            var num = _info.reward_count[i];
            rewards.Add(new Reward() { idx = idx, num = num });
        }
        
        Grid_set(grid_obj);
    }
	
    /// <summary>
    /// Grid_set : 출석 리스트 설정.
    /// </summary>
	public void Grid_set(GameObject _go)
    {
        // 출석 테이블의 셋팅을 가져온다.
        // 기억 - 출석 테이블은 28개가 하나의 묶음이다.
		
        int idx = 0;
        var items = _go.GetComponentsInChildren<AttendanceRewardBtn>(false);
        foreach (var item in items)
        {
            var attend = GlobalSingleton<GameData>.instance.PlayerData.Attendance;
            // Cells are paired with rewards by position, so more than 28 active buttons would run
            // past the list.
            var info = rewards[idx];
            // Cells before attend - 1 show as received. For example, attend 5 marks cells 0 to 3
            // and leaves cell 4, today, for Receive.
            item.Set(info.idx, info.num, idx < attend - 1);
            
			if(idx == attend - 1)
			{
			}
			idx++;
        }
        
        // Clearing the flag makes shouldBeShown return false from now on.
        GlobalSingleton<GameData>.instance.PlayerData.kPlayer.login_reward_is = 0;
    }
	
	public void Close()
	{
		Receive(grid_obj);
		// The one-second delay lets the scale animation in Receive finish before the popup closes.
		Invoke("closePopup", 1f);
	}
	
	void closePopup()
	{
		popupNode.closePopup();
	}
    public void Receive(GameObject _go)
    {
        var items = _go.GetComponentsInChildren<AttendanceRewardBtn>(false);
        var attend = GlobalSingleton<GameData>.instance.PlayerData.Attendance;
        // Attendance must be between 1 and the number of active cells, or this index is out of
        // range.
        var item = items[attend - 1];
        item.Receive();
    }
	
	public static bool shouldBeShown()
	{
		if (GlobalSingleton<GameData>.instance.PlayerData.kPlayer.login_reward_is == 1)
		{
			return true;
		}
		return false;
	}

}
