// Stand-in for the Photon client library: the LoadBalancing peer, client states, Player, Room.
using System.Collections.Generic;

namespace ExitGames.Client.Photon.LoadBalancing
{
	public enum ClientState
	{
		Uninitialized,
		ConnectingToMasterserver,
		JoinedLobby,
		Joining,
		ConnectingToGameserver,
		Joined,
		Disconnected,
	}

	public static class OperationCode
	{
		public const byte JoinGame = 226;
	}

	public static class ParameterCode
	{
		public const byte Address = 230;
		public const byte ActorNr = 254;
		public const byte RoomName = 255;
	}

	public class LoadBalancingPeer : PhotonPeer
	{
		public LoadBalancingPeer(IPhotonPeerListener listener) : base(listener) { }

		/// <summary>Joins the named room, creating it when missing.</summary>
		public bool OpJoinOrCreateRoom(string roomName)
		{
			return OpCustom(OperationCode.JoinGame, new Dictionary<byte, object> { { ParameterCode.RoomName, roomName } }, true);
		}
	}

	// MyPlayer and MyRoom read nothing of their bases
	public class Player
	{
		public Player(string nickName, int actorID, bool isLocal, Hashtable actorProperties) { }
	}

	public class RoomOptions
	{
	}

	public class Room
	{
		protected internal Room(string roomName, RoomOptions opt) { }
	}
}
