/// <summary>
/// Column order of the reward sheet. It holds ten triplets of idx, count and percent, so the
/// columns for item n start at 3n - 2, and item 2 starts at column 4.
/// </summary>
public enum RewardListSequence
{
    idx,
	item1_idx,
	item1_count,
	item1_percent,
	item2_idx,
	item2_count,
	item2_percent,
	item3_idx,
	item3_count,
	item3_percent,
	item4_idx,
	item4_count,
	item4_percent,
	item5_idx,
	item5_count,
	item5_percent,
	item6_idx,
	item6_count,
	item6_percent,
	item7_idx,
	item7_count,
	item7_percent,
	item8_idx,
	item8_count,
	item8_percent,
	item9_idx,
	item9_count,
	item9_percent,
	item10_idx,
	item10_count,
	item10_percent,
};

/// <summary>
/// Reward kinds, where None = 0 means no reward.
/// </summary>
public enum RewardType
{
	None,
	Coin,
	Cash,
	BattleTicket,
	PlayerExp,
	SoulStone,
	
	Item,
	SkillPoint,
	TowerCoin,
	Hero
}
