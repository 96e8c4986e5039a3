using System.Collections.Generic;
using System.Xml;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;
using UnityEngine;

/// <summary>
/// Pet effects: holds the entries of xml/cfg_pet_effects (an effect's item id and its prefab) and
/// puts the effects on pets.
/// </summary>
public class PetEffectMgr
{
    /// <summary>
    /// Where the effects' prefabs are.
    /// </summary>
    private const string EFFECT_PREFAB_PATH = "Effect/PetEffect/";

    private static XmlNodeList effectNodes;

    /// <summary>
    /// The prefab of each effect, by its item id.
    /// </summary>
    private static Dictionary<string, string> prefabDict = new Dictionary<string, string>();

    private static PetEffectMgr _i;

    public static PetEffectMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new PetEffectMgr();
            }
            return _i;
        }
    }

    /// <summary>
    /// The text of xml/cfg_pet_effects; its entries are kept as parsed.
    /// </summary>
    public static string xml
    {
        set
        {
            effectNodes = XMLFactory.GetChildNodes(value);
            prefabDict.Clear();
            foreach (XmlNode node in effectNodes)
            {
                if (node.Attributes == null || node.Attributes["id"] == null)
                {
                    continue;
                }
                XmlAttribute prefab = node.Attributes["prefab"];
                prefabDict[node.Attributes["id"].Value] = prefab != null ? prefab.Value : node.Attributes["id"].Value;
            }
        }
    }

    /// <summary>
    /// Puts the effect of the item id on the pet's object, in its own colours.
    /// </summary>
    public GameObject AddEffect(GameObject pet, string effectId)
    {
        return AddEffect(pet, effectId, 0);
    }

    /// <summary>
    /// Puts the effect of the item id on the pet's object; a colour 1 to 9 (PetBlessingType) tints
    /// it. The effect is kept with the pet's data, which removes it again (PetData.ClearParticleObj).
    /// </summary>
    public GameObject AddEffect(GameObject pet, string effectId, int color)
    {
        if (pet == null || CommonUtils.IsEmpty(effectId))
        {
            return null;
        }
        string prefabName;
        if (!prefabDict.TryGetValue(effectId, out prefabName))
        {
            prefabName = effectId;
        }
        GameObject effect = UnityTools.GetResources<GameObject>(EFFECT_PREFAB_PATH + prefabName);
        if (effect == null)
        {
            return null;
        }
        effect.name = "effect_" + effectId;
        effect.transform.parent = pet.transform;
        effect.transform.localPosition = Vector3.zero;
        effect.transform.localEulerAngles = Vector3.zero;
        effect.transform.localScale = Vector3.one;

        if (color >= 1 && color <= 9)
        {
            Renderer renderer = effect.GetComponent<Renderer>();
            if (renderer != null)
            {
                renderer.material.SetColor("_TintColor", GetBlessingColor((PetBlessingType)color));
            }
        }

        NNPetAI petAI = pet.GetComponent<NNPetAI>();
        if (petAI != null && petAI.mPetData != null)
        {
            petAI.mPetData.particleObjs.Add(effect);
        }
        return effect;
    }

    private static Color GetBlessingColor(PetBlessingType type)
    {
        switch (type)
        {
            case PetBlessingType.LANSE: return new Color(35f / 255f, 97f / 255f, 209f / 255f);
            case PetBlessingType.LVSE: return new Color(36f / 255f, 151f / 255f, 46f / 255f);
            case PetBlessingType.QINGSE: return new Color(35f / 255f, 169f / 255f, 159f / 255f);
            case PetBlessingType.CHENGSE: return new Color(207f / 255f, 115f / 255f, 32f / 255f);
            case PetBlessingType.HONGSE: return new Color(189f / 255f, 42f / 255f, 45f / 255f);
            case PetBlessingType.ZISE: return new Color(126f / 255f, 34f / 255f, 182f / 255f);
            case PetBlessingType.YINSE: return new Color(224f / 255f, 214f / 255f, 223f / 255f);
            case PetBlessingType.JINSE: return new Color(228f / 255f, 198f / 255f, 30f / 255f);
            default: return new Color(231f / 255f, 136f / 255f, 131f / 255f);
        }
    }
}
