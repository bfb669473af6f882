/*
 * Global singleton that keeps one instance of every battle mode and routes calls to the one chosen
 * by BattleMode. The list is created on first use by initBattleModeList, which every public method
 * calls first. Its insertion order fixes what each BattleMode value means: 0 mission, 1 dungeon, 2
 * dark area, 3 tower, 4 raid, 5 ruined buildings, 6 fallen hero, 7 arena. Each forwarder compares
 * battleMode with each number, casts currentBattleMode() to the matching concrete type and calls
 * the same member on it. Values 0 to 6 reach every forwarder, 7 only some, and other values fall
 * through to a default.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleModeManager : GlobalSingleton<BattleModeManager>
{
    /// <summary>
    /// Filled once and not rebuilt anywhere in this class, so each mode object lives as long as the
    /// manager. Its fields (MissionIdx, StarPoint, IsInitHpMp, IsMissionCompleted) therefore carry
    /// over from one battle to the next and survive switching to another mode and back.
    /// </summary>
    private List<BaseBattleMode> battleModeList;
    /// <summary>
    /// Starts at -1, meaning no mode is chosen. The forwarders compare against concrete numbers, so
    /// with -1 none of their branches runs and getters return their default. Only a direct
    /// currentBattleMode() call would index the list with -1 and throw ArgumentOutOfRangeException.
    /// </summary>
    private int battleMode = -1;

    /// <summary>
    /// Does no setup; the mode list is created lazily by initBattleModeList instead.
    /// </summary>
    public BattleModeManager()
    {
    }

    /// <summary>
    /// The setter accepts any int unchecked. A value outside 0 to 7 sends every forwarder down its
    /// default path and makes currentBattleMode() throw.
    /// </summary>
    public int BattleMode
    {
        get { return battleMode; }
        set { battleMode = value; }
    }

	/// <summary>
	/// Builds the list only when it is null, so after the first call the repeated calls from each
	/// forwarder cost one null check. Because the forwarders cast by position, the Add order here
	/// must match the numbers tested below. For example, moving DarkAreaManager to index 3 would
	/// make the branch for 2 cast a TowerBattleManager with as, get null, and throw
	/// NullReferenceException on the next call.
	/// </summary>
	public void initBattleModeList()
    {
        if (battleModeList == null)
        {
            battleModeList = new List<BaseBattleMode>();

            // [0]: Mission
            MissionManager mm = new MissionManager();
            battleModeList.Add(mm);

            // [1]: Dungeon
            DungeonBattleManager dm = new DungeonBattleManager();
            battleModeList.Add(dm);

			// [2]: Dark area
			DarkAreaManager dam = new DarkAreaManager();
			battleModeList.Add(dam);

			// [3]: Tower
			TowerBattleManager tm = new TowerBattleManager();
			battleModeList.Add(tm);

            // [4]: Raid
            RaidBattleManager rm = new RaidBattleManager();
            battleModeList.Add(rm);

            // [5]: Ruined buildings
            RuinedBuildingsManager rbm = new RuinedBuildingsManager();
            battleModeList.Add(rbm);
            
			// [6]: Fallen hero
			FallenHeroManager fhm = new FallenHeroManager();
			battleModeList.Add(fhm);
            // [7]: ArenaManager
            ArenaManager am = new ArenaManager();
            // Arena sits at index 7. startMission, retryMission, nextMission, and the mission
            // index, HP/MP flag, monster index and star point methods have no branch for it.
            battleModeList.Add(am);
            
        }
    }

    /// <summary>
    /// Indexes the list directly with battleMode after making sure the list exists. There is no
    /// range check, so only 0 to 7 return a mode. Example: BattleMode 4 returns battleModeList[4],
    /// the RaidBattleManager, which is the fifth Add.
    /// </summary>
    public BaseBattleMode currentBattleMode()
    {
        initBattleModeList();

        return battleModeList[battleMode];
    }

    /// <summary>
    /// Dispatch is by value, not by branch order, so testing 3 before 2 changes nothing. With
    /// BattleMode 7 or an unset value nothing is started and no error is raised, so arena battles
    /// are not begun through this method.
    /// </summary>
    public void startMission(int missionIdx)
    {
        initBattleModeList();

        if (battleMode == 0)
        {
            // as yields null on a type mismatch, so this line relies on index 0 holding a
            // MissionManager; otherwise the next line throws NullReferenceException.
            MissionManager mm = currentBattleMode() as MissionManager;
            mm.startMission(missionIdx);
        }
        else if (battleMode == 1)
        {
            DungeonBattleManager lm = currentBattleMode() as DungeonBattleManager;
            lm.startMission(missionIdx);
        }
		else if (battleMode == 3)
		{
			TowerBattleManager tm = currentBattleMode() as TowerBattleManager;
			tm.startMission(missionIdx);
		}
		else if (battleMode == 2)
		{
			DarkAreaManager dam = currentBattleMode() as DarkAreaManager;
			dam.startMission(missionIdx);
		}
        else if (battleMode == 4)
        {
            RaidBattleManager rm = currentBattleMode() as RaidBattleManager;
            rm.startMission(missionIdx);
        }
        else if (battleMode == 5)
        {
            RuinedBuildingsManager rbm = currentBattleMode() as RuinedBuildingsManager;
            rbm.startMission(missionIdx);
        }
        else if (battleMode == 6)
        {
            FallenHeroManager fhm = currentBattleMode() as FallenHeroManager;
            fhm.startMission(missionIdx);
        }
    }

    /// <summary>
    /// Same dispatch as startMission over modes 0 to 6. For 7 and any other value the retry request
    /// is dropped without effect.
    /// </summary>
    public void retryMission()
    {
        initBattleModeList();

        if (battleMode == 0)
        {
            MissionManager mm = currentBattleMode() as MissionManager;
            mm.missionRetry();
        }
        else if (battleMode == 1)
        {
            DungeonBattleManager dm = currentBattleMode() as DungeonBattleManager;
            dm.missionRetry();
        }
        else if (battleMode == 2)
		{
			DarkAreaManager dam = currentBattleMode() as DarkAreaManager;
			dam.missionRetry();
		}
		else if (battleMode == 3)
		{
			TowerBattleManager tm = currentBattleMode() as TowerBattleManager;
			tm.missionRetry();
		}
        else if (battleMode == 4)
        {
            RaidBattleManager rm = currentBattleMode() as RaidBattleManager;
            rm.missionRetry();
        }
        else if (battleMode == 5)
        {
            RuinedBuildingsManager rbm = currentBattleMode() as RuinedBuildingsManager;
            rbm.missionRetry();
        }
        else if (battleMode == 6)
        {
            FallenHeroManager fhm = currentBattleMode() as FallenHeroManager;
            fhm.missionRetry();
        }
    }

    /// <summary>
    /// Asks the selected mode to advance through missionNext. Only modes 0 to 6 are handled; every
    /// other value is ignored.
    /// </summary>
    public void nextMission()
    {
        initBattleModeList();

        if (battleMode == 0)
        {
            MissionManager mm = currentBattleMode() as MissionManager;
            mm.missionNext();
        }
        else if (battleMode == 1)
        {
            DungeonBattleManager dm = currentBattleMode() as DungeonBattleManager;
            dm.missionNext();
        }
        else if (battleMode == 2)
        {
			DarkAreaManager dam = currentBattleMode() as DarkAreaManager;
			dam.missionNext();
        }
        else if (battleMode == 3)
		{
			TowerBattleManager tm = currentBattleMode() as TowerBattleManager;
			tm.missionNext();
		}
        else if (battleMode == 4)
        {
            RaidBattleManager rm = currentBattleMode() as RaidBattleManager;
            rm.missionNext();
        }
        else if (battleMode == 5)
        {
            RuinedBuildingsManager rbm = currentBattleMode() as RuinedBuildingsManager;
            rbm.missionNext();
        }
        else if (battleMode == 6)
        {
            FallenHeroManager fhm = currentBattleMode() as FallenHeroManager;
            fhm.missionNext();
        }
    }

    /// <summary>
    /// Reads MissionIdx from the selected mode. It returns 0 for 7, for -1 and for unknown values,
    /// which is the same number a mode holds before any index is assigned, so a 0 here only means
    /// something once the mode is known to be valid.
    /// </summary>
    public int getMissionIdx()
    {
        initBattleModeList();

        if (battleMode == 0)
        {
            MissionManager mm = currentBattleMode() as MissionManager;
            return mm.MissionIdx;
        }
        else if (battleMode == 1)
        {
            DungeonBattleManager dm = currentBattleMode() as DungeonBattleManager;
            return dm.MissionIdx;
        }
		else if (battleMode == 2)
		{
			DarkAreaManager dam = currentBattleMode() as DarkAreaManager;
			return dam.MissionIdx;
		}
		else if (battleMode == 3)
		{
			TowerBattleManager tm = currentBattleMode() as TowerBattleManager;
			return tm.MissionIdx;
		}
        else if (battleMode == 4)
        {
            RaidBattleManager rm = currentBattleMode() as RaidBattleManager;
            return rm.MissionIdx;
        }
        else if (battleMode == 5)
        {
            RuinedBuildingsManager rbm = currentBattleMode() as RuinedBuildingsManager;
            return rbm.MissionIdx;
        }
        else if (battleMode == 6)
        {
            FallenHeroManager fhm = currentBattleMode() as FallenHeroManager;
            return fhm.MissionIdx;
        }
        return 0;
    }

    /// <summary>
    /// Reads the selected mode's HP/MP carry-over flag, or false for 7 and any unhandled value.
    /// </summary>
    public bool getIsInitHpMp()
    {
        initBattleModeList();

        if (battleMode == 0)
        {
            MissionManager mm = currentBattleMode() as MissionManager;
            return mm.IsInitHpMp;
        }
        else if (battleMode == 1)
        {
            DungeonBattleManager dm = currentBattleMode() as DungeonBattleManager;
            return dm.IsInitHpMp;
        }
		else if (battleMode == 2)
		{
			DarkAreaManager dam = currentBattleMode() as DarkAreaManager;
			return dam.IsInitHpMp;
		}
		else if (battleMode == 3)
		{
			TowerBattleManager tm = currentBattleMode() as TowerBattleManager;
			return tm.IsInitHpMp;
		}
        else if (battleMode == 4)
        {
            RaidBattleManager rm = currentBattleMode() as RaidBattleManager;
            return rm.IsInitHpMp;
        }
        else if (battleMode == 5)
        {
            RuinedBuildingsManager rbm = currentBattleMode() as RuinedBuildingsManager;
            return rbm.IsInitHpMp;
        }
        else if (battleMode == 6)
        {
            FallenHeroManager fhm = currentBattleMode() as FallenHeroManager;
            return fhm.IsInitHpMp;
        }
        return false;
    }

    /// <summary>
    /// Writes the flag into the selected mode object only. Each mode keeps its own copy, so setting
    /// it while BattleMode is 1 does not change what mode 0 reports later. For 7 and other values
    /// the write is dropped.
    /// </summary>
    public void setIsInitHpMp(bool isInit)
    {
        initBattleModeList();

        if (battleMode == 0)
        {
            MissionManager mm = currentBattleMode() as MissionManager;
            mm.IsInitHpMp = isInit;
        }
        else if (battleMode == 1)
        {
            DungeonBattleManager dm = currentBattleMode() as DungeonBattleManager;
            dm.IsInitHpMp = isInit;
        }
		else if (battleMode == 2)
		{
			DarkAreaManager dam = currentBattleMode() as DarkAreaManager;
			dam.IsInitHpMp = isInit;
		}
		else if (battleMode == 3)
		{
			TowerBattleManager tm = currentBattleMode() as TowerBattleManager;
			tm.IsInitHpMp = isInit;
		}
        else if (battleMode == 4)
        {
            RaidBattleManager rm = currentBattleMode() as RaidBattleManager;
            rm.IsInitHpMp = isInit;
        }
        else if (battleMode == 5)
        {
            RuinedBuildingsManager rbm = currentBattleMode() as RuinedBuildingsManager;
            rbm.IsInitHpMp = isInit;
        }
        else if (battleMode == 6)
        {
            FallenHeroManager fhm = currentBattleMode() as FallenHeroManager;
            fhm.IsInitHpMp = isInit;
        }
    }

    /// <summary>
    /// Returns the selected mode's BattleMonsterIdx, which is null unless that mode has assigned
    /// it. string.Empty is returned only for 7 and unhandled values.
    /// </summary>
    public string getBattleMonsterIdx()
    {
        initBattleModeList();

        if (battleMode == 0)
        {
            MissionManager mm = currentBattleMode() as MissionManager;
            return mm.BattleMonsterIdx;
        }
        else if (battleMode == 1)
        {
            DungeonBattleManager dm = currentBattleMode() as DungeonBattleManager;
            return dm.BattleMonsterIdx;
        }
		else if (battleMode == 2)
		{
			DarkAreaManager dam = currentBattleMode() as DarkAreaManager;
			return dam.BattleMonsterIdx;
		}
		else if (battleMode == 3)
		{
			TowerBattleManager tm = currentBattleMode() as TowerBattleManager;
			return tm.BattleMonsterIdx;
		}
        else if (battleMode == 4)
        {
            RaidBattleManager rm = currentBattleMode() as RaidBattleManager;
            return rm.BattleMonsterIdx;
        }
        else if (battleMode == 5)
        {
            RuinedBuildingsManager rbm = currentBattleMode() as RuinedBuildingsManager;
            return rbm.BattleMonsterIdx;
        }
        else if (battleMode == 6)
        {
            FallenHeroManager fhm = currentBattleMode() as FallenHeroManager;
            return fhm.BattleMonsterIdx;
        }
        return string.Empty;
    }

    /// <summary>
    /// Passes the win or loss to the selected mode. Unless a mode overrides it, BaseBattleMode
    /// sends a win to nextAction and a loss to missionFailed and the result scene. This forwarder
    /// has an arena branch, so a battle in mode 7 still reports its outcome here even though
    /// startMission ignores 7.
    /// </summary>
    public void battleCompleted(bool isWin)
    {
        initBattleModeList();

        if (battleMode == 0)
        {
            MissionManager mm = currentBattleMode() as MissionManager;
            mm.battleCompleted(isWin);
        }
        else if (battleMode == 1)
        {
            DungeonBattleManager dm = currentBattleMode() as DungeonBattleManager;
            dm.battleCompleted(isWin);
        }
		else if (battleMode == 2)
		{
			DarkAreaManager dam = currentBattleMode() as DarkAreaManager;
			dam.battleCompleted(isWin);
		}
		else if (battleMode == 3)
		{
			TowerBattleManager tm = currentBattleMode() as TowerBattleManager;
			tm.battleCompleted(isWin);
		}
        else if (battleMode == 4)
        {
            RaidBattleManager rm = currentBattleMode() as RaidBattleManager;
            rm.battleCompleted(isWin);
        }
        else if (battleMode == 5)
        {
            RuinedBuildingsManager rbm = currentBattleMode() as RuinedBuildingsManager;
            rbm.battleCompleted(isWin);
        }
        else if (battleMode == 6)
        {
            FallenHeroManager fhm = currentBattleMode() as FallenHeroManager;
            fhm.battleCompleted(isWin);
        }
        else if (battleMode == 7)
        {
            ArenaManager am = currentBattleMode() as ArenaManager;
            // ArenaManager receives results only through this branch among the action forwarders.
            am.battleCompleted(isWin);
        }
    }

    /// <summary>
    /// Stores star points on the selected mode for 0 to 6. With 7 or an unhandled value the number
    /// is dropped, and getStarPoint will then return 0.
    /// </summary>
    public void setStarPoint(int starPoint)
    {
        initBattleModeList();

        if (battleMode == 0)
        {
            MissionManager mm = currentBattleMode() as MissionManager;
            mm.StarPoint = starPoint;
        }
        else if (battleMode == 1)
        {
            DungeonBattleManager dm = currentBattleMode() as DungeonBattleManager;
            dm.StarPoint = starPoint;
        }
		else if (battleMode == 2)
		{
			DarkAreaManager dam = currentBattleMode() as DarkAreaManager;
			dam.StarPoint = starPoint;
		}
		else if (battleMode == 3)
		{
			TowerBattleManager tm = currentBattleMode() as TowerBattleManager;
			tm.StarPoint = starPoint;
		}
        else if (battleMode == 4)
        {
            RaidBattleManager rm = currentBattleMode() as RaidBattleManager;
            rm.StarPoint = starPoint;
        }
        else if (battleMode == 5)
        {
            RuinedBuildingsManager rbm = currentBattleMode() as RuinedBuildingsManager;
            rbm.StarPoint = starPoint;
        }
        else if (battleMode == 6)
        {
            FallenHeroManager fhm = currentBattleMode() as FallenHeroManager;
            fhm.StarPoint = starPoint;
        }
    }

    /// <summary>
    /// Reads the selected mode's StarPoint, or 0 when BattleMode is 7 or otherwise unhandled.
    /// </summary>
    public int getStarPoint()
    {
        initBattleModeList();

        if (battleMode == 0)
        {
            MissionManager mm = currentBattleMode() as MissionManager;
            return mm.StarPoint;
        }
        else if (battleMode == 1)
        {
            DungeonBattleManager dm = currentBattleMode() as DungeonBattleManager;
            return dm.StarPoint;
        }
		else if (battleMode == 2)
		{
			DarkAreaManager dam = currentBattleMode() as DarkAreaManager;
			return dam.StarPoint;
		}
		else if (battleMode == 3)
		{
			TowerBattleManager tm = currentBattleMode() as TowerBattleManager;
			return tm.StarPoint;
		}
        else if (battleMode == 4)
        {
            RaidBattleManager rm = currentBattleMode() as RaidBattleManager;
            return rm.StarPoint;
        }
        else if (battleMode == 5)
        {
            RuinedBuildingsManager rbm = currentBattleMode() as RuinedBuildingsManager;
            return rbm.StarPoint;
        }
        else if (battleMode == 6)
        {
            FallenHeroManager fhm = currentBattleMode() as FallenHeroManager;
            return fhm.StarPoint;
        }
        return 0;
    }

    /// <summary>
    /// Arena is handled here. Unlike the other string getters, the fallback is the literal text
    /// "background name is null" rather than string.Empty, so with an unset mode that text comes
    /// back as if it were a background name.
    /// </summary>
    public string getBackgroundName()
    {
        initBattleModeList();

        if (battleMode == 0)
        {
            MissionManager mm = currentBattleMode() as MissionManager;
            return mm.getBackgroundName();
        }
        else if (battleMode == 1)
        {
            DungeonBattleManager dm = currentBattleMode() as DungeonBattleManager;
            return dm.getBackgroundName();
        }
		else if (battleMode == 2)
		{
			DarkAreaManager dam = currentBattleMode() as DarkAreaManager;
			return dam.getBackgroundName();
		}
		else if (battleMode == 3)
		{
			TowerBattleManager tm = currentBattleMode() as TowerBattleManager;
			return tm.getBackgroundName();
		}
        else if (battleMode == 4)
        {
            RaidBattleManager rm = currentBattleMode() as RaidBattleManager;
            return rm.getBackgroundName();
        }
        else if (battleMode == 5)
        {
            RuinedBuildingsManager rbm = currentBattleMode() as RuinedBuildingsManager;
            return rbm.getBackgroundName();
        }
        else if (battleMode == 6)
        {
            FallenHeroManager fhm = currentBattleMode() as FallenHeroManager;
            return fhm.getBackgroundName();
        }
        else if (battleMode == 7)
        {
            ArenaManager am = currentBattleMode() as ArenaManager;
            return am.getBackgroundName();
        }
        return "background name is null";
    }

    /// <summary>
    /// Reports the flag that BaseBattleMode's missionCompleted sets true and missionFailed sets
    /// false. All eight modes are covered; any other value returns false, so an unset mode reads
    /// the same as a failed mission.
    /// </summary>
    public bool getIsMissionCompleted()
    {
        initBattleModeList();

        if (battleMode == 0)
        {
            MissionManager mm = currentBattleMode() as MissionManager;
            return mm.IsMissionCompleted;
        }
        else if (battleMode == 1)
        {
            DungeonBattleManager dm = currentBattleMode() as DungeonBattleManager;
            return dm.IsMissionCompleted;
        }
		else if (battleMode == 2)
		{
			DarkAreaManager dam = currentBattleMode() as DarkAreaManager;
			return dam.IsMissionCompleted;
		}
		else if (battleMode == 3)
		{
			TowerBattleManager tm = currentBattleMode() as TowerBattleManager;
			return tm.IsMissionCompleted;
		}
        else if (battleMode == 4)
        {
            RaidBattleManager rm = currentBattleMode() as RaidBattleManager;
            return rm.IsMissionCompleted;
        }
        else if (battleMode == 5)
        {
            RuinedBuildingsManager rbm = currentBattleMode() as RuinedBuildingsManager;
            return rbm.IsMissionCompleted;
        }
        else if (battleMode == 6)
        {
            FallenHeroManager fhm = currentBattleMode() as FallenHeroManager;
            return fhm.IsMissionCompleted;
        }
        else if (battleMode == 7)
        {
            ArenaManager am = currentBattleMode() as ArenaManager;
            return am.IsMissionCompleted;
        }

        return false;
    }

    /// <summary>
    /// Covers all eight modes. A mode that does not override getNeedBattleTicket returns 0 from the
    /// base class, the same as the fallback for unhandled values.
    /// </summary>
    public int getNeedBattleTicket()
    {
        initBattleModeList();

        if (battleMode == 0)
        {
            MissionManager mm = currentBattleMode() as MissionManager;
            return mm.getNeedBattleTicket();
        }
        else if (battleMode == 1)
        {
            DungeonBattleManager dm = currentBattleMode() as DungeonBattleManager;
            return dm.getNeedBattleTicket();
        }
		else if (battleMode == 2)
		{
			DarkAreaManager dam = currentBattleMode() as DarkAreaManager;
			return dam.getNeedBattleTicket();
		}
		else if (battleMode == 3)
		{
			TowerBattleManager tm = currentBattleMode() as TowerBattleManager;
			return tm.getNeedBattleTicket();
		}
        else if (battleMode == 4)
        {
            RaidBattleManager rm = currentBattleMode() as RaidBattleManager;
            return rm.getNeedBattleTicket();
        }
        else if (battleMode == 5)
        {
            RuinedBuildingsManager rbm = currentBattleMode() as RuinedBuildingsManager;
            return rbm.getNeedBattleTicket();
        }
        else if (battleMode == 6)
        {
            FallenHeroManager fhm = currentBattleMode() as FallenHeroManager;
            return fhm.getNeedBattleTicket();
        }
        else if (battleMode == 7)
        {
            ArenaManager am = currentBattleMode() as ArenaManager;
            return am.getNeedBattleTicket();
        }
        return 0;
    }

    /// <summary>
    /// Same coverage as getNeedBattleTicket: 0 comes back both from the base implementation and for
    /// unhandled values.
    /// </summary>
    public int getRewardExp()
    {
        initBattleModeList();

        if (battleMode == 0)
        {
            MissionManager mm = currentBattleMode() as MissionManager;
            return mm.getRewardExp();
        }
        else if (battleMode == 1)
        {
            DungeonBattleManager dm = currentBattleMode() as DungeonBattleManager;
            return dm.getRewardExp();
        }
		else if (battleMode == 2)
		{
			DarkAreaManager dam = currentBattleMode() as DarkAreaManager;
			return dam.getRewardExp();
		}
		else if (battleMode == 3)
		{
			TowerBattleManager tm = currentBattleMode() as TowerBattleManager;
			return tm.getRewardExp();
		}
        else if (battleMode == 4)
        {
            RaidBattleManager rm = currentBattleMode() as RaidBattleManager;
            return rm.getRewardExp();
        }
        else if (battleMode == 5)
        {
            RuinedBuildingsManager rbm = currentBattleMode() as RuinedBuildingsManager;
            return rbm.getRewardExp();
        }
        else if (battleMode == 6)
        {
            FallenHeroManager fhm = currentBattleMode() as FallenHeroManager;
            return fhm.getRewardExp();
        }
        else if (battleMode == 7)
        {
            ArenaManager am = currentBattleMode() as ArenaManager;
            return am.getRewardExp();
        }

        return 0;
    }
    /// <summary>
    /// Covers all eight modes. string.Empty comes back both from a mode without an override and for
    /// unhandled values.
    /// </summary>
    public string getRewardIdx()
	{
		initBattleModeList();

		if (battleMode == 0)
		{
			MissionManager mm = currentBattleMode() as MissionManager;
			return mm.getRewardIdx();
		}
		else if (battleMode == 1)
		{
			DungeonBattleManager dm = currentBattleMode() as DungeonBattleManager;
			return dm.getRewardIdx();
		}
		else if (battleMode == 2)
		{
			DarkAreaManager dam = currentBattleMode() as DarkAreaManager;
			return dam.getRewardIdx();
		}
		else if (battleMode == 3)
		{
			TowerBattleManager tm = currentBattleMode() as TowerBattleManager;
			return tm.getRewardIdx();
		}
        else if (battleMode == 4)
        {
            RaidBattleManager rm = currentBattleMode() as RaidBattleManager;
            return rm.getRewardIdx();
        }
        else if (battleMode == 5)
        {
            RuinedBuildingsManager rbm = currentBattleMode() as RuinedBuildingsManager;
            return rbm.getRewardIdx();
        }
        else if (battleMode == 6)
        {
            FallenHeroManager fhm = currentBattleMode() as FallenHeroManager;
            return fhm.getRewardIdx();
        }
        else if (battleMode == 7)
        {
            ArenaManager am = currentBattleMode() as ArenaManager;
            return am.getRewardIdx();
        }

        return string.Empty;
    }

}
