/*
 * Holds the game's static tables and some shared UI state in one persistent singleton.
 * initGameData runs once: loadAllLists reads each CSV under Resources/tablelists into a
 * string-keyed row dictionary, or a two-level dictionary for three tables, and then
 * initPreHeroData scans the hero table to collect starter hero ids and preload their icon sprites.
 * Callers then read rows through the switch accessors keyed by DicSequenceType or
 * DoubleDicSequenceType. The player properties pass straight through to a CPlayer that must first
 * be supplied through initPlayerData. Mission ids pack difficulty, region and sub-area into one
 * int through makeMissionIdx and nextMissionIdx.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

/**
 * @brief	게임에서 사용되는 전역 데이터 관리용 클래스
 */
public class GameData : GlobalSingleton<GameData>
{

    // csv 리더 클래스
    private CSVReader csvReader;
    /// <summary>
    /// Null until initPlayerData is called; every player property below dereferences it, so
    /// touching them earlier throws NullReferenceException.
    /// </summary>
    private CPlayer playerData;
    /// <summary>
    /// Set only at the end of initGameData, after both loading steps finish without throwing, so
    /// later calls return at once.
    /// </summary>
    private bool isGameDataInit;

    public CPlayer PlayerData { get { return playerData; } }
    public void initPlayerData(CPlayer d) { this.playerData = d; }
    public string NickName { get { return playerData.NickName; } set { playerData.NickName = value; } }
    public int Level { get { return playerData.Level; } set { playerData.Level = value; } }
    public int Exp { get { return playerData.Exp; } set { playerData.Exp = value; } }
    public int BattleTicket { get { return playerData.BattleTicket; } set { playerData.BattleTicket = value; } }
    public int Coin { get { return playerData.Coin; } set { playerData.Coin = value; } }
    /// <summary>
    /// There is no setter; initPlayerInfo writes the starting amount into CPlayer.CashFree instead.
    /// </summary>
    public int Cash { get { return playerData.Cash; } }
    //영웅 전체 담긴 갯수
    public int heroCount { get; private set; }
    public bool IsGameDataInit { get { return isGameDataInit; } }

    //공용 상태저장 변수
    private int selectMissionID;
    public int SelectMissionID { get { return selectMissionID; } set { selectMissionID = value; } }
    private StoreItemTypeSequence selectStoreTab = StoreItemTypeSequence.Hero;
    public StoreItemTypeSequence SelectStoreTab { get { return selectStoreTab; } set { selectStoreTab = value; } }

    //영웅 관련 상수
    //초기 시작 영웅 때문에 필요
    private List<int> onlyHeroIdxList;
    /// <summary>
    /// Returns the list itself, so callers' changes affect the stored list; initPreHeroData fills
    /// it with the heroes whose column 6 is 1.
    /// </summary>
    public List<int> OnlyHeroIdxList { get { return onlyHeroIdxList; } }
    /// <summary>
    /// Keyed by the parsed integer hero key and read through getHeroIconImage.
    /// </summary>
    private Dictionary<int, Sprite> heroIconImageDic; //아이콘들
    public string ToSceneName { get; set; }

    private bool isSkillPoint = true;
    public bool IsSkillPoint { get { return isSkillPoint; } set { isSkillPoint = value; } }


    //영웅 정보
    private Dictionary<string, List<string>> heroInfoDic;

    //몬스터 정보
    private Dictionary<string, List<string>> monsterListDic;
    private Dictionary<string, List<string>> battleMonsterListDic;
    //보상 정보
    private Dictionary<string, List<string>> rewardListDic;

    //스킬 정보
    private Dictionary<string, List<string>> skillListDic;
    private Dictionary<string, List<string>> skillStatusListDic;
    private Dictionary<string, List<string>> skillOperationListDic;

    //아이템 정보
    private Dictionary<string, List<string>> itemListDic;
    private Dictionary<string, List<string>> itemStrengthenDic;

