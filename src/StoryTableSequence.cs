/// <summary>
/// Four field positions, 0 to 3: idx, command, com_value and ko.
/// </summary>
public enum StoryTableSequence
{
	idx,
	command,
	com_value,
	ko,
}
