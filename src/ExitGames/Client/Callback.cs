using ExitGames.Client.Photon;

namespace ExitGames.Client
{
    /// <summary>네트워크 콜백</summary>
    public delegate void EventCallback(byte _code, Hashtable _data);

    /// <summary>Server로 명령어를 보내 답장을 받는다. </summary>
    public delegate void ServerCallback(Hashtable _data);

    /// <summary>
    /// Raised when the player list changes.
    /// </summary>
    public delegate void EventPlayerListChangeDelegate(MyPlayer MyPlayer);
}