    private Dictionary<string, List<string>> consumableItemListDic;

    //상점 정보
    private Dictionary<string, List<string>> storeListDic;

    //영응 뽑기 비용 리스트
    private Dictionary<string, List<string>> storeHeroListDic;
    //User 정보
    private Dictionary<string, List<string>> playerExpDic;
    //Mission 정보
    private Dictionary<string, List<string>> questMissionDic;
    //반복 Mission 정보
    private Dictionary<string, List<string>> repeatMissionDic;
    //업적 Mission 정보
    private Dictionary<string, List<string>> achievementDic;

    //Battle Mode 정보
    private Dictionary<string, List<string>> dungeonBattleDic;
    private Dictionary<string, List<string>> darkAreaDic;
    private Dictionary<string, List<string>> towerBattleDic;
    private Dictionary<string, List<string>> raidDic;
    //월드맵 미션 정보 (key: 난이도*10000 + 지역*100 + 서브지역)
    private Dictionary<string, List<string>> missionDic;

    //건물 잠김상태 테이블
    private Dictionary<string, List<string>> ruinedBuildingDic;

    //영혼 정화 정보
    private Dictionary<string, List<string>> fallenHeroDic;

    private Dictionary<string, List<string>> explorerDic;
    private Dictionary<string, List<string>> chrGradeDic;

    private Dictionary<string, List<string>> noticeDic;

    //heroData 정보
    private Dictionary<string, Dictionary<string, List<string>>> heroDataDoubleDic;
    //equipItemLevelUpExp 정보
    private Dictionary<string, Dictionary<string, List<string>>> equipItemLevelUpExpDoubleDic;
    //skillLevelUp 정보
    private Dictionary<string, Dictionary<string, List<string>>> skillLevelUpDoubleDic;

    //missionStory 정보
    private Dictionary<string, List<string>> missionStory;
    /// <summary>
    /// Reset to 1 by initMissionStory, with maxStoryIdx set to the story row count.
    /// </summary>
    public int currentStoryIdx;
    public int maxStoryIdx;

    /// <summary>
    /// 해당 enum 타입에 해당하는 Dictionary 아이템의 수를 반환합니다.
    /// </summary>
    /// <param name="type">enum 타입</param>
    public int getDataDicCount(DicSequenceType type)
    {
        // Unlisted types, MissionSequence_dic among them, fall through to return 0; a table whose
        // file was missing or empty is null here, and Count on it throws NullReferenceException.
        switch (type)
        {
            case DicSequenceType.BattleMonsterListSequence_dic:
                return battleMonsterListDic.Count;
            case DicSequenceType.HeroInfoSequence_dic:
                return heroInfoDic.Count;
            case DicSequenceType.MonsterListSequence_dic:
                return monsterListDic.Count;
            case DicSequenceType.RewardListSequence_dic:
                return rewardListDic.Count;
            case DicSequenceType.SkillListSequence_dic:
                return skillListDic.Count;
            case DicSequenceType.SkillStatusListSequence_dic:
                return skillStatusListDic.Count;
            case DicSequenceType.SkillOperationListSequence_dic:
                return skillOperationListDic.Count;
            case DicSequenceType.ItemListSequence_dic:
                return itemListDic.Count;
            case DicSequenceType.ItemStrengthenSequence_dic:
                return itemStrengthenDic.Count;

            case DicSequenceType.ConsumableItemListSequence_dic:
                return consumableItemListDic.Count;

            case DicSequenceType.StoreListSequence_dic:
                return storeListDic.Count;
            case DicSequenceType.StoreHeroListSequence_dic:
                return storeHeroListDic.Count;
            case DicSequenceType.PlayerExpListSequence_dic:
                return playerExpDic.Count;
            case DicSequenceType.QuestMissionListSequence_dic:
                return questMissionDic.Count;
            case DicSequenceType.RepeatMissionListSequence_dic:
                return repeatMissionDic.Count;
            case DicSequenceType.AchievementListSequence_dic:
                return achievementDic.Count;

            case DicSequenceType.DungeonBattle_dic:
                return dungeonBattleDic.Count;
            case DicSequenceType.DarkAreaListSequence_dic:
                return darkAreaDic.Count;
            case DicSequenceType.TowerBattle_dic:
                return towerBattleDic.Count;
            case DicSequenceType.Raid_dic:
                return raidDic.Count;

            case DicSequenceType.RuinedBuildingsListSequence_dic:
                return ruinedBuildingDic.Count;

            case DicSequenceType.FallenHeroListSequence_dic:
                return fallenHeroDic.Count;
            case DicSequenceType.ExplorerListSequence_dic:
                return explorerDic.Count;
            case DicSequenceType.ChrGradeSequence_dic:
                return chrGradeDic.Count;
            case DicSequenceType.Notice_dic:
                return noticeDic.Count;
            default:
                break;
        }

        return 0;
    }

