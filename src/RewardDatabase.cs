/// <summary>
/// Reward kinds 0 to 9, with None at 0 as the default.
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
