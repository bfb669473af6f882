/// <summary>
/// Five popup kinds, from SkillDetail at 0 through Sell at 4.
/// </summary>
public enum HeroManagerPopupType
{
    SkillDetail,
    ItemDetail,
    BuySkillPoint,
    Notice,
    Sell,
}
