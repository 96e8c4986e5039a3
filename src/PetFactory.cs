/*
 * Builds pet GameObjects. GeneratePetByType instantiates the prefab for a configured type, falling
 * back to the default type, then sets its parent and scale and optionally adds a shadow and
 * combines meshes. GeneratePetByData builds on that path: it names and scales the pet from
 * PetData, and InitPetBodyMaterial makes skin parts share one material array and fur parts share
 * fur arrays. It then layers base, blend, mask and sign textures onto the first shared material,
 * adjusts fur blending for certain types, adds particle effects and dress, and opens the birth
 * effect. The resulting materials are kept on the pet's basePetScript for later use.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common;

public class PetFactory
{
    #region

    /// <summary> 基础物体数据的路径 </summary>
    private const string PET_PREFAB_PATH = "Fbx/Dog_new/Prefab/pets/";

    /// <summary> 影子预设物体的路径 </summary>
    private const string SHADOW_PREFAB_PATH = "Prefab/Shadow";

    /// <summary> 出生预设物体的路径 </summary>
    private const string BIRTH_PREFAB_PATH = "Prefab/Birth";

    /// <summary> alpha贴图的路径 </summary>
    private const string PET_ALPHA_PATH = "Texture/dogalpha";

    /// <summary> 身体材质球贴图的路径 </summary>
    public const string PET_SKIN_PATH = "Texture/dogbody/";

    /// <summary> 皮肤alpha混合的最大数量 </summary>
    private const int MAX_ALPHA_NUM = 5;

    public PetFactory()
    { 
    }

    #endregion //字段

    #region 通过类型生成宠物

    private static int allPetIdx = 0;

    /// <summary>
    /// 通过PetData生成宠物
    /// </summary>
    /// <param name="petData"></param>
    /// <param name="tfParent"></param>
    /// <returns></returns>
    public static GameObject GeneratePetByData(PetData petData, Transform tfParent = null, float fScale = 1, bool bShadow = true,bool isNeedDress = true)
    {
        // A null PetData is logged and produces no pet.
        if (petData == null)
        {
            DebugTool.LogError("PetData为空");
            return null;
        }

        DebugTool.LogError("=========================================生成狗: " + petData.ToString());

        GameObject go;
        // 1生成一个宠物类型指定的宠物: 包括模型部件加载、其它成员生成
        go = GeneratePetByType(petData.m_PetType, tfParent, fScale, bShadow,false);

        go.name = petData.PetKey;
        // The final scale is the caller's factor times the data's model scale. For example, fScale
        // 1 and FbxScale 0.8 give 0.8 on all axes, replacing the scale set inside
        // GeneratePetByType.
        go.transform.localScale = fScale * petData.FbxScale * Vector3.one;

        // The prefab must carry NNPetAI. The steps below read pet data back through
        // petAI.mPetData.
        NNPetAI petAI = go.GetComponent<NNPetAI>();
        petAI.basePetScript.mPetData = petData;
        List<Material[]> furMat;

        // 2设置皮肤，包括身体的皮肤和部位的皮肤
        // 处理身体材质球
        petAI.basePetScript.mPetMaterials=InitPetBodyMaterial(go, petAI.basePetScript.mPetData,out furMat);
        petAI.basePetScript.mPetFurMaterials = furMat;
        // A null material array is only logged, and generation continues.
        if (petAI.basePetScript.mPetMaterials == null)
        {
            Com.Zalsafen.Common.Tool.DebugTool.LogError("Pet 材质有误！");
        }
        Material[] mat = petAI.basePetScript.mPetMaterials;           

        #region[基础贴图和alpha融合贴图]       

        // Every skin texture below is written to the first material of the shared body array.
        // Because the skin parts share that array, one change reaches them all.
        string baseTextrueId = petAI.mPetData.skinBase;
        Texture2D texture = null;
        if (!CommonUtils.IsEmpty(baseTextrueId))
        {
            string petTexturePath = GameTool.GetTexturePathByItemId(baseTextrueId);
            texture = UnityTools.GetResources<Texture2D>(petTexturePath, true);
            if (texture != null)
            {
                mat[0].SetTexture("_MainTex", texture);
            }
        }


        string blendTextureId = petAI.mPetData.skinBlend;
        Texture2D blendTexture = null;

        // 融合的第二张贴图
        if (!CommonUtils.IsEmpty(blendTextureId))
        {
            string petTexturePath = GameTool.GetTexturePathByItemId(blendTextureId);
            blendTexture = UnityTools.GetResources<Texture2D>(petTexturePath, true);
            // alpha is read as a percentage. For example, 40 gives a _BlendPercent of 0.4.
            mat[0].SetTexture("_BlendTex", blendTexture);
            int nValue = petAI.mPetData.alpha;
            mat[0].SetFloat("_BlendPercent", nValue / 100f);
        }
        #endregion

        #region[面罩，遮罩图]


        Texture2D maskTex = null;
        if (!CommonUtils.IsEmpty(petAI.mPetData.mask))
        {
            // The mask field holds texture ids separated by underscores, so "a_b" loads two
            // textures. Ids whose texture fails to load are skipped. The rest are merged into one
            // texture, and if none load, _MaskTex is left untouched.
            string[] maskId = petAI.mPetData.mask.Split('_');
            List<Texture2D> maskTexList = new List<Texture2D>();
            for (int i = 0; i < maskId.Length; i++)
            {
                string petTexturePath = GameTool.GetTexturePathByItemId(maskId[i]);
                Texture2D tempTexture = UnityTools.GetResources<Texture2D>(petTexturePath, true);
                if (tempTexture == null)
                {
                    continue;
                }
                maskTexList.Add(tempTexture);
            }
            if (maskTexList.Count > 0)
            {
                Texture2D[] tempList = maskTexList.ToArray();
                maskTex = GameTool.CombineTexture(tempList);
                mat[0].SetTexture("_MaskTex", maskTex);
            }
        }
        #endregion

        #region[符印图]

        Texture2D signTex = null;
        if (!CommonUtils.IsEmpty(petAI.mPetData.sign))
        {
            // Sign ids follow the same underscore-separated rule as masks. Missing textures are
            // skipped, and the rest are merged into _SignTex.
            string[] signId = petAI.mPetData.sign.Split('_');     
            List<Texture2D> signTexList = new List<Texture2D>();//多个符印
            for (int i = 0; i < signId.Length; i++)
            {
                string petTexturePath = GameTool.GetTexturePathByItemId(signId[i]);
                Texture2D tempTexture = UnityTools.GetResources<Texture2D>(petTexturePath, true);
                if (tempTexture == null)
                {
                    continue;
                }
                signTexList.Add(tempTexture);
            }
            if (signTexList.Count > 0)
            {
                Texture2D[] tempList = signTexList.ToArray();
                signTex = GameTool.CombineTexture(tempList);
                mat[0].SetTexture("_SignTex", signTex);
            }
        }

        #endregion

        //白萌魔方和火烈鸟特殊处理
        //这两种动物的灰毛作为遮罩处理导致的，白萌魔方配置了遮罩图问题导致不用处理，火烈鸟只能通过程序处理
        if (petAI.mPetData.m_PetType == 16 || petAI.mPetData.m_PetType == 18 ||      petAI.mPetData.m_PetType == 13 || petAI.mPetData.m_PetType == 6 ||petAI.mPetData.m_PetType == 24 ||petAI.mPetData.m_PetType == 14 || petAI.mPetData.m_PetType == 7)
        {
            // This runs only when base and blend textures both loaded and their ids differ. A
            // colour sampled from the blend texture at a per-type pixel fills a solid texture that
            // becomes each fur material's _BlendTex. Any exception is logged and pet generation
            // continues.
            try
            {
                if (texture != null && blendTexture != null && !baseTextrueId.Equals(blendTextureId))
                {
                    Texture2D blendCopy = new Texture2D(blendTexture.width, blendTexture.height, TextureFormat.ARGB32, true);
                    blendCopy.SetPixels32(blendTexture.GetPixels32());
                    // The per-type pixel coordinates are read from a copy of the blend texture.
                    // The copy is destroyed once the colour is taken.
                    Color dstColor = blendCopy.GetPixel(35, 375);
                    if (petAI.mPetData.m_PetType == 6 || petAI.mPetData.m_PetType == 24)
                    {
                        dstColor = blendCopy.GetPixel(165, 385);
                    }
                    else if (petAI.mPetData.m_PetType == 14)
                    {
                        dstColor = blendCopy.GetPixel(135, 400);
                    }
                    Object.Destroy(blendCopy);
                    
                    if (petAI.basePetScript.mPetFurMaterials!= null)
                    {
                        for (int i = 0, len = petAI.basePetScript.mPetFurMaterials.Count; i < len; i++)
                        {
                            //仅有一个材质
                            Texture tempTex = petAI.basePetScript.mPetFurMaterials[i][0].GetTexture("_MainTex");
                            // Each fur material array gets its own solid texture, sized like that
                            // material's main texture.
                            Texture2D alphaTex = GameTool.GenTextureWithColor(tempTex.width, tempTex.height, dstColor);
                            //优先用MainColor或者BlendColor可实现相同效果
                            Color nColor = new Color(1, 1, 1, (100-petAI.mPetData.alpha) / 100f);
                            // The fur blend colour's alpha is the complement of the pet's alpha
                            // percentage. For example, alpha 30 gives 0.7.
                            petAI.basePetScript.mPetFurMaterials[i][0].SetColor("_BlendColor", nColor);
                            petAI.basePetScript.mPetFurMaterials[i][0].SetTexture("_BlendTex", alphaTex);
                        }
                    }                
                }
            }
            catch (System.Exception ex)
            {
                DebugTool.LogError("[PetFactory.GeneratePetByData] exception : " + ex.Message);
            }
        }

        #region[粒子特效]

        // Effects are added only when particles are enabled and the particle field is not empty.
        // The underscore-separated ids are each added as one effect.
        if (petData.m_IsShowParticle)
        {
            string particleDataId = petAI.mPetData.particle;
            if (!CommonUtils.IsEmpty(particleDataId))
            {
                //先清空原先的宠物特效
                petAI.mPetData.ClearParticleObj();

                string[] temp = particleDataId.Split('_');

                // Colours are paired with effects only when particleColor has exactly as many
                // entries as there are effect ids. A colour outside 1 to 9 drops that effect
                // entirely: particle "p1_p2" with colours "3_12" adds p1 in colour 3 and skips p2.
                if (petAI.mPetData.particleColor != null && petAI.mPetData.particleColor.Split('_').Length == temp.Length)
                {
                    var colors = petAI.mPetData.particleColor.Split('_');
                    for (int i = 0; i < temp.Length; i++)
                    {
                        int nColor = CommonUtils.ParseInt(colors[i]);
                        if (nColor >= 1 && nColor <= 9)
                        {
                            PetEffectMgr.i.AddEffect(go, temp[i], nColor);
                        }
                    }
                }
                else
                {
                    // Without a matching colour list, every effect is added with no colour.
                    for (int i = 0; i < temp.Length; i++)
                    {
                        PetEffectMgr.i.AddEffect(go, temp[i]);
                    }
                }
            }
        }

        #endregion

        if (isNeedDress)
        {
            PetDressMgr.i.HandleDressEvent(go, petAI.mPetData.cloths);
        }

        // For a pet in this state, dress is hidden after dressing, so the items just added are
        // hidden too.
        if (petData.IsBomed)
        {
            PetDressMgr.i.HidePetAllDress(go);
            petAI.basePetScript.SetToBomed();
        }
        Birth.Open(petAI);

        return go;
    }


    #endregion//通过类型生成宠物

    #region 通过类型类型生成宠物

    public static GameObject GeneratePetByType(int typeId, Transform tfParent = null, bool isCombine = false)
    {
        // Shorthand overload that fixes the scale at 1 and turns the shadow on.
        return GeneratePetByType(typeId, tfParent, 1, true, isCombine);
    }

    /// <summary>
    /// 通过类型ID生成宠物
    /// </summary>
    /// <param name="typeId"></param>
    /// <param name="tfParent"></param>
    /// <returns></returns>
    public static GameObject GeneratePetByType(int typeId, Transform tfParent = null, float fScale = 1, bool bShadow = true, bool isCombine = false)
    {
        Com.Zalsafen.Common.Tool.DebugTool.Log("[PetFactory.GeneratePetByType] gen pet type : ", typeId);

        int tempTypeId = typeId; // 用给定typeId，否则setData无效
        // An id missing from the type config falls back to the default type with a warning. The
        // requested id is kept only for the log message.
        if (!PetTypeCfgMgr.i.HasId(tempTypeId))
        {
            tempTypeId = PetTypeCfgMgr.DftTypeId; // 默认狗
            Com.Zalsafen.Common.Tool.DebugTool.LogWarning("typeId有误 生成默认狗", typeId);
        }
        PetTypeData petTypeData = PetTypeCfgMgr.i.GetDataById(tempTypeId);

        string path = PET_PREFAB_PATH + petTypeData.mPrefabName;
        // The prefab is loaded from the pets folder by its configured prefab name. It is placed at
        // the parent's origin with zero rotation.
        GameObject go = Com.Zalsafen.Common.Tool.UnityTools.Inst((GameObject)Resources.Load(path));
        go.name = petTypeData.mPrefabName;
        Transform selfTransform = go.transform;

        selfTransform.parent = tfParent;
        selfTransform.localPosition = Vector3.zero;
        selfTransform.localEulerAngles = Vector3.zero;

        // GeneratePetByData later replaces this scale with fScale times the data's model scale.
        selfTransform.localScale = fScale * Vector3.one;

        // 生成阴影
        if(bShadow)
            GenShadow(selfTransform);

        // 合并
        if(isCombine)
            PetDressMgr.i.CombineMeshes(selfTransform.gameObject);
       
        return go;
    }

    #endregion

    #region [OTHERS]
    /// <summary>生成影子</summary>
    private static void GenShadow(Transform tfParent)
    {
        // The shadow is a child placed 0.1 units above the pet's origin, with identity rotation
        // and scale.
        GameObject go = Com.Zalsafen.Common.Tool.UnityTools.Inst((GameObject)Resources.Load(SHADOW_PREFAB_PATH)); // 影子预制件
        Transform tfSh = go.transform;
        tfSh.parent = tfParent;


        Vector3 nPos = Vector3.zero;
        nPos.y = 0.1f;
        tfSh.localPosition = nPos;

        tfSh.localEulerAngles = Vector3.zero;
        tfSh.localScale = Vector3.one;

        // 创建新的材质球避免改多个共享材质球信息
        tfSh.GetComponent<Renderer>().material = new Material(tfSh.GetComponent<Renderer>().material);
        // The pet root must carry PetModelCtrl, which keeps the reference to the shadow transform.
        tfParent.GetComponent<PetModelCtrl>().mTfShadow = tfSh;
    }

    /// <summary>
    /// 初始化宠物身体部分材质球，材质球基本都是只有一个，然后可以共享材质球穿挂饰？
    /// </summary>
    /// <param name="obj"></param>
    private static Material[] InitPetBodyMaterial(GameObject obj, PetData petData,out List<Material[]> furMat)
    {
        Material[] initMatList = null;
        // furMat is assigned on entry, so callers always get a list, empty when the pet has no fur
        // parts.
        furMat = new List<Material[]>();
        // 身体
        Transform bodyTransform = obj.transform.FindChild("skin");
        // Without a "skin" child, the method returns null and an empty fur list.
        if (bodyTransform != null)
        {
            // The arm part under skin supplies the body material array. Reading its materials
            // gives instances owned by that renderer.
            GameObject go = (bodyTransform.FindChild(PET_PART_DEF.arm)).gameObject;// skin的所有子身体部件是共享一个材质球的

            if (go.GetComponent<SkinnedMeshRenderer>() != null)
            {
                initMatList = go.GetComponent<SkinnedMeshRenderer>().materials;
            }
            //解决多余的字符串
            for (int j = 0; j < initMatList.Length; j++)
            {
                string petMatName = initMatList[j].name;
                // Instanced materials carry an "(Instance)" suffix, so each name is cut at the
                // first "(". For example, "dogbody (Instance)" becomes "dogbody " with its
                // trailing space kept.
                if (petMatName.EndsWith("(Instance)"))
                {
                    int index = petMatName.IndexOf("(");
                    petMatName = petMatName.Remove(index);
                    initMatList[j].name = petMatName;
                }
            }
            // 将材质球共享给所有部件
            Transform[] tfTemp = bodyTransform.GetComponentsInChildren<Transform>(true);
            for (int i = 0, len = tfTemp.Length; i < len; i++)
            {
                // The skin root, the eyeball and any part whose name contains "fur" are kept out
                // of the body material. Every other descendant with a SkinnedMeshRenderer is given
                // the shared body array.
                if (tfTemp[i] == bodyTransform || tfTemp[i].name == PET_PART_DEF.eyeball || tfTemp[i].name.Contains(PET_PART_DEF.fur))
                {
                    
                    // Among fur parts, the first renderer found supplies the array and has its
                    // shader replaced. Later fur parts are given that same array, so one fur
                    // material set serves the whole pet.
                    if (tfTemp[i].GetComponent<SkinnedMeshRenderer>() != null && tfTemp[i].name.Contains(PET_PART_DEF.fur))//针对狗狗毛球组件设置shader 
                    {
                        //确保同一只宠物都是一个材质球
                        if(petData.m_PetType == 14) //这种动物特殊处理
                        {                           
                            if (tfTemp[i].name == "bichonFrise_fur" || tfTemp[i].name == "headA_bichonFrise_fur")
                            {
                                if(furMat.Count == 0)
                                {                              
                                    furMat = new List<Material[]>(2);
                                    furMat.Add(null);
                                    furMat.Add(null);
                                    furMat[1] = tfTemp[i].GetComponent<SkinnedMeshRenderer>().materials;
                                    furMat[1][0].shader = Shader.Find("BichonFriseFur");
                                }
                                else if(furMat[1] == null) 
                                {
                                    furMat[1] = tfTemp[i].GetComponent<SkinnedMeshRenderer>().materials;
                                    furMat[1][0].shader = Shader.Find("BichonFriseFur");                            
                                }
                                else
                                {
                                    tfTemp[i].GetComponent<SkinnedMeshRenderer>().materials = furMat[1];
                                }
                            }
                            else 
                            {
                                if (furMat.Count == 0)
                                {
                                    furMat = new List<Material[]>(2);
                                    furMat.Add(null);
                                    furMat.Add(null);                                    
                                    furMat[0] = tfTemp[i].GetComponent<SkinnedMeshRenderer>().materials;
                                    furMat[0][0].shader = Shader.Find("BichonFriseFurAlpha");
                                }
                                else if(furMat[0] == null)
                                {
                                    furMat[0] = tfTemp[i].GetComponent<SkinnedMeshRenderer>().materials;
                                    furMat[0][0].shader = Shader.Find("BichonFriseFurAlpha");
                                }
                                else
                                {
                                    tfTemp[i].GetComponent<SkinnedMeshRenderer>().materials = furMat[0];
                                }
                            }
                            
                        }
                        else
                        {
                            // Every other type uses one slot. Types 6 and 24 get
                            // BichonFriseFurAlpha, and the rest get PetFur with a _Cutoff of 0.95.
                            if (furMat.Count == 0)
                            {
                                if (petData.m_PetType == 6 || petData.m_PetType == 24)
                                {
                                    furMat.Add(tfTemp[i].GetComponent<SkinnedMeshRenderer>().materials);
                                    furMat[0][0].shader = Shader.Find("BichonFriseFurAlpha");
                                }
                                else
                                {
                                    furMat.Add(tfTemp[i].GetComponent<SkinnedMeshRenderer>().materials);
                                    furMat[0][0].shader = Shader.Find("PetFur");
                                    furMat[0][0].SetFloat("_Cutoff", 0.95f);
                                }
                            }
                            else
                            {
                                tfTemp[i].GetComponent<SkinnedMeshRenderer>().materials = furMat[0];
                            }
                        }
                    }
                }
                else
                {
                    if (tfTemp[i].GetComponent<SkinnedMeshRenderer>() != null)
                    {
                        tfTemp[i].GetComponent<SkinnedMeshRenderer>().materials = initMatList;
                    }
                }
            }
        }
        // The returned array is the arm renderer's material array, now shared by all non-fur body
        // parts.
        return initMatList;
    }

    /// <summary>
    /// 是否是部位的名称
    /// </summary>
    /// <param name="skin"></param>
    /// <returns></returns>
    public static bool IsSkinPartName(string skin)
    {
        // Returns true on an exact match with a listed part name, or when the name contains
        // "_fur". So "headA_fur" is true, while "fur" and "eyeball" are false.
        bool isSkin = false;
        if (skin == PET_PART_DEF.eye || skin == PET_PART_DEF.eyelid || skin == PET_PART_DEF.ear ||
            skin == PET_PART_DEF.tongue || skin == PET_PART_DEF.head || skin == PET_PART_DEF.chest ||
            skin == PET_PART_DEF.bottom || skin == PET_PART_DEF.arm || skin == PET_PART_DEF.leg ||
            skin == PET_PART_DEF.foot || skin == PET_PART_DEF.tail || skin.Contains("_" + PET_PART_DEF.fur))
        {
            isSkin = true;
        }
        return isSkin;
    }

	
	/// <summary>
	/// 更新比例缩放大小
	/// </summary>
	public static void UpdatePetFbxScale(NNPetAI petAi)
	{
		// Resets the scale to the data's model scale alone, without any factor the caller passed
		// at generation time.
		if (petAi != null && petAi.gameObject != null) 
		{
			petAi.gameObject.transform.localScale = petAi.mPetData.FbxScale * Vector3.one;
		}
	}

    #endregion   

}

 /// <summary>
 /// 宠物部位的名字
 /// </summary>
public static class PET_PART_DEF
{
    /// <summary>
    /// These strings are compared with child transform names during material setup. The fields are
    /// static and writable, so changing them changes which parts match.
    /// </summary>
    public static string eye = "eye";
    public static string eyeball = "eyeball";
    public static string eyelid = "eyelid";
    public static string ear = "ear";
    public static string tongue = "tongue";
    public static string head = "head";
    public static string chest = "chest";
    public static string bottom = "bottom";
    public static string arm = "arm";
    public static string leg = "leg";
    public static string foot = "foot";
    public static string tail = "tail";
    public static string fur = "fur";
    public static string fur1 = "fur1";
    public static string fur2 = "fur2";

}

/// <summary>
/// 模型对应的标识码
/// </summary>
public static class PET_MODEL_DEF
{
    /// <summary>
    /// GetPetModelTypeStr returns these letters for model types.
    /// </summary>
    public static string A = "A";
    public static string B = "B";
    public static string C = "C";
    public static string D = "D";
    public static string E = "E";
    public static string F = "F";
    public static string G = "G";
    public static string H = "H";
}
