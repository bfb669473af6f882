/*
 * Base type for battle modes: it holds the state each mode keeps for its current mission (mission
 * index, enemy lists, current monster, completion flag, HP/MP carry-over flag, star points) and
 * virtual hooks for the mode to override. battleCompleted sends a win to nextAction and a loss to
 * missionFailed. missionCompleted and missionFailed set the completion flag before asking
 * LoadingGirl to change to the "scResult" scene, so the flag already holds the outcome when that
 * scene is requested. The remaining hooks only log and return null, string.Empty or 0 until
 * overridden.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseBattleMode
{
    protected List<string> missionList;
    protected int missionIdx;
    protected List<string> missionEnemys;
    public int actionCount;            // action num(ex. first attak is action 1) 
    protected string battleMonsterIdx;
    protected bool isMissionCompleted; // will move result_popup
    // Hp, Mp of my and enemy to remain for each battle
    protected bool isInitHpMp;
    protected int starPoint;

    public BaseBattleMode()
    {
    }

    public int MissionIdx
    {
        get { return missionIdx; }
        set { missionIdx = value; }
    }

    public string BattleMonsterIdx
    {
        get { return battleMonsterIdx; }
    }

    public bool IsMissionCompleted
    {
        get { return isMissionCompleted; }
        set { isMissionCompleted = value; }
    }

    public bool IsInitHpMp
    {
        get { return isInitHpMp; }
        set { isInitHpMp = value; }
    }

    public int StarPoint
    {
        get { return starPoint; }
        set { starPoint = value; }
    }

    public virtual void startMission(int missionID)
    {
        Debug.Log("BaseBattleMode startMission......!!");
    }

    /// <summary>
    /// A subclass that overrides nextAction decides what a win leads to; here nextAction only logs,
    /// so a win in a mode without an override changes no state.
    /// </summary>
    public virtual void battleCompleted(bool isWin)
    {
        if (isWin)
        {
            nextAction();
        }
        else
        {
            // Battle Mode was failed...
            missionFailed();
        }
    }

    public virtual void nextAction()
    {
        Debug.Log("BaseBattleMode nextAction......!!");
    }

    /// <summary>
    /// Sets the flag to true before the scene request in the same call, so any reader of
    /// IsMissionCompleted after the switch sees true.
    /// </summary>
    public virtual void missionCompleted()
    {
        isMissionCompleted = true;
        // app completed => scene result...            
        LoadingGirl.instance.changeScene("scResult");
    }

    public virtual void missionFailed()
    {
        isMissionCompleted = false;
        // app completed => scene result...            
        LoadingGirl.instance.changeScene("scResult");
    }

    // load enemy idx list from csv...
    public virtual List<string> enemyIdxList(string missionIdx)
    {
        // Returns null in this class, so a caller using a mode without an override must handle a
        // null list.
        Debug.Log("BaseBattleMode enemyIdxList......!!");
        return null;
    }
    public virtual void battleEnemyIdxSort(string missionIdx)
    {
        Debug.Log("BaseBattleMode battleEnemyIdxSort......!!");
    }
    public virtual void addUniqueBattleEnemys(string enemyIdx)
    {
        Debug.Log("BaseBattleMode addUniqueBattleEnemys......!!");
    }

    // data ref...
    public virtual string getBackgroundName()
    {
        Debug.Log("BaseBattleMode BackgroundName......!!");
        return string.Empty;
    }

    public virtual void missionRetry()
    {
        Debug.Log("BaseBattleMode Retry......!!");
    }

    public virtual void missionNext()
    {
        Debug.Log("BaseBattleMode Next......!!");
    }

    public virtual int getRewardExp()
    {
        Debug.Log("BaseBattleMode RewardExp......!!");
        return 0;
    }
	/// <summary>
	/// Like getBackgroundName, this yields string.Empty unless a subclass overrides it.
	/// </summary>
	public virtual string getRewardIdx(){
		Debug.Log("BaseBattleMode RewardIdx......!!");
		return string.Empty;
	}

    public virtual int getNeedBattleTicket()
    {
        Debug.Log("BaseBattleMode NeedBattleTicket......!!");
        return 0;
    }
}
