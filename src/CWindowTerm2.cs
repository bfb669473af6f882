/// <summary>
/// Terms of service window (prefab/Window_term2) shown on first start. Agreeing answers "ok" and
/// closes the window; Logo waits until then.
/// </summary>
public class CWindowTerm2 : CWindowOk
{
    protected override string Reply { get { return "ok"; } }
}
