/// <summary>
/// Five members numbered 1 to 5, so the default 0 matches none of them.
/// </summary>
public enum HeroAttrType
{
    H = 1,
    S = 2,
    M = 3,
    G = 4,
    T = 5,
}
