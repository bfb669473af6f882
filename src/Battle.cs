/*
 * Runs one turn-based battle scene. Start sets up the scene, then startBattle builds hero and
 * enemy slots, their sequence icons and the turn list, and readyGo plays the intro before it
 * unlocks Update. Update then drives each turn through a set of flags: the unit at the head of
 * battleSequenceList either waits for a skill or target choice, or picks a random skill.
 * doProcessSkill applies damage, statuses and effects, and nextSequenceProcess waits for the
 * effects to finish, removes dead units and rotates the turn order. The boss in raid mode (4)
 * changes phase when its HP drops past 70% and 30%, and the heroes get up to three decks before
 * the battle counts as lost.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Scene controller for the battle screen. It holds the slots, the turn order and all turn flags.
/// Many values are read straight from GlobalSingleton&lt;BattleModeManager&gt; and from CGame.
/// </summary>
public class Battle : MonoBehaviour
{
	public GameObject backgroundObj;
	/// <summary>
	/// Effect object added behind the background in tower mode (3), and again when the raid boss
	/// reaches its final phase.
	/// </summary>
	GameObject background_fx;
	public GameObject effectCanvasObj;

	public GameObject sequenceGrid;
	public Image sequenceGridBg;
	public GameObject sequenceImage_prefab;

	public GameObject heroSlot_prefab;
	public GameObject enemySlot_prefab;
	public GameObject targetBtn_prefab;

	public GameObject heroNode;
	/// <summary>
	/// Hero slots of the deck now on the field. HeroSet rebuilds this list, and the win and defeat
	/// checks scan it.
	/// </summary>
	List<BattleHeroSlot> heroes;

	public GameObject enemyNodeGrid;
	public GameObject pvpNodeGrid;
	/// <summary>
	/// Either pvpNodeGrid (mode 7) or enemyNodeGrid. initEnemies picks it before any enemy slot is
	/// created.
	/// </summary>
	GameObject enemyNodeParent;
	/// <summary>
	/// Enemy slots in spawn order. TargetProcess and the win check scan this list, and the target
	/// buttons are shown or hidden per entry.
	/// </summary>
	List<BattleEnemySlot> enemies;

	public GameObject castingEffNode;
	public GameObject startEffNode;
	public Transform damageTextNode;

	public BasePopup popupNode;

	public GameObject middleWindObj;

	public GameObject skilDescObj;
	public Text skillDescLabel;

	public GameObject skillBtn_prefab;
	public GameObject passBtn_prefab;

	public Toggle autoToggleBtn;
	public Toggle speedBtn;

	/// <summary>
	/// Set while a hero turn waits for input, so that switching auto battle on at that moment can
	/// start AttackProcess or TargetProcess for the pending choice.
	/// </summary>
	bool isWaitSkillBtn = false;
	bool isWaitTargetBtn = false;
	/// <summary>
	/// Current auto-battle state. It is loaded from PlayerPrefs "isAutoBattle" at startup and again
	/// at the start of each nextSequence, so turning the toggle off takes effect on the next turn.
	/// </summary>
	bool bAutoBattleNow = false;

	public BossProgress bossGage;

	public GameObject skillGrid_prefab;
    /// <summary>
    /// Skill grid of the hero now acting. AttackProcess picks a child button from it.
    /// </summary>
    GameObject activeSkillGrid;
	/// <summary>
	/// One skill grid per hero slot. skillGridActive hides every grid in this list before it shows
	/// the acting hero's grid.
	/// </summary>
	List<GameObject> skillGridList = new List<GameObject>();

	public TowerStartEffect fx_towerstart;

	Dictionary<int, string> zOrderEnemy;
	/// <summary>
	/// Turn order as slot GameObjects. Index 0 is the unit that acts. nextSequence moves it to the
	/// end, and dead units are removed from the list.
	/// </summary>
	List<GameObject> battleSequenceList;
	/// <summary>
	/// Head of battleSequenceList for the turn in progress. Skill code reads it as the attacker.
	/// </summary>
	GameObject currentObj;

	List<Enemy> enemyList;
	/// <summary>
	/// Skill chosen for the current turn. useSkill, the effect methods and nextSequenceProcess all
	/// read this field, not a parameter.
	/// </summary>
	EquipSkill selectSkill;

	/// <summary>
	/// Update does nothing until readyGo sets this. It is cleared on win, on final defeat and while
	/// a raid deck swap runs.
	/// </summary>
	bool isBattleStart = false;
	bool isHeroAction = false;
	bool isEnemyAction = false;
	/// <summary>
	/// True while nextSequence rotates the order and waits, so Update cannot start another turn
	/// meanwhile.
	/// </summary>
	bool isNextSequence = false;
	/// <summary>
	/// Running id given to each slot and its SequenceImage so they can be matched later. Heroes and
	/// enemies share the counter, and it keeps growing when a new raid deck is set.
	/// </summary>
	int battleIdx;

	public Vector3 enemyEffectLocalPos = new Vector3(0f, 130f, 0f);

	public float enemySizeScale = 0.8f;
	public Vector3 targetBtnLocalScale = new Vector3(1.5f,1.5f, 1.5f);
	public Vector3 targetBtnLocalPos = new Vector3(0f, 300f, 0f);

	int battleMode;
	/// <summary>
	/// Raid boss phase: 0 at first, 1 after HP drops to 70% or below, 2 at 30% or below. It selects
	/// the boss's attack, damage and idle animation names and its special-skill column.
	/// </summary>
	int RaidEventState;
	/// <summary>
	/// Non-zero only after the RaidSkillEvent call in which a threshold was crossed. It tells
	/// enemyActionProcess to play the phase change instead of attacking.
	/// </summary>
	int RaidEventflag;
	/// <summary>
	/// While true, Update holds all turns so the raid event text and animation can play.
	/// </summary>
	bool WaitRaidEventChangeing;

	/// <summary>
	/// Number of HeroSet calls so far. In raid mode the defeat branch of battleEndCheck uses it to
	/// decide which deck comes next.
	/// </summary>
	int heroDeckCount;
	
	/// <summary>
	/// Raid decks: deckDic1 and deckDic2 come from the player's decks 1 and 2, and deckDic3 holds
	/// the raid friend's heroes. Outside raid only deckDic1 is used.
	/// </summary>
	Dictionary<int, Hero> deckDic1;
	Dictionary<int, Hero> deckDic2;
	Dictionary<int, Hero> deckDic3;


	public GameObject m_tower_floor;
	public Text		m_tower_floor_txt;

	public Text		m_btn_text_win;
	public Text		m_btn_text_skip;
	MyPlayer		kPlayer;



	//--------------------------------------------------------------------------------------------------------
	void Start() {

		// Initializes GameData if it has not been loaded yet, so the scene also works when it is
		// opened without the usual loading path.
		if(!GlobalSingleton<GameData>.instance.IsGameDataInit)
		{
			GlobalSingleton<GameData>.instance.initGameData();
		}
		//-------------------------------------------------------------------

		this.kPlayer = CGame.Instance.GetPlayer ();

		Search.bSpeedFast = Search.bSpeedFast;

		// The counter is static, so it is reset here; otherwise a count left over from an earlier
		// battle scene would hold the WaitUntil in nextSequenceProcess forever.
		delayedActionCount = 0;		// 스킬 class가 자신의 파괴시점을 제어하기 위해 사용하는 변수

		RaidEventState = 0;
		RaidEventflag = 0;
		// The raid HP ratio starts at full (1.0), so the first RaidSkillEvent call compares the
		// boss's saved HP against 100%.
		this.kPlayer.raid_event_per = 1.0f;


		//---------   text init  ----------
		m_btn_text_win.text = CGameTable.Instance.Get_text(1071);



		//---------   bgm play  --------------
		if( GlobalSingleton<BattleModeManager>.instance.BattleMode == 4 )
		{
			SoundManager.instance.PlayBGM("bgm_raidbattle");
		}else{
			SoundManager.instance.PlayBGM("bgm_battle");
		}

		//--------  tower floor  -------
		this.m_tower_floor.gameObject.SetActive(false);


		// Runs after the player, text, sound and tower label are set, because startBattle reads
		// kPlayer and may turn the tower label back on.
		startBattle ();
	}


	void startBattle() {
		// Mode -1 means no mode was set. The scene then switches to mode 0 and starts a fixed
		// mission so it can run on its own.
		if(GlobalSingleton<BattleModeManager>.instance.BattleMode == -1) {
			//----------------------------
			// 디버깅용 코드

			GlobalSingleton<BattleModeManager>.instance.BattleMode = 0;
			int missionIdx = GameData.makeMissionIdx(999, 1, 0);
			GlobalSingleton<BattleModeManager>.instance.startMission(missionIdx);
		}

		popupNode.closePopup();

		middleWindObj.SetActive(false);

		// Cached for the rest of the battle. Later checks compare against these numbers: 1 and 3
		// show a floor label, 4 is raid, 6 uses the boss gauge, 7 uses the pvp grid.
		battleMode = GlobalSingleton<BattleModeManager>.instance.BattleMode;

		//-------------------------
		// background image

		string dir = "background/";
		string bgImage = string.Empty;

		bgImage = dir + GlobalSingleton<BattleModeManager>.instance.getBackgroundName();
		ImageHelper.setBackground(backgroundObj.GetComponent<Image>(), bgImage);

		if(GlobalSingleton<BattleModeManager>.instance.BattleMode == 1)
		{
			this.m_tower_floor.gameObject.SetActive(true);
			// Mode 1 shows dungeon_cur minus 10000 as the floor, so a value of 10005 is shown as
			// "5 F".
			this.m_tower_floor_txt.text = kPlayer.kPlayerInfo.dungeon_cur - 10000 + " F";
		}

		if(GlobalSingleton<BattleModeManager>.instance.BattleMode == 3)
		{
			string dir_tower = "effect/tower/";
			TowerBattleManager target = GlobalSingleton<BattleModeManager>.instance.currentBattleMode() as TowerBattleManager;
			string bg_fx_path = dir_tower + target.getBackgroundFxName();

			GameObject bkg_fx = ResourceManager.loadEffect(bg_fx_path);

			// The effect is parented under the background and its local transform reset, so it
			// sits exactly on the background at scale 1.
			background_fx = GameObject.Instantiate(bkg_fx) as GameObject;


			background_fx.transform.SetParent(backgroundObj.transform);
			background_fx.transform.localPosition = Vector3.zero;
			background_fx.transform.localRotation = Quaternion.identity;
			background_fx.transform.localScale = Vector3.one;

			//-------------------------------
			this.m_tower_floor.gameObject.SetActive(true);
			this.m_tower_floor_txt.text = kPlayer.kPlayerInfo.tower_cur + " F";
		}

		//-------------------
		backgroundObj.GetComponent<Shake> ().init ();
		// Shake components are initialized before any damage effect can call play on them.
		enemyNodeGrid.GetComponent<Shake> ().init ();

		zOrderEnemy = new Dictionary<int, string> ();

		battleSequenceList = new List <GameObject>();
		enemyList = new List<Enemy>();

		// start init
		initHeroes();
		// Heroes are created before enemies, so battleSequenceList starts with the heroes in deck
		// order and the enemies follow; the first turn goes to the first hero.
		initEnemies();

		// Removes any hero that enters the battle with 0 HP (HP carried over from an earlier
		// battle) before the first turn.
		deadHeroCheck ();

		//--------------------------------------------------------------

		// 자동전투 버튼 모드 세팅
		autoToggleBtn.onValueChanged.AddListener((bool value) => {
			this.changeAutoBattle(value);
		});

		// 고속전투 버튼 모드 세팅
		speedBtn.onValueChanged.AddListener((bool value)=>{
			this.changeSpeed(value);
		});

		initAutoBattle();
		initFastSpeed();

		// start battle
		StartCoroutine(readyGo());
	}

    /// <summary>
    /// Intro coroutine: plays the mode's opening effect and then sets isBattleStart, which is what
    /// lets Update start turns.
    /// </summary>
    IEnumerator readyGo()
    {
		// RayCast Permeability 대응
		yield return new WaitForEndOfFrame();

		SoundManager.instance.PlaySound ("eff_battle_readystart");

		if( battleMode == 4  )			// raid
		{
			RaidBattleManager mgr = GlobalSingleton<BattleModeManager>.instance.currentBattleMode() as RaidBattleManager;

			GameObject go = CGame.Instance.EffectStart(mgr.getEffect1(), 10f, this.castingEffNode.transform);
			if( go != null )
			{
				go.GetComponent<RaidText>().m_name.text = mgr.getEffec_name();	// 보스 이름
				go.GetComponent<RaidText>().m_text.text = mgr.getEffect1_text(); // 보스 설명문장

				// The 10 second wait only runs when the raid intro effect was created, so a
				// missing effect starts the battle at once.
				yield return new WaitForSeconds(10f);			// 애니와 연계 하여 10초로 긴 시간을 설정 한것 입니다
			}
		}
		if( battleMode == 3  )			// tower
		{
			TowerBattleManager mgr = GlobalSingleton<BattleModeManager>.instance.currentBattleMode() as TowerBattleManager;
			print("Tower Wave : " + mgr.actionCount);

			// The floor banner is only shown on the tower's first wave (actionCount 1). Later
			// waves start right away.
			if ( mgr.actionCount == 1 )
			{
				string text_str = " floor";
				switch (CGame.Instance.sLanguage)
				{
				case "Korean":
					text_str = " 층 도전";
					break;
				default:
					break;
				}
               
				this.fx_towerstart.Show(string.Empty + kPlayer.kPlayerInfo.tower_cur + text_str );
				yield return new WaitForSeconds(5f);		// 연출을 보여야 하니 충분히 기다림.
			}
		}
		


		isBattleStart = true;
	}


	/// <summary>
	/// Builds the hero slots. Raid loads decks 1 and 2 plus a friend deck and shows deck 1 first;
	/// every other mode uses the selected deck.
	/// </summary>
	public void initHeroes() {
		heroes	= new List<BattleHeroSlot>();

        if ( battleMode == 4 ) // raid mode
        {
            this.deckDic1 = GlobalSingleton<GameData>.instance.PlayerData.Deck_get(1);
			this.deckDic2 = GlobalSingleton<GameData>.instance.PlayerData.Deck_get(2);
			this.deckDic3 = new Dictionary<int, Hero>();

			// raid friend deck
			if( kPlayer.kRaidFriendInfo != null )
			{
				Hero friendHero1 = GlobalSingleton<GameData>.instance.PlayerData.HeroCreate(kPlayer.kRaidFriendInfo.kHeroInfo1);
				Hero friendHero2 = GlobalSingleton<GameData>.instance.PlayerData.HeroCreate(kPlayer.kRaidFriendInfo.kHeroInfo2);
				Hero friendHero3 = GlobalSingleton<GameData>.instance.PlayerData.HeroCreate(kPlayer.kRaidFriendInfo.kHeroInfo3);
				Hero friendHero4 = GlobalSingleton<GameData>.instance.PlayerData.HeroCreate(kPlayer.kRaidFriendInfo.kHeroInfo4);

				// Friend heroes are keyed 0–3 by their slot, and any hero that HeroCreate returns
				// as null is left out, so HeroSet skips that position.
				if( friendHero1 != null ) this.deckDic3.Add(0, friendHero1);
				if( friendHero2 != null ) this.deckDic3.Add(1, friendHero2);
				if( friendHero3 != null ) this.deckDic3.Add(2, friendHero3);
				if( friendHero4 != null ) this.deckDic3.Add(3, friendHero4);
			}
	
			HeroSet( this.deckDic1 );
		}else{
            this.deckDic1 = GlobalSingleton<GameData>.instance.PlayerData.SelectedDeck_get();
            HeroSet(this.deckDic1);
		}

		// Set after HeroSet has run: the first battle of a run resets every hero to max HP, and
		// later battles keep the HP that herosHpSave stored.
		if (!GlobalSingleton<BattleModeManager>.instance.getIsInitHpMp()) {
			GlobalSingleton<BattleModeManager>.instance.setIsInitHpMp(true);
		}
	}

	/// <summary>
	/// Replaces the hero side with the heroes of deckDic at keys 0 to 3. For each one it creates a
	/// position node, a slot, a hidden skill grid with one button per equipped skill plus a pass
	/// button, and a sequence icon. The slot is appended to battleSequenceList, which is not
	/// cleared here, so the enemies and any living units keep their places.
	/// </summary>
	public void HeroSet( Dictionary<int, Hero> deckDic )
	{
		heroes.Clear();
		// Old hero objects are destroyed and the grid list cleared, so a raid deck swap does not
		// leave the previous deck's slots or grids behind.
		CGame.Instance.GameObject_del_child(heroNode);
		skillGridList.Clear();

		// Counts only the positions that hold a hero. With heroes at keys 0, 2 and 3 the slots are
		// named heroSlot_0, heroSlot_1 and heroSlot_2.
		int havenum = 0;		// idx로 비교하면 포지션 이슈가 발생하여 다른값 구별용으로 사용..
        for( int i=0;  i<4;  i++  )
        {
			if(!deckDic.ContainsKey(i))
			{
				continue;
			}
			Hero heroInstance = deckDic[i];

			// position node
            RectTransform posNode = new GameObject("pos_" + i.ToString()).AddComponent<RectTransform>();
            UnityHelper.setParent(posNode, heroNode.transform);
            posNode.localScale = new Vector3(1f, 1f, 1f);
            GUIHelper.setSize(posNode, Vector2.zero);

			//	hero slot node
			GameObject slotObj = GameObject.Instantiate(heroSlot_prefab) as GameObject;
			slotObj.name = "heroSlot_" + havenum;
            
			UnityHelper.setParent(slotObj.transform, posNode.transform);
			slotObj.transform.localScale = new Vector3(1f, 1f, 1f);

			BattleHeroSlot bhSlot = slotObj.GetComponent<BattleHeroSlot>();
			bhSlot.BattleNode	= gameObject;

			bhSlot.BattleIdx	= this.battleIdx;
			bhSlot.BattleCharIdx = heroInstance.HeroIdx;
			bhSlot.initSlot(heroInstance, true, this.damageTextNode);

			ImageHelper.setIconImage(bhSlot.heroSprite, heroInstance.IconImage);
			bhSlot.nameLabel.text = heroInstance.HeroName;
			bhSlot.HaveIdx = havenum;

            this.heroes.Add(bhSlot);

			//	hp 초기화
			bool isInitHpMp = false;
			// When the flag is false, HP is reset to max on both the Hero object and the slot.
			// Otherwise the slot starts with the HP stored on the Hero.
			isInitHpMp = GlobalSingleton<BattleModeManager>.instance.getIsInitHpMp();
			if (!isInitHpMp) {
				heroInstance.Hp = heroInstance.MaxHp;
				bhSlot.initHP(heroInstance.MaxHp, heroInstance.MaxHp);
			} else {
            	bhSlot.initHP(heroInstance.Hp, heroInstance.MaxHp);
			}

#region Skill Set
			// 스킬버튼 그리드 노드 생성
			GameObject skillGridObj = GameObject.Instantiate(skillGrid_prefab) as GameObject;
			UnityHelper.setParent(skillGridObj.transform, posNode.transform);
			skillGridObj.transform.localScale = new Vector3(1f, 1f, 1f);
			// The skill grid sits 150 units above the hero's position node.
			skillGridObj.transform.localPosition = new Vector3(0f, 150f, 0f);
			bhSlot.skillGrid = skillGridObj;

			skillGridList.Add(skillGridObj);

			for (int j = 0; j < heroInstance.getEquipSkillCount (); j++) {
				// skill button node
				GameObject skillBtnObj = GameObject.Instantiate(skillBtn_prefab) as GameObject;
				skillBtnObj.name = "skillBtn_" + j;
				UnityHelper.setParent(skillBtnObj.transform, skillGridObj.transform);
				skillBtnObj.transform.localScale = new Vector3(1f, 1f, 1f);

				EquipSkill skillTemp = heroInstance.getEquipSkill(j);
				ImageHelper.setIconImage(skillBtnObj.GetComponent<SkillButton>().skillImage, skillTemp.IconImage);
				SkillButton skillBtnScriptTemp = skillBtnObj.GetComponent<SkillButton>();
				skillBtnScriptTemp.BattleObj = gameObject;
				skillBtnScriptTemp.EquipSkill = skillTemp;
				skillBtnScriptTemp.SlotIdx = j;

				// skillBtnObj is declared inside the loop, so each listener captures its own
				// button and not the last one created.
				skillBtnObj.GetComponent<Button>().onClick.AddListener(()=>{
					this.pressedSkillBtn(skillBtnObj);
				});
			}

			//	pass button node
			GameObject passBtnObj = GameObject.Instantiate (passBtn_prefab) as GameObject;
			UnityHelper.setParent(passBtnObj.transform, skillGridObj.transform);
			passBtnObj.transform.localScale = new Vector3(1f, 1f, 1f);

			passBtnObj.GetComponent<Button>().onClick.AddListener(()=>{
				this.pressedPassBtn();
			});

			// Grids start hidden; skillGridActive shows the acting hero's grid when its turn
			// comes.
			skillGridObj.SetActive(false);
#endregion


			//	sequence node
			GameObject seqObj = GameObject.Instantiate(sequenceImage_prefab) as GameObject;
			SequenceImage seqScript	= seqObj.GetComponent<SequenceImage>();
			seqScript.BattleIdx		= battleIdx;

			ImageHelper.setIconImage(seqScript.iconImage, heroInstance.IconImage);

			UnityHelper.setParent(seqObj.transform, sequenceGrid.transform);
			seqObj.transform.localScale = new Vector3(1f, 1f, 1f);

			// Called after each icon is added, so the sequence background always matches the icon
			// count.
			resizeSequenceBg();

			battleSequenceList.Add(slotObj);

			havenum++;
            this.battleIdx++;
        }
		// Incremented once per HeroSet call, no matter how many heroes were placed.
		this.heroDeckCount += 1;

    }



    /// <summary>
    /// Chooses the parent grid and how many enemy positions to read: one boss in modes 6 and 4,
    /// three in every other mode.
    /// </summary>
    public void initEnemies() {
		if (battleMode == 7) {
			enemyNodeParent = pvpNodeGrid;
		} else {
			enemyNodeParent = this.enemyNodeGrid;
		}

        enemies	= new List<BattleEnemySlot>();

		if( battleMode == 6 )				// 스토리 미션전투
		{
			this.sequenceEnemy(1);				// 1 boss
		}
		else if( battleMode == 4  )					// raid
		{
			this.sequenceEnemy(1);				// 1 boss
		}else
		{
			this.sequenceEnemy(3);			// any other modes
		}
    }

	// Enemy Sequence Battle
	public void sequenceEnemy( int enemyNum )
	{
		// The battle's monster row lists each position's monster id at column 1 + 3·i, so
		// positions 0, 1 and 2 read columns 1, 4 and 7. A value of "0" leaves that position empty.
		string idx = GlobalSingleton<BattleModeManager>.instance.getBattleMonsterIdx();

		List<string> list = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.BattleMonsterListSequence_dic, idx);

		for (int i = 0; i < enemyNum; i++) {
			string typeStr = list[(1 + (i * 3))];
			if (typeStr == "0") {
				continue;
			}

			BattleEnemySlot bes = setEnemyNode (enemyNodeParent, typeStr, i);

			bes.BattleCharIdx = typeStr;

			enemies.Add(bes);

			// target button node
			setTargetBtnNode(bes);

			// battleIdx grows after setEnemyNode and setTargetBtnNode, because both stamp the
			// current value on the slot, the sequence icon and the target button.
			battleIdx++;
		}

		SoundManager.instance.PlaySound ("eff_battle_enemyappear");
	}

	/// <summary>
	/// Creates one enemy from the monster table row for idx (column 1 is the prefab name under
	/// battle/enemy/), builds its Enemy data, wires its target button and HP bar, and adds its
	/// sequence icon. In raid mode it also starts the boss from saved progress and runs the phase
	/// check. The slot is appended to battleSequenceList here, so enemies act in position order
	/// after the heroes.
	/// </summary>
	public BattleEnemySlot setEnemyNode(GameObject parentNode, string idx, int positionType) {
		List<string> list = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.MonsterListSequence_dic, idx);

        string name = list[2];

		string dir = "battle/enemy/";

        // position node
        RectTransform posNode = new GameObject("pos_" + positionType.ToString()).AddComponent<RectTransform>();
        UnityHelper.setParent(posNode, parentNode.transform);
        posNode.localScale = new Vector3(1f, 1f, 1f);
        GUIHelper.setSize(posNode, Vector2.zero);

		string path = dir + list[1];

		GameObject original		= ResourceManager.loadEnemy(path);
		GameObject enemyObj		= GameObject.Instantiate(original);
		UnityHelper.setParent(enemyObj.transform, posNode.transform);
		enemyObj.transform.localScale = new Vector3(1f, 1f, 1f);


		battleSequenceList.Add (enemyObj);

		BattleEnemySlot bes = enemyObj.GetComponent<BattleEnemySlot>();
		bes.BattleNode		= gameObject;

		bes.BattleIdx		= battleIdx;
		bes.attr_image		= bes.gageNode.transform.Find("job_Image").GetComponent<Image>();

		Enemy enemy			= new Enemy();
		enemy.initEnemy(idx);
		enemy.PositionType	= positionType;
		enemyList.Add(enemy);

		bes.initSlot(enemy, false, this.damageTextNode);
		if (bes.attr_image != null) {
			// The attribute icon is only set when the slot's gage node has a job_Image child.
			CGame.Instance.GameObject_set_image (bes.attr_image.gameObject, GlobalSingleton<Common> .instance.attrTypeToImageName (enemy.Attr));
		}
		bes.nameLabel.text	= enemy.HeroName;

		//	mvp matchup monster size (style) edit
		bes.resetImageSizePos(enemySizeScale);

		// Captures positionType, so clicking the enemy body targets this position just like the
		// separate target button made by setTargetBtnNode.
		bes.targetBtnObj.onClick.AddListener(()=>{
			this.pressedTargetBtn(positionType);
		});

		bes.PositionType = positionType;

		// Mode 6 shows the boss's HP on the shared bossGage instead of the slot's own bar. Every
		// other mode hides bossGage.
		if( battleMode == 6 ) 				// boss battle - 스토리 미션전투 mode
		{
			bes.hpGageBar.gameObject.SetActive(false);
			bossGage.gameObject.SetActive(true);
			bes.hpBossGageBar = bossGage;
		}else{
			// general battle
			bossGage.gameObject.SetActive(false);
		}

		bes.initHP(enemy.MaxHp, enemy.MaxHp);

		if( battleMode == 4 )					// raid mode
		{
			// Stored on the player before RaidSkillEvent runs, because RaidSkillEvent reads the
			// boss HP through kPlayer.raid_boss.
			this.kPlayer.raid_boss = bes;

			// Saved progress times 0.0001 gives the fraction already removed. With raid_progress
			// 2500 the fraction is 0.25, and a boss with MaxHp 10000 starts at (int)(10000 × 0.75)
			// = 7500 HP.
			float per = (float) this.kPlayer.raid_progress * 0.0001f;	// 저장되어 있는 값( float x 1000 ), 편의상 다시 float 로 변환 ( part.5. 5.8)

			int live = (int) (enemy.MaxHp * (1f - per) );

			bes.initHP(live, enemy.MaxHp);

			// Ratio before this call is 1.0 from Start, so a boss that resumes at or below 70% or
			// 30% already gets phase 1 or 2 here, and phase 2 also swaps the background. The flag
			// set here is cleared by the next RaidSkillEvent call in enemyActionProcess, so no
			// phase-change event plays for the resumed state.
			this.RaidSkillEvent();
		}

		// sequence node
		GameObject seqObj = GameObject.Instantiate(sequenceImage_prefab) as GameObject;
		SequenceImage seqScript	= seqObj.GetComponent<SequenceImage>();
		seqScript.BattleIdx		= battleIdx;
		ImageHelper.setIconImage(seqScript.iconImage, enemy.IconImage);

		UnityHelper.setParent(seqObj.transform, sequenceGrid.transform);
		seqObj.transform.localScale = new Vector3(1f, 1f, 1f);

		resizeSequenceBg();

        return bes;
	}
	
	/// <summary>
	/// Adds a hidden target button under the enemy slot, scaled and offset by targetBtnLocalScale
	/// and targetBtnLocalPos, tagged with the current battleIdx and the slot's position. It is
	/// stored on the slot so showTargetBtns and hideTargetBtns can find it.
	/// </summary>
	public void setTargetBtnNode(BattleEnemySlot slot) {
		// target button node
		GameObject tgBtnObj = GameObject.Instantiate(targetBtn_prefab) as GameObject;
		tgBtnObj.name = "targetBtn_" + slot.PositionType;
		tgBtnObj.GetComponent<Button>().onClick.AddListener(()=>{
			this.pressedTargetBtn(slot.PositionType);
		});

		UnityHelper.setParent(tgBtnObj.transform, slot.transform);
		tgBtnObj.transform.localScale = targetBtnLocalScale;
		tgBtnObj.transform.localPosition = targetBtnLocalPos;

		tgBtnObj.gameObject.SetActive(false);

		// TargetButton에 BattleIdx, PositionType 설정

		TargetButton tgBtn = tgBtnObj.GetComponent<TargetButton>();
		tgBtn.BattleIdx		= battleIdx;
		tgBtn.PositionType	= slot.PositionType;

		slot.targetBtn = tgBtn;
	}

	/// <summary>
	/// Shows only the given skill grid, remembers it for AttackProcess and enables its buttons
	/// again, since skillGridDeactive disabled them after the hero's last choice.
	/// </summary>
	void skillGridActive(GameObject obj) {
		for (int i = 0; i < skillGridList.Count; i++) {
			skillGridList[i].SetActive(false);
		}
		obj.SetActive(true);
		activeSkillGrid = obj;

        foreach (Transform child in obj.transform)
        {
			Button childButton = child.GetComponent<Button>();
			if (childButton) {
				childButton.interactable = true;
			}
        }
	}

	/// <summary>
	/// Disables the grid's buttons without hiding the grid, so a second press in the same turn does
	/// nothing.
	/// </summary>
	void skillGridDeactive(GameObject obj) {
		foreach (Transform child in obj.transform)
        {
			Button childButton = child.GetComponent<Button>();
			if (childButton) {
				childButton.interactable = false;
			}
		}
	}

	/// <summary>
	/// Turn driver. Each frame it returns early while the battle has not started, a unit is acting,
	/// the order is rotating, a raid event is playing, or the battle just ended. Otherwise it
	/// starts the head unit's turn. A hero turn sets isHeroAction and waits for a skill (or starts
	/// AttackProcess in auto mode). An enemy turn runs enemyActionProcess right away.
	/// </summary>
	void Update() {
		if (!isBattleStart) {
			return;
		}

		if (isHeroAction || isEnemyAction) {
			return;
		}

		if (isNextSequence) {
			return;
		}

		if( this.WaitRaidEventChangeing ) return;			// raid - event 결과가 표시되는 동안 다른 행동이 진행되지 않도록

		// battleEndCheck also starts the win or defeat handling, so it runs before any new turn is
		// handed out.
		if (battleEndCheck ()) {
			return;
		}

		currentObj = battleSequenceList[0];
		if (currentObj == null) {
			return;
		}

		// 독 & 화상 처리
		if (currentObj.GetComponent<BattleBaseSlot>().isTurnPassInfectStatusSkill()) {
			StartCoroutine(nextSequence());
			return;
		}

		// battle start
		if (currentObj.GetComponent<BattleBaseSlot>().IsHero) {
			BattleHeroSlot lastBattleHeroSlot = currentObj.GetComponent<BattleHeroSlot>();
			if (lastBattleHeroSlot) {
				lastBattleHeroSlot.focusSlot();
				lastBattleHeroSlot.sequenceNowObj.SetActive(true);
				// Called after the focus, so every unit except index 0 is unfocused and loses its
				// turn marker.
				unFocusSlots();

				skillGridActive(lastBattleHeroSlot.skillGrid);

				// isHeroAction stays true until nextSequence clears it, which blocks Update
				// through both the choice and the skill.
				isWaitSkillBtn = true;

                isHeroAction = true;

				if (bAutoBattleNow) {
					StartCoroutine(AttackProcess());
				}
			}
		} else {
			BattleEnemySlot lastBattleEnemySlot = currentObj.GetComponent<BattleEnemySlot>();
			if (lastBattleEnemySlot) {
				lastBattleEnemySlot.focusSlot();
				unFocusSlots();
				isEnemyAction = true;
				enemyActionProcess();
			}
		}
	}

	/// <summary>
	/// Ends a turn. It reloads the auto setting, moves the acting unit and its icon to the end of
	/// the order, clears the action flags, ticks statuses on all living units, and removes the dead
	/// after 0.5 s. isNextSequence holds Update for a total of about 1 s.
	/// </summary>
	IEnumerator nextSequence() {
		// Refresh Auto Battle
		if(PlayerPrefs.GetInt("isAutoBattle") > 0) {
			bAutoBattleNow = true;
		} else {
			bAutoBattleNow = false;
		}

		isNextSequence = true;

		// Rotates only when the head is still the unit that acted; if that unit died and was
		// already removed, the new head keeps its place.
		if (battleSequenceList.Count > 0 && battleSequenceList[0] == currentObj) {
			battleSequenceList.RemoveAt(0);
			battleSequenceList.Add(currentObj);

			//drag and drop style
			Transform sequenceChild = sequenceGrid.transform.GetChild(0);

			// Unparenting and reparenting puts the first icon last among the grid's children, in
			// line with the slot moved to the end of the list.
			UnityHelper.setParent(sequenceChild, null);
			UnityHelper.setParent(sequenceChild, sequenceGrid.transform);
		}


		resizeSequenceBg();

		isHeroAction = isEnemyAction = false;

		infectSkillExecute();

		yield return new WaitForSeconds(0.5f);
		deadHeroCheck();

		yield return new WaitForSeconds(0.5f);

		isNextSequence = false;
	}

	void sequenceIconAutoScale() {
	}

	/// <summary>
	/// Runs each living unit's per-turn status updates, removing expired status effects and
	/// executing active ones. Enemy slots are read as BattleHeroSlot here, as in the other target
	/// lists.
	/// </summary>
	void infectSkillExecute() {
		foreach (GameObject slot in battleSequenceList) {
			BattleHeroSlot battleSlot = slot.GetComponent<BattleHeroSlot>();

			if (battleSlot.Hp > 0) {
				battleSlot.turnByRemoveStatusSkillEffect();
				battleSlot.turnByExecutedSkill();
			}
		}
	}
	
	/// <summary>
	/// Removes one slot immediately: it destroys the sequence icon with the same BattleIdx, drops
	/// the slot from the turn order and hides it, without the fade that deadHeroCheck uses.
	/// </summary>
	public void deadProcess(BattleBaseSlot baseSlot) {
		// sequence 리스트에서도 제거
		foreach (Transform child in sequenceGrid.transform)
        {
			SequenceImage si = child.gameObject.GetComponent<SequenceImage>();
			if (si.BattleIdx == baseSlot.BattleIdx) {
				UnityHelper.setParent(si.transform, null);
				GameObject.Destroy(si.gameObject);
			}
		}

		resizeSequenceBg();

		battleSequenceList.Remove(baseSlot.gameObject);

		baseSlot.gameObject.SetActive(false);

		Debug.Log("---->  deadProcess                 Destroy " + baseSlot.BattleIdx);
	}

	/// <summary>
	/// Removes every unit with HP 0 or less from the turn order. Units are collected first and
	/// removed in a second pass, because removing from battleSequenceList while iterating it with
	/// foreach would throw.
	/// </summary>
	void deadHeroCheck() {
		List<GameObject> deadUnitList = new List<GameObject>();

		foreach (GameObject go in battleSequenceList)
		{
			BattleBaseSlot battleSlot = go.GetComponent<BattleBaseSlot>();

			if (battleSlot.Hp <= 0)
			{
				deadUnitList.Add(go);
			}
		}

		foreach (GameObject go in deadUnitList)
		{
			BattleBaseSlot battleSlot = go.GetComponent<BattleBaseSlot>();

			// sequence 리스트에서도 제거
			foreach (Transform child in sequenceGrid.transform)
			{
				SequenceImage si = child.gameObject.GetComponent<SequenceImage>();

				if (si.BattleIdx == battleSlot.BattleIdx)
				{
					UnityHelper.setParent(si.transform, null);
					GameObject.Destroy(si.gameObject);
				}
			}

			resizeSequenceBg();

			battleSequenceList.Remove(go);

			if (battleSlot.IsHero) {
				battleSlot.skillGrid.SetActive(false);
			}
			// The fade runs on its own, so the dead slot is already out of the order before it
			// turns invisible.
			StartCoroutine(deadFade(go));

			if( !battleSlot.IsHero && battleMode == 4 )
			{
                // fade-out 대기하지 않고 연출 처리을 위해
				
				StartCoroutine( RaidEventChangeing(8.0f) );				// event 연출 시간을 확보하기 위해 event 의 처리는 다음 loop 까지 pending 하고 대기 시간을 준다..

				RaidBattleManager mgr = GlobalSingleton<BattleModeManager>.instance.currentBattleMode() as RaidBattleManager;
				GameObject effectObj = CGame.Instance.EffectStart(mgr.getEffect4(), 10f, this.castingEffNode.transform);

				effectObj.GetComponent<RaidText>().m_name.text = mgr.getEffec_name();	// 보스 이름
				effectObj.GetComponent<RaidText>().m_text.text = mgr.getEffect4_text(); // 보스 설명문장

                battleSlot.skeleton.AnimationState.SetAnimation(0, "die", false);
            }
		}
	}

	/// <summary>
	/// Fades the unit's skeleton to transparent black over 0.5 s, then deactivates the object.
	/// Units without a skeleton just disappear after the wait.
	/// </summary>
	IEnumerator deadFade(GameObject obj) {
		float ftime = 0.5f;

		Color color = new Color(0f, 0f, 0f, 0f);

		BattleBaseSlot baseSlot = obj.GetComponent<BattleBaseSlot>();
		if (baseSlot.skeleton != null) {
			baseSlot.skeleton.CrossFadeColor(color, ftime, false, true);
		}

		yield return new WaitForSeconds(ftime);

		obj.SetActive(false);
	}

	/// <summary>
	/// Returns true when the battle has ended, so Update stops handing out turns. Win is checked
	/// before defeat, so a turn that kills both sides counts as a win. In raid mode the first two
	/// defeats start a deck swap and return false; the swap itself clears isBattleStart.
	/// </summary>
	bool battleEndCheck() {
		bool win    = heroesWinCheck();
		bool defeat = heroesDefeatCheck();

		if (win) {
			isBattleStart = false;

			// Stars are computed while the hero slots still hold their final HP, before heroNode
			// is hidden.
			battleStarCalculator();
			StartCoroutine( battleWindDisplay() );

			heroNode.SetActive(false);
			herosHpSave();

			return true;
		} else if( defeat ) {

			// raid
			if( battleMode == 4 )
			{
				// heroDeckCount is 1 after the first deck and 2 after the second, so the friend
				// deck is the last. A deck with no heroes counts as defeated right away, and the
				// next check moves on.
				if( this.heroDeckCount == 1 )
				{
					StartCoroutine( this.HeroNextDeckSet(this.deckDic2) );
					return false;
				}else if( this.heroDeckCount == 2 )
				{
					StartCoroutine( this.HeroNextDeckSet(this.deckDic3) );	// raid 2th friend
					return false;
				}
			}


			isBattleStart = false;
			LoadingGirl.instance.gameObject.SetActive (true); //로딩창,전투에서 게임오버시 지연생기는거 임시방편입니다
            GlobalSingleton<BattleModeManager>.instance.battleCompleted(false);
			
			return true;
		}

		return false;
	}

	/// <summary>
	/// Raid deck swap: it pauses turns, requests full HP for the new deck, builds it in place of
	/// the old one, rotates the order past the acting unit and resumes turns after 2 s.
	/// </summary>
	IEnumerator HeroNextDeckSet( Dictionary<int, Hero> _deckset ) // raid
	{
		isBattleStart = false;
		yield return new WaitForSeconds(1f);

		// Clearing the flag makes HeroSet start each new hero at max HP instead of its stored HP.
		GlobalSingleton<BattleModeManager>.instance.setIsInitHpMp(false);
		this.HeroSet( _deckset );
		StartCoroutine(nextSequence());
		yield return new WaitForSeconds(2f);
		

		isBattleStart = true;
	}

	/// <summary>
	/// Copies the slots' HP and MP back to their Hero objects, so the next battle can start from
	/// them when getIsInitHpMp is true.
	/// </summary>
	void herosHpSave() {
		foreach (BattleHeroSlot battleHeroSlot in heroes) {
			battleHeroSlot.HeroInstance.Hp = battleHeroSlot.Hp;
			battleHeroSlot.HeroInstance.Mp = battleHeroSlot.Mp;
		}
	}

	/// <summary>
	/// Win sequence: shows the win banner for 2 s, then reports the result to BattleModeManager.
	/// </summary>
	IEnumerator battleWindDisplay() {
		SoundManager.instance.PlaySound ("eff_battle_win");

		middleWindObj.SetActive(true);

		yield return new WaitForSeconds(2f);

		//	  won popup이 사라지면서, mission End 처리..		// 전투끝나고 
		middleWindObj.SetActive(false);
		LoadingGirl.instance.gameObject.SetActive (true); //로딩창, 승리연출 끝나고 지연생기는거 임시방편입니다
        Debug.Log("[[[[[ heroes win ]]]]]");
		GlobalSingleton<BattleModeManager>.instance.battleCompleted(true);
	}

	/// <summary>
	/// True when every enemy slot has HP 0 or less, and also when the list is empty.
	/// </summary>
	bool heroesWinCheck() {
		for (int i = 0; i < enemies.Count; i++) {
			BattleEnemySlot enemySlot = enemies [i];
			if (enemySlot.Hp > 0) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// True when every hero slot has HP 0 or less, including when the deck placed no heroes.
	/// </summary>
	bool heroesDefeatCheck() {
		foreach (BattleHeroSlot battleHeroSlot in heroes) {
			if (battleHeroSlot.Hp > 0) {
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Starts at 1 because index 0 is the unit whose turn it is.
	/// </summary>
	void unFocusSlots() {
		for (int i = 1; i < battleSequenceList.Count; i++) {
			BattleBaseSlot bbSlot = battleSequenceList[i].GetComponent<BattleBaseSlot>();

			if (bbSlot != null) {
				bbSlot.unFocusSlot();

				if (bbSlot.IsHero) {
					//유저 턴이 오지 않을 시 다른턴 표시 끄기
					((BattleHeroSlot)bbSlot).sequenceNowObj.SetActive(false);
				}
			}
		}
	}

	//Hero Process
    public void pressedSkillBtn(GameObject obj) {
		// A press is ignored when CGame.Instance.TimeDelay_is(0.2f) returns true, and also in auto
		// mode, so a manual choice cannot race the one AttackProcess makes.
		if(CGame.Instance.TimeDelay_is(0.2f)){
			return;
		}

		if (bAutoBattleNow) {
			return;
		}

		SelectSkillStart(obj);
	}

	/// <summary>
	/// Handles a chosen skill button for the current hero: it locks the grid and reads the skill
	/// from the button's slot index. A skill with TargetTypeO 1 waits for an enemy to be picked;
	/// any other target type builds its targets and runs at once.
	/// </summary>
	public void SelectSkillStart(GameObject obj) {


		isWaitSkillBtn = false;

		BattleHeroSlot slot	= currentObj.GetComponent<BattleHeroSlot>();

		skillGridDeactive(slot.skillGrid);

		slot.sequenceNowObj.SetActive(false);

		// skill setting
		Hero hero	= slot.HeroInstance;
		if (hero == null) {
			Debug.Log ("hero is null");
		}
		SkillButton skillBtnScript = obj.GetComponent<SkillButton>();

		int skillSlotIdx	= skillBtnScript.SlotIdx;
		selectSkill	= hero.getEquipSkill(skillSlotIdx);


		// In auto mode showTargetBtns starts TargetProcess, which picks the target without input.
		if (selectSkill.TargetTypeO == 1) {	// targetO == 1 : 타겟을 한명만 고르는 스킬
			//show target button
			showTargetBtns ();
		} else {
			List<BattleHeroSlot> targets = buildTargetList ((TargetTypeSequence)selectSkill.TargetTypeO, slot);
			processSkill (slot, selectSkill, targets, false);
		}
	}

	public void pressedTargetBtn(int positionType) {
		if(CGame.Instance.TimeDelay_is(0.2f)){
			return;
		}

		if (bAutoBattleNow) {
			return;
		}

		SelectTargetBtn(positionType);
	}

	/// <summary>
	/// Applies selectSkill to the enemy at positionType. getEnemySlot returns null when no enemy
	/// has that position, and doProcessSkill skips null targets.
	/// </summary>
	void SelectTargetBtn(int positionType) {
		hideTargetBtns();

		BattleHeroSlot slot	= currentObj.GetComponent<BattleHeroSlot>();
		BattleHeroSlot targetBtnSlot =  getEnemySlot(positionType);

		processSkill (slot, selectSkill, new List<BattleHeroSlot>() { targetBtnSlot }, false);

		isWaitTargetBtn = false;
	}

	/// <summary>
	/// Runs the skill as a coroutine, so casting and effect waits do not block the frame.
	/// </summary>
	void processSkill(BattleHeroSlot attackSlot, EquipSkill skill, List<BattleHeroSlot> targets, bool isEnemy) {
		StartCoroutine(doProcessSkill(attackSlot, skill, targets, isEnemy));
	}

	//isEnemy : false = hero, true = enemy
	IEnumerator doProcessSkill(BattleHeroSlot attackSlot, EquipSkill skill, List<BattleHeroSlot> targets, bool isEnemy) {
		//캐스팅 이펙트
		if (skill.CastingEffect != "0" && !isEnemy) {
			// Waits for the full castingTime, so damage and start effects begin only after the
			// casting effect has played.
			yield return StartCoroutine(CastSkill(attackSlot.BattleCharIdx, skill.SkillName, skill.SkillDesc, skill.CastingEffect, skill.CastingTime));

			//effect sound 처리 추가
			if(skill.CastingSound != "0") {
				SoundManager.instance.PlaySound(skill.CastingSound, skill.CastingSoundDelay);
			}
		}


		Hero hero	= attackSlot.HeroInstance;
		if (hero == null) {
			Debug.Log ("hero is null");
		}

		//attack_ani
		attackSlot.attack_ani();

		// Only the raid boss's own attacks pick the attack animation for the current phase, then
		// loop the matching idle animation.
		if( battleMode == 4 && isEnemy )
		{
			if( this.RaidEventState == 1 )
			{
				attackSlot.skeleton.AnimationState.SetAnimation(0, "attack2", false);
				attackSlot.skeleton.AnimationState.AddAnimation(0, "animation2", true, 0f);

			}else
			if( this.RaidEventState == 2 )
			{
				attackSlot.skeleton.AnimationState.SetAnimation(0, "attack3", false);
				attackSlot.skeleton.AnimationState.AddAnimation(0, "animation3", true, 0f);
			}else{
				attackSlot.skeleton.AnimationState.SetAnimation(0, "attack", false);
				attackSlot.skeleton.AnimationState.AddAnimation(0, "animation", true, 0f);
			}
		}


		//시작 이펙트
		startEffectProcess(skill);

		for (int i = 0; i < targets.Count; i++) {
			BattleHeroSlot targetSlot = targets [i];

			if (targetSlot == null) {
				continue;
			}
			if (targetSlot.Hp <= 0) {
				continue;
			}

			useSkill (hero, targetSlot);

			//사격효과
			damageEffectProcess(skill, targetSlot);
		}


        //	스킬 그룹 타입 타겟	(신규 로직)
        //	지속 효과 적용 로직		// （3）스킬 인덱스 	1236~ 상태 

		List<BattleHeroSlot> s_targets = null;
		// Secondary targets come from selectSkill.TargetTypeS, with the primary targets passed in,
		// so the OneTarget case picks one of them at random.
		s_targets = buildTargetList((TargetTypeSequence)this.selectSkill.TargetTypeS, attackSlot, targets);

		for ( int i = 0; i < s_targets.Count; i++ )
		{
			BattleHeroSlot targetSlot_s = s_targets[i];
			if (targetSlot_s == null) {
				continue;
			}

			if (targetSlot_s.Hp <= 0) {
				continue;
			}

			useSkill_status (hero, targetSlot_s);

			//사격효과
			statusEffectProcess(skill, targetSlot_s);
		}

		//다음 시퀀스 넘기기
		StartCoroutine(nextSequenceProcess());
	}
	
	/// <summary>
	/// Waits for the longest damage-effect end time of the selected skill, then until every delayed
	/// skill action has decremented delayedActionCount. It then removes the dead and waits 0.5 s
	/// before the next turn begins.
	/// </summary>
	IEnumerator nextSequenceProcess() {
		float maxStartTime	= Mathf.Max(
			selectSkill.EffDamageStartTime1, selectSkill.EffDamageStartTime2, selectSkill.EffDamageStartTime3);
		float maxEndTime	= Mathf.Max(
			selectSkill.EffDamageEndTime1, selectSkill.EffDamageEndTime2, selectSkill.EffDamageEndTime3);

		yield return new WaitForSeconds(maxEndTime);
		yield return new WaitUntil(() => delayedActionCount == 0);

		deadHeroCheck();

		//위의 '좌표 체크 끝내자마자 새로운 첫번째 유닛이 행동에 돌입해서 +1 해줌
		yield return new WaitForSeconds(0.5f);

		StartCoroutine(nextSequence());
	}

	/// <summary>
	/// Shared by all instances. Skill objects raise it while they still have work to do and lower
	/// it when done, and nextSequenceProcess waits until it returns to 0.
	/// </summary>
	static int delayedActionCount = 0;		// 스킬 class가 자신의 파괴시점을 제어하기 위해 사용하는 변수
	internal static void incDelayedActionCount()
	{
		delayedActionCount++;
	}
	internal static void decDelayedActionCount()
	{
		delayedActionCount--;
	}

	/// <summary>
	/// Shows the casting effect for castingTime seconds under castingEffNode, initialized with the
	/// caster id and the skill's name and description, and waits for the same time.
	/// </summary>
	IEnumerator CastSkill(string heroIdx, string skillName, string skillDesc, string castingEffect, float castingTime) {
		GameObject go	= CGame.Instance.EffectStart(castingEffect, castingTime, castingEffNode.transform);

		CastingEffect castScript	= go.GetComponent<CastingEffect>();
		castScript.init(heroIdx, skillName, skillDesc);

		yield return new WaitForSeconds(castingTime);
	}

	/// <summary>
	/// Skips the hero's turn without using a skill. It uses the same debounce and auto-mode guard
	/// as the skill button, with a 0.3 s window.
	/// </summary>
	public void pressedPassBtn() {
		if(CGame.Instance.TimeDelay_is(0.3f)){
			return;
		}

		if (bAutoBattleNow) {
			return;
		}

		isWaitSkillBtn = false;

		SoundManager.instance.PlaySound("eff_ui_botton_com");

		BattleHeroSlot slot	= currentObj.GetComponent<BattleHeroSlot>();

		skillGridDeactive(slot.skillGrid);

		StartCoroutine(nextSequence());
	}

	/// <summary>
	/// Starts up to three start effects of the skill, each delayed by its own start time and shown
	/// for its end time. An entry named "0" is empty.
	/// </summary>
	void startEffectProcess(EquipSkill skill) {
		//effect sound 처리 추가
		if (skill.StartSound != "0") {
			SoundManager.instance.PlaySound (skill.StartSound, skill.StartSoundDelay);
		}

		for (int i = 0; i < 3; i++) {
			int importIdx	= i;
			string effName	= skill.getEffName(importIdx);

			if (effName == "0") {
				continue;
			}

			float startTime	= skill.getEffStartTime(importIdx);
			float endTime	= skill.getEffEndTime(importIdx);

			StartCoroutine(doStartEffectProcess(effName, startTime, endTime));
		}
	}

	IEnumerator doStartEffectProcess(string effName, float startTime, float endTime) {
		if (effName == "0") {
			yield return null;
			yield break;
		}
		
		//start time 
		yield return new WaitForSeconds (startTime);
		
		CGame.Instance.EffectStart(effName, endTime, startEffNode.transform);
	}

	/// <summary>
	/// Schedules up to three hit effects on one target. Names and icons come from skill, and the
	/// start and end times from selectSkill, so both refer to the same skill in every caller here.
	/// </summary>
	void damageEffectProcess(EquipSkill skill, BattleBaseSlot targetSlot) {
		//effect sound 처리 추가
		if(skill.DamageSound != "0") {
			SoundManager.instance.PlaySound(skill.DamageSound, skill.DamageSoundDelay);
		}

		for (int i = 0; i < 3; i++) {
			int importIdx	= i;
			string effName	= skill.getDamageEffName(importIdx);

			if (effName == "0") {
				continue;
			}

			float startTime		= selectSkill.getDamageEffStartTime(importIdx);
			float endTime		= selectSkill.getDamageEffEndTime(importIdx);
			string iconName		= skill.getDamageEffIconName(importIdx);
			float shakeIntencity	= skill.getShakeIntencity(importIdx);
			float shakeDecay		= skill.getShakeDecay(importIdx);
			float shakeDuration	= skill.getShakeDuration(importIdx);
			
			StartCoroutine(doDamageEffectProcess(targetSlot, effName, startTime, endTime, iconName, 
				shakeIntencity, shakeDecay, shakeDuration));
		}
	}

	/// <summary>
	/// For each non-empty damage-effect entry, schedules the status icon on the target at that
	/// entry's start time.
	/// </summary>
	void statusEffectProcess(EquipSkill skill, BattleBaseSlot targetSlot) {
		for (int i = 0; i < 3; i++) {
			int importIdx	= i;
			string effName	= skill.getDamageEffName(importIdx);

			if (effName == "0") {
				continue;
			}

			float startTime		= selectSkill.getDamageEffStartTime(importIdx);
			float endTime		= selectSkill.getDamageEffEndTime(importIdx);

			StartCoroutine(doinfectStatusDamageProcess(targetSlot, startTime));
		}
	}
	
	IEnumerator doinfectStatusDamageProcess(BattleBaseSlot targetSlot, float startTime) {
		yield return new WaitForSeconds(startTime);
		infectStatusDamageProcess(targetSlot);
	}
	
	/// <summary>
	/// After startTime, plays one hit on the target. A hero target gets the icon effect, and its
	/// icon shakes only when an enemy attacks. An enemy target gets the effect at
	/// enemyEffectLocalPos and a hit motion unless it is the acting unit; the screen shakes only
	/// when a hero attacks. A raid boss also plays its phase's damage animation.
	/// </summary>
	IEnumerator doDamageEffectProcess(BattleBaseSlot targetSlot, string effName, float startTime, float endTime, 
		string iconName, float shakeIntencity, float shakeDecay, float shakeDuration) 
	{
		yield return new WaitForSeconds(startTime);

		if (targetSlot.IsHero) {
			CGame.Instance.EffectStart(iconName, endTime, targetSlot.gameObject.transform);

			if (!currentObj.GetComponent<BattleBaseSlot>().IsHero) {
				//attached Script!
				StartCoroutine(((BattleHeroSlot)targetSlot).heroIconShake(shakeIntencity, shakeDecay, shakeDuration));
			}
		} else {
			GameObject obj = CGame.Instance.EffectStart(effName, endTime, targetSlot.gameObject.transform);
			obj.transform.localPosition = enemyEffectLocalPos;

          
			if (null != currentObj && currentObj != targetSlot.gameObject) {
				targetSlot.GetComponent<BattleEnemySlot>().changeMotion(2);	// hit motion show
			}

			if (null != currentObj && currentObj.GetComponent<BattleBaseSlot>().IsHero) {
				backgroundObj.GetComponent<Shake>().play(shakeIntencity, shakeDecay, shakeDuration);
				enemyNodeGrid.GetComponent<Shake>().play(shakeIntencity, shakeDecay, shakeDuration);
			}

			if(battleMode == 4 )
			{
				if( RaidEventState == 0 )
				{
					targetSlot.skeleton.AnimationState.SetAnimation(0, "damage", false);
					targetSlot.skeleton.AnimationState.AddAnimation(0, "animation", true, 0f);
				}

				if( RaidEventState == 1 )
				{
					targetSlot.skeleton.AnimationState.SetAnimation(0, "damage2", false);
					targetSlot.skeleton.AnimationState.AddAnimation(0, "animation2", true, 0f);
				}
			
				if( RaidEventState == 2 )
				{
					targetSlot.skeleton.AnimationState.SetAnimation(0, "damage3", false);
					targetSlot.skeleton.AnimationState.AddAnimation(0, "animation3", true, 0f);
				}
			}

		}
	}

	/// <summary>
	/// Adds the looping icon for selectSkill's first status to the target's buff grid. The prefab
	/// is chosen by the status SkillType, and nothing is added when the target already has an
	/// effect of the same type.
	/// </summary>
	public void infectStatusDamageProcess(BattleBaseSlot targetSlot) {
		string prefabPath = "prefabs/effect/";

		if(selectSkill.StatusIdx1 == "0" ) {
			return;
		}
		else if(selectSkill.StatusSkill1.SkillType == 1 ) {
			prefabPath += "Eff_S_Loop_005_S";
		}
		else if(selectSkill.StatusSkill1.SkillType == 2 ) {
			prefabPath += "Eff_S_Loop_001_S";
		}
		else if(selectSkill.StatusSkill1.SkillType == 3 ) {
			prefabPath += "Eff_S_Loop_004_S";
		}
		else if(selectSkill.StatusSkill1.SkillType == 4 ) {
			prefabPath += "Debuff_hpdown";
		}
		else if(selectSkill.StatusSkill1.SkillType == 5 ) {
			prefabPath += "Eff_S_Loop_002_S";
		}
		else if(selectSkill.StatusSkill1.SkillType == 6 ) {
			prefabPath += "Eff_S_Loop_003_S";
		}
		else if(selectSkill.StatusSkill1.SkillType == 7 ) {
			prefabPath += "Buff_Attup";
		}
		else if(selectSkill.StatusSkill1.SkillType == 8 ) {
			prefabPath += "Buff_Attdown";
		}
		else if(selectSkill.StatusSkill1.SkillType == 9 ) {
			prefabPath += "Buff_Defup";
		}
		else if(selectSkill.StatusSkill1.SkillType == 10 ) {
			prefabPath += "Eff_S_Loop_002_S";
		}
		else if(selectSkill.StatusSkill1.SkillType == 11 ) {
			prefabPath += "Buff_Damagedown";
		}
		else if(selectSkill.StatusSkill1.SkillType == 12 ) {
			prefabPath += "Buff_Hpup";
		}



		if (!targetSlot.isSameTypeStatusEffect(selectSkill.StatusSkill1.SkillType))
		{
			GameObject original = ResourceManager.loadEffect(prefabPath);
			GameObject go = GameObject.Instantiate(original) as GameObject;

			BaseEffect be = go.GetComponent<BaseEffect>();
			// The timer is turned off, so the icon stays until the status system removes it.
			be.timerOff();
			be.SkillIdx     = selectSkill.StatusIdx1;
			be.SkillType    = selectSkill.StatusSkill1.SkillType;

			be.AddTo(targetSlot.buffGrid.transform);

			targetSlot.InfectStatusSkillEffect_add(go);
		}
	}

	/// <summary>
	/// Runs an enemy turn. In raid mode it first checks for a boss phase change and spends the turn
	/// on it if one happened. Otherwise it picks a random equipped skill (or the raid phase skill),
	/// targets a random living hero or the skill's target list, and runs the skill like a hero's.
	/// </summary>
	void enemyActionProcess() {
		BattleEnemySlot slot	= currentObj.GetComponent<BattleEnemySlot>();

		Hero hero	= slot.HeroInstance;



		if( battleMode == 4 )
		{
			RaidSkillEvent ();			// 5.8. war bug fix ( part.3 )
		}

		// 이벤트 발동 시점이면
		if (RaidEventflag != 0) {

			isEnemyAction = false;					// 여기서 끊기때문에 stopped Locked 해제용

            StartCoroutine( RaidEventChangeing(10f) ); // 다음에 이어져서 나오는 event 메세지 출력을 시간 확보하기 위해 대기 시간을 준다..

            if ( RaidEventflag == 1 )
			{
				RaidBattleManager mgr = GlobalSingleton<BattleModeManager>.instance.currentBattleMode() as RaidBattleManager;
				GameObject go = CGame.Instance.EffectStart(mgr.getEffect2(), 10f, this.castingEffNode.transform);
				go.GetComponent<RaidText>().m_name.text = mgr.getEffec_name();	// 보스 이름
				go.GetComponent<RaidText>().m_text.text = mgr.getEffect2_text(); // 보스 설명문장

				slot.skeleton.AnimationState.SetAnimation(0, "change", false);
				slot.skeleton.AnimationState.AddAnimation(0, "animation2", true, 0f);
			}
			if ( RaidEventflag == 2 )
			{
				RaidBattleManager mgr = GlobalSingleton<BattleModeManager>.instance.currentBattleMode() as RaidBattleManager;
				GameObject go = CGame.Instance.EffectStart(mgr.getEffect3(), 10f, this.castingEffNode.transform);
				go.GetComponent<RaidText>().m_name.text = mgr.getEffec_name();	// 보스 이름
				go.GetComponent<RaidText>().m_text.text = mgr.getEffect3_text(); // 보스 설명문장

				slot.skeleton.AnimationState.SetAnimation(0, "change2", false);
				slot.skeleton.AnimationState.AddAnimation(0, "animation3", true, 0f);
			}
			// The order is not rotated, so once the wait ends the boss is still at the head and
			// acts again. That next RaidSkillEvent call finds no new crossing and the boss
			// attacks.
			return;		// 이벤트가 발동하였다면 이벤트를 출력하고 다른 행동은 없음
		}



		//-----------   else)   스킬 출력      ----------------
		//skill setting
		int equipSkillCount	= hero.getEquipSkillCount();
		// Random.Range with int arguments excludes the upper bound, so any of the equipped skills
		// can be picked.
		int randomIdx		= UnityEngine.Random.Range(0, equipSkillCount);

		selectSkill	= hero.getEquipSkill(randomIdx);

		if( battleMode == 4 )
		{
			// In raid the random pick above is replaced by the phase's special skill when that column holds one.
			EquipSkill raidSkill = RaidSkillEvent_getskill (hero);		// 보스몹이면 반드시 필살기 사용하도록
			if (raidSkill != null) {
				selectSkill = raidSkill;
			}
		}
		//-------------------

		List<GameObject> heroUnitList = new List<GameObject>();
		foreach (BattleHeroSlot heroSlot in heroes)
		{
			if (heroSlot.Hp > 0) {
				heroUnitList.Add(heroSlot.gameObject);
			}
		}

		int heroCount = heroUnitList.Count;
		// With no hero alive, the enemy's turn passes.
		if (heroCount <= 0) {
			StartCoroutine(nextSequence());
			return;
		}

		currentObj.GetComponent<BattleEnemySlot>().changeMotion(1);		// attack motion show 

		if (selectSkill.TargetTypeO == 1) {
			int targetHeroRandomIdx	= UnityEngine.Random.Range(0, heroCount);

			BattleHeroSlot targetHero	= heroUnitList[targetHeroRandomIdx].GetComponent<BattleHeroSlot>();
			List<BattleHeroSlot> singleTarget	= new List<BattleHeroSlot>() { targetHero };

			processSkill(slot, selectSkill, singleTarget, true);
		} else {
			List<BattleHeroSlot> targets	= buildTargetList((TargetTypeSequence)selectSkill.TargetTypeO, slot);
			processSkill(slot, selectSkill, targets, true);
		}
	}


	
	IEnumerator RaidEventChangeing( float _time )
	{
		this.WaitRaidEventChangeing = true;
		yield return new WaitForSeconds(_time);
		this.WaitRaidEventChangeing = false;
	}
	

	//----------------------------------------------------------
	List<BattleHeroSlot> buildTargetList(TargetTypeSequence targetType, BattleHeroSlot attacker, List<BattleHeroSlot> _targets = null) {
		if (targetType == TargetTypeSequence.SelfTarget) {
			return new List<BattleHeroSlot>() { attacker };
		} else if (targetType == TargetTypeSequence.OneTarget) {
			if (_targets != null) {
				int RandomTarget = UnityEngine.Random.Range(0, _targets.Count);

				if (attacker.IsHero && !_targets[RandomTarget].IsHero) {
					return new List<BattleHeroSlot>() { _targets[RandomTarget] };
				} else if (!attacker.IsHero && _targets[RandomTarget].IsHero) {
					return new List<BattleHeroSlot>() { _targets[RandomTarget] };
				}
			}
		}

		// && binds tighter than ||, so these read as All, or AllEnemy from a hero, or AllAlly from
		// an enemy. For an enemy attacker AllAlly therefore picks the enemy slots.
		bool isAvailableEnemy = targetType == TargetTypeSequence.All || (targetType == TargetTypeSequence.AllEnemy && attacker.IsHero) ||
			targetType == TargetTypeSequence.AllAlly && !attacker.IsHero;
		bool isAvailableAlly = targetType == TargetTypeSequence.All || (targetType == TargetTypeSequence.AllEnemy && !attacker.IsHero) ||
			targetType == TargetTypeSequence.AllAlly && attacker.IsHero;

		if (targetType == TargetTypeSequence.AllEnemy && attacker.IsHero) {
			// Returns the enemy slots as BattleHeroSlot references, ahead of the generic build
			// below.
			return enemies.ConvertAll(e => (BattleHeroSlot)e);
		}

		List<BattleHeroSlot> newList = new List<BattleHeroSlot>();

		if (isAvailableEnemy) {
			for (int i = 0; i < enemies.Count; i++) {
				newList.Add(enemies[i]);
			}
		}
		if (isAvailableAlly) {
			foreach (BattleHeroSlot heroSlot in heroes)
			{
				newList.Add(heroSlot);
			}
		}
		return newList;
	}

	/// <summary>
	/// Shows every enemy's target button and marks the hero as waiting for a target. In auto mode
	/// TargetProcess then picks one.
	/// </summary>
	public void showTargetBtns() {
		for (int i = 0; i < enemies.Count; i++) {
			BattleEnemySlot slot = enemies [i];
			TargetButton tgBtn = slot.targetBtn;
			tgBtn.gameObject.SetActive(true);
		}

		isWaitTargetBtn = true;

		if (bAutoBattleNow) {
			StartCoroutine(TargetProcess());
		}
	}

	public void hideTargetBtns() {
		for (int i = 0; i < enemies.Count; i++) {
			BattleEnemySlot slot = enemies [i];
			TargetButton tgBtn = slot.targetBtn;
			tgBtn.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Returns the Enemy data at positionType, or null when no enemy has that position.
	/// </summary>
	Enemy getEnemy(int positionType) {
		foreach (Enemy _enemy in enemyList)
		{
			if (_enemy.PositionType == positionType) {
				return _enemy;
			}
		}
		return null;
	}


	BattleEnemySlot getEnemySlot(int positionType) {
		for (int i = 0; i < enemies.Count; i++) {
			BattleEnemySlot _enemy = enemies [i];
			if (_enemy.PositionType == positionType) {
				return _enemy;
			}
		}
		return null;
	}

	/// <summary>
	/// Applies the damage or heal of selectSkill's first operation from attacker to one target. The
	/// value is the operation value times the skill multiplier, turned into a stat-based amount by
	/// addAttackerValueToOperationSkill. Damage can then be raised by a critical hit and by an
	/// attribute advantage. Vampire heals the attacker by the damage dealt, and a counter status on
	/// the target deals the same damage back to the attacker.
	/// </summary>
	public void useSkill(Hero attacker, BattleHeroSlot destSlot) {
		Hero victim	= destSlot.HeroInstance;
		
		BattleBaseSlot attackerBase = currentObj.GetComponent<BattleBaseSlot>();

		

		if (selectSkill.OperationIdx1 != "0") {
			SkillOperationCalcResult result	= selectSkill.OperationSkill1.calcOperationSkill ();

			//스킬배율
			result.calcValue	*= selectSkill.SkillAbilityMultiple;

			result	= addAttackerValueToOperationSkill (attacker, victim, result);

			// A heal returns right after being applied, so critical, attribute, vampire and
			// counter rules only apply to damage.
			if (result.operationType == 2) { //Heal
				int heal = destSlot.skillOperationHealCalc(attacker, attackerBase, result);
				return;
			} else {				
				float rnd = UnityEngine.Random.Range(0f, 1f);
				
				//치명타가 적용될경우
				if (rnd <= attacker.Critical_luck) {
					// A hit is critical when the 0–1 roll is at or below Critical_luck. With
					// Critical_per 0.5 a value of 300 becomes 450.
					result.calcValue *= (attacker.Critical_per + 1f); 
					result.bCritical = true;
				}



				if( attacker.IsAttrCircle(victim) )
				{
					float AttrUpValue = CGameTable.Instance.Get_system_value(1001);
					result.calcValue *= AttrUpValue;		// etc/system table value(라운드상성증가값_id-1001) - 업

					// Star bonus: 1 + system value 1040 × the attacker's Star, applied together
					// with the attribute bonus from system value 1001.
					float StarUpValue = 1.0f + (CGameTable.Instance.Get_system_value(1040) * attacker.Star);
					result.calcValue *= StarUpValue;
				}

				int damage = destSlot.skillOperationDamageCalc(attacker, attackerBase, result);

				if (result.operationType == 3) { // Vampire
					currentObj.GetComponent<BattleBaseSlot>().increamentHP(damage);
					print("Vampire Damage : " + damage);
				}

				if (destSlot.isCountAttInfectStatusSkill()) {
					currentObj.GetComponent<BattleBaseSlot>().decreamentHP(damage, false);
					print("Count Damage : " + damage);
				}
			}
		}

		if (selectSkill.OperationIdx2 != "0") {
			print("OperationIdx2 :                           " + selectSkill.OperationIdx2);
		}
	}

	/// <summary>
	/// Adds selectSkill's first status to the target when the status rolls a duration of 0 or more
	/// turns.
	/// </summary>
	public void useSkill_status(Hero attacker, BattleHeroSlot destSlot) {
		Hero victim	= destSlot.HeroInstance;

		BattleBaseSlot attackerBase = currentObj.GetComponent<BattleBaseSlot>();

		if (selectSkill.StatusIdx1 != "0") {
			SkillStatusCalcResult result	= selectSkill.StatusSkill1.calcStatusSkill ();

			if (result.durationTurn >= 0) {
				destSlot.InfectStatusSkill_add(result);
			}
		}
	}


	/// <summary>
	/// Turns the operation value into an amount based on stats. The base is the attacker's attack
	/// for its attribute (1–5, otherwise 0), or the victim's MaxHp for heals. Type 1 adds the
	/// value, type 2 multiplies by it, and type 3 takes it as a percentage. For example, Fire_att
	/// 200 with type 3 and value 150 gives (int)(200 × 1.5) = 300. The result is truncated to int.
	/// </summary>
	public SkillOperationCalcResult addAttackerValueToOperationSkill(Hero attacker, Hero victim, SkillOperationCalcResult result) {
		int calcValue = 0;
		if (attacker.Attr == 1) calcValue = attacker.Fire_att;
		if (attacker.Attr == 2) calcValue = attacker.Water_att;
		if (attacker.Attr == 3) calcValue = attacker.Wind_att;
		if (attacker.Attr == 4) calcValue = attacker.Lightning_att;
		if (attacker.Attr == 5) calcValue = attacker.Ground_att;

		//회복일 경우 타겟의 최대 hp를 기준으로 함
		if (result.operationType == 2 ) {
			calcValue = victim.MaxHp;		// 회복은 전체 hp 반영
		}

		if (result.calcValueType == 1) {
			calcValue	= (int)(calcValue + result.calcValue);
		} else if (result.calcValueType == 2) {
			calcValue	= (int)(calcValue * result.calcValue);
		} else if (result.calcValueType == 3) {
			float addRatio	= result.calcValue / 100f;
			float addCalc = calcValue * addRatio;

			calcValue = (int)addCalc;
		}

		result.calcValue = calcValue;

		return result;
    }

	/// <summary>
	/// Sets the sequence background width to fit all icons. Width = cell width × count + spacing ×
	/// (count − 1), so 5 icons of 80 with spacing 10 give 440.
	/// </summary>
	public void resizeSequenceBg() {
		int seqChildCount = sequenceGrid.transform.childCount;

		Vector2 seqCellSize = sequenceGrid.GetComponent<GridLayoutGroup>().cellSize;
		Vector2 seqSpace = sequenceGrid.GetComponent<GridLayoutGroup>().spacing;

		Vector2 sizeTemp	= sequenceGridBg.GetComponent<RectTransform>().sizeDelta;

		sizeTemp.x	= seqCellSize.x * seqChildCount + seqSpace.x * (seqChildCount - 1);

		sequenceGridBg.GetComponent<RectTransform>().sizeDelta = sizeTemp;
	}

	public void pressedPauseBtn() {
		SoundManager.instance.PlaySound("eff_ui_botton_com");

		popupNode.showPopup(0);
	}

	/// <summary>
	/// Leaves the battle for the scene of the current mode (0 world map, 1 dungeon, 2 dark area, 3
	/// tower, 4 raid). For other modes it only closes the popup and clears bMissionContinue.
	/// </summary>
	public void pressedStopBattleBtn() {
		if(CGame.Instance.TimeDelay_is(0.3f)){
			return;
		}

		popupNode.closePopup();

		GlobalSingleton<GameData>.instance.PlayerData.bMissionContinue = false;

		//--------------------------------------
		// 나가기 버튼을 눌렀을 때
		if (battleMode == 0) {
			LoadingGirl.instance.changeScene("scWorldMap");
		} else if (battleMode == 1) {
			LoadingGirl.instance.changeScene("scDungeon");
		} else if (battleMode == 2) {
			LoadingGirl.instance.changeScene("scDarkArea");
		} else if (battleMode == 3) {
			LoadingGirl.instance.changeScene("scTower");
		} else if (battleMode == 4)
        {
			LoadingGirl.instance.changeScene("scRaid");
		}
	}

	public void pressedContinueBtn() {
		if(CGame.Instance.TimeDelay_is(0.3f)){
			return;
		}

		popupNode.closePopup();
	}

	/// <summary>
	/// Called through the speed toggle's listener. It only sets Search.bSpeedFast for this session.
	/// </summary>
	public void changeSpeed(bool fast) {
		Search.bSpeedFast = fast;
	}

	/// <summary>
	/// Restores the speed toggle from PlayerPrefs "fastSpeed" (default 0). Its listener passes the
	/// value on to changeSpeed.
	/// </summary>
	public void initFastSpeed() {
		int _isFast = PlayerPrefs.GetInt("fastSpeed", 0);

		if (_isFast > 0) {
			speedBtn.isOn = true;
		} else {
			speedBtn.isOn = false;
		}
	}

	/// <summary>
	/// Saves the toggle to PlayerPrefs. Turning it on while a hero waits for a skill or a target
	/// starts the matching auto process right away. Turning it off leaves bAutoBattleNow set until
	/// the next nextSequence reloads it from PlayerPrefs, and it also clears bMissionContinue.
	/// </summary>
	public void changeAutoBattle(bool isOn) {
		if (isOn) {
			PlayerPrefs.SetInt("isAutoBattle", 1);
			if (bAutoBattleNow == false) {
				bAutoBattleNow = true;
				if (isWaitSkillBtn) {
					StartCoroutine(AttackProcess());
				} else if (isWaitTargetBtn) {
					StartCoroutine(TargetProcess());
				}
			}
		} else {
			PlayerPrefs.SetInt("isAutoBattle", 0);
			GlobalSingleton<GameData>.instance.PlayerData.bMissionContinue = false;
		}
	}

	public void initAutoBattle() {
		int _isAuto = PlayerPrefs.GetInt("isAutoBattle");

		//초기화면 자동전투 버튼 상태
		if (_isAuto > 0) {
			autoToggleBtn.isOn = true;
		} else {
			autoToggleBtn.isOn = false;
		}

		//초기화면 바로 시작시 전투 상태
		if (_isAuto > 0) {
			bAutoBattleNow = true;
		} else {
			bAutoBattleNow = false;
		}
	}

	/// <summary>
	/// Picks a random skill for the acting hero after 0.5 s. Random.Range excludes skillCount − 1,
	/// so the last child, which is the pass button, is never chosen.
	/// </summary>
	IEnumerator AttackProcess() {
		yield return new WaitForSeconds(0.5f);

		int skillCount = activeSkillGrid.transform.childCount;
		int seed = UnityEngine.Random.Range(0, skillCount - 1);
		SelectSkillStart(activeSkillGrid.transform.GetChild(seed).gameObject);
	}

	/// <summary>
	/// After 0.5 s targets the first enemy in spawn order that is still alive. If none is alive,
	/// nothing is chosen.
	/// </summary>
	IEnumerator TargetProcess() {
		yield return new WaitForSeconds(0.5f);

		for (int i = 0; i < enemies.Count; i++) {
			BattleEnemySlot _enemy = enemies [i];
			if (_enemy.Hp > 0) {
				SelectTargetBtn(_enemy.PositionType);
				break;
			} else {
				continue;
			}
		}
	}


	//배틀 하고 난 뒤 별갯수
	public void battleStarCalculator() {
		// Counts against a fixed party of four, so positions with no hero count as alive. Four
		// alive gives 3 stars, three gives 2, two gives 1, and fewer gives 0.
		int totalMember = 4;	

		int liveHeroCount	= totalMember;

		foreach (BattleHeroSlot battleHeroSlot in heroes) {
			if (battleHeroSlot.Hp <= 0) {
				liveHeroCount--;
				Debug.Log("liveHeroCount : " + liveHeroCount);
			}
		}

		int starPoint	= 0; //별 갯수

		if (totalMember == liveHeroCount) {
			starPoint	= 3;
		} else if (totalMember - 1 == liveHeroCount) {
			starPoint	= 2;
		} else if (totalMember - 2  == liveHeroCount) {
			starPoint	= 1;
		}

        GlobalSingleton<BattleModeManager>.instance.setStarPoint(starPoint);

	}

	/// <summary>
	/// Sets the boss gauge to hpValue / maxValue, and to 0 when the HP is 0 or below.
	/// </summary>
	public void calcBossGage(int hpValue, int maxValue) {
		float gagePercent = 0f;
		if (hpValue > 0) {
			gagePercent = (float) hpValue / (float) maxValue;
		}
		bossGage.setProgressPercent(gagePercent);
	}

	/// <summary>
	/// Compares the boss's HP ratio with the one from the last call and stores the new one.
	/// Dropping from above 0.7 to 0.7 or below sets phase 1, and from above 0.3 to 0.3 or below
	/// sets phase 2. When one hit crosses both (0.8 to 0.2), phase 2 wins. Only phase 2 also swaps
	/// the background and adds its background effect.
	/// </summary>
	void RaidSkillEvent()
	{
		RaidEventflag = 0;

		float past = this.kPlayer.raid_event_per;
		float new_ = this.kPlayer.raid_event_per = (float)kPlayer.raid_boss.Hp / (float)kPlayer.raid_boss.maxHp;

		// hp 70% / hp 30% 에서 이벤트 발생
		if( past > 0.7f && new_ <= 0.7f )
		{
			RaidEventflag = 1;
			RaidEventState = 1;
		}
		if( past > 0.3f && new_ <= 0.3f )
		{
			RaidEventflag = 2;
			RaidEventState = 2;
		}

		if( RaidEventflag == 2 )
		{
			RaidBattleManager mgr = GlobalSingleton<BattleModeManager>.instance.currentBattleMode() as RaidBattleManager;
			ImageHelper.setBackground(backgroundObj.GetComponent<Image>(), mgr.getBackgroundName2() );

			GameObject bkg_fx = ResourceManager.loadEffect( mgr.getBackgroundFxName() );
			if( bkg_fx != null )
			{
				background_fx = GameObject.Instantiate(bkg_fx) as GameObject;

				background_fx.transform.SetParent(backgroundObj.transform);
				background_fx.transform.localPosition = Vector3.zero;
				background_fx.transform.localRotation = Quaternion.identity;
				background_fx.transform.localScale = Vector3.one;
			}
		}
	}

	/// <summary>
	/// Picks the raid boss's special skill for the current phase from its hero table row: column 10
	/// + 2·phase plus 0 or 1 at random, so phase 0 uses column 10 or 11, phase 1 uses 12 or 13, and
	/// phase 2 uses 14 or 15. A value of "0" returns null and keeps the normal random skill.
	/// </summary>
	EquipSkill RaidSkillEvent_getskill( Hero _hero )
	{
		List<string> list;
		list = GlobalSingleton<GameData>.instance.getDataDicLine (DicSequenceType.HeroInfoSequence_dic, _hero.HeroIdx);
		string skIdx = list[10 + (RaidEventState * 2) + UnityEngine.Random.Range (0, 2)];	// 필살기는 2개 이기 때문에 처리 한것

		if (skIdx != "0") {																// 원거리 or 근거리 타입		스킬
			EquipSkill skill = new EquipSkill();
			skill.initSkill(skIdx, 1);
			return skill;
		} else {
			return null;
		}
	}

}
