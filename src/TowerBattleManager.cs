/*
 * Runs a tower mission as a run of three battles whose monster sequences come from columns 11 to
 * 13 of the mission's TowerBattle table row. startMission loads the row, resets the counters,
 * records the floor as missionIdx % 10000 and calls nextAction. nextAction either loads the battle
 * scene for the next column or, after the third battle, calls missionCompleted. battleCompleted
 * moves to the next battle on a win and calls missionFailed otherwise. missionCompleted raises
 * tower_max, adds the point and coin rewards from columns 7 and 8, sends them to the server and
 * opens the result scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class TowerBattleManager : BaseBattleMode
{

    public override void startMission(int missionIdx)
    {
        GlobalSingleton<BattleModeManager>.instance.BattleMode = 3;
        this.MissionIdx = missionIdx;

        // missionList holds the table row for this mission; every column getter below reads from
        // it.
        this.missionList = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.TowerBattle_dic, missionIdx.ToString());

        this.isInitHpMp = false;
        this.actionCount = 0;
        this.isMissionCompleted = false;

        //현재 층 체크
        MyPlayer kPlayer = GlobalSingleton<GameData>.instance.PlayerData.kPlayer;

        // The floor is the index modulo 10000; for example, 10031 gives floor 31.
        kPlayer.kPlayerInfo.tower_cur = (missionIdx % 10000);



        // With actionCount reset to 0, this call loads the first battle.
        this.nextAction();

      }

    public override void missionRetry()
    {
        Debug.Log("Mission retry......!!");
        this.startMission(this.missionIdx);

    }

    public override void missionNext()
    {
        Debug.Log("mission next.....!!");
        // The next mission is the next index, so floor 31 of a tower leads to floor 32 of the same
        // tower.
        this.missionIdx = this.missionIdx + 1;
        
        this.startMission(this.missionIdx);
    }

    public override void battleCompleted(bool isWin)
    {
        if (isWin)
        {
            this.nextAction();
        }
        else
        {
            this.missionFailed();
        }

    }

    public override void nextAction()
    {
        this.actionCount++;

        // The count is raised before this check, so calls 1 to 3 start battles and the fourth call
        // completes the mission.
        if (this.actionCount > 3)
        {
            // 미션 완료 처리.
            this.missionCompleted();
            return;
        }


        // 11,12,13 3개
        int missionIndexIdx = 11 + (actionCount - 1);

        // Call n reads column 11 + (n - 1); for example, the second battle takes its monster
        // sequence from column 12.
        this.battleMonsterIdx = missionList[missionIndexIdx];

        LoadingGirl.instance.changeScene("scBattle");



    }


    public override void missionCompleted()
	{
        Debug.Log("Tower Mission completed .... ");
        this.isMissionCompleted = true;

        MyPlayer kPlayer = GlobalSingleton<GameData>.instance.PlayerData.kPlayer;

        // tower_max only grows: a replayed lower floor leaves it unchanged.
        if (kPlayer.kPlayerInfo.tower_cur > kPlayer.kPlayerInfo.tower_max)
        {
            kPlayer.kPlayerInfo.tower_max = kPlayer.kPlayerInfo.tower_cur;
        }

        // 포인트
        int _point = int.Parse(missionList[7]);
        // Rewards are added locally before the server request, so the local values do not depend
        // on the reply.
        kPlayer.TowerPoint_add(_point, 0);

        // 코인
        int _coin = int.Parse(missionList[8]);
        kPlayer.TowerCoin_add(_coin, 0);


        MyServer.Instance.Rq_Tower_reward(kPlayer.kPlayerInfo.tower_cur, _point, _coin, Callback_Rq_Tower_reward);

        // The result scene loads right after the request is sent, without waiting for the
        // callback.
        LoadingGirl.instance.changeScene("scResult");
    }

    /// <summary>
    /// Sums the column-7 points of rows 10001 to 10000 + _floor; if _floor is 0 or less, it returns
    /// 0.
    /// </summary>
    int GetTotalPoint(int _floor)
    {
        int sum = 0;

        for (int i = 1; i <= _floor; i++)
        {
            int missionIndex = 10000+ i;
            List<string> missionList = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.TowerBattle_dic, missionIndex.ToString());

            // 포인트
            int point = int.Parse(missionList[7]);
            sum += point;
        }
        return sum;
    }

    public void Callback_Rq_Tower_reward(Hashtable _data)
    {
        string result = (string)_data[0];

        Debug.Log("Callback_Rq_Tower_reward : " + result);

        if (result == "ok")
        {
            MyPlayer kPlayer = GlobalSingleton<GameData>.instance.PlayerData.kPlayer;

            // Reply entry 3 is cast to int and becomes the player's tower ticket count; only an ok
            // result updates it.
            kPlayer.kPlayerInfo.ticket_tower = (int)_data[3];
        }
    }


    public override void missionFailed()
	{
		this.isMissionCompleted = false;
        // The result scene is shown for a failure too, with isMissionCompleted left false.
        LoadingGirl.instance.changeScene("scResult");
    }


    public override List<string> enemyIdxList(string missionIdx)
    {
        this.battleEnemyIdxSort(missionIdx);
        return missionEnemys;
    }

    public override void battleEnemyIdxSort(string missionIdx)
    {
        List<string> missionList = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.TowerBattle_dic, missionIdx);
        // The list is cleared before refilling so that enemies from an earlier mission do not
        // remain.
        if (missionEnemys != null)
            missionEnemys.Clear(); 

        for (int i = 1; i <= 3; i++)
        {
            // 11, 12, 13의 현재 입력(컬럼) 값 얻기
            int actionSequenceColumnIdx = 11 + (i - 1);
            Debug.Log("----ActionSequence : " + actionSequenceColumnIdx);
            string actSeq = missionList[actionSequenceColumnIdx];

			List<string> monsterList = GlobalSingleton<GameData>.instance.getDataDicLine(
				DicSequenceType.BattleMonsterListSequence_dic, actSeq);
			// Each monster sequence row holds three slots at positions 1, 4 and 7, since 1 + j * 3
			// for j = 0, 1, 2; a slot of "0" is empty.
			for (int j = 0; j < 3; j++)
            {
                string monsterIdx = monsterList[1 + j * 3];

                if (monsterIdx == "0")
                    continue;

                // Enemies are collected across all three sequences without duplicates, giving at
                // most nine entries.
                addUniqueBattleEnemys(monsterIdx);
            }
		}
	}

	public override void addUniqueBattleEnemys(string enemyIdx)
	{
        if (missionEnemys == null)
        {
            missionEnemys = new List<string>();
        }

        if (missionEnemys != null)
        {
            for (int i = 0; i < missionEnemys.Count; i++)
            {
                // A linear scan keeps the first occurrence and drops repeats, preserving the order
                // of first appearance.
                if (missionEnemys[i] == enemyIdx)
                {
                    return;
                }
            }
        }
        missionEnemys.Add(enemyIdx);
	}

	public override string getBackgroundName()
	{
		return missionList[4];
	}

	public string getBackgroundFxName()
	{
		return missionList[5];
	}

	/// <summary>
	/// The getters map fixed columns of the mission row: 3 is the ticket cost, 4 and 5 the
	/// background names, and 7 and 8 the reward values that missionCompleted also reads.
	/// </summary>
	public override int getNeedBattleTicket()
	{
		return int.Parse(missionList[3]);
	}

	public override int getRewardExp()
	{
		return int.Parse(missionList[7]);
	}

	public override string getRewardIdx()
	{
		return missionList[8];
	}

}