    /// <summary>
    /// 해당 enum 타입에 해당하는 Dictionary 데이터를 반환합니다.
    /// </summary>
    /// <param name="type">enum 타입</param>
    public Dictionary<string, List<string>> getDataDic(DicSequenceType type)
    {
        // Returns the stored dictionary itself, so edits by the caller change the shared table;
        // unlisted types give null, as does a table whose CSV was missing or empty.
        switch (type)
        {
            case DicSequenceType.BattleMonsterListSequence_dic:
                return battleMonsterListDic;
            case DicSequenceType.HeroInfoSequence_dic:
                return heroInfoDic;
            case DicSequenceType.MonsterListSequence_dic:
                return monsterListDic;
            case DicSequenceType.RewardListSequence_dic:
                return rewardListDic;
            case DicSequenceType.SkillListSequence_dic:
                return skillListDic;
            case DicSequenceType.SkillStatusListSequence_dic:
                return skillStatusListDic;
            case DicSequenceType.SkillOperationListSequence_dic:
                return skillOperationListDic;
            case DicSequenceType.ItemListSequence_dic:
                return itemListDic;
            case DicSequenceType.ItemStrengthenSequence_dic:
                return itemStrengthenDic;

            case DicSequenceType.ConsumableItemListSequence_dic:
                return consumableItemListDic;

            case DicSequenceType.StoreHeroListSequence_dic:
                return storeHeroListDic;
            case DicSequenceType.StoreListSequence_dic:
                return storeListDic;
            case DicSequenceType.PlayerExpListSequence_dic:
                return playerExpDic;
            case DicSequenceType.QuestMissionListSequence_dic:
                return questMissionDic;
            case DicSequenceType.RepeatMissionListSequence_dic:
                return repeatMissionDic;
            case DicSequenceType.AchievementListSequence_dic:
                return achievementDic;

            case DicSequenceType.DungeonBattle_dic:
                return dungeonBattleDic;
            case DicSequenceType.DarkAreaListSequence_dic:
                return darkAreaDic;
            case DicSequenceType.TowerBattle_dic:
                return towerBattleDic;
            case DicSequenceType.Raid_dic:
                return raidDic;

            case DicSequenceType.RuinedBuildingsListSequence_dic:
                return ruinedBuildingDic;

            case DicSequenceType.FallenHeroListSequence_dic:
                return fallenHeroDic;
            case DicSequenceType.ExplorerListSequence_dic:
                return explorerDic;
            case DicSequenceType.ChrGradeSequence_dic:
                return chrGradeDic;
            case DicSequenceType.Notice_dic:
                return noticeDic;
            default:
                break;
        }

        return null;
    }

