/*
 * Holds fixed game limits and the enums shared across scenes. Many enums here, mostly named
 * Sequence or ListSequence, give column positions in table rows read as List<string>.
 * RuinedBuildings, for example, reads
 * missionData[(int)RuinedBuildingsListSequence.needBattleticket], which is element 1. Since those
 * members have no explicit values, each index is its position in the declaration. Inserting,
 * removing or reordering a member therefore shifts every later column. The BackStack enums use
 * explicit values instead, so their integers stay fixed whatever the declaration order.
 */
using UnityEngine;

/// <summary>
/// Every member is a const, so its value is built into each place that reads it. Changing one
/// changes all of those uses at once.
/// </summary>
static class Constants
{
    /// <summary>
    /// This is a compile-time constant, so any condition on BattlePass is decided when the code is
    /// built, not at run time.
    /// </summary>
    public const bool BattlePass = false;
    public const float AutoBattleDelayTime = 0.5f;
    /// <summary>
    /// RuinedBuildings.battleRewardGridSetting stops after this many reward slots. That matches the
    /// ten item, name and prob triplets in RewardListSequence.
    /// </summary>
    public const int MaxRewardTurm = 10;
    public const int MaxDeckSlot = 4;

    /// <summary>
    /// 시나리오
    /// </summary>
    public const int MaxRegionIdx = 7;
    public const int MaxSubRegionIdx = 10;

    /// <summary>
    /// 미궁
    /// </summary>
    public const int DungeonWaveMax = 4;

    /// <summary>
    /// 심연의 지섭
    /// </summary>
    public const int DarkAreaWaveMax = 3;

    /// <summary>
    /// 신의 시련
    /// </summary>
    public const int TowerWaveMax = 3;

    /// <summary>
    /// 제벽
    /// </summary>
    public const int MaxFloor = 50;

    /// <summary>
    /// 대결 레이더 최대 수치
    /// </summary>
    public const float FirstGageMax = 100.0f;
    public const float SecondGageMax = 66.0f;
    public const float ThirdGageMax = 34.0f;
}

/// <summary>
/// None is the first member, so it is 0 and is what default(DeckType) and an unset DeckType field
/// hold.
/// </summary>
public enum DeckType
{
    None,
    TimeTravel,
    Arena,
    RuinedBuildings,
    Explorer,
    DarkArea,
    FallenHero,
    Rescue,
}

/// <summary>
/// Started is declared before Lobby but is 1, because the values are explicit. Lobby is 0, the same
/// value TopBar.initTopBar gives curStack.
/// </summary>
public enum HomeBackStack
{
    Started = 1,
    Lobby = 0,
}

/// <summary>
/// Lobby is 1 in this enum, unlike the other back-stack enums here, where Lobby is 0.
/// </summary>
public enum LobbyBackstack
{
    Lobby = 1
}

/// <summary>
/// With the explicit values, the ordering is Lobby 0, Continent 1, Region 2, SubRegion 3.
/// </summary>
public enum ScenarioBackStack
{
    Continent = 1,
    Lobby = 0,
    Region = 2,
    SubRegion = 3,
}

public enum DungeonBackStack
{
    Started = 1,
    Lobby = 0,
    ReadyDugeon = 2,
}

public enum DarkAreaBackStack
{
    Lobby = 0,
    DarkArea = 1,
    ReadyDugeon = 2,
}

public enum TowerBackStack
{
    Lobby = 0,
    Started = 1,
    ReadyTower = 2,
}

public enum ArenaBackStack
{
    Lobby = 0,
    Arena = 1,
    Ranking = 2,
}

/// <summary>
/// Numbering starts at 1 and runs to 16. Casting 0 to this type gives a value with no member name.
/// </summary>
public enum BasicAbilityType
{
    luck_per_up = 1, //행운
    hp_max_up = 2, //체력
    physical_att_up = 3, //물리 공격
    fire_att_up = 4,//화염 속공
    water_att_up = 5,//수압 속공
    lightning_att_up = 6,//번개 속공
    wind_att_up = 7,//돌풍 속공
    ground_att_up = 8,//대지 속공
    physical_def_up = 9, //물리 수비
    fire_def_up = 10,//화염 수비
    water_def_up = 11,//수압 수비
    lightning_def_up = 12,//번개 수비
    wind_def_up = 13,//돌풍 수비
    ground_def_up = 14,//대지 수비
    critical_luck = 15, //치명타 운
    critical_per_up = 16, //치명타 확률
}

