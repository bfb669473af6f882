/// <summary>
/// Equipment slots numbered 1 to 6, and MaxItemSlot follows implicitly as 7.
/// </summary>
public enum EquipItemType
{
    ring       = 1,
    necklace   = 2,
    belt       = 3,
    earring    = 4,
    weapon     = 5,
    wear    = 6,
    MaxItemSlot,
}
