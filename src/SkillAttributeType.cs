/// <summary>
/// Attack attributes are 1 to 6, defenses 21 to 26 and the rest 41 to 44, so each defense equals
/// its attack plus 20, for example Fire 2 and 22.
/// </summary>
public enum SkillAttributeType
{
    Physical_att = 1,
    Fire_att = 2,
    Water_att = 3,
    Lightning_att = 4,
    Wind_att = 5,
    Ground_att= 6,

    Physical_def = 21,
    Fire_def = 22,
    Water_def = 23,
    Lightning_def = 24,
    Wind_def = 25,
    Ground_def = 26,

    Hp = 41,
    Mp = 42,
    Cooltime = 43,
    TurnReset = 44
};
