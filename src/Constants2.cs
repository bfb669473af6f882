/// <summary>
/// Keys of the server's replies: the result string at 0, then the values at 1, 2, 3.
/// </summary>
public enum ActorAttribute
{
    RETURN = 0,
}

public enum PacketParameterCode
{
    PARAMETER_1 = 1,
    PARAMETER_2 = 2,
}

public enum PROTOCOL
{
    INDEX = 0,
    DATA = 1,
    TRUXID = 2,
}

/// <summary>
/// Index_09 is also the separator of the reward list, the tab character.
/// </summary>
public enum DefineKey
{
    Index_00 = 0,
    Index_01 = 1,
    Index_09 = 9,
}

/// <summary>
/// Used as a key without a cast, so an int and not an enum.
/// </summary>
public static class MESSAGE
{
    public const int STRING = 0;
}

/// <summary>
/// Ids of the system table.
/// </summary>
public static class CONST_SYS_TYPE
{
    public const int DUNGEON_ALL_CLEAR = 1050;
    public const int TOWER_ALL_CLEAR = 1051;
}

/// <summary>
/// Quest cleared by buying equipment in the store.
/// </summary>
public enum DailyOnePlay
{
    SHOP_BUY = 1005,
}

public enum SBool
{
    F,
    T,
}

/// <summary>
/// Deck numbers start at 1; a raid takes the main and the sub deck.
/// </summary>
public enum MyDeckIndex
{
    MAIN = 1,
    SUB = 2,
}

/// <summary>
/// Index of the guidetip table.
/// </summary>
public enum ResouceGuideType
{
    Store = 1,
}

/// <summary>
/// Back stack codes of the mission screen, which pushes 1 on start.
/// </summary>
public enum ActionType
{
    BackTo_Lobby = 1,
    BackTo_Mode1 = 2,
}
