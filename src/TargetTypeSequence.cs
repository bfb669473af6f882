/// <summary>
/// Targeting modes numbered 1 to 5, so 0 matches none of them.
/// </summary>
public enum TargetTypeSequence
{
	OneTarget = 1,
	SelfTarget,
	AllEnemy,
	AllAlly,
	All,
};
