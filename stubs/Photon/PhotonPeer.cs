// Stand-in for the Photon client library: the peer, its status codes, operations and events.
// Transport is in process: a server listening at "host:port" registers itself in PeerHosts,
// and each response, event or status change is queued and handed on at the next Service().
using System;
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
	public enum StatusCode
	{
		ExceptionOnConnect = 1023,
		Connect = 1024,
		DisconnectByServer = 2041,
	}

	public interface IPhotonPeerListener
	{
		void OnOperationResponse(OperationResponse operationResponse);
		void OnStatusChanged(StatusCode statusCode);
		void OnEvent(EventData eventData);
	}

	public class OperationRequest
	{
		public byte OperationCode;
		public Dictionary<byte, object> Parameters;
	}

	public class OperationResponse
	{
		public byte OperationCode;
		public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();
	}

	public class EventData
	{
		public byte Code;
		public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();
	}

	/// <summary>A server listening in this process.</summary>
	public interface IPeerHost
	{
		void OnConnect(PhotonPeer peer);
		void OnOperationRequest(PhotonPeer peer, OperationRequest request);
		void OnDisconnect(PhotonPeer peer);
	}

	/// <summary>Addresses ("host:port") with a server listening at them.</summary>
	public static class PeerHosts
	{
		static readonly Dictionary<string, IPeerHost> s_hosts = new Dictionary<string, IPeerHost>();

		public static void Listen(string address, IPeerHost host) { s_hosts[address] = host; }

		public static void Close(string address) { s_hosts.Remove(address); }

		public static IPeerHost Find(string address)
		{
			IPeerHost host;
			return address != null && s_hosts.TryGetValue(address, out host) ? host : null;
		}
	}

	public class PhotonPeer
	{
		readonly IPhotonPeerListener m_listener;
		readonly Queue<Action> m_queue = new Queue<Action>();
		IPeerHost m_host;
		int m_generation;

		public string ServerAddress { get; private set; }

		public PhotonPeer(IPhotonPeerListener listener)
		{
			m_listener = listener;
		}

		/// <summary>Starts connecting; the outcome comes as a status change on a later Service().</summary>
		public bool Connect(string serverAddress, string applicationName)
		{
			ServerAddress = serverAddress;
			m_host = PeerHosts.Find(serverAddress);
			if (m_host == null)
			{
				Post(() => m_listener.OnStatusChanged(StatusCode.ExceptionOnConnect));
				return true;
			}
			m_host.OnConnect(this);
			Post(() => m_listener.OnStatusChanged(StatusCode.Connect));
			return true;
		}

		/// <summary>Closes the connection at once; what was still queued is dropped.</summary>
		public void Disconnect()
		{
			IPeerHost host = m_host;
			m_host = null;
			m_generation++;
			m_queue.Clear();
			if (host != null) host.OnDisconnect(this);
		}

		/// <summary>Hands on what was queued before this call; a disconnect drops the rest.</summary>
		public void Service()
		{
			Action[] list = m_queue.ToArray();
			m_queue.Clear();
			int generation = m_generation;
			foreach (Action a in list)
			{
				if (generation != m_generation)
					return;
				a();
			}
		}

		public bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable)
		{
			if (m_host == null)
				return false;
			m_host.OnOperationRequest(this, new OperationRequest { OperationCode = customOpCode, Parameters = customOpParameters });
			return true;
		}

		public void StopThread()
		{
		}

		// the server's side of the connection
		public void SendOperationResponse(OperationResponse response) { Post(() => m_listener.OnOperationResponse(response)); }

		public void SendEvent(EventData eventData) { Post(() => m_listener.OnEvent(eventData)); }

		public void DisconnectByServer()
		{
			m_host = null;
			Post(() => m_listener.OnStatusChanged(StatusCode.DisconnectByServer));
		}

		void Post(Action a)
		{
			m_queue.Enqueue(a);
		}
	}
}
