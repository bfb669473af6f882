/// <summary>
/// OneStar is 0, so each grade's value is its star count minus one.
/// </summary>
public enum StarGradeType
{
    OneStar,
    TwoStar,
    ThreeStar,
    FourStar,
    FiveStar,
}
