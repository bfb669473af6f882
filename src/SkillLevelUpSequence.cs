/// <summary>
/// Four field positions, 0 to 3: idx, skillDataType, skillLevel and abilityMultiple.
/// </summary>
public enum SkillLevelUpSequence
{
	idx,
	skillDataType,
	skillLevel,
	abilityMultiple,
}
