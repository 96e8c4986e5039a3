/*
 * Builds scene items from bag entries in a chain of asynchronous steps. CreateItem names the
 * object and calls LoadModel to request the model. GameObjLoadCallBack then requests the texture,
 * and TextureLoadCallBack applies it. BuildItemCall attaches a collider and the driving component,
 * parents and positions the object, and passes its transform to the caller's delegate. State moves
 * between steps only through nested object arrays, so the order packed in each call must match the
 * indices unpacked in the next. LoadItem is a separate synchronous path that loads a model and its
 * texture by item id.
 */
using System;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Game.Tool;
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Game.Manager;


/// <summary>
/// 外面的场景道具的工厂类
/// </summary>
public class ItemFactory
{
   

    private ItemFactory()
    {

    }


    /// <summary>
    /// Only the consumables type is inspected. Every other type, and any consumable sub-type not
    /// listed, maps to ItemBase. The TREE sub-type maps to null, which makes AddCompnent attach
    /// nothing and return an ItemBase already on the object.
    /// </summary>
    public static System.Type GetCompnentType(BagItem item)
    {
        ItemTypes type = (ItemTypes)item.Type;
        switch (type)
        {
            case ItemTypes.CONSUMABLES://消耗品
                ConsumablesSubs sub = (ConsumablesSubs)item.Sub;
                switch (sub)
                {
                    case ConsumablesSubs.Food://食物盘
                        return typeof(FoodPot);
                    case ConsumablesSubs.Water://口水杯
                        return typeof(WaterPot);                  
                    case ConsumablesSubs.Wash://香波
                        return typeof(WashItem);
                    case ConsumablesSubs.COLLECTIBLE_BALL:
                        return typeof(Ball);
                    case ConsumablesSubs.COLLECTIBLE_FRISBEE:
                        return typeof(Frisbee);
                    case ConsumablesSubs.TREE:
                        return null;
                    default:
                        return typeof(ItemBase);
                }
        }
        return typeof(ItemBase);
    }

    /// <summary>
    /// 给道具添加组件
    /// 功能根据道具的类型添加相应的驱动组件，给相应的道具添加碰撞组件等功能
    /// </summary>
    /// <param name="item"></param>
    /// <param name="go"></param>
    /// <returns></returns>
    private static ItemBase AddCompnent(BagItem item, GameObject go)
    {
        System.Type componentType = GetCompnentType(item);

        // A BoxCollider is added only when the object has no collider of any kind. If it already
        // has some other collider, collider stays null and none of the sizing below runs.
        BoxCollider collider = go.GetComponent<BoxCollider>();
        if (collider == null && go.GetComponent<Collider>() == null)
        {
            collider = go.AddComponent<BoxCollider>();
        }
        if (go.GetComponent<Renderer>() != null)
        {
            if (collider != null)
            {
                // With a renderer on the root, the box takes that renderer's bounds size and keeps
                // its default center.
                collider.size = go.GetComponent<Renderer>().bounds.size;
            }
        }
        else
        {
            // Without a root renderer, the box takes the largest extent per axis across all child
            // renderers. For example, sizes (1,2,0.5) and (3,1,0.5) give (3,2,0.5). The center is
            // then raised by half the height, so the box's bottom is at the object's local origin.
            List<Renderer> renderList = go.transform.FindCompentInChildren<Renderer>();
            Vector3 maxSize = Vector3.zero;
            for (int i = 0; i < renderList.Count; i++)
            {
                Renderer render = renderList[i];
                if (render.bounds.size.x > maxSize.x) maxSize.x = render.bounds.size.x;
                if (render.bounds.size.y > maxSize.y) maxSize.y = render.bounds.size.y;
                if (render.bounds.size.z > maxSize.z) maxSize.z = render.bounds.size.z;
            }
            if (collider != null)
            {
                collider.size = maxSize;
                collider.center = new Vector3(0, collider.size.y / 2, 0);
            }
        }
        // When GetCompnentType returns null, which happens for TREE, the result is whatever
        // ItemBase the model already carries.
        if (componentType != null)
            return (ItemBase)go.AddComponent(componentType);
        return go.GetComponent<ItemBase>();
    }

    
    /// <summary>
    /// The five values are packed in a fixed order: item, name, position, delegate, caller
    /// parameter. BuildItemCall reads them back by those indices.
    /// </summary>
    public static void CreateItem(BagItem item, Vector3 worldPos, CreateItemCallDelegate createCall, object param)
    {
        //生成道具唯一的名字
        string name = item.sId + "_" + item.idx;
        LoadModel(item, new BuildItemCallDelgate(BuildItemCall),
            new object[] { item, name, worldPos, createCall, param });
    }


