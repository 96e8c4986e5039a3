/// <summary>
/// The model kind of a pet's body part in xml/cfg_petpart ("A" to "H", "Z"; None for any other
/// value); PetPartCfgMgr gives each its model code (PET_MODEL_DEF).
/// </summary>
public enum PetModelType
{
    None,
    A,
    B,
    C,
    D,
    E,
    F,
    G,
    H,
    Z,
}
