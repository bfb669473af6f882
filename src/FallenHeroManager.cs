/*
 * Runs the fallen-hero battle mode from one mission table row. initMission must come first: it
 * records the mode and index, loads the row and resets per-mission state. The getters then read
 * fixed columns (1 ticket cost, 2 background, 3 experience, 4 reward key, 5 battle monster key).
 * battleCompleted sends both outcomes to the result scene with isMissionCompleted set to match.
 */
using UnityEngine;

public class FallenHeroManager : BaseBattleMode {
	public void initMission(int missionIdx){
		GlobalSingleton<BattleModeManager>.instance.BattleMode = (int)BattleModeType.FallenHero;
		this.MissionIdx = missionIdx;

		this.missionList = GlobalSingleton<GameData>.instance.getDataDicLine (DicSequenceType.FallenHeroListSequence_dic, missionIdx.ToString());

		this.isInitHpMp = false;
		this.actionCount = 0;
		this.isMissionCompleted = false;
	}

	override public void startMission(int missionIdx){
		int monsterIdx = 5;
		this.battleMonsterIdx = this.missionList [monsterIdx];


		LoadingGirl.instance.changeScene ("scBattle");
	}

	override public void battleCompleted(bool isWind){
		if (isWind) {
			missionCompleted ();
		} else {
			missionFailed ();
		}
	}

	override public void missionCompleted(){
		this.isMissionCompleted = true;
		LoadingGirl.instance.changeScene ("scResult");
	}

	override public void missionFailed(){
		this.isMissionCompleted = false;
		LoadingGirl.instance.changeScene ("scResult");
	}
	
	override public string getBackgroundName(){
		int resIdx = 2;
		return missionList [resIdx];
	}

	override public int getRewardExp(){
		int expIdx = 3;
		// The cell is already a string; int.Parse throws on a non-numeric cell.
		return int.Parse( missionList [expIdx].ToString());
	}

	override public string getRewardIdx(){
		int rewardIdx = 4;
		return missionList [rewardIdx];
	}

	override public int getNeedBattleTicket(){
		int needTicketCount = 1;
		return int.Parse (this.missionList [needTicketCount]);
	}



}
