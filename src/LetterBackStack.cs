/// <summary>
/// Lobby is 0 and Letter is 1, and the popup type that follows has one member, 0.
/// </summary>
public enum LetterBackStack
{
    Lobby,
    Letter
}

public enum LetterPopupType
{
    LetterDetailPopup,
}
