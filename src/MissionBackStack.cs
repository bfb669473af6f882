/// <summary>
/// Two values by declaration order: Lobby 0 and Mission 1.
/// </summary>
public enum MissionBackStack
{
    Lobby,
    Mission,
}
