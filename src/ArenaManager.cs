/*
 * Runs an arena battle. startMission records the matched opponent, resets battle state and loads
 * the battle scene. Either outcome then goes to the result scene, with isMissionCompleted marking
 * a win or a loss. The background, reward experience, reward index and ticket cost are fixed
 * values for this mode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ArenaManager : BaseBattleMode
{
    NetPvpSearchPlayer matchPlayer;

    public NetPvpSearchPlayer MatchPlayer
    {
        get
        {
            return matchPlayer;
        }
    }

    public void startMission(NetPvpSearchPlayer enemyPlayer)
    {
        GlobalSingleton<BattleModeManager>.instance.BattleMode = (int)BattleModeType.Arena;

        matchPlayer = enemyPlayer;

        // Reset before the scene load so that no state from an earlier battle carries over.
        isInitHpMp = false;
        actionCount = 0;
        isMissionCompleted = false;
        LoadingGirl.instance.changeScene("scBattle");
    }

    public override void battleCompleted(bool isWind)
    {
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
        return "bg_01";
    }

    public override int getRewardExp()
    {
        return 100;
    }

    public override string getRewardIdx()
    {
        return "10001";
    }

    public override int getNeedBattleTicket()
    {
        return 5;
    }

}
