/// <summary>
/// Three field positions, 0 to 2: idx, heroIdx and probability.
/// </summary>
public enum StoreHeroListSequence
{
	idx,
	heroIdx,
	probability, // 확률
};
