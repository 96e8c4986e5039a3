using UnityEngine;

/// <summary>
/// The pet's part of MainUI (MainUI.petsUI), hidden until a pet is chosen.
/// </summary>
public class PetsUI : MonoBehaviour
{
    /// <summary>
    /// The pet shown.
    /// </summary>
    public PetData dogData;

    /// <summary>
    /// The bars of the shown pet's food, water, cleanliness and emotion.
    /// </summary>
    public UIProgressBar eatBar;
    public UIProgressBar drinkBar;
    public UIProgressBar cleanBar;
    public UIProgressBar emotionBar;

    /// <summary>
    /// Shows the pet's care values on the bars.
    /// </summary>
    public void FreshValues(PetData petData)
    {
        if (petData == null)
        {
            return;
        }
        SetBar(eatBar, petData.m_eat);
        SetBar(drinkBar, petData.m_drink);
        SetBar(cleanBar, petData.m_clean);
        SetBar(emotionBar, petData.m_emotion);
    }

    private static void SetBar(UIProgressBar bar, PetAttrValue value)
    {
        if (bar != null && value != null)
        {
            bar.value = value.mMax > 0 ? value.mValue * 1f / value.mMax : 0f;
        }
    }
}
