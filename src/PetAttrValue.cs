/// <summary>
/// One care value of a pet (PetData.m_eat, m_drink, m_clean, m_emotion, m_health): the value, kept
/// between 0 and its maximum, and its stage. The stages split the range in four quarters, 0 (below a
/// quarter) to 3 (three quarters or more); they match PetSpriteState from Dispirited to Happy.
/// </summary>
public class PetAttrValue
{
    /// <summary>
    /// The number of stages of a value.
    /// </summary>
    public const int STAGE_COUNT = 4;

    private int value;
    private int max;

    public PetAttrValue(int value, int max)
    {
        this.max = max;
        mValue = value;
    }

    /// <summary>
    /// The value, clamped to 0..mMax when set.
    /// </summary>
    public int mValue
    {
        get { return value; }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            if (value > max)
            {
                value = max;
            }
            this.value = value;
        }
    }

    /// <summary>
    /// The maximum (from the pet's growth data); the value is clamped again when it shrinks.
    /// </summary>
    public int mMax
    {
        get { return max; }
        set
        {
            max = value < 0 ? 0 : value;
            mValue = this.value;
        }
    }

    /// <summary>
    /// Adds to the value (a negative number lowers it), within 0..mMax.
    /// </summary>
    public void AddValue(int addVal)
    {
        mValue = value + addVal;
    }

    /// <summary>
    /// The stage of the value: 0 below a quarter of the maximum, 1 below a half, 2 below three
    /// quarters, 3 from three quarters up.
    /// </summary>
    public int GetStage()
    {
        if (max <= 0)
        {
            return 0;
        }
        int stage = value * STAGE_COUNT / max;
        return stage >= STAGE_COUNT ? STAGE_COUNT - 1 : stage;
    }

    /// <summary>
    /// Sets the value to the highest one of the stage (the maximum for the top stage).
    /// </summary>
    public void SetValueByStage(int stage)
    {
        if (stage >= STAGE_COUNT - 1)
        {
            mValue = max;
            return;
        }
        if (stage < 0)
        {
            stage = 0;
        }
        // The first value of the next stage, less one.
        int next = ((stage + 1) * max + STAGE_COUNT - 1) / STAGE_COUNT;
        mValue = next - 1;
    }

    public override string ToString()
    {
        return value + "/" + max;
    }
}
