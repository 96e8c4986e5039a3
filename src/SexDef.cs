/// <summary>
/// A pet's sex (PetData.Sex), from its gender code: "1" male, "2" female.
/// </summary>
public enum SexDef
{
    None = 0,
    Male = 1,
    Female = 2,
}
