/// <summary>
/// Field positions 0 to 4, from idx through levelupExp, in declaration order.
/// </summary>
public enum EquipItemLevelUpExpSequence
{
	idx,
	levelupDataType,
	level,
	abilityMultiple,
	levelupExp,
};