    /// <summary>
    /// 해당 enum 타입에 해당하는 Dictionary 데이터의 key 값의 해당하는 list를 반환합니다.
    /// </summary>
    /// <param name="type">enum 타입</param>
    /// <param name="key">dic의 key 값</param>
    public List<string> getDataDicLine(DicSequenceType type, string key)
    {
        // Each case uses the indexer, so an absent key throws KeyNotFoundException rather than
        // returning null; only unlisted types reach the final null.
        switch (type)
        {
            case DicSequenceType.BattleMonsterListSequence_dic:
                return battleMonsterListDic[key];
            case DicSequenceType.HeroInfoSequence_dic:
                return heroInfoDic[key];
            case DicSequenceType.MonsterListSequence_dic:
                return monsterListDic[key];
            case DicSequenceType.RewardListSequence_dic:
                return rewardListDic[key];
            case DicSequenceType.SkillListSequence_dic:
                return skillListDic[key];
            case DicSequenceType.SkillStatusListSequence_dic:
                return skillStatusListDic[key];
            case DicSequenceType.SkillOperationListSequence_dic:
                return skillOperationListDic[key];
            case DicSequenceType.ItemListSequence_dic:
                return itemListDic[key];
            case DicSequenceType.ItemStrengthenSequence_dic:
                return itemStrengthenDic[key];

            case DicSequenceType.ConsumableItemListSequence_dic:
                return consumableItemListDic[key];

            case DicSequenceType.StoreListSequence_dic:
                return storeListDic[key];
            case DicSequenceType.PlayerExpListSequence_dic:
                return playerExpDic[key];
            case DicSequenceType.QuestMissionListSequence_dic:
                return questMissionDic[key];
            case DicSequenceType.RepeatMissionListSequence_dic:
                return repeatMissionDic[key];
            case DicSequenceType.AchievementListSequence_dic:
                return achievementDic[key];

            case DicSequenceType.DungeonBattle_dic:
                return dungeonBattleDic[key];
            case DicSequenceType.DarkAreaListSequence_dic:
                return darkAreaDic[key];
            case DicSequenceType.TowerBattle_dic:
                return towerBattleDic[key];
            case DicSequenceType.Raid_dic:
                return raidDic[key];
            // missionDic keys are computed at load, so look-ups must pass makeMissionIdx(region,
            // sub, diff).ToString(); region 3, sub 5, difficulty 2 gives "20305".
            case DicSequenceType.MissionSequence_dic:
                return missionDic[key];

            case DicSequenceType.RuinedBuildingsListSequence_dic:
                return ruinedBuildingDic[key];

            case DicSequenceType.FallenHeroListSequence_dic:
                return fallenHeroDic[key];
            case DicSequenceType.ExplorerListSequence_dic:
                return explorerDic[key];
            case DicSequenceType.ChrGradeSequence_dic:
                return chrGradeDic[key];
            case DicSequenceType.Notice_dic:
                return noticeDic[key];
            default:
                break;
        }

        return null;
    }

    /// <summary>
    /// 해당 enum 타입에 해당하는 DoubleDictionary 데이터의 firstKey, secondKey 값의 해당하는 list를 반환합니다.
    /// </summary>
    /// <param name="type">enum 타입</param>
    /// <param name="firstKey">doubleDic의 첫 번째 key 값</param>
    /// <param name="secondKey">doubleDic의 두 번째 key 값</param>
    public List<string> getDataDoubleDicLine(DoubleDicSequenceType type, string firstKey, string secondKey)
    {
        // Both levels use the indexer, so a missing first or second key throws
        // KeyNotFoundException; unlisted types return null.
        switch (type)
        {
            case DoubleDicSequenceType.HeroDataSequence_dic:
                return heroDataDoubleDic[firstKey][secondKey];
            case DoubleDicSequenceType.EquipItemLevelUpExpSequence_dic:
                return equipItemLevelUpExpDoubleDic[firstKey][secondKey];
            case DoubleDicSequenceType.SkillLevelUpSequence_dic:
                return skillLevelUpDoubleDic[firstKey][secondKey];
            default:
                break;
        }

        return null;
    }

