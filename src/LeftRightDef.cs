/// <summary>
/// A side, left or right (ParkBaseAI.mLRRnd: the side of a park facility a pet takes, drawn at
/// random).
/// </summary>
public enum LeftRightDef
{
    None = 0,
    Left = 1,
    Right = 2,
}
