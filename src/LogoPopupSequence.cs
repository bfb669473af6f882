/// <summary>
/// Its single member, NickNamePopup, is 0, although the same name is 4 in LobbyPopupSequence.
/// </summary>
public enum LogoPopupSequence
{
	NickNamePopup,
}
