/// <summary>
/// Names the data tables as two enums, and each member carries a StringValue attribute whose text
/// matches its own name exactly, so renaming a member without editing its attribute makes the two
/// disagree. Only Unknown_dic has an explicit value, 0. Every other member takes the next integer
/// in declaration order, so BaseJobSequence_dic is 1, Notice_dic is 26 and
/// StoreHeroListSequence_dic is 28. Inserting or reordering members therefore renumbers every
/// member after that point.
/// </summary>
public enum DicSequenceType
{
	/// <summary>
	/// Zero is the default of any unset field of this type, so an uninitialized value reads as
	/// Unknown_dic rather than as a real table.
	/// </summary>
	[StringValue("Unknown_dic")]				Unknown_dic = 0,

    [StringValue("BaseJobSequence_dic")]        BaseJobSequence_dic,	// BaseJobDatabase
    [StringValue("HeroInfoSequence_dic")]       HeroInfoSequence_dic,	// HeroInfoDatabase
    [StringValue("MonsterListSequence_dic")] 	MonsterListSequence_dic,	// MonsterDatabase
    [StringValue("MissionSequence_dic")] 		MissionSequence_dic,	// MissionDatabase
    [StringValue("BattleMonsterListSequence_dic")] 	BattleMonsterListSequence_dic,	// BattleMonsterDatabase

    [StringValue("RewardListSequence_dic")] 	RewardListSequence_dic,	// RewardDatabase

    [StringValue("SkillListSequence_dic")] 	    SkillListSequence_dic,	// SkillDatabase
    [StringValue("SkillStatusListSequence_dic")] 	SkillStatusListSequence_dic,	// SkillStatusDatabase
    [StringValue("SkillOperationListSequence_dic")] 	SkillOperationListSequence_dic,	// SkillOperationDatabase

    [StringValue("ItemListSequence_dic")] 	    ItemListSequence_dic,	// ItemDatabase
    [StringValue("ItemStrengthenSequence_dic")] 	ItemStrengthenSequence_dic,	// ItemStrenghtenDatabase
    [StringValue("ConsumableItemListSequence_dic")] 	ConsumableItemListSequence_dic,	// ConsumableItemData

    [StringValue("StoreListSequence_dic")] 	    StoreListSequence_dic,	// StoreDatabase
    [StringValue("PlayerExpListSequence_dic")] 	PlayerExpListSequence_dic,	// PlayerLevelDatabase
    [StringValue("QuestMissionListSequence_dic")] 	    QuestMissionListSequence_dic,	// QuestMissionDatabase
    [StringValue("RepeatMissionListSequence_dic")] 	    RepeatMissionListSequence_dic,	// RepeatMissionDatabase
    [StringValue("AchievementListSequence_dic")] 	    AchievementListSequence_dic,	// AchievementDatabase
    [StringValue("DungeonBattle_dic")] 	    DungeonBattle_dic,	// DungeonDatabase
    [StringValue("DarkAreaListSequence_dic")] 	    DarkAreaListSequence_dic,	// DarkAreaDatabase
    [StringValue("TowerBattle_dic")] 	TowerBattle_dic,	// TowerDatabase
    [StringValue("Raid_dic")] 	Raid_dic,	// RaidDatabase
    [StringValue("RuinedBuildingsListSequence_dic")] 	RuinedBuildingsListSequence_dic,	// RuinedBuildingsDatabase
    [StringValue("FallenHeroListSequence_dic")] 	FallenHeroListSequence_dic,	// FallenHeroDatabase
    [StringValue("ExplorerListSequence_dic")] 	ExplorerListSequence_dic,	// ExplorerDatabase
    [StringValue("ChrGradeSequence_dic")] 	ChrGradeSequence_dic,	// HeroRarityDatabase

    [StringValue("Notice_dic")] 	Notice_dic,
    [StringValue("AttendanceReward_dic")] 	AttendanceReward_dic,

    /// <summary>
    /// As the last member, at 28, this is where a new table can be appended without shifting any
    /// earlier number.
    /// </summary>
    [StringValue("StoreHeroListSequence_dic")] 	StoreHeroListSequence_dic,	// 상점 영웅 소환 정보
};

/// <summary>
/// A separate enum whose numbering restarts at 0, so HeroDataSequence_dic is 1, the same integer as
/// BaseJobSequence_dic; values of the two enums must not be mixed as plain integers.
/// </summary>
public enum DoubleDicSequenceType
{
	[StringValue("Unknown_dic")]		Unknown_dic = 0,

	[StringValue("HeroDataSequence_dic")] 	HeroDataSequence_dic,	// HeroDataDatabase
	[StringValue("EquipItemLevelUpExpSequence_dic")]	EquipItemLevelUpExpSequence_dic,	// EquipItemLevelUpExpDatabase
	[StringValue("SkillLevelUpSequence_dic")]		SkillLevelUpSequence_dic,	// SkillLevelUpDatabase
};