/// <summary>
/// RuinedBuildingsManager stores (int)RuinedBuildings into BattleModeManager.BattleMode. That value
/// is 5: Scenario 0, Dungeon 1, DarkArea 2, Tower 3, Raid 4.
/// </summary>
public enum BattleModeType
{
    Scenario,
    Dungeon,
    DarkArea,
    Tower,
    Raid,
    RuinedBuildings,
    FallenHero,
    Arena,
}

public enum BattlePopupSequence
{
    Pause,
}

public enum StageParintSequence
{
    StageStart,
    StageSecond,
    StageClear
}

public enum BattleStopType
{
    First,
    Second,
    Third,
}

public enum ScoreType
{
    Coin,
    BossKill,
    Star,
}

/// <summary>
/// The first six members match QuestListSequence column for column. QuestListSequence adds desc at
/// 6.
/// </summary>
public enum BattleResultSequence
{
    id,
    type,
    reward_exp,
    reward_coin,
    score,
    condition
}

/// <summary>
/// item_part_0 is at 9 and item_part_17 is at 26, so item part k is column 9 + k.
/// </summary>
public enum StageCharInfoSequence
{
    idx,
    position,
    hp,
    deck_slot,
    heroCode,
    level,
    star,
    attackStat,
    criticalStat,
    item_part_0,
    item_part_1,
    item_part_2,
    item_part_3,
    item_part_4,
    item_part_5,
    item_part_6,
    item_part_7,
    item_part_8,
    item_part_9,
    item_part_10,
    item_part_11,
    item_part_12,
    item_part_13,
    item_part_14,
    item_part_15,
    item_part_16,
    item_part_17
}


#region CGameTable Enum

public enum ChrGradeSequence
{
    idx,
    chrGrade,
    Value,//공격력 바뀔수 있음, 강화지수
    Value2,
    Value3
}

public enum EquipItemListSequence
{
    idx,
    grade,
    itemname,
    equipPart,
    stat_type,
    desc,
    baseStatType,
    icon_image,
    need_zen,
    equip_type_pow,
    enhance_success_pow,
    max_level,
    plus_value,
    add_exp,
    sell_price,
    name_en,
    desc_en
}

public enum HeroExpListSequence
{
    idx,
    Exp,
    Capacity,
    Shard_exp_x2,
    Shard_exp_x3,
    Shard_exp_x4,
}

public enum HeroStarSequence
{
    idx,
    companyName, //빛의 전사
    image,
    requireMaterialIdx,
    requireMaterialCnt,
}

public enum ItemLevelupExpSequence
{
    idx,
    Value,
}

public enum LevelExp
{
    Level,
    Exp,
}

/// <summary>
/// RuinedBuildings reads hatIcon (2) as the hero code, star1 (4) as the star count and level (5) as
/// the level.
/// </summary>
public enum MonsterListSequence
{
    idx,
    enemy_code,
    hatIcon,
    race_type,
    star1,
    level,
    rewardExp,
    defaultDropList,
    enhanceDropLaList,
    enhanceDropList,
    skillDropList,
}

public enum RecipeItemSequence
{
    idx,
    recipeItemType,
    recipeItemType2,
    needItemIdx,
    needItemCnt,
    needZen,
    resultItemIdx,
    ResultItemCnt
}

public enum UserLeveExpSequence
{
    idx,
    Exp,
    capacity
}

