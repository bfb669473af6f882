/// <summary>
/// NoneSkillCalcType is 0, then Increase, Decrease and DeleteEff follow as 1 to 3.
/// </summary>
public enum SkillCalcType
{
    NoneSkillCalcType = 0,
    Increase = 1,
    Decrease = 2,
    DeleteEff = 3,
};
