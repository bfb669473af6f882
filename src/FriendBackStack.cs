/// <summary>
/// Two values assigned by declaration order: Lobby 0 and Friend 1.
/// </summary>
public enum FriendBackStack
{
    Lobby,
    Friend,
}
