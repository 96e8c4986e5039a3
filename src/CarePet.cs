/// <summary>
/// Care given to a pet: the care value (behaviour) that went up and by how much
/// (BasePetScript.carePet).
/// </summary>
public delegate void CarePet(PetData pet, AttributeType behaviour, int addedVal);
