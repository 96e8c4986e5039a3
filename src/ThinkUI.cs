using System.Collections;
using Com.Zalsafen.Common.Tool;
using UnityEngine;

/// <summary>
/// A pet's thought bubble over its head, showing what it needs (ThinkType) for a while. A pet has
/// one bubble at a time: a new one takes the old one's place.
/// </summary>
public class ThinkUI : YxBaseUI
{
    public UISprite sprThink;

    public ThinkType thinkType;
    private NNPetAI tarNai;

    /// <summary>
    /// Shows the bubble of the type over the pet for showTime seconds.
    /// </summary>
    public static ThinkUI Open(ThinkType type, NNPetAI tarNai, float showTime)
    {
        if (tarNai == null || tarNai.mPetData == null)
        {
            return null;
        }
        GameObject old = tarNai.GetFollowItem(GetName(tarNai.mPetData));
        if (old != null)
        {
            old.GetComponent<ThinkUI>().OnClose();
        }

        GameObject go = UnityTools.GetResources<GameObject>(UIConst.GetUIPath("ThinkUI"));
        if (go == null)
        {
            go = new GameObject();
        }
        go.name = GetName(tarNai.mPetData);
        go.transform.parent = GlobalParameters.Instance.itemToFollow;
        ThinkUI think = go.GetComponent<ThinkUI>();
        if (think == null)
        {
            think = go.AddComponent<ThinkUI>();
        }
        think.tarNai = tarNai;
        think.thinkType = type;
        think.sprThink.spriteName = "think_" + type.ToString().ToLower();
        UIFollowTarget.AddToPetHead(tarNai, go, 0, 70);
        tarNai.AddFollowItem(go);
        think.StartCoroutine(think.CloseLater(showTime));
        return think;
    }

    private IEnumerator CloseLater(float showTime)
    {
        yield return new WaitForSeconds(showTime);
        OnClose();
    }

    public void OnClose()
    {
        StopAllCoroutines();
        if (tarNai != null)
        {
            tarNai.RemoveFollowItem(gameObject);
        }
        Destroy(gameObject);
    }

    public static string GetName(PetData petData)
    {
        return "think_" + petData.PetKey;
    }
}
