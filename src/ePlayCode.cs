/// <summary>
/// Twelve codes, from Default at 0 through CardExtract at 11.
/// </summary>
public enum ePlayCode {
    Default,
    Cast,
    Mission,
    Achieve,
    Message,
    Buy,
    Vs,
    Boss,
    Tower,
    GuildBattle,
    CardSell,
    CardExtract
}
