/// <summary>
/// Its only member, NoticePopup, is 0 and so is the default.
/// </summary>
public enum ResultPopupType
{
    NoticePopup,
}
