/// <summary>
/// Five popup kinds, 0 to 4; PlayerInfo, at 0, is the default.
/// </summary>
public enum LobbyPopupSequence
{
	PlayerInfo,
	ChagePlayerIcon,
	ExitPopup,
	AttendancePopup,
	NickNamePopup,
}
