/// <summary>
/// The blessing colours of a pet (1 to 9), e.g. of its footprints (PetFootPrint).
/// </summary>
public enum PetBlessingType
{
    LANSE = 1,
    LVSE = 2,
    QINGSE = 3,
    CHENGSE = 4,
    HONGSE = 5,
    ZISE = 6,
    YINSE = 7,
    JINSE = 8,
    FENSE = 9,
}