/// <summary>
/// Every column index here is implicit. Adding a field anywhere but the end moves the index of
/// everything after it.
/// </summary>
public enum StartValueSequence
{
    idx,
    zen,
    needExp100,
    needExp50,
    characterDeckSlot,
    defenseStoneDeckSlot,
    deleteMonsterMaxStar,
    deleteMonsterMaxLevel,
    deleteItemMaxGrade,
    deleteItemMaxLevel,
    MaxCharacterDeckSlot,
    MaxDefenseStoneDeckSlot,
    MaxUserLevel,
    MaxItemInventoryCapacity,
    MaxInterServerUserSendMailCount,
    MaxExchangeBoardRegistCount,
    MaxExchangeBoardRegistTime,
    MaxInterServerMailSaveTime,
    limitInterServerChattingLevel,
    recentMsgSaveCount,
    recentMsgminLength,
    recentMsgmaxLength,
    interserverSpamMuteTime,
    interserverSpamMuteCount,
    counterAttackDead,
    counterAttackDeadRemainHp,
    ContinentCarOpenTurm,
    ContinentCarRandomTurm,
    ContinentCarMoveSpeed,
    TerritoryOpenRequireLevel,
    DungeonTimeLimit,
    TowerReadyTurm,
    DungeonClearBoxOpenPoint,
    ArmorUpgradeGoldValue,
    ArmorUpgradeSoulValue,
    PuzzleBoardSize,
    PuzzleBoard_removeNum_min,
    TreasureBoxMax_obtain,
    TreasureBoxAddGetCount,
    TreasureBoxPrize,
    DailyAttendLastDate,
    FreeRewardChangeTurm,
    CarrotAttendLastDate,
    ActionResetTurm,
    MaxActionPoint,
    ActionResetTicket,
    ResetActionPriceNum,
    ArenaSeasonCount,
    ArenaReadyTiem,
    BarricadeTowerResetRequire,
    NinedBuildingsResetRequire,
    BarricadeTowerResetItemCode,
    NinedBuildingsResetItemCode,
    ResetConsumeItemMaxCount,
    BlackMarketOpenTurm,
    BlackMarketUserDataOpenCount,
    CarrotStandardMonster,
    LuckyAddValue,
    AdBoardCashBackDateMaxTurm,
    LuckLimitValue
}

public enum SystemTableSequence
{
    idx,
    max_battlePoint,
    battleRecoveryPoint,
    batlleRecoveryMinute,
    maxBattlePass,
    passRecoveryTurm,
    maxUsefulNum,
    useful_pot_time,
    main_max_monster_slot,
    use_monster_cash,
    monster_list_page,
    maxMonstergrade,
    use_matching_cash,
    reward_item_day,
    exchange_delay,
    minBuyAdCash,
    needAddUnitCash,
    needAddUnitCoin,
    inventory_default_count,
    inventory_max_count,
    useMaxAdCnt,
    fee_cash_percent,
    artifact_more_stat_percent,
    artifact_upgrade_safe_percent,
    artifact_upgrade_need_crystal,
    continent_convoy_reward_drate,
    balance_solo_arena_cash,
    balance_solo_arena_coin,
    first_gem_refrash_tick,
    gem_refrash_coin,
    gem_refrash_cash,
    allgem_refrash_coin,
    allgem_refrash_cash,
    refrash_gem_bag,
    maxGem,
    gem_level_exp,
    basic_gem_level_pow,
    use_buff_item_to_coin,
    use_buff_item_to_cash,
    charge_crystal_base,
    use_auto_Coin_fee,
    use_Cash_auto_battle,
    after_clear_clear_exception,
    npc_use_fee_percent,
    user_mail_save_day,
    monster_trade_box_fee_percent,
    post_monster_login_percent,
    post_reel_use_percent,
    post_reel_star4_login_percent,
    post_reel_star5_login_percent,
    dungeon_key_percent,
    hunt_time_div,
    maximum_dice,
    basic_dice_num,
    buff_card_refrash_coin,
    buff_card_refrash_cash,
    basic_dungeon_card_time,
    arena_start_round_time,
    arena_check_round_time,
    arena_ban_time,
    first_ban_card_time,
    second_ban_card_time1,
    second_ban_card_time2,
    choose_last_card_time,
    victory_reward_turm1,
    victory_reward_turm3,
    accountcharge_tontap,
    sms_number,
    pvp_block_count,
    useToneTabPercent,
    hotTimeMaxLevel,
    monsterLevelUpMaxLevel,
    useResultCustomValue,
    stackMailMaxCount,
    deleteMoreGain,
    deleteMoreGainSafe,
    can_ad_play_count,
    newbie_popup_tutorial_open
}

