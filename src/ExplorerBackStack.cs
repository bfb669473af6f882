/// <summary>
/// Three values by declaration order: Lobby 0, Explorer 1 and ReadyExplorer 2.
/// </summary>
public enum ExplorerBackStack
{
    Lobby,
    Explorer,
    ReadyExplorer
}
