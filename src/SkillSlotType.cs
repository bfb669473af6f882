/// <summary>
/// Two slots, 0 and 1; MaxSkillSlot is 2, which equals the slot count.
/// </summary>
public enum SkillSlotType
{
	skill1,
	skill2,
	MaxSkillSlot
};
