// Does Unity's part for the prefabs the game loads and expects to carry its components (the Unity
// project's prefab assets are not here, and a missing prefab loads as a blank one): it puts on the blank
// prefab assets what the game reads from them.
//   - a pet's model (Fbx/Dog_new/Prefab/pets/<prefab of cfg_pettype>): NNPetAI, BasePetScript and
//     PetModelCtrl on the root; the body "skin" with its parts (arm, leg, head... and the type's fur),
//     each with a SkinnedMeshRenderer; the paw bones the footprints start from;
//   - the shadow (Prefab/Shadow): a MeshRenderer; a footprint (Prefab/foot): a MeshRenderer and
//     PetFootPrint;
//   - the bars over a pet's head (Prefab/UI/SickUI, Prefab/UI/Birth): their screen's component;
//   - the rows of the ranking's and the VIP screen's lists (PhbUI, VipUI).
// The engine drops these with the other blanks on Engine.Reset, so Build runs again after a reset.
using System.Xml;
using UnityEngine;

public static class Prefabs
{
    const string PetPath = "Fbx/Dog_new/Prefab/pets/";
    const string PartPath = "Prefab/PetPart";

    static readonly string[] BodyParts = { "arm", "leg", "foot", "head", "chest", "bottom", "ear", "eye", "eyelid", "eyeball", "tongue", "tail" };
    static readonly string[] PawBones = { "Bip001_L_Finger0Nub", "Bip001_R_Finger0Nub", "Bip001_L_Toe0Nub", "Bip001_R_Toe0Nub" };

    public static void Build()
    {
        TextAsset types = Resources.Load<TextAsset>("xml/cfg_pettype");
        if (types != null)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(types.text);
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                if (node.Attributes == null || node.Attributes["prefab"] == null)
                    continue;
                string prefab = node.Attributes["prefab"].Value;
                BuildPet(prefab, node.Attributes["fur"] != null ? node.Attributes["fur"].Value : prefab + "_fur");
            }
        }

        Give<MeshRenderer>(Resources.Load<GameObject>("Prefab/Shadow"));
        GameObject foot = Resources.Load<GameObject>("Prefab/foot");
        Give<MeshRenderer>(foot);
        Give<PetFootPrint>(foot);
        Give<SickUI>(Resources.Load<GameObject>(UIConst.GetUIPath("SickUI")));
        Give<Birth>(Resources.Load<GameObject>(UIConst.GetUIPath("Birth")));

        // The lists' rows: the ranking's (PhbUI, rows of four labels: rank, plate, name, score)
        // and the VIP levels' (VipUI).
        PhbUI phb = Screen<PhbUI>();
        if (phb != null && phb.wrapContent.transform.childCount == 0)
            for (int n = 0; n < 5; n++)
                System.Array.Resize(ref Row<PhbItem>(phb.wrapContent, n).labs, 4);
        VipUI vip = Screen<VipUI>();
        if (vip != null && vip.wrapContent.transform.childCount == 0)
            for (int n = 0; n < 3; n++)
                Row<VipNormalUIItemAttr>(vip.wrapContent, n);
    }

    /// <summary>The screen's component on its prefab asset.</summary>
    static T Screen<T>() where T : Component
    {
        GameObject prefab = Resources.Load<GameObject>(UIConst.GetUIPath(typeof(T).Name));
        Give<T>(prefab);
        return prefab == null ? null : prefab.GetComponent<T>();
    }

    /// <summary>A row of a screen's list: a part under the list carrying the row's component.</summary>
    static T Row<T>(Com.Zalsafen.Common.UI.YxUIWrapContent list, int n) where T : Component
    {
        return Part(list.transform, "row" + n, Vector3.zero).AddComponent<T>();
    }

    static void BuildPet(string prefab, string fur)
    {
        GameObject pet = Resources.Load<GameObject>(PetPath + prefab);
        if (pet.GetComponent<NNPetAI>() != null)
            return;
        pet.AddComponent<NNPetAI>();
        pet.AddComponent<BasePetScript>();
        pet.AddComponent<PetModelCtrl>();
        Transform skin = Part(pet.transform, "skin", Vector3.zero).transform;
        foreach (string name in BodyParts)
            Give<SkinnedMeshRenderer>(Part(skin, name, Vector3.zero));
        Give<SkinnedMeshRenderer>(Part(skin, fur, Vector3.zero));
        Transform bip = Part(pet.transform, "Bip001", new Vector3(0, 0.5f, 0)).transform;
        for (int n = 0; n < PawBones.Length; n++)
            Part(bip, PawBones[n], new Vector3(n % 2 == 0 ? -0.3f : 0.3f, -0.5f, n < 2 ? 0.4f : -0.4f));
    }

    /// <summary>A part of a prefab asset: a copy of a blank asset under it (a copy made under an asset is an
    /// asset too).</summary>
    static GameObject Part(Transform parent, string name, Vector3 localPosition)
    {
        GameObject part = Object.Instantiate(Resources.Load<GameObject>(PartPath), parent);
        part.name = name;
        part.transform.localPosition = localPosition;
        return part;
    }

    static void Give<T>(GameObject go) where T : Component
    {
        if (go != null && go.GetComponent<T>() == null)
            go.AddComponent<T>();
    }
}
