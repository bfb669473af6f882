using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs one dungeon stage as a chain: optional story, then up to three battles, then the result
/// scene.
/// </summary>
public class DungeonBattleManager : BaseBattleMode
{
	/// <summary> 
	/// 현재 진행중인 Mission Table List
	/// </summary>
	private List< string > mission = null;

	/// <summary> 
	/// 현재의 mission의 Story Table List
	/// </summary>
	private Dictionary< string, List<string> > missionStory = null;

    /// <summary>
    /// story 의 현재 index
    /// </summary>
    public int currentStoryIdx = 0;

    /// <summary>
    /// story 의 최대 허용 index
    /// </summary>
    public int maxStoryIdx = 0;

    /// <summary>
    /// 해당 스테이지의 스토리 시작
    /// </summary>
    public override void startMission(int missionIdx)
    {
        // Called again by retry and next; resets the action counter and completion flag so the
        // chain restarts from the story step.
        GlobalSingleton<BattleModeManager>.instance.BattleMode = 1;
        MissionIdx = missionIdx;
        missionList = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.DungeonBattle_dic, missionIdx.ToString());
        
        isInitHpMp = false;
		actionCount = 0;
		isMissionCompleted = false;
		nextAction();
    }

	/// <summary> 
	/// missionRetry
	/// </summary>
	public override void missionRetry()
	{
		Debug.Log("Mission retry......!!");
		startMission(missionIdx);
	}

	/// <summary> 
	/// missionNext
	/// </summary>
	public override void missionNext()
	{
		Debug.Log("mission next.....!!");
		// The next stage is the numeric successor of the current id, e.g. 10001 to 10002.
		missionIdx++;
		startMission(missionIdx);
	}

	/// <summary> 
	/// 해당 전투가 끝났을때 카운트 증가와 승패판단
	/// </summary>
	public override void battleCompleted(bool isWin)
	{
		// A win advances to the next step; a loss ends the stage at the result scene.
		if(isWin)
		{
			nextAction();
		}
		else
		{
            missionFailed();
        }
    }

	/// <summary> 
	/// 미션중 다음 액션할 것들을 실행
	/// </summary>
	public override void nextAction()
	{
        // Steps: 1 story, 2 to 4 battles with monster lists in columns 10 to 12, above 4
        // completes.
        actionCount++;
		if(actionCount == 1)
        {
            string tempStoryKey = missionList[8];
            // Story key "0" means no story, so the counter skips straight to the first battle.
            if (tempStoryKey != "0")
            {
                missionStory = GlobalSingleton<GameData>.instance.loadcsvList(tempStoryKey, null, "storyLists/");
                LoadingGirl.instance.changeScene("scStory");
                // Returns here; the story scene is expected to call nextAction again to reach
                // battle 2.
                return;
            }
            else
            {
                actionCount++;
            }
        }

        if (actionCount > 4)
        {
            missionCompleted();
            return; 
        }

		if(actionCount == 2)
		{
			battleMonsterIdx = missionList[10];
		}

		if(actionCount == 3)
		{
			battleMonsterIdx = missionList[11];
		}

		if(actionCount == 4)
		{
			battleMonsterIdx = missionList[12];
		}
        LoadingGirl.instance.changeScene("scBattle");
    }
    
    /// <summary> 
    /// 전투 종료 & success
    /// </summary>
    public override void missionCompleted()
    {
        Debug.Log("Dungeon Mission completed .... ");
        isMissionCompleted = true;
	    MyPlayer player = GlobalSingleton<GameData>.instance.PlayerData.kPlayer;
        LoadingGirl.instance.changeScene("scResult");
    }

    /// <summary> 
    /// 전투 종료 & failed
    /// </summary>
    public override void missionFailed()
	{
	    isMissionCompleted = false;
	    LoadingGirl.instance.changeScene("scResult");
    }

	/// <summary> 
	/// Table에 기록한 몬스터들 미리 가져오기
	/// </summary>
	public override List<string> enemyIdxList(string missionIdx)
	{
		battleEnemyIdxSort(missionIdx);
		return missionEnemys;
	}

	/// <summary> 
	/// 기록된 몬스터들을 미리 스타트씬에서 정렬해 버리기
	/// </summary>
	public override void battleEnemyIdxSort(string missionIdx)
	{
		// Reads the row for the given id, not the running mission, so it can preload enemies
		// before start.
		List<string> missionList = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.DungeonBattle_dic, missionIdx);

		if(missionEnemys != null)
		{
			missionEnemys.Clear();
		}

		//몬스터 uniqEnemyList에 추가해주기
		for(int i=1;i<=3 ; i++)
		{			
			// Battles 1 to 3 map to columns 10 to 12, the same columns nextAction uses.
			int actionSequence = 10 + (i-1);
			Debug.Log("----ActionSequence : " + actionSequence);
			string monsterListIdx = missionList[actionSequence];
			List<string> monsterList = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.BattleMonsterListSequence_dic,monsterListIdx);
			//몬스터리스트에서 루프돌면서 몬스터 추출
			for(int j=0; j<3; j++)
			{
				// Each monster list holds three slots three columns apart, at columns 1, 4 and 7;
				// "0" marks an empty slot.
				string monsterIdx = monsterList[1 + (j * 3)];
				//몬스터가 0이면 빽
				if(monsterIdx == "0")
				{
					continue;
				}

				
				//유니크 몬스터 리스트에 추가해주기
				addUniqueBattleEnemys(monsterIdx);
			}
		}
	}

	/// <summary> 
	/// 유니크 몬스터를 몬스터 리스트에 추가
	/// </summary>
	public override void addUniqueBattleEnemys(string enemyIdx)
	{
		if(missionEnemys == null)
		{
			missionEnemys = new List<string>();
		}

		// Linear scan keeps each enemy id once in insertion order.
		for(int i=0; i< missionEnemys.Count; i++)
		{
			if(missionEnemys[i] == enemyIdx)
			{
				return;
			}
		}
		missionEnemys.Add(enemyIdx);
	}

	/// <summary> 
	/// 해당 맵의 배경 이름
	/// </summary>
	public override string getBackgroundName()
	{
		return missionList[3];
	}

	/// <summary> 
	/// 시작 입장권 갯수 얻기
	/// </summary>
	public override int getNeedBattleTicket()
	{
		return int.Parse(missionList[4]);
	}

	/// <summary> 
	/// 첫보상의 인덱스 얻기
	/// </summary>
	public int getFirstRewardIdx()
	{
		return int.Parse(missionList[6]);
	}

	/// <summary> 
	/// 보상 경험치 얻기
	/// </summary>
	public override int getRewardExp()
	{
		return int.Parse(missionList[5]);
	}

	/// <summary> 
	/// 반복보상의 인덱스 얻기
	/// </summary>
	public override string getRewardIdx()
	{
		return missionList[7];
	}

    /// <summary> 
    /// story의 index값 초기화
    /// </summary>
    public void initMissionStory()
    {
        // Story lines start at 1, so maxStoryIdx equals the line count when keys run from 1.
        currentStoryIdx = 1;
        maxStoryIdx = countMsssionStory();
    }

    /// <summary> 
    /// 미션 스토리 갯수
    /// </summary>
    public int countMsssionStory()
    {
        // Throws if no story was loaded for this mission.
        return missionStory.Count;
    }

	/// <summary> 
	/// 미션 스토리 한줄 가져오기
	/// </summary>
	public List<string> getStoryLine(string key)
	{
		return missionStory[key];
	}

	/// <summary> 
	/// 미션 스토리 한줄의 해당 데이터 가져오기
	/// </summary>
	public string getStoryData(string key, StoryTableSequence sequence)
	{
		List<string> list = missionStory[key];
		return list[(int)sequence];
	}
}
