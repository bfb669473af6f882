/// <summary>
/// Four values from 0 to 3 in declaration order, with Lobby first.
/// </summary>
public enum HeroBackStack
{
    Lobby,
    HeroList,
    HeroInfo,
    Equipment_Management
}
