/// <summary>
/// A cleared sub-region from the server. Only CPlayer.addClearSubRegion(NetRegionInfo) names it and
/// reads nothing from it; RegionInfo (Packet.cs) holds the region values.
/// </summary>
public class NetRegionInfo
{
}
