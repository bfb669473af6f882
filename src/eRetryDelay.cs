//재시도 시간
public enum eRetryDelay {
    None,
    message,
    ranking,
    match_leave,
    match_rematch,
    buy_item,
    charge,
    /// <summary>
    /// max is 7, one past charge, so it equals the count of members before it.
    /// </summary>
    max
}
