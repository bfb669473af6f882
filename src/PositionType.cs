/// <summary>
/// Left 0, Center 1 and Right 2, so Center lies numerically between the other two.
/// </summary>
public enum PositionType
{
	Left,
	Center,
	Right,
};
