/// <summary>
/// Four values, from Lobby at 0 through Select at 3.
/// </summary>
public enum PvpBackStack
{
    Lobby,
    Main,
    MyHero,
    Select
}
