/// <summary>
/// Two values: Lobby 0 and Store 1.
/// </summary>
public enum InventoryBackStack
{
    Lobby,
    Store
}