/// <summary>
/// Korea is 0, Japan 1 and Unite_State 2.
/// </summary>
public enum ContryType
{
    Korea,
    Japan,
    Unite_State,
}

public enum DeleteSelect
{
    Delete1,
    Delete2,
    DeleteKeep
}

#endregion

#region IntergratedTable Enum
public enum AchievementListSequence
{
    idx,
    title,
    rewardType,
    rewardValue,
    achievementPoint,
}
#endregion

#region StageTable Enum


/// <summary>
/// Both columns have explicit values, so idx is always 0 and contents_idx is always 1.
/// </summary>
public enum DiceRewardTable
{
    idx = 0,
    contents_idx = 1,
}

public enum DiceSkillTable
{
    idx = 0,
    contents_idx = 1,
}

public enum ScenarioListSequence
{
    idx,
    main_Quest_Page,
    region_key,
    sub_region_key,
    create_time,
    country_state_code,
    lock_ForeArea,
    next_stage,
    lock_NextArea,
    adjacent_stage,
    adjacentClearReward,
    base_readyKey,
    monster_min_star_limit,
    level_limit,
    level_consume,
    penalty_exp,
    readyWindowType,
    ready_clear_point,
    chall_name,
    recommendLevel,
    scriptIdx_arr
}

/// <summary>
/// C# has no octal literals, so 08 is decimal 8. That leaves a gap between code_1 (2) and code_x.
/// </summary>
public enum MonsterPartysequence
{
    start = 0,
    zoder = 1,
    code_1 = 2,
    code_x = 08
}

public enum StageRewardSequence
{
    Stage_reward_id,
    Stage_reward_type,
    Stage_reward_exp,
    Stage_reward_coin,
    Stage_add_reward1,
    Stage_add_reward2,
    Stage_add_reward3
}

#endregion

#region StageTable Enum

public enum ContinentListSequence
{
    idx,
    continentIdx,
    continentName,
}

public enum RegionListSequence
{
    idx,
    continentIdx,
    regionName,
    continentMapImage,
}

public enum SubRegionListSequence
{
    idx,
    continentIdx,
    regionIdx,
    subRegionName,
    subRegionMapImage,
}
/// <summary>
/// The row layout is idx 0, predialogue 1, battle 2, postdialogue 3, reward 4, nextlink 5.
/// </summary>
public enum ScenarioPlaySequence
{
    idx,
    predialogue,
    battle,
    postdialogue,
    reward,
    nextlink,
}
#endregion

#region StringTable Enum

/// <summary>
/// The language columns follow idx: kr is 1, en is 2 and ja is 3.
/// </summary>
public enum TextListSequence
{
    idx,
    kr,
    en,
    ja
}

#endregion

#region UiTable Enum

public enum DungeonBackground
{
    id,
    background,
    regionType,
}

public enum EffectSoundSequence
{
    idx,
    path
}
/// <summary>
/// Widths occupy 0 to 4 and font sizes 5 to 9. The second-row heights continue the same numbering
/// at 10 to 14.
/// </summary>
public enum FontSizeSequence
{
    iphone4Width,
    iphone5Width,
    iphone6Width,
    iphone6pWidth,
    ipadWidth,
    iphone4FontSize,
    iphone5FontSize,
    iphone6FontSize,
    IphonePFontSize,
    ipadFontSize,
    // row 2
    iphone4Height,
    iphone5Height,
    iphone6Height,
    iphone6pHeight,
    ipadHeight
}

#endregion

#region UiString Enum

