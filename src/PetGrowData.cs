/// <summary>
/// An entry of xml/cfg_petgrow: from level m_nLv on, the maxima of a pet's care values.
/// </summary>
public class PetGrowData
{
    public int m_nLv = 1;
    public int m_nEatMax = 100;
    public int m_nDrinkMax = 100;
    public int m_nCleanMax = 100;
    public int m_nEmotionMax = 100;
}