    /// <summary>
    /// 해당 enum 타입에 해당하는 Dictionary 데이터의 key 값의 해당하는 list의 index 값에 해당하는 string 데이터를 반환합니다.
    /// </summary>
    /// <param name="type">enum 타입</param>
    /// <param name="key">dic의 key 값</param>
    /// <param name="sequence">해당하는 list의 인덱스</param>
    public string getDataDicData(DicSequenceType type, string key, int sequence)
    {
        // Failures of getDataDicLine propagate, and a sequence outside 0 to Count-1 throws
        // ArgumentOutOfRangeException.
        List<string> data = getDataDicLine(type, key);

        return data[sequence];
    }

    public void initMissionStory()
    {
        // The index starts at 1, so a walk from 1 to maxStoryIdx inclusive visits as many indices
        // as there are story rows.
        currentStoryIdx = 1;
        maxStoryIdx = countMsssionStory();
    }
    public int countMsssionStory()
    {
        return missionStory.Count;
    }
    public List<string> getStoryLine(string key)
    {
        return missionStory[key];
    }

    /// <summary>
    /// 해당 missionId에 해당하는 missionStory Dictionary 데이터의 key 값의 해당하는 list의 index 값에 해당하는 string 데이터를 반환합니다.
    /// </summary>
    /// <param name="key">missionStory의 key 값</param>
    /// <param name="sequence">해당하는 missionStory의 enum</param>
    public string getStoryData(string key, StoryTableSequence sequence)
    {
        List<string> data = missionStory[key];

        // The enum value is used directly as the column index, so StoryTableSequence members must
        // match column positions in the story rows.
        return data[(int)sequence];
    }

    public List<string> getMissionLine(int region, int sub, int diff)
    {
        List<string> list = new List<string>();

        return list;
    }

    public static int makeMissionIdx(int region, int sub, int diff)
    {
        // Region and sub each take two decimal digits, so they must stay within 0 to 99 for the
        // packing to be reversible; region 3, sub 5, diff 2 gives 20000 + 300 + 5 = 20305.
        return (diff * 10000) + (region * 100) + sub;
    }

    public static int nextMissionIdx(int _index)
    {
        // Unpacks the three fields with the inverse of makeMissionIdx before stepping.
        int diff = _index / 10000;
        int region = (_index % 10000) / 100;
        int sub = (_index % 100);

        // Sub-areas run 1 to 10 and regions 1 to 7, and passing either bound carries into the next
        // field: 10710 (diff 1, region 7, sub 10) becomes sub 11, then region 8 sub 1, then diff 2
        // region 1 sub 1, giving 20101.
        sub++;

        if (sub > 10)
        {
            region++;
            sub = 1;
        }
        // Checked even without a sub carry, so an input region already above 7 also rolls over to
        // the next difficulty.
        if (region > 7)
        {
            diff++;
            region = 1;
            sub = 1;
        }

        return makeMissionIdx(region, sub, diff);
    }



    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void initGameData()
    {
        // If loading throws, the flag stays false and the next call starts the whole load again.
        if (isGameDataInit)
        {
            return;
        }

        Debug.Log("initGameData...");

        // Must run before initPreHeroData, which reads the heroInfoDic filled here.
        loadAllLists();

        // 시작하는 영웅 init
        initPreHeroData();

        isGameDataInit = true;
    }

    public void initPlayerInfo(string nickName, int level, int exp, int battleTicket, int coin, int cash)
    {
        // Each assignment goes through a property setter into playerData, so initPlayerData must
        // have run first.
        NickName = nickName;
        Level = level;
        Exp = exp;
        BattleTicket = battleTicket;
        Coin = coin;
        playerData.CashFree = cash;
    }

