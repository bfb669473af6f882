using System;
using System.Collections.Generic;

using ExitGames.Client.Photon;
using ExitGames.Client.Photon.LoadBalancing;


namespace ExitGames.Client
{
	/// <summary>
	/// Game client: master server (lobby) first, then the room on the game server.
	/// Requests go out through Rq_Packet; each reply goes to the callback given with it.
	/// </summary>
	public class MyClient : IPhotonPeerListener
	{
		public delegate void CallbackFunction(Hashtable data);

		public string AppId;

		public string MasterServerAddress = string.Empty;
		public string GameServerAddress = string.Empty;
		// 설정된 게임 서버 주소 (비어 있으면 마스터가 알려준 주소)
		public string GameServerAddress_custom = string.Empty;
		// 마스터가 알려준 게임 서버 주소
		public string GameServerAddress_org = string.Empty;

		public ClientState State = ClientState.Uninitialized;
		public MyRoom LocalRoom = null;
		public LoadBalancingPeer loadBalancingPeer;
		public bool UseInterestGroups = false;

		// 로컬 플레이어
		public MyPlayer kPlayer = null;

		public ServerCallback OnServerCallback;
		public EventCallback OnEventCallback;
		public EventPlayerListChangeDelegate OnEventJoin;
		public EventPlayerListChangeDelegate OnEventLeave;

		// 응답 대기 콜백 (op 별로 보낸 순서대로)
		Dictionary<byte, Queue<CallbackFunction>> m_callbacks = new Dictionary<byte, Queue<CallbackFunction>>();


		public MyClient(string _appId, string _gameVersion)
		{
			AppId = _appId;

			loadBalancingPeer = new LoadBalancingPeer(this);

			// The local player exists from the start, so saved ids can be loaded into it before
			// connecting.
			kPlayer = new MyPlayer(string.Empty, -1, true, new Hashtable());
		}

		public void ConnectCall()
		{
			Disconnect();

			State = ClientState.ConnectingToMasterserver;
			loadBalancingPeer.Connect(MasterServerAddress, AppId);
		}

		/// <summary>
		/// On the master: asks for the game server, then moves there and joins the room.
		/// </summary>
		public void JoinOrCreateRoom()
		{
			State = ClientState.Joining;
			loadBalancingPeer.OpJoinOrCreateRoom("room_" + kPlayer.player_uid);
		}

		public void Disconnect()
		{
			loadBalancingPeer.Disconnect();

			if (LocalRoom != null && OnEventLeave != null)
				OnEventLeave(kPlayer);

			LocalRoom = null;
			State = ClientState.Disconnected;
			m_callbacks.Clear();
		}

		public void UpdateLoop()
		{
			loadBalancingPeer.Service();
		}

		public void SetUseInterestGroups(bool _use)
		{
			UseInterestGroups = _use;
		}

		/// <summary>
		/// Sends operation _code with _data (int keys); the reply goes to _callback (null = no handling).
		/// </summary>
		public void Rq_Packet(int _code, Hashtable _data, CallbackFunction _callback)
		{
			Dictionary<byte, object> _param = new Dictionary<byte, object>();
			foreach (KeyValuePair<object, object> kv in _data)
				_param[Convert.ToByte(kv.Key)] = kv.Value;

			// 연결이 없으면 버린다
			byte _op = (byte)_code;
			if (!loadBalancingPeer.OpCustom(_op, _param, true))
				return;

			Queue<CallbackFunction> kQueue;
			if (!m_callbacks.TryGetValue(_op, out kQueue))
				m_callbacks[_op] = kQueue = new Queue<CallbackFunction>();
			kQueue.Enqueue(_callback);
		}


		#region IPhotonPeerListener
		public void OnOperationResponse(OperationResponse _response)
		{
			if (_response.OperationCode == OperationCode.JoinGame)
			{
				OnJoinGame(_response);
				return;
			}

			CallbackFunction _callback = null;
			Queue<CallbackFunction> kQueue;
			if (m_callbacks.TryGetValue(_response.OperationCode, out kQueue) && kQueue.Count > 0)
				_callback = kQueue.Dequeue();

			if (_callback != null)
				_callback(ToHashtable(_response.Parameters));
		}

		public void OnStatusChanged(StatusCode _status)
		{
			if (_status == StatusCode.Connect)
			{
				if (State == ClientState.ConnectingToMasterserver)
				{
					State = ClientState.JoinedLobby;
					Server_callback("JoinLobby", null);
				}
				else if (State == ClientState.ConnectingToGameserver)
					JoinOrCreateRoom();
				return;
			}

			// 접속 실패, 끊김
			Disconnect();
			Server_callback("Disconnect", _status.ToString());
		}

		public void OnEvent(EventData _event)
		{
			if (OnEventCallback != null)
				OnEventCallback(_event.Code, ToHashtable(_event.Parameters));
		}
		#endregion


		void OnJoinGame(OperationResponse _response)
		{
			// 마스터: 게임 서버로 이동
			if (_response.Parameters.ContainsKey(ParameterCode.Address))
			{
				GameServerAddress_org = (string)_response.Parameters[ParameterCode.Address];
				GameServerAddress = GameServerAddress_custom != string.Empty ? GameServerAddress_custom : GameServerAddress_org;

				loadBalancingPeer.Disconnect();
				m_callbacks.Clear();
				State = ClientState.ConnectingToGameserver;
				loadBalancingPeer.Connect(GameServerAddress, AppId);
				return;
			}

			// 게임 서버: 룸 입장
			kPlayer.ActorNr = (int)_response.Parameters[ParameterCode.ActorNr];
			LocalRoom = new MyRoom((string)_response.Parameters[ParameterCode.RoomName], new RoomOptions());
			State = ClientState.Joined;

			if (OnEventJoin != null)
				OnEventJoin(kPlayer);

			Server_callback("JoinGame", null);
		}

		void Server_callback(string _state, string _msg)
		{
			Hashtable _data = new Hashtable();
			_data[0] = _state;
			_data[1] = _msg;

			if (OnServerCallback != null)
				OnServerCallback(_data);
		}

		/// <summary>
		/// Each value is stored under its int key and its byte key, since callers read both.
		/// </summary>
		static Hashtable ToHashtable(Dictionary<byte, object> _param)
		{
			Hashtable _data = new Hashtable();
			foreach (KeyValuePair<byte, object> kv in _param)
			{
				_data[(int)kv.Key] = kv.Value;
				_data[kv.Key] = kv.Value;
			}
			return _data;
		}
	}
}
