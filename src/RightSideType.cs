/// <summary>
/// Two values: equipInfoType 0 and itemInfoType 1.
/// </summary>
public enum RightSideType
{
    equipInfoType,
    itemInfoType
}
