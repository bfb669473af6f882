/// <summary>
/// Hero attribute codes start at 1, so 0 is not a valid attribute.
/// H fire, S water, M wind, G lightning, T ground (the order of the hero view decorations).
/// </summary>
public enum HeroAttrType
{
    H = 1,
    S = 2,
    M = 3,
    G = 4,
    T = 5,
}
