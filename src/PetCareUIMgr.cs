using Com.Zalsafen.Common.Tool;
using UnityEngine;

/// <summary>
/// The care bar over a pet being cared for: it shows how full the care value being raised is.
/// </summary>
public class PetCareUIMgr
{
    private static PetCareUIMgr _i;

    public static PetCareUIMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new PetCareUIMgr();
            }
            return _i;
        }
    }

    /// <summary>
    /// Shows (or refreshes) the pet's care bar for the value of the care type (a combined type shows
    /// its first value: food, water, cleanliness, emotion).
    /// </summary>
    public UIProgressBar SetCareItem(AttributeType type, NNPetAI petAI)
    {
        if (petAI == null || petAI.mPetData == null)
        {
            return null;
        }
        string itemName = GetName(petAI.mPetData);
        GameObject go = petAI.GetFollowItem(itemName);
        if (go == null)
        {
            go = new GameObject(itemName);
            go.transform.parent = GlobalParameters.Instance.itemToFollow;
            go.AddComponent<UIProgressBar>();
            UIFollowTarget.AddToPetHead(petAI, go, 0, 90);
            petAI.AddFollowItem(go);
        }
        PetAttrValue value = GetValue(petAI.mPetData, type);
        UIProgressBar bar = go.GetComponent<UIProgressBar>();
        bar.value = value.mMax > 0 ? value.mValue * 1f / value.mMax : 0f;
        return bar;
    }

    private static PetAttrValue GetValue(PetData petData, AttributeType type)
    {
        if ((type & AttributeType.Hanger) != 0)
        {
            return petData.m_eat;
        }
        if ((type & AttributeType.Thirsty) != 0)
        {
            return petData.m_drink;
        }
        if ((type & AttributeType.Cleanliness) != 0)
        {
            return petData.m_clean;
        }
        return petData.m_emotion;
    }

    public static string GetName(PetData petData)
    {
        return "care_" + petData.PetKey;
    }
}
