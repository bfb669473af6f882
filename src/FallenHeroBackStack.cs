/// <summary>
/// Lobby is 0 and FallenHero is 1, so an unset value reads as Lobby.
/// </summary>
public enum FallenHeroBackStack
{
    Lobby,
    FallenHero,
}
