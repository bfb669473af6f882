/*
 * Extends the Photon load-balancing Room, passing name and options straight to its base.
 */
using ExitGames.Client.Photon.LoadBalancing;
using ExitGames.Client.Photon;


public class MyRoom : ExitGames.Client.Photon.LoadBalancing.Room
{
	protected internal MyRoom(string roomName, RoomOptions opt) : base(roomName, opt)
	{
	}
}
