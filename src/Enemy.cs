using UnityEngine;
using System.Collections.Generic;

public class Enemy : Hero {
	//몬스터 인덱스
	string monsterIdx;
	//몬스터 리스트
	List<string> monsterList;

	//파티위치
	int positionType;

	public string MonsterIdx {
		get {
			return this.monsterIdx;
		}
		set {
			monsterIdx = value;
		}
	}

	public int PositionType {
		get {
			return this.positionType;
		}
		set {
			positionType = value;
		}
	}


	/// <summary>
	/// idx keys a monster list row: column 2 hero index, 4 rank, 5 level, 6 and 7 skill levels.
	/// int.Parse throws on a non-numeric cell.
	/// </summary>
	public void initEnemy (string idx) {
		//몬스터 리스트 정보 읽어옴
		monsterList = GlobalSingleton<GameData>.instance.getDataDicLine (DicSequenceType.MonsterListSequence_dic, idx);

		//영웅 인덱스 읽어옴
		string heroIdx = monsterList [2];
		//랭크
		int heroRank = int.Parse (monsterList [4]);
		//레벨
		int heroLevel = int.Parse (monsterList [5]);

		//영웅 초기화
		initHero (heroIdx, heroRank, heroLevel);

		//초기화 이후 나오는 정보
		initLevelHeroData (heroRank, heroLevel);

		//몬스터 스킬 세팅
		initSkill ();
		initItem ();
	}

	void initSkill () {
		for (int i = 0; i < 2; i++) {
			int level = 0;
			if (i == 0) {
				level = int.Parse (monsterList [6]);
			}
			if (i == 1) {
				level = int.Parse (monsterList [7]);
			}
			// A skill level of 0 leaves that slot untouched; skillSlotDic must hold keys 0 and 1.
			if (level != 0) {
				skillSlotDic [i].SkillLevel = level;
				skillSlotDic [i].initSkillData (level);
			}
		}
	}

	void initItem () {

	}

}