/// <summary>
/// idx is 0 and ok is 1. Every later text key's index depends on how many members come before it.
/// </summary>
public enum CommonTextSequence
{
    	idx,
	ok,
	cancel,
	gotoLobby,
	ShowMap,
	gradeAllRecovery,
	gradeAllSell,
	sellNotice,
	enchantNotice,
	SortByLevel,
	SortByGrade,
	Initialization,
	upgradeClear,
	Smeltright5,
	SmeltAll,
	ownNum,
	batchSale,
	monsterSell,
	batchDelete,
	increaseNum,
	CharacterSell3,
	CharacterSell2,
	goMonsterExchange,
	Character270,
	equipOk,
	Itemplus,
	nInventort,
	equipImprovment,
	Completion,
	autoEnchantChance,
	autoEnchantEquipOk,
	autoEnchantConfirmation,
	stopEnchant,
	pauseEnchant,
	continueEnchant,
	End,
	terminated,
	stop,
	pause,
	Activated,
	UpgradeTopCardNotice,
	RefreshTopCard,
	BasicCardNotice,
	BasicCardPermanentNotice,
	noFreeCardRefresh,
	TopCardnoFreeNotice,
	nocashExpandCBuffCardInventory,
	TopCardexpandCBuffCard,
	nocashReset,
	nonUsefulPotion,
	Potbuynow,
	Limit,
	notinumFeeper24,
	SeeReward,
	Reward,
	AdRecieved,
	FreeChallenge,
	continentName,
	enemyTotalCount,
	stageName,
	noMonstertoDelete,
	cannotDelete,
	itemNameOwned,
	no,
	mapUnlockCashReset,
	cashReset,
	neededguardianMonster,
	needguardianMonster,
	notEnoughHp,
	MapUnlocknoKeyDungeon,
	goKeyNow,
	notEnoughItem,


	ChallengeDungeonNotice,
	DurabilityAchievedNotice,
	ExchangeRatioNotice,
	pvp_block,
	IntervalMerchant,
	ChallengeCouponeNotice,
	ChallengePotionnotice,
	arenaNotice,
	soloRankingnotice,
	nonCarrotToday,
	CarrotMonsterNotice,
	nonCarrotMonster,
	stopCarrot,
	CarrotStopNotice,
	noBuffNotice,
	mstageStart,
	mstageReset,
	nomonsterOwned,
	soloArenaLimitNotice,
	personalArenaConfirm,
	personalArenaDelete,
	escapeNotice,
	normalDungeonDelete,
	dungeonFailNotice,
	towerDeleteEscapeNotice,
	towerChallengeFailNotice,
	help1_4,
	help2_1,
	help2_2,
	help2_4,
	help2_5,
	help2_7,
	help3_4,
	help4_1,
	help4_4,
	help4_61,
	awakeNotice,
	helpNotice,
	Under10000,
	GemLabelmid1,
	GemLabelmid2,
	Over50000,
	OpenedGemPackageList,
	personalArenaDet,
	loseConfirm,
	EscapingBattle,
	unitType2,
	unitType3,
	unitType4
}

/// <summary>
/// The five wave columns run from firstWave at 10 to fifthWave at 14. title_en is 15 and desc_en is
/// 16.
/// </summary>
public enum DarkAreaListSequence
{
    idx,
    title,
    desc,
    needBattleticket,
    background,
    dungeonType,
    rewardExp,
    rewardIdx,
    minLevel,
    maxLevel,
    firstWave,
    secondWave,
    ThirdWave,
    fourthWave,
    fifthWave,
    title_en,
    desc_en
}

/// <summary>
/// The members are in the same order as ArenaPopupType, so Notice 0, EnemyDetail 1 and ItemDetail 2
/// in both.
/// </summary>
public enum DarkAreaPopupType
{
    Notice,
    EnemyDetail,
    ItemDetail
}

public enum AlertMessageSequence
{
    Item_no,
    Item_get,
    Monster_get
}

public enum AnimStateSequence
{
    Idle,
    Attack,
    Damage
}

