/*
 * Implements the battle mode for this screen. startMission records the mode in BattleModeManager
 * and loads the chosen floor's table row into missionList. It resets the per-mission fields and
 * keeps the BattleMonsterList key, then loads scBattle. battleCompleted sends a win or a loss to
 * missionCompleted or missionFailed. Both set isMissionCompleted and load scResult. The getters
 * read columns of missionList, so they return valid data only after startMission has run.
 */
using UnityEngine;

public class RuinedBuildingsManager : BaseBattleMode {

    public override void startMission(int missionIdx)
    {

        GlobalSingleton<BattleModeManager>.instance.BattleMode = (int)BattleModeType.RuinedBuildings;

        MissionIdx = missionIdx;
        // The row key is the floor number as a string, the same key RuinedBuildings uses for its
        // labels.
        missionList = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.RuinedBuildingsListSequence_dic, missionIdx.ToString());

        isInitHpMp = false;
        actionCount = 0;
        isMissionCompleted = false;


        int BattleMonsterListSequence_idx = (int)RuinedBuildingsListSequence.needBattleMonsterIdx;
        // This stores column 5 (needBattleMonsterIdx) as the string key of the enemy formation.
        battleMonsterIdx = missionList[BattleMonsterListSequence_idx];

        LoadingGirl.instance.changeScene("scBattle");
    }

    public override void battleCompleted(bool isWind)
    {
        // true leads to missionCompleted and false to missionFailed. Both end on the scResult
        // scene.
        if (isWind)
        {
            missionCompleted();
        }
        else
        {
            missionFailed();
        }
    }

    public override void missionCompleted()
    {
        isMissionCompleted = true;

        LoadingGirl.instance.changeScene("scResult");
    }

    public override void missionFailed()
    {
        isMissionCompleted = false;

        LoadingGirl.instance.changeScene("scResult");
    }

    public override string getBackgroundName()
    {
        return missionList[(int)RuinedBuildingsListSequence.background];
    }

    public override int getRewardExp()
    {
        return int.Parse(missionList[(int)RuinedBuildingsListSequence.rewardExp]);
    }

    public override string getRewardIdx()
    {
        return missionList[(int)RuinedBuildingsListSequence.rewardIdx];
    }

    public override int getNeedBattleTicket()
    {
        return int.Parse(missionList[(int)RuinedBuildingsListSequence.needBattleticket]);
    }
}
