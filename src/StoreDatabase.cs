/// <summary>
/// Three store enums: item kinds starting at 1, row field positions 0 to 14, and payment kinds
/// starting at 1.
/// </summary>
public enum StoreItemTypeSequence
{
    Coin = 1,
    Cash,
    SkillPoint,
    BattleTicket,
    SoulStone,
    Equipment,
    Hero,
    EnchantStone,
    LuckyStone,
    Portion,
    Reward,
};

public enum StoreListSequence
{
	idx,
	iconImage,
	itemName,
	desc,
	type,
	countMin,
	countMax,
	payType,
	payValue,
	freeResetTime,
	firstPurchaseBonus,
	oneStoreId,
	storeId,
	/// <summary>
	/// The explicit 13 continues from storeId at 12.
	/// </summary>
	name_en = 13,
	desc_en = 14,
};

public enum StorePayTypeSequence
{
	/// <summary>
	/// Starting at 1 leaves 0 matching no payment kind.
	/// </summary>
	Coin = 1,
	Cash,
	Store,
	Free,
};
