/// <summary>
/// Text input window (prefab/Window_input2, account reset "nickname:user_id"). OK answers the typed
/// text; close answers "close".
/// </summary>
public class CWindowInput2 : CWindowInput
{
    protected override string CloseReply { get { return "close"; } }
}