    /// <summary>
    /// 게임에 사용되는 모든 테이블 csv 파일을 Dictionary에 로드하는 함수
    /// 해당 파일은 101010:010 과 같은 형식으로 파싱되어 있어야 한다.
    /// </summary>
    public void loadAllLists()
    {
        // loadcsvList and loadcsvListToDoubleDic both use this field, so they only work once
        // loadAllLists has created it.
        csvReader = new CSVReader();

        //////////////////////////////////////////////
        //
        //  !!!주의 csv 파일에 key 값은 로드 순서에 맞게 첫번째 열에 위치해야 됩니다.!!!
        //
        //////////////////////////////////////////////

        // 영웅정보에 대한 csv 파일은 첫 번째 숫자가 카테고리, 두 번째 숫자가 영웅의 타입, 세 번째 숫자가 영웅의 종족등의 특성과 관련되어 있다.
        heroInfoDic = loadcsvList("heroInfo");

        // 몬스터정보에 대한 csv 파일은 첫 번째 숫자가 타입, 두 번째 숫자가 속성, 세 번째 숫자가 AI등의 특성과 관련되어 있다.
        battleMonsterListDic = loadcsvList("battleMonsterList");
        monsterListDic = loadcsvList("monsterList");

        // 보상의 경우에는 200대 스킬은 무조건 마도학 뽑기로 보상받도록 되어 있으며 해당 스킬테이블을 참조하여 읽어오도록 한다.(200010 은 스킬테이블 참조)
        rewardListDic = loadcsvList("rewardList");

        // 스킬정보에 대한 csv 파일은 첫 번째 숫자가 마도학+소환+일반공격+클래스, 두 번째 숫자가 속성, 세 번째 숫자가 효과등의 특성과 관련되어 있다.
        skillListDic = loadcsvList("skillList");
        skillStatusListDic = loadcsvList("skillStatusList");
        skillOperationListDic = loadcsvList("skillOperationList");

        // 아이템정보에 대한 csv 파일은 첫번째 숫자가 주무기_보조무기_갑옷 이며 2번째 숫자가 이것들을 업그레이드 하거나 강화하게되는 스텟과 연결된다.
        itemListDic = loadcsvList("itemList");
        itemStrengthenDic = loadcsvList("itemStrengthen");

        // 소모아이템 정보
        consumableItemListDic = loadcsvList("consumableItemList");

        // 상점에 대한 csv 파일 카테코리(장비_웨이브_소환석) / _젬,골드,웨이브조각 / /(1,2,3등 가격)
        storeListDic = loadcsvList("storeList");
        storeHeroListDic = loadcsvList("storeHeroList");

        // 임무테이블에 대한 csv 파일 _메인, 일일임무, 업적
        questMissionDic = loadcsvList("questMission");
        repeatMissionDic = loadcsvList("repeatMission");
        achievementDic = loadcsvList("achievementList");

        //전투모드 
        dungeonBattleDic = loadcsvList("helldungeon");
        darkAreaDic = loadcsvList("DarkAreaList");
        towerBattleDic = loadcsvList("towerbattlelist");
        raidDic = loadcsvList("raidlist");
        // Mission rows are keyed by a computed id instead of a plain column: columns 0, 1 and 2
        // are passed as region, sub and difficulty, so a row starting 3,5,2 is stored under
        // "20305"; int.Parse throws FormatException on a non-numeric cell, which aborts the whole
        // load.
        missionDic = loadcsvList("mission", l => makeMissionIdx(int.Parse(l[0]), int.Parse(l[1]), int.Parse(l[2])).ToString());

        ruinedBuildingDic = loadcsvList("RuinedBuildingsList");

        fallenHeroDic = loadcsvList("fallenHeroList");

        explorerDic = loadcsvList("ExplorerList");
        chrGradeDic = loadcsvList("chrGrade");

        noticeDic = loadcsvList("notice");
        // 기타등등 csv 파일을 만들어도 내용이 많지 않다면 해당 파일에 추가하는것을 권장함 (뽑기,강화const 등등)

        /// DoubleDic 파일을 로드할때에는 로드 인덱스([key][key][int]) 를 정해줘야 한다.
        heroDataDoubleDic = loadcsvListToDoubleDic(1, 2, "heroData");
        equipItemLevelUpExpDoubleDic = loadcsvListToDoubleDic(1, 2, "equipItemLevelExp");
        skillLevelUpDoubleDic = loadcsvListToDoubleDic(1, 2, "skillLevelup");

        Debug.Log("load list completed .....");
    }

