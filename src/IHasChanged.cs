/// <summary>
/// Told when the items in the drag-and-drop slots change (Inventory).
/// </summary>
public interface IHasChanged
{
    void HasChanged();
}
