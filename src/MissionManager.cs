/*
 * Runs a scenario mission as a chain of up to 10 actions stored in pairs in the mission row.
 * startMission resets the run state, reads the row and calls nextAction. nextAction reads the next
 * type and name columns, and parseAction loads a story or changes scene. battleCompleted continues
 * the chain after a win or fails the mission after a loss. Both missionCompleted and missionFailed
 * move to the result scene, and only completion records the clear. The difficulty travels between
 * startMission and missionCompleted through PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MissionManager : BaseBattleMode
{
    /// <summary>
    /// Type of the current action, read by nextAction from the row. A type of 0 ends the mission.
    /// </summary>
    int actionType;//마지막에 클리어 했으면 0
    int regionIdx;
    int subRegionIdx;
    /// <summary>
    /// Text in the column after the type. It is a story list name for a type-1 action and a battle
    /// monster key for type 3.
    /// </summary>
    string actionName;
    List<string> mission;
    /// <summary>
    /// Story rows by key, loaded by a type-1 action. initMissionStory and the story getters all
    /// need it loaded first.
    /// </summary>
    Dictionary<string, List<string>> missionStory;
    public int currentStoryIdx;
    public int maxStoryIdx;


    int limitedPlayerLevel;


    string testBattleMonsterIdx = "1";


    int searchCount; //미션에 있는 탐색컨텐츠 카운트
    int completedSearchCount; //완료한 탐색컨텐츠 카운트

    public int ActionType
    {
        get { return actionType; }
        set { actionType = value; }
    }

    public string ActionName
    {
        get { return actionName; }
        set { actionName = value; }
    }

    public string TestBattleMonsterIdx
    {
        get { return testBattleMonsterIdx; }
    }

    public int LimitedPlayerLevel
    {
        get { return limitedPlayerLevel; }
    }

    public int SearchCount
    {
        get { return searchCount; }
    }

    public int CompletedSearchCount
    {
        get { return completedSearchCount; }
        set { completedSearchCount = value; }
    }

    string mapDesc;
    public string MapDesc
    {
        get { return mapDesc; }
        set { mapDesc = value; }
    }

    /// <summary>
    /// Resets every per-run counter before reading the row, so a retry or next mission starts
    /// clean.
    /// </summary>
    public override void startMission(int _mission_index)
    {
        Debug.Log("startMission " + _mission_index);
        GlobalSingleton<BattleModeManager>.instance.BattleMode = (int)BattleModeType.Scenario;
        missionIdx = _mission_index;
        isInitHpMp = false;
        actionCount = 0;
        isMissionCompleted = false;
        searchCount = 0;
        completedSearchCount = 0;
        starPoint = 3;
        mission = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.MissionSequence_dic, missionIdx.ToString());
        limitedPlayerLevel = int.Parse(mission[3]);

        regionIdx = int.Parse(mission[0]);
        subRegionIdx = int.Parse(mission[1]);
        int difficaltLevel = int.Parse(mission[2]);
        // Stored in PlayerPrefs so that missionCompleted, and ScrollMap.activeMapButton, read the
        // same difficulty back after scene changes.
        PlayerPrefs.SetInt("mapDifficultLevel", difficaltLevel);




        int battleBG = int.Parse(mission[10]);

        // English column 32 is the default. Column 6 replaces it only when sLanguage is "Korean".
        mapDesc = mission[32]; //기본이 영어
        switch (CGame.Instance.sLanguage)
        {
            case "Korean":
                mapDesc = mission[6];
                break;
            default:
                break;
        }


        //search 컨텐츠 카운팅
        int firstActionIdx = 11;
        // Action types sit in columns 11, 13, …, 29. A type of 2 or 3 counts as search content.
        // For example, types 1, 3, 2, 0, … give searchCount 2.
        for (int i = 0; i < 10; i++)
        {
            int actionType = firstActionIdx + (i * 2);
            int actionTypeNum = int.Parse(mission[actionType]);
            if (actionTypeNum == 2 || actionTypeNum == 3)
            {
                searchCount++;
            }
        }

        // Starts the first action at once: actionCount goes from 0 to 1, which reads column 11.
        nextAction();
    }
    /// <summary>
    /// Recalculates abilities and refills HP for deck slots 0 to 3. Empty slots are skipped.
    /// </summary>
    void Mission_hero_init()
    {
        Dictionary<int, Hero> deck = GlobalSingleton<GameData>.instance.PlayerData.SelectedDeck_get();

        for (int slotNum = 0; slotNum < 4; slotNum++) //선택된 영웅 4명 넘어가지 않게.
        {
            bool bv = deck.ContainsKey(slotNum);
            if (bv == false)
            {
                continue;
            }
            Hero h = deck[slotNum];
            h.recalcAbility();
            h.Hp = h.MaxHp;
        }
    }

    public override void battleCompleted(bool isWin)
    {
        if (isWin)
        {
            nextAction();
        }
        else
        {
            missionFailed();
        }
    }

    /// <summary>
    /// Moves to the next action pair. For example, actionCount 3 reads the type from column 15 and
    /// the name from column 16. The mission completes after 10 actions, when the name column is
    /// past the row's end, or when the type is 0.
    /// </summary>
    public override void nextAction()
    {
        actionCount++;
        if (actionCount > 10)
        {
            missionCompleted();
            return;
        }

        int actionType;
        if (actionCount == 1)
        {
            actionType = 11;
        }
        else
        {
            actionType = 11 + ((actionCount - 1) * 2);
        }

        int actionName = actionType + 1; //원래 규칙은 AcTYPE 숫자 +1

        if (actionName >= mission.Count)
        {
            missionCompleted();
            return;
        }

        // The this-qualified fields are set here, while the locals named the same hold column
        // indexes.
        this.actionType = int.Parse(mission[actionType]);
        this.actionName = mission[actionName];

        if (this.actionType == 0)
        {
            missionCompleted();
        }
        else
        {
            parseAction(this.actionType, this.actionName);
        }
    }

    /// <summary>
    /// Type 1 loads the named story list and opens scStory. Type 2 opens scSearch. Type 3 stores
    /// the battle key on the base class, then opens scSearch too. Any other type changes no scene.
    /// The result is always false.
    /// </summary>
    bool parseAction(int actionType, string strAction)
    {
        string currentSceneName = LoadingGirl.instance.GetSceneName();

        if (actionType == 1) //스토리 액션
        {
            missionStory = GlobalSingleton<GameData>.instance.loadcsvList(strAction, null, "storyLists/");

            LoadingGirl.instance.changeScene("scStory");
        }
        else if (actionType == 2) //SEARCH
        {
            LoadingGirl.instance.changeScene("scSearch");
        }
        else if (actionType == 3) //BATTLE
        {
            battleMonsterIdx = strAction;

            LoadingGirl.instance.changeScene("scSearch");
        }

        return false;
    }

    /// <summary>
    /// Looks ahead at the next step's type without advancing: the counter is raised and then put
    /// back. Past step 10 it returns 0 (end), matching nextAction.
    /// </summary>
    public int getNextActionType()
    {
        actionCount++;
        if (actionCount > 10)
        {
            actionCount--;
            return 0;
        }
        int actionType;
        if (actionCount == 1)
        {
            actionType = 11;
        }
        else
        {
            actionType = 11 + ((actionCount - 1) * 2);
        }
        int result = int.Parse(mission[actionType]);
        actionCount--;

        return result;
    }

    public override void missionCompleted()
    {
        Debug.Log("Mission completed .... ");
        isMissionCompleted = true;

        int difficaltLevel = PlayerPrefs.GetInt("mapDifficultLevel");
        // starPoint is set to 3 by startMission and is recorded with the region, sub-region and
        // difficulty.
        GlobalSingleton<GameData>.instance.PlayerData.addClearSubRegion(regionIdx, subRegionIdx, starPoint, difficaltLevel);

        GlobalSingleton<GameData>.instance.PlayerData.Achieve_add_mission(difficaltLevel, regionIdx, subRegionIdx);

        LoadingGirl.instance.changeScene("scResult");
    }

    public override void missionFailed()
    {

        Debug.Log("Mission failed...");
        isMissionCompleted = false;

        // isMissionCompleted is false here, and the result scene is entered without recording a
        // clear.
        LoadingGirl.instance.changeScene("scResult");
    }

    /// <summary>
    /// Story playback starts at index 1, and the maximum is the number of loaded story rows.
    /// </summary>
    public void initMissionStory()
    {
        currentStoryIdx = 1;
        maxStoryIdx = countMsssionStory();
    }

    public int countMsssionStory()
    {
        return missionStory.Count;
    }

    public List<string> getStoryLine(string key)
    {
        // The dictionary indexer throws KeyNotFoundException for a key the story list lacks.
        return missionStory[key];
    }

    public string getStoryData(string key, StoryTableSequence sequence)
    {
        List<string> line = missionStory[key];
        return line[(int)sequence];
    }

    /// <summary>
    /// Returns the shared missionEnemys list, not a copy, so the next call rebuilds what earlier
    /// callers hold.
    /// </summary>
    public override List<string> enemyIdxList(string missionIdx)
    {
        //return 10 enemy index set
        battleEnemyIdxSort(missionIdx);
        return missionEnemys;
    }

    /// <summary>
    /// Reads its own copy of the row for the given index rather than the mission field, so it works
    /// before startMission, as DetailWindow uses it.
    /// </summary>
    public override void battleEnemyIdxSort(string missionIdx)
    {
        List<string> mission = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.MissionSequence_dic, missionIdx);
        // The list is null on first use. addUniqueBattleEnemys creates it.
        if (missionEnemys != null)
        {
            missionEnemys.Clear();
        }
        for (int i = 1; i <= 10; i++)
        {
            //actiontype  battle then action name
            int actionType;
            if (i == 1)
            {
                actionType = 11;
            }
            else
            {
                actionType = 11 + ((i - 1) * 2);
            }
            int actionName = actionType + 1;

            int actionTypeNum = int.Parse(mission[actionType]);
            string actionNameStr = mission[actionName];

            if (actionTypeNum == 3) //battle
            {
                List<string> battleIdxList = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.BattleMonsterListSequence_dic, actionNameStr);
                // A battle monster row holds up to three enemies in columns 1, 4 and 7. A "0"
                // marks an empty slot.
                for (int enemyIdxNum = 0; enemyIdxNum < 3; enemyIdxNum++)
                {
                    string enemyIdx = battleIdxList[1 + enemyIdxNum * 3];
                    if (enemyIdx == "0")
                    {
                        continue;
                    }
                    addUniqueBattleEnemys(enemyIdx);
                }
            }
        }
    }

    /// <summary>
    /// A linear scan drops duplicates, so each enemy appears once, in the order first met.
    /// </summary>
    public override void addUniqueBattleEnemys(string enemyIdx)
    {
        if (missionEnemys == null)
        {
            missionEnemys = new List<string>();
        }

        //중복 분류
        for (int i = 0; i < missionEnemys.Count; i++)
        {
            if (missionEnemys[i] == enemyIdx)
            {
                return;
            }
        }

        missionEnemys.Add(enemyIdx);
    }

    public override void missionRetry()
    {
        Debug.Log("Mission retry......!!");
        // Restarts the same index. startMission resets all run counters.
        startMission(missionIdx);
    }

    public override void missionNext()
    {
        Debug.Log("mission next.....!!");
        // Advances to the index GameData.nextMissionIdx gives, then starts it like a fresh
        // mission.
        missionIdx = GameData.nextMissionIdx(missionIdx);
        startMission(missionIdx);
    }

    /// <summary>
    /// These getters read the row loaded by the last startMission, so they need a mission started
    /// first.
    /// </summary>
    public override string getBackgroundName()
    {
        return mission[4];
    }

    public override int getRewardExp()
    {
        return int.Parse(mission[8]);
    }

    public int getFirstRewardIdx()
    {
        return int.Parse(mission[9]);
    }

    public override string getRewardIdx()
    {
        return mission[10];
    }

    public override int getNeedBattleTicket()
    {
        return int.Parse(mission[7]);
    }
}
