/// <summary>
/// The arena opponent found by a search: the heroes of its four deck slots. An empty slot is null
/// or has heroIdx 0.
/// </summary>
public class NetPvpSearchPlayer
{
    public HeroInfo deckSlot1_hero = null;
    public HeroInfo deckSlot2_hero = null;
    public HeroInfo deckSlot3_hero = null;
    public HeroInfo deckSlot4_hero = null;
}
