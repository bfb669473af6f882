/// <summary>
/// A text attached to an enum member, as DicSequenceType names its tables.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Field)]
public class StringValueAttribute : System.Attribute
{
    public string StringValue { get; private set; }

    public StringValueAttribute(string value)
    {
        StringValue = value;
    }
}
