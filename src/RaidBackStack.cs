/// <summary>
/// Two values: Lobby 0 and RaidMain 1.
/// </summary>
public enum RaidBackStack
{
    Lobby,
    RaidMain
}
