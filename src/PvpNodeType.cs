/// <summary>
/// Slot1 is 0, so SlotN holds the value N minus 1.
/// </summary>
public enum PvpNodeType
{
    Slot1,
    Slot2,
    Slot3,
    Slot4
}
