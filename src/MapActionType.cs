/// <summary>
/// unknown is explicitly 0, so unset values read as it; story, search and battle follow as 1 to 3.
/// </summary>
public enum MapActionType
{
    unknown = 0,
    story,
    search,
    battle,
}