/// <summary>
/// Each enemy takes a triplet of (enemy_idx, name, zOrder) starting at 1. RuinedBuildings reads
/// enemy_idx1 + i*3, giving columns 1, 4 and 7. mapnum follows at 10.
/// </summary>
public enum BattleMonsterListSequence
{
    idx,
    enemy_idx1,
    idx1_name,
    zOrder1,
    enemy_idx2,
    idx2_name,
    zOrder2,
    enemy_idx3,
    idx3_name,
    zOrder3,
    mapnum
}

public enum ConsumableItemListSequence
{
    idx,
    itemName,
    iconImage,
    desc,
    type,
    enchantPercent,
    levelupExp,
    storePercent,
    heroExp,
    sellPrice,
    name_en,
    desc_en
}

/// <summary>
/// Values start at 1, so 0 is not a named type.
/// </summary>
public enum ConsumableItemType
{
    EnchantStoneType = 1,
    LuckStoneType = 2,
    ExpPortion = 3
}

/// <summary>
/// The values are explicit: Do_Nothing 0, Pos_org 1, Scale_org 2, Destroy 3.
/// </summary>
public enum CGameCtrl_End
{
    Do_Nothing = 0,
    Pos_org = 1,
    Scale_org = 2,
    Destroy = 3,
}




public enum GodOptionType
{
    useByItem,
    useByFree
}



public enum QuestListSequence
{
    idx,
    type,
    reward_exp,
    reward_coin,
    score,
    condition,
    desc
}



/// <summary>
/// Each reward is an (item_idx, item_name, prob) triplet from column 1. The item column for slot i
/// is 1 + 3i, which gives 1, 4, 7 … 28 for Item_idx10.
/// </summary>
public enum RewardListSequence
{
    idx,
    item_idx1,
    item_name1,
    prob1,
    item_idx2,
    item_name2,
    prob2,
    Item_idx3,
    Item_name3,
    prob3,
    Item_idx4,
    Item_name4,
    prob4,
    Item_idx5,
    Item_name5,
    prob5,
    Item_idx6,
    Item_name6,
    prob6,
    Item_idx7,
    Item_name7,
    prob7,
    Item_idx8,
    Item_name8,
    prob8,
    Item_idx9,
    Item_name9,
    prob9,
    Item_idx10,
    Item_name10,
    prob10
}

/// <summary>
/// This is the row layout of the floor table. RuinedBuildings and RuinedBuildingsManager both index
/// it: needBattleticket 1, background 2, rewardExp 3, rewardIdx 4, needBattleMonsterIdx 5.
/// </summary>
public enum RuinedBuildingsListSequence
{
    idx,
    needBattleticket,
    background,
    rewardExp,
    rewardIdx,
    needBattleMonsterIdx
}
#endregion

#region TerritoryTable


public enum TerritoriListSequence
{
    idx,
    mileage,
    force,
    category,
    alias,
    type,
    gradeType
}

#endregion

#region TurnListTable

public enum ThreeCountListSequence
{
    idx,
    index,
    hp,
    turn,
    attPower,
    criticalLuck,
    item_idx1,
    itemname1,
    item_idx2,
    itemname2,
    level,
    charTimer,
    unitType,
    ClearKillTaget,
    blessingIdx,
    attributeType
}

/// <summary>
/// ready_hp (2) sits between index and hp, so hp is 3 here, not 2 as in ThreeCountListSequence.
/// </summary>
public enum TopThreeStageTurnListSequence
{
    idx,
    index,
    ready_hp,
    hp,
    turn,
    att_power,
    attPower_per,
    critical_luck,
    deck_slot,
    level
}

#endregion

#region DocumentTable
public enum HeroManagerHelpPopupTextSequence
{
    id,
    desc
}
/// <summary>
/// RuinedBuildings passes EnemyDetail (1) and ItemDetail (2) as ints to BasePopup.showPopup.
/// </summary>
public enum ArenaPopupType
{
    Notice,
    EnemyDetail,
    ItemDetail
}

public enum AchievementBackStack
{
    Lobby = 0,
    Achievement = 1
}
#endregion


public enum ArenaWindowType
{
    ReadyWindow,
    TotalRanking
}
