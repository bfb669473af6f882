/// <summary>
/// Two enums with identical members and values, 0 to 5, which still need a cast to convert between
/// them.
/// </summary>
public enum GuideGirlState
{
    none,
    idle,
    smile,
    anger,
    sad,
    what,
};

public enum GuiderState
{
    none,
    idle,
    smile,
    anger,
    sad,
    what,
};
