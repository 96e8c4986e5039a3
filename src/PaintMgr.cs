using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

/// <summary>
/// Decorating the house: placing, moving and finding with the paint items (GameHelper.GetPaintMgr).
/// The placed items are objects under the house's items (each with its PaintItemSrc), kept by their
/// keys. Decorating edits one selected item: it is moved and turned in the scene, then its place is
/// committed (BagLogic.SubmitPlace), put back as it was, or the item goes back to the bag. An item
/// that can be searched shows a find coin, then the clock of its search, then its finished mark.
/// </summary>
public class PaintMgr
{
    private static PaintMgr _i;

    public static PaintMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new PaintMgr();
            }
            return _i;
        }
    }

    private const string FIND_COIN = "find_coin";
    private const string FIND_TIME_LEFT = "find_time_left";
    private const string FIND_FINISH = "find_finish";
    private const string EXPIRE = "expire";

    /// <summary>
    /// The player is decorating (PaintUI is open).
    /// </summary>
    public bool isInPaintState;

    /// <summary>
    /// The object of the item selected.
    /// </summary>
    public Transform curSelectedItem;

    private BagItem curSelectItem;

    /// <summary>
    /// The selected item as it was placed before it was edited.
    /// </summary>
    private BagItem orgItem;

    private Dictionary<string, Transform> paintItems = new Dictionary<string, Transform>();

    /// <summary>
    /// The placed items the selected one touches.
    /// </summary>
    private List<Transform> collisionList = new List<Transform>();

    /// <summary>
    /// The objects of the placed items go (another home is shown).
    /// </summary>
    public void ClearPaintItems()
    {
        foreach (Transform tf in paintItems.Values)
        {
            if (tf != null)
            {
                Object.Destroy(tf.gameObject);
            }
        }
        paintItems.Clear();
        collisionList.Clear();
        curSelectItem = null;
        curSelectedItem = null;
        orgItem = null;
    }

    /// <summary>
    /// The placed items of the house shown (the player's, or the visited player's): each item of
    /// its bag placed somewhere gets its object.
    /// </summary>
    public void BuildPaintItems()
    {
        paintItems.Clear();
        List<BagItem> bag = UserMgr.i.IsMyRoom ? BagMgr.i.MyBag : BagMgr.i.GetBag(UserMgr.i.curVisitUserId.ToString());
        foreach (BagItem item in bag)
        {
            if (item.std != null && item.Type == (int)ItemType.Paint && item.location != EPaintLocation.InBag)
            {
                AddPaintItem(item);
            }
        }
    }

    /// <summary>
    /// The object of a placed item, where and as it was placed, under the house's items.
    /// </summary>
    public Transform AddPaintItem(BagItem item)
    {
        // The item's model; a blank one when it is not there.
        GameObject go = UnityTools.GetResources<GameObject>(GameTool.GetFbxPathByItemId(item.std.sId));
        if (go == null)
        {
            go = new GameObject();
        }
        go.name = item.key;
        go.transform.parent = GlobalParameters.Instance.itemTier;
        go.transform.localPosition = item.paintItemLocalPosition;
        go.transform.localEulerAngles = item.paintItemLocalEulerAngles;
        go.AddComponent<MeshRenderer>();
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(60f, 60f, 60f);
        box.center = new Vector3(0f, 30f, 0f);
        box.isTrigger = true;
        PaintItemSrc src = go.AddComponent<PaintItemSrc>();
        // The engine gives a blank pet for the script's field; a placed item has no pet of its own.
        if (src.tarPet != null)
        {
            Object.DestroyImmediate(src.tarPet.gameObject);
            src.tarPet = null;
        }
        src.SetData(item);
        item.isInScene = true;
        paintItems[item.key] = go.transform;
        if (item.std.paintCanFind)
        {
            if (item.PaintIsInFind)
            {
                AddFindTimeLeftCtrlToTf(go.transform, item);
            }
            else
            {
                AddFindCoin(go.transform, item);
            }
        }
        SetExpire(go.transform, item.isExpire);
        return go.transform;
    }

    /// <summary>
    /// Decorating starts with the item: it is selected, the camera goes to it, and the decorating
    /// screen opens over the others with its move controls.
    /// </summary>
    public void GotoPaintEditor(PaintItemSrc src)
    {
        Select(src.data, src.gameObject, true);
        isInPaintState = true;
        UIParent.AddUIToLayer<PaintUI>(UILayerDef.TopLayer, true, null);
        UIParent.AddUIToLayer<MoveUI>(UILayerDef.TopLayer);
        CameraToTarget();
    }

    /// <summary>
    /// Places the selected item where it is now: refused while it touches another placed item;
    /// otherwise its place goes to the server (BagLogic.SubmitPlace).
    /// </summary>
    public bool CommitPlace()
    {
        if (curSelectItem == null || curSelectedItem == null || hasPaintInCollision)
        {
            return false;
        }
        curSelectItem.paintItemLocalPosition = curSelectedItem.localPosition;
        curSelectItem.paintItemLocalEulerAngles = curSelectedItem.localEulerAngles;
        curSelectItem.location = GlobalParameters.CurLocation;
        GameBridge.logicMgr.GetLogic<BagLogic>().SubmitPlace(new List<BagItem> { curSelectItem });
        orgItem = null;
        UIParent.RemoveUI<MoveUI>();
        return true;
    }

    /// <summary>
    /// The selected item goes back to the bag: its object goes and its place is sent as none.
    /// The items it touched stay in collision, for the decorating screen to select.
    /// </summary>
    public bool BackCurPaintItem()
    {
        if (curSelectItem == null)
        {
            return false;
        }
        BagItem item = curSelectItem;
        Transform tf = curSelectedItem;
        collisionList.Remove(tf);
        item.ResetPaintDisplayAttr();
        item.isInScene = false;
        paintItems.Remove(item.key);
        if (tf != null)
        {
            Object.Destroy(tf.gameObject);
        }
        curSelectItem = null;
        curSelectedItem = null;
        orgItem = null;
        GameBridge.logicMgr.GetLogic<BagLogic>().SubmitPlace(new List<BagItem> { item });
        if (!hasPaintInCollision)
        {
            UIParent.RemoveUI<MoveUI>();
        }
        return true;
    }

    /// <summary>
    /// The selected item goes back to where and as it was before it was edited.
    /// </summary>
    public bool ResetCurPaintItem()
    {
        if (curSelectItem == null || curSelectedItem == null)
        {
            return false;
        }
        if (orgItem != null)
        {
            curSelectedItem.localPosition = orgItem.paintItemLocalPosition;
            curSelectedItem.localEulerAngles = orgItem.paintItemLocalEulerAngles;
        }
        orgItem = null;
        collisionList.Clear();
        UIParent.RemoveUI<MoveUI>();
        return true;
    }

    public void AddCurTfFindCoin()
    {
        AddFindCoin(curSelectedItem, curSelectItem);
    }

    /// <summary>
    /// The find coin over an item that can be searched: a tap on it starts a search (FindCoinCtrl).
    /// </summary>
    public void AddFindCoin(Transform tf, BagItem item)
    {
        if (tf == null || item == null || !item.std.paintCanFind)
        {
            return;
        }
        Transform coin = tf.FindChild(FIND_COIN);
        if (coin == null)
        {
            GameObject go = new GameObject(FIND_COIN);
            go.tag = "gold";
            go.transform.parent = tf;
            go.transform.localPosition = new Vector3(0f, item.std.paintHeight + 70f, 0f);
            go.AddComponent<MeshRenderer>();
            go.AddComponent<BoxCollider>().size = new Vector3(20f, 20f, 20f);
            go.AddComponent<FindCoinCtrl>().SetData(item.key);
            coin = go.transform;
        }
        coin.gameObject.SetActive(true);
    }

    /// <summary>
    /// The object of a placed item, null when it has none.
    /// </summary>
    public Transform GetPaintItemTransform(BagItem item)
    {
        Transform tf;
        if (item != null && paintItems.TryGetValue(item.key, out tf) && tf != null)
        {
            return tf;
        }
        return null;
    }

    /// <summary>
    /// Marks the item's object as expired (its "expire" sign shown) or not.
    /// </summary>
    public void SetExpire(Transform tf, bool isExpire)
    {
        if (tf == null)
        {
            return;
        }
        Transform sign = tf.FindChild(EXPIRE);
        if (sign == null)
        {
            if (!isExpire)
            {
                return;
            }
            sign = new GameObject(EXPIRE).transform;
            sign.parent = tf;
            sign.localPosition = Vector3.zero;
        }
        sign.gameObject.SetActive(isExpire);
    }

    public BagItem GetCurSelectItem()
    {
        return curSelectItem;
    }

    public void Select(BagItem item, GameObject go)
    {
        Select(item, go, true);
    }

    /// <summary>
    /// Selects the item; isEdit: it is taken into editing, and its place before is kept for
    /// ResetCurPaintItem.
    /// </summary>
    public void Select(BagItem item, GameObject go, bool isEdit)
    {
        if (curSelectItem != item)
        {
            collisionList.Clear();
            orgItem = null;
        }
        curSelectItem = item;
        curSelectedItem = go.transform;
        if (isEdit && orgItem == null)
        {
            orgItem = item.Clone();
            orgItem.paintItemLocalPosition = go.transform.localPosition;
            orgItem.paintItemLocalEulerAngles = go.transform.localEulerAngles;
        }
    }

    /// <summary>
    /// Moves the selected item by dist on the floor; false when that would take it out of the
    /// place (it stays).
    /// </summary>
    public bool MovePaintItem(MoveDirection direction, float dist)
    {
        if (curSelectedItem == null)
        {
            return false;
        }
        Vector3 pos = curSelectedItem.localPosition;
        switch (direction)
        {
            case MoveDirection.Forward:
                pos.z += dist;
                break;
            case MoveDirection.Back:
                pos.z -= dist;
                break;
            case MoveDirection.Left:
                pos.x -= dist;
                break;
            case MoveDirection.Right:
                pos.x += dist;
                break;
            default:
                return false;
        }
        if (House.i != null)
        {
            int[] scope = House.i.ActScope;
            if (pos.x < scope[0] || pos.x > scope[1] || pos.z < scope[2] || pos.z > scope[3])
            {
                return false;
            }
        }
        curSelectedItem.localPosition = pos;
        return true;
    }

    /// <summary>
    /// Turns the selected item by angle degrees about the up axis.
    /// </summary>
    public bool RotatePaintItem(float angle)
    {
        if (curSelectedItem == null)
        {
            return false;
        }
        Vector3 euler = curSelectedItem.localEulerAngles;
        euler.y = Mathf.Repeat(euler.y + angle, 360f);
        curSelectedItem.localEulerAngles = euler;
        return true;
    }

    /// <summary>
    /// Whether the selected item touches another placed item.
    /// </summary>
    public bool hasPaintInCollision
    {
        get
        {
            collisionList.RemoveAll(tf => tf == null);
            return collisionList.Count > 0;
        }
    }

    /// <summary>
    /// The first placed item the selected one touches.
    /// </summary>
    public Transform GetPaintFromCollision()
    {
        return hasPaintInCollision ? collisionList[0] : null;
    }

    /// <summary>
    /// An item's trigger met another object: when one of them is the selected item, the other is
    /// in collision with it.
    /// </summary>
    public void SimpleMoveCollisionEnter(Transform tf, Collider other)
    {
        Transform touched = CollisionOfSelected(tf, other);
        if (touched != null && !collisionList.Contains(touched))
        {
            collisionList.Add(touched);
        }
    }

    public void SimpleMoveCollisionExit(Transform tf, Collider other)
    {
        Transform touched = CollisionOfSelected(tf, other);
        if (touched != null)
        {
            collisionList.Remove(touched);
        }
    }

    private Transform CollisionOfSelected(Transform tf, Collider other)
    {
        if (curSelectedItem == null || other == null)
        {
            return null;
        }
        if (tf == curSelectedItem)
        {
            return other.transform;
        }
        if (other.transform == curSelectedItem)
        {
            return tf;
        }
        return null;
    }

    public void CameraToTarget()
    {
        CameraToTarget(curSelectItem);
    }

    /// <summary>
    /// The house's camera goes to the item's object.
    /// </summary>
    public void CameraToTarget(BagItem item)
    {
        Transform tf = GetPaintItemTransform(item);
        if (tf == null || House.i == null)
        {
            return;
        }
        HouseCamera houseCamera = House.i.ActCamera.GetComponent<HouseCamera>();
        if (houseCamera != null)
        {
            houseCamera.MoveX2(tf.position.x);
        }
    }

    public void RemoveCurTfFindCoin()
    {
        RemoveFindCoin(curSelectedItem, curSelectItem);
    }

    public void RemoveFindCoin(Transform tf, BagItem item)
    {
        RemoveChild(tf, FIND_COIN);
    }

    /// <summary>
    /// The clock of the item's search (TimeLeftCtrl); a search already over shows its finished
    /// mark instead.
    /// </summary>
    public void AddFindTimeLeftCtrlToTf(Transform tf, BagItem item)
    {
        if (tf == null || item == null)
        {
            return;
        }
        if (item.PaintIsFindFinished)
        {
            RemoveChild(tf, FIND_TIME_LEFT);
            AddFindFinishTf(tf, item);
            return;
        }
        Transform clock = tf.FindChild(FIND_TIME_LEFT);
        if (clock == null)
        {
            GameObject go = new GameObject(FIND_TIME_LEFT);
            go.transform.parent = tf;
            go.transform.localPosition = new Vector3(0f, item.std.paintHeight + 70f, 0f);
            go.AddComponent<MeshRenderer>();
            go.AddComponent<TimeLeftCtrl>();
            clock = go.transform;
        }
        clock.GetComponent<TimeLeftCtrl>().SetData(item);
    }

    public void RemoveFindTimeLeftCtrlToTf(Transform tf, BagItem item)
    {
        RemoveChild(tf, FIND_TIME_LEFT);
    }

    /// <summary>
    /// The mark of a search that is over: a tap on the item harvests it.
    /// </summary>
    public void AddFindFinishTf(Transform tf, BagItem item)
    {
        if (tf == null || tf.FindChild(FIND_FINISH) != null)
        {
            return;
        }
        GameObject go = new GameObject(FIND_FINISH);
        go.transform.parent = tf;
        go.transform.localPosition = new Vector3(0f, item.std.paintHeight + 70f, 0f);
        go.AddComponent<MeshRenderer>();
    }

    public void RemoveFindFinishTf(Transform tf, BagItem item)
    {
        RemoveChild(tf, FIND_FINISH);
    }

    private static void RemoveChild(Transform tf, string name)
    {
        if (tf == null)
        {
            return;
        }
        Transform child = tf.FindChild(name);
        if (child != null)
        {
            // Renamed at once, so that the item reads as without it before the end of the frame.
            child.name = name + "_removed";
            Object.Destroy(child.gameObject);
        }
    }
}
