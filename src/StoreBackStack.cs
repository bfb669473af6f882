/// <summary>
/// Two values: Lobby 0 and Inventory 1.
/// </summary>
public enum StoreBackStack
{
    Lobby,
    Inventory
}
