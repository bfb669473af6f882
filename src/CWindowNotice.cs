/// <summary>
/// Notice window (prefab/Window_notice) for server broadcasts and closed contents. OK answers "0"
/// and closes the window.
/// </summary>
public class CWindowNotice : CWindowOk
{
}
