/// <summary>
/// Two enums, each with none at 0 and end after the last real member; end is 9 in QuestLocation and
/// 10 in QuestAction.
/// </summary>
public enum QuestLocation
{
	none,
	lobby,
	shop,
	dungeon,
	tower,
	raid,
	pvp,
	heromanager,
	inven,

	end,
}
public enum QuestAction
{
	none,
	levelup,
	dungeon,
	tower,
	raid,
	pvp,
	hero_get,
	hero_levelup,
	hero_starup,
	item_enchant,

	end,
}
