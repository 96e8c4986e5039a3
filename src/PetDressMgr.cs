using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

/// <summary>
/// Dresses pets: the clothes a pet wears are models (of the clothes items) put under the pet's
/// object, named DRESS_PREFIX and the item id, which can be hidden (while the pet is bathed or blown
/// up) and shown again.
/// </summary>
public class PetDressMgr
{
    public const string DRESS_PREFIX = "dress_";

    private static PetDressMgr _i;

    public static PetDressMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new PetDressMgr();
            }
            return _i;
        }
    }

    /// <summary>
    /// Puts the clothes (item ids joined by '_') on the pet, in place of the ones it wore.
    /// </summary>
    public void HandleDressEvent(GameObject pet, string cloths)
    {
        if (pet == null)
        {
            return;
        }
        List<Transform> worn = GetDresses(pet);
        for (int n = 0; n < worn.Count; n++)
        {
            Object.Destroy(worn[n].gameObject);
        }
        string[] itemIds = CommonUtils.Split(cloths, '_');
        for (int n = 0; n < itemIds.Length; n++)
        {
            if (CommonUtils.IsEmpty(itemIds[n]))
            {
                continue;
            }
            GameObject dress = UnityTools.GetResources<GameObject>(GameTool.GetFbxPathByItemId(itemIds[n]));
            if (dress == null)
            {
                continue;
            }
            dress.name = DRESS_PREFIX + itemIds[n];
            dress.transform.parent = pet.transform;
            dress.transform.localPosition = Vector3.zero;
            dress.transform.localEulerAngles = Vector3.zero;
            dress.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Puts the items on a pet of that type (the market's preview of clothes on the chosen pet).
    /// </summary>
    public void HandleDressEvent(GameObject pet, int petType, string[] items)
    {
        HandleDressEvent(pet, string.Join("_", items));
    }

    /// <summary>
    /// Takes the clothes (item ids joined by '_') off the pet, then calls callBack with the pet (the
    /// bag takes its clothes back: BagMgr.DressCallBack).
    /// </summary>
    public void HandleDressEvent(GameObject pet, string cloths, CallFunc callBack)
    {
        if (pet == null)
        {
            return;
        }
        foreach (string itemId in CommonUtils.Split(cloths, '_'))
        {
            foreach (Transform dress in GetDresses(pet))
            {
                if (dress.name == DRESS_PREFIX + itemId)
                {
                    Object.Destroy(dress.gameObject);
                }
            }
        }
        if (callBack != null)
        {
            callBack(pet);
        }
    }

    /// <summary>
    /// Hides the clothes the pet wears.
    /// </summary>
    public void HidePetAllDress(GameObject pet)
    {
        SetDressActive(pet, false);
    }

    /// <summary>
    /// Shows the pet's clothes again.
    /// </summary>
    public void RecoverPetAllDress(GameObject pet)
    {
        SetDressActive(pet, true);
    }

    /// <summary>
    /// Merges the pet's meshes into one for drawing, after its parts or skins changed. The meshes
    /// of the stand-in engine are not drawn, so the parts stay as they are.
    /// </summary>
    public void CombineMeshes(GameObject pet)
    {
    }

    private void SetDressActive(GameObject pet, bool active)
    {
        List<Transform> worn = GetDresses(pet);
        for (int n = 0; n < worn.Count; n++)
        {
            worn[n].gameObject.SetActive(active);
        }
    }

    private List<Transform> GetDresses(GameObject pet)
    {
        List<Transform> worn = new List<Transform>();
        if (pet == null)
        {
            return worn;
        }
        foreach (Transform child in pet.transform)
        {
            if (child.name.StartsWith(DRESS_PREFIX))
            {
                worn.Add(child);
            }
        }
        return worn;
    }
}
