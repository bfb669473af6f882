/// <summary>
/// Its only member, Pause, is 0.
/// </summary>
public enum SearchPopupSequence
{
	Pause,
}
