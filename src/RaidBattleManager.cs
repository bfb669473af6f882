/*
 * Runs a raid as a single-battle mission mode. startMission loads the Raid_dic row for the
 * mission, resets counters and calls nextAction, which loads the battle scene for the first wave.
 * battleCompleted either fails the mission or calls nextAction again, and that second call
 * finishes it. Both outcomes save the old progress and write a new 0–10000 raid_progress on the
 * player before switching to the result scene. The getters read fixed columns of the same row, so
 * startMission must run before any of them.
 */
using UnityEngine;
using System.Xml.Serialization;
public class RaidBattleManager : BaseBattleMode {

	public RaidBattleManager() {
	}

	public override void startMission(int missionIdx)
    {
		GlobalSingleton<BattleModeManager>.instance.BattleMode = 4; // 보스전으로 변경.

        MissionIdx = missionIdx;
        // 레이드 정보 리스트
        missionList = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.Raid_dic, missionIdx.ToString());

        // Counters are reset so a retry or next mission starts again from the first wave.
        isInitHpMp = false;
        actionCount = 0;
        isMissionCompleted = false;
		
		MyPlayer kPlayer = GlobalSingleton<GameData>.instance.PlayerData.kPlayer;
		
        nextAction();
       
    }

    public override void nextAction()
    {
        // The first call raises actionCount to 1 and loads the battle; the next call, after a win,
        // makes it 2, which exceeds 1 and completes the mission.
        actionCount++;
		
		// 1라운드에서 끝냄.
        if (actionCount > 1)
        {
            missionCompleted();
            return;
        }
		
		
		// Wave columns start at 13: actionCount 1 gives column 13, the same wave whose monster id
		// drives the boss image in Raid.
		int battle_idx = 13 + (actionCount-1);
		
		battleMonsterIdx = missionList[battle_idx];


        LoadingGirl.instance.changeScene("scBattle"); // 전투 씬으로 이동.
    }

    public override void battleCompleted(bool isWin)
    {
        // A loss ends the mission at once; a win moves on through nextAction, which completes it.
        if (!isWin)
        {
            missionFailed();
            return;
        }

        nextAction();
    }
	
    public override void missionCompleted()
    {
		UnityEngine.Debug.Log("Mission completed .... ");
        MyPlayer kPlayer = CGame.Instance.GetPlayer();
		
		// The previous value is saved in raid_progress_old before a win sets progress to the full
		// 10000.
		kPlayer.raid_progress_old = kPlayer.raid_progress; 
		
		kPlayer.raid_progress = 10000;

        isMissionCompleted = true;
        LoadingGirl.instance.changeScene("scResult");
    }
	
    public override void missionFailed()
    {
		UnityEngine.Debug.Log("Mission failed .... ");
		MyPlayer kPlayer = CGame.Instance.GetPlayer();
		
		kPlayer.raid_progress_old = kPlayer.raid_progress; 
		
		// Progress is the share of boss HP removed, on a 0–10000 scale. Hp 3000 of maxHp 12000
		// gives 0.25, times 10000 is 2500, so progress becomes 7500. The int cast truncates any
		// fraction.
		kPlayer.raid_progress = 10000 - (int)( ((float)kPlayer.raid_boss.Hp / (float)kPlayer.raid_boss.maxHp) * 10000 );
		UnityEngine.Debug.Log(""+kPlayer.raid_boss.Hp +"/"+kPlayer.raid_boss.maxHp);
	   
	   isMissionCompleted = false;
       LoadingGirl.instance.changeScene("scResult");
    }

    public override void missionRetry()
    {
        UnityEngine.Debug.Log("Mission retry......!!");
        // Restarts the same mission, and startMission resets the counters.
        startMission(this.missionIdx);
    }

    public override void missionNext()
    {
        UnityEngine.Debug.Log("mission next.....!!");
        // Steps the mission id by one, for example 10001 to 10002, and restarts with that row.
        missionIdx++;
        startMission(this.missionIdx);
    }

    public override string getBackgroundName()
    {
        // Columns 5 and 6 hold the two background names and column 7 the background effect.
        return missionList[5];
    }
	
    public string getBackgroundName2()
    {
        return missionList[6];
    }
	
    public string getBackgroundFxName()
    {
        return missionList[7];
    }

    public override int getNeedBattleTicket()
    {
        // int.Parse throws if the column is not a whole number; the same holds for getRewardExp on
        // column 9.
        return int.Parse( missionList[4]);
    }

    public override int getRewardExp()
    {
        return int.Parse(missionList[9]);
    }
	
    public override string getRewardIdx()
    {
        return missionList[10];
    }
	
	public string getEffect1()
	{
		// Columns 14–17 hold the four effect entries, one per getter.
		return missionList[14];
	}
	
	public string getEffect2()
	{
		return missionList[15];
	}	
	
	public string getEffect3()
	{
		return missionList[16];
	}	
	
	public string getEffect4()
	{
		return missionList[17];
	}		
	
	public string getEffec_name()
	{
		string result = "";
		string sLanguage = CGame.Instance.sLanguage;
		
		// Korean reads column 18 and every other language reads column 23. The effect text getters
		// below use the same layout: Korean in 19–22 and others five columns later, in 24–27.
		switch(sLanguage){
        case "Korean":
            result = missionList[18];
            break;
        default:
            result = missionList[23];
            break;
        }
				
		return result;
	}
	
	public string getEffect1_text()
	{
		string result = "";
		string sLanguage = CGame.Instance.sLanguage;
		
		switch(sLanguage){
        case "Korean":
            result = missionList[19];
            break;
        default:
            result = missionList[24];
            break;
        }
				
		return result;
	}	
	
	public string getEffect2_text()
	{
		string result = "";
		string sLanguage = CGame.Instance.sLanguage;
		
		switch(sLanguage){
        case "Korean":
            result = missionList[20];
            break;
        default:
            result = missionList[25];
            break;
        }
				
		return result;
	}	
	
	public string getEffect3_text()
	{
		string result = "";
		string sLanguage = CGame.Instance.sLanguage;
		
		switch(sLanguage){
        case "Korean":
            result = missionList[21];
            break;
        default:
			result = missionList[26];
            break;
        }
				
		return result;
	}	
	
	public string getEffect4_text()
	{
		string result = "";
		string sLanguage = CGame.Instance.sLanguage;
		
		switch(sLanguage){
        case "Korean":
            result = missionList[22];
            break;
        default:
			result = missionList[27];
            break;
        }
				
		return result;
	}	
}