    /// <summary>
    /// "key,data1,data2" 의 형태에서 "key" - List<data1, data2> 로 파싱하는 함수
    /// </summary>
    public Dictionary<string, List<string>> loadcsvList(string filename, System.Func<List<string>, string> getKey = null, string addPath = "")
    {
        // addPath is prepended to the file name, and loadText adds the tablelists/ prefix on top.
        string textAssets = loadText(addPath + filename);

        if (string.IsNullOrEmpty(textAssets))
        {
            // A missing or empty asset yields null instead of an empty dictionary, so later Count
            // or indexer calls on that table throw.
            return null;
        }

        // getKey, when given, receives each parsed row and returns the key to store it under; when
        // it is null, keying is left to the reader.
        return csvReader.loadCSVListToDic(textAssets, getKey);
    }

    public Dictionary<string, Dictionary<string, List<string>>> loadcsvListToDoubleDic(int iFirstKey, int iSecondKey, string filename, string addPath = "")
    {
        string textAssets = loadText(addPath + filename);

        if (string.IsNullOrEmpty(textAssets))
        {
            return null;
        }

        // Rows are first read into a flat dictionary whose keys only serve to enumerate them; the
        // regrouping below keys on row contents.
        Dictionary<string, List<string>> doubleCsvListTemp = csvReader.loadCSVListToDic(textAssets);
        Dictionary<string, Dictionary<string, List<string>>> doubleDic = new Dictionary<string, Dictionary<string, List<string>>>();

        foreach (string key in doubleCsvListTemp.Keys)
        {
            List<string> data = doubleCsvListTemp[key];
            // iFirstKey and iSecondKey index into the row list; a row shorter than either index
            // throws ArgumentOutOfRangeException.
            string firstKey = data[iFirstKey];
            string secondKey = data[iSecondKey];

            // For a repeated pair of first and second keys, the earlier row is kept.
            addDubleDicItem(firstKey, secondKey, data, doubleDic);
        }

        return doubleDic;
    }

    public static void getAllTexts(string dir, Action<string> callback)
    {
        // Reads raw files from persistentDataPath/Assets/Resources/ plus dir rather than through
        // Resources.Load; Directory.GetFiles throws DirectoryNotFoundException if the folder is
        // absent, and its file order is not sorted.
        string path = Path.Combine(Application.persistentDataPath, "Assets/Resources/");
        string resPath = path + dir;
        string[] files = Directory.GetFiles(resPath);
        foreach (var f in files)
        {
            string text = File.ReadAllText(f);
            // The callback gets each file's whole text once.
            callback(text);
        }
    }

    public static string loadText(string path)
    {
        string basePath = "tablelists/";
        string resPath = basePath + path;
        // Resources.Load takes a path relative to a Resources folder, without the file extension.
        TextAsset textAssets = Resources.Load<TextAsset>(resPath);

        if (textAssets == null)
        {
            // A missing asset is only logged; callers act on the null return.
            Debug.Log("loadText : failed...: " + path);
            return null;
        }

        return textAssets.text;
    }


