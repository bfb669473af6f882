/// <summary>
/// Generic contract with one method, Set, which takes a value of the type argument.
/// </summary>
public interface IView<DataType>
{
    void Set(DataType data);
}
