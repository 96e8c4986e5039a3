/// <summary>
/// How a pet moves to its target (NNPetAI.DoMove).
/// </summary>
public enum PetMoveType
{
    Run,
}