    /// <summary>
    /// Expects an array of { loaded model, build array } from TextureLoadCallBack or
    /// GameObjLoadCallBack. The build array is the one packed by CreateItem.
    /// </summary>
    private static void BuildItemCall(object param)
    {
        object[] loaded = param as object[];
        GameObject go = loaded[0] as GameObject;
        object[] buildParams = loaded[1] as object[];
        BagItem item = buildParams[0] as BagItem;
        string name = buildParams[1] as string;
        Vector3 worldPos = (Vector3)buildParams[2];
        CreateItemCallDelegate createCall = buildParams[3] as CreateItemCallDelegate;
        object createParam = buildParams[4];
        // A model that failed to load builds nothing.
        if (go == null)
        {
            return;
        }
        ItemBase ibase = AddCompnent(item, go);
        ibase.mData = item;
        ibase.Init();
        go.name = name;
        // Because the item is parented under the global item tier, worldPos is applied as a
        // position local to that tier.
        ibase.transform.parent = GlobalParameters.Instance.itemTier;
        if (item.Sub != (int)ConsumablesSubs.TREE)
        {
            ibase.transform.localPosition = worldPos;
            // Non-tree items with a Rigidbody are made dynamic with gravity and given an immediate
            // downward velocity change of 100, so they drop at once. Frozen rotation keeps them
            // from tipping over.
            if (go.GetComponent<Rigidbody>() != null)
            {
                go.GetComponent<Rigidbody>().useGravity = true;
                go.GetComponent<Rigidbody>().isKinematic = false;
                go.GetComponent<Rigidbody>().AddForce(-Vector3.up * 100, ForceMode.VelocityChange);
                go.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
            }
        }
        else
        {
            // Trees get the same position, but gravity is switched off, so they stay where they
            // are placed.
            ibase.transform.localPosition = worldPos;
            if (go.GetComponent<Rigidbody>() != null)
            {
                go.GetComponent<Rigidbody>().useGravity = false;
                go.GetComponent<Rigidbody>().isKinematic = false;
                go.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
            }
        }

        // The caller's delegate runs only after the object is fully set up. It never runs when the
        // model failed to load.
        createCall(go.transform, createParam);
    }


    /// <summary>
    /// The model path and resource name both come from the item's standard id. The callback
    /// receives { bagItem, next step, build params } in that order.
    /// </summary>
    private static void LoadModel(BagItem bagItem, BuildItemCallDelgate nCall, object paramVals)
    {
        string newFbxPath = GameTool.GetFbxPathByItemId(bagItem.std.sId);
        Com.Zalsafen.Common.Tool.UnityTools.GetRes<GameObject>(newFbxPath, bagItem.std.sId, GameObjLoadCallBack, new object[] { bagItem, nCall, paramVals }, true);
    }


    /// <summary>
    /// Returns null for an empty id or an id ItemMgr does not know. Otherwise it loads the model,
    /// and when the root has a Renderer it also loads the texture onto that renderer's material.
    /// </summary>
    public static GameObject LoadItem(string itemId)
    {

        bool isError = false;
        //获取模型资源，根据具体加载方式进行替换

        if (CommonUtils.IsEmpty(itemId))
        {
            isError = true;
        }

        StdItem sitem = ItemMgr.i.GetStdItem(itemId);
        if (sitem == null)
        {
            isError = true;
        }
        if (isError) return null;
        string fbxPath = GameTool.GetFbxPathByItemId(sitem.sId);
        GameObject go = Com.Zalsafen.Common.Tool.UnityTools.GetResources<GameObject>(fbxPath, true);
        if (go != null && go.GetComponent<Renderer>() != null)
        {
            string TexPath = GameTool.GetTexturePathByItemId(sitem.sId);
            go.GetComponent<Renderer>().material.mainTexture = Com.Zalsafen.Common.Tool.UnityTools.GetResources<Texture>(TexPath, true);
        }
        return go;
    }

    private static void GameObjLoadCallBack2(string path, string name, object obj, object param)
    {
    }

    /// <summary>
    /// On a loaded model, a texture request is chained using a path built from the bag item's sId.
    /// The model and the original packed array are forwarded. On a null model the texture step is
    /// skipped, and the build step receives null and stops.
    /// </summary>
    private static void GameObjLoadCallBack(string path, string name, object obj, object param)
    {
        object[] loadParams = param as object[];
        BagItem bagItem = loadParams[0] as BagItem;
        BuildItemCallDelgate nCall = loadParams[1] as BuildItemCallDelgate;
        object buildParams = loadParams[2];
        if (obj != null)
        {
            string subImagePath = Com.Zalsafen.Game.Tool.GameTool.GetTexturePathByItemId(bagItem.sId);
            Com.Zalsafen.Common.Tool.UnityTools.GetRes<Texture>(subImagePath, bagItem.sId, TextureLoadCallBack, new object[] { obj, param }, true);
        }
        else
        {
            nCall(new object[] { obj, buildParams });
        }
    }



    /// <summary>
    /// The texture goes to the root renderer if there is one, otherwise to every child renderer. A
    /// null texture leaves the materials unchanged, but the build step still runs.
    /// </summary>
    private static void TextureLoadCallBack(string path, string name, object obj, object param)
    {
        object[] loaded = param as object[];
        GameObject go = loaded[0] as GameObject;
        object[] loadParams = loaded[1] as object[];
        BagItem bagItem = loadParams[0] as BagItem;
        BuildItemCallDelgate nCall = loadParams[1] as BuildItemCallDelgate;
        object buildParams = loadParams[2];
        if (obj != null)
        {
            if (go.GetComponent<Renderer>() != null)
            {
                go.GetComponent<Renderer>().material.mainTexture = obj as Texture;
            }
            else
            {
                List<Renderer> renders = go.transform.FindCompentInChildren<Renderer>();
                for (int i = 0; i < renders.Count; i++)
                {
                    Renderer rend = renders[i];
                    rend.material.mainTexture = obj as Texture;
                }
            }
        }
        nCall(new object[] { go, buildParams });

    }





}
