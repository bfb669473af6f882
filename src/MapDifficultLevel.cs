/// <summary>
/// Easy 0, Normal 1 and Hard 2, so Easy is the default.
/// </summary>
public enum MapDifficultLevel
{
	Easy = 0,
	Normal,
	Hard
}
