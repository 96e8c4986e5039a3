using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Items placed in the scene; Global.Update gives it a turn each frame, where the items that
/// shake (ShakeItem / RecoverItem, with the house items) move.
/// </summary>
public class ItemManager
{
    /// <summary>
    /// The items shaking now, each with its shaker and the turn it had before.
    /// </summary>
    private static Dictionary<Transform, KeyValuePair<ItemShaker, Vector3>> shakings = new Dictionary<Transform, KeyValuePair<ItemShaker, Vector3>>();

    public static void Update()
    {
        if (shakings.Count == 0)
        {
            return;
        }
        foreach (Transform tf in new List<Transform>(shakings.Keys))
        {
            KeyValuePair<ItemShaker, Vector3> shaking = shakings[tf];
            if (tf == null)
            {
                shakings.Remove(tf);
                continue;
            }
            float angle = shaking.Key.GetCurShakeAngle(Time.deltaTime);
            tf.localEulerAngles = shaking.Value + new Vector3(0f, 0f, angle);
            if (shaking.Key.State == ItemShaker.ShakerState.Stoped)
            {
                tf.localEulerAngles = shaking.Value;
                shakings.Remove(tf);
            }
        }
    }

    /// <summary>
    /// The item's object shakes a moment (a tap on a placed item, PaintItemSrc.ShakeItem); an item
    /// shaking already goes on.
    /// </summary>
    public static void ShakeItem(Transform tf, string sId)
    {
        if (tf == null || shakings.ContainsKey(tf))
        {
            return;
        }
        ItemShaker shaker = new ItemShaker(8f, 4, 1f, 80f);
        shaker.Start();
        shakings[tf] = new KeyValuePair<ItemShaker, Vector3>(shaker, tf.localEulerAngles);
    }

    /// <summary>
    /// Whether the item's object is shaking.
    /// </summary>
    public static bool IsShaking(Transform tf)
    {
        return tf != null && shakings.ContainsKey(tf);
    }

    /// <summary>
    /// The item placed in the scene goes back to the bag: it leaves its place, its object (named
    /// by ItemFactory after its id and index) goes, and the new placement is sent.
    /// </summary>
    public static void RecoverItem(BagItem item)
    {
        if (item == null)
        {
            return;
        }
        item.location = Location.None;
        item.isInScene = false;
        Transform itemTier = Com.Zalsafen.Common.Tool.GlobalParameters.Instance.itemTier;
        Transform tf = itemTier != null ? itemTier.Find(item.sId + "_" + item.idx) : null;
        if (tf != null)
        {
            Object.Destroy(tf.gameObject);
        }
        List<BagItem> items = new List<BagItem>();
        items.Add(item);
        Com.Zalsafen.Game.Tool.GameBridge.logicMgr.GetLogic<Com.Zalsafen.Game.Logic.BagLogic>().SubmitPlace(items);
    }
}
