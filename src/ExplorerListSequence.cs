/// <summary>
/// Field positions 0 to 3: idx, totLevel, explorerTime and rewardIdx.
/// </summary>
public enum ExplorerListSequence
{
	idx,
    totLevel,
    explorerTime,
    rewardIdx,
}
