using ExitGames.Client.Photon;

namespace ExitGames.Client.Photon.LoadBalancing
{
    #region Enums
    /// <summary>
    /// Authentication mode
    /// </summary>
    public enum AuthModeOption
    {
        /// <summary>Authentication (standard mode)</summary>
        Auth,
        /// <summary>Authentication "once"</summary>
        AuthOnce,
        /// <summary>Authentication "once" with encryption (wss)</summary>
        AuthOnceWss,
    }

    /// <summary>
    /// Encryption Modes
    /// </summary>
    public enum EncryptionMode
    {
        /// <summary>
        /// Payload encryption is 0. Datagram encryption is pinned to 10.
        /// </summary>
        PayloadEncryption,
        DatagramEncryption = 10
    }
    #endregion
}
