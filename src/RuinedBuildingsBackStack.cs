/// <summary>
/// Two values: Lobby 0 and RuinedBuildings 1.
/// </summary>
public enum RuinedBuildingsBackStack
{
    Lobby,
    RuinedBuildings
}