    public static void addDubleDicItem(string firstKey, string secondKey, List<string> data, Dictionary<string, Dictionary<string, List<string>>> doubleDic)
    {
        if (doubleDic.ContainsKey(firstKey))
        {
            //첫번째 키가 있는 경우
            Dictionary<string, List<string>> dicTemp = doubleDic[firstKey];

            // A duplicate inner key drops the new row without notice, so the first row wins.
            if (!dicTemp.ContainsKey(secondKey))
            {
                dicTemp.Add(secondKey, data);
            }
        }
        else
        {
            //첫번째 키가 없는 경우
            Dictionary<string, List<string>> dicTemp = new Dictionary<string, List<string>>();
            dicTemp.Add(secondKey, data);

            doubleDic.Add(firstKey, dicTemp);
        }
    }


    //해당 별을 가지고 있는 영웅을 개방할때 필요한 영혼석 갯수
    public int needSoulStoneForOpen(int iStar)
    {
        // Stars 1 to 6 map to six consecutive system-value ids in CGameTable.
        if (iStar == 1)
            return (int)CGameTable.Instance.Get_system_value(1009);
        else if (iStar == 2)
            return (int)CGameTable.Instance.Get_system_value(1010);
        else if (iStar == 3)
            return (int)CGameTable.Instance.Get_system_value(1011);
        else if (iStar == 4)
            return (int)CGameTable.Instance.Get_system_value(1012);
        else if (iStar == 5)
            return (int)CGameTable.Instance.Get_system_value(1013);
        else if (iStar == 6)
            return (int)CGameTable.Instance.Get_system_value(1014);
        // Any other star count returns int.MaxValue.
        return int.MaxValue;
    }
    //해당 별을 가지고 있는 영웅을 개방할때 필요한 영혼석 갯수
    public int needSoulStoneForStartup(int iStar)
    {
        // Same pattern as needSoulStoneForOpen, using the next block of six ids.
        if (iStar == 1)
            return (int)CGameTable.Instance.Get_system_value(1020);
        else if (iStar == 2)
            return (int)CGameTable.Instance.Get_system_value(1021);
        else if (iStar == 3)
            return (int)CGameTable.Instance.Get_system_value(1022);
        else if (iStar == 4)
            return (int)CGameTable.Instance.Get_system_value(1023);
        else if (iStar == 5)
            return (int)CGameTable.Instance.Get_system_value(1024);
        else if (iStar == 6)
            return (int)CGameTable.Instance.Get_system_value(1025);
        return int.MaxValue;
    }

    public void initPreHeroData()
    {
        // The collections are created on first use and never cleared, so a second call would
        // re-add starters and make heroIconImageDic.Add throw on repeated keys; the guard in
        // initGameData limits this to one run.
        if (onlyHeroIdxList == null) onlyHeroIdxList = new List<int>();
        if (heroIconImageDic == null) heroIconImageDic = new Dictionary<int, Sprite>();

        // If the heroInfo table failed to load this is null, and the foreach throws
        // NullReferenceException.
        System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> tempDic = GameData.instance.getDataDic(DicSequenceType.HeroInfoSequence_dic);
        foreach (string key in tempDic.Keys)
        {
            var list = tempDic[key];
            {
                // A 1 in column 6 marks a starter hero; a non-numeric cell makes int.Parse throw
                // FormatException.
                if (int.Parse(list[6]) == 1)
                {
                    onlyHeroIdxList.Add(int.Parse(key));
                }
                //아이콘 로드
                string materialCode = list[3];
                string displayCode = list[4];
                // Column 4 of the row is passed to ImageHelper.loadHeroImage, and the result is
                // cached under the parsed hero key.
                Sprite iconImage = ImageHelper.loadHeroImage(displayCode);
                // Add throws ArgumentException if two keys parse to the same int, as "7" and "07"
                // would.
                heroIconImageDic.Add(int.Parse(key), iconImage);
            }
        }
    }

    public Sprite getHeroIconImage(int idx)
    {
        // Gives null for heroes with no cached icon; throws if called before initPreHeroData has
        // created the dictionary.
        if (heroIconImageDic.ContainsKey(idx))
        {
            return heroIconImageDic[idx];
        }
        return null;
    }
}
