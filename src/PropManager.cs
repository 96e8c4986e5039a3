using UnityEngine;

/// <summary>
/// Makes the things a player picks up (coins, experience, items), as the object
/// "_immortalObjects/PropManager" (GameHelper.GetPropManager).
/// </summary>
public partial class PropManager : MonoBehaviour
{
    /// <summary>
    /// Makes count pick-ups of an item from the prefab, where the pet (from) is; they are picked
    /// up toward endPos on the screen.
    /// </summary>
    public void CreatPickedItem(int count, Transform from, GameObject prefab, Vector2 endPos)
    {
        for (int n = 0; n < count; n++)
        {
            GameObject go = Instantiate(prefab, from.position, Quaternion.identity);
            go.transform.parent = PickedTier();
            AddPickedItem(go, endPos);
        }
    }
    /// <summary>
    /// Where the pick-ups' prefabs are.
    /// </summary>
    private const string PICKED_PATH = "ItemRes/Other/";

    /// <summary>
    /// Experience (count points) for the pet of petId, where the pet (from) is; it flies to the
    /// experience bar.
    /// </summary>
    public GameObject CreatPickedExp(int count, Transform from, int petId)
    {
        return CreatPickedExp(count, from, true, petId);
    }

    /// <summary>
    /// Coins (count of them) from the source, where from is; they fly to the gold counter.
    /// </summary>
    public GameObject CreatPickedCoin(int count, Transform from, CoinSource source)
    {
        GameObject go = CreatPicked("picked_coin_" + source + "_" + count, "coin", from);
        go.tag = "gold";
        AddPickedItem(go, new Vector2(Screen.width / 2f, Screen.height - 10));
        StartCoroutine(AddCoinsWhenPicked(go, count));
        return go;
    }

    /// <summary>
    /// The coins are the player's once their pick-up has been picked up (and is gone).
    /// </summary>
    private System.Collections.IEnumerator AddCoinsWhenPicked(GameObject go, int count)
    {
        while (go != null)
        {
            yield return null;
        }
        UserData user = Com.Zalsafen.Game.Manager.UserMgr.i.MyUserData;
        if (user != null)
        {
            user.moneyData.Gold += count;
        }
    }

    /// <summary>
    /// Care points (count of them) for caring for another player's pet, where from is.
    /// </summary>
    public GameObject CreatPickedCare(int count, Transform from)
    {
        return CreatPickedExp(count, from, false, Com.Zalsafen.Game.Manager.UserMgr.i.MyUserId);
    }

    /// <summary>
    /// Experience of count points, as orbs (PickedExp) of 10, 5 and 1 points, for the pet of id
    /// (isPetExp) or the player of id; the last orb is returned.
    /// </summary>
    private GameObject CreatPickedExp(int count, Transform from, bool isPetExp, int id)
    {
        GameObject go = null;
        int left = count;
        while (left > 0)
        {
            // The orbs' values: PickedExp.EXP_VAL_10, EXP_VAL_5 and EXP_VAL_1.
            int value = left >= 10 ? 10 : left >= 5 ? 5 : 1;
            left -= value;
            go = CreatPicked((isPetExp ? "picked_exp_" : "picked_care_") + id + "_" + value, isPetExp ? "exp" : "care", from);
            go.tag = "exp";
            Require<Rigidbody>(go);
            Require<BoxCollider>(go);
            SetPickedExp(go, isPetExp, id, value);
        }
        return go;
    }

    /// <summary>
    /// The orb's PickedExp gets its points and whose they are (PropManager.PickedExp.cs).
    /// </summary>
    partial void SetPickedExp(GameObject go, bool isPetExp, int id, int value);

    /// <summary>
    /// The pick-up flies to endPos on the screen when it is picked up (PickedItem).
    /// </summary>
    private static void AddPickedItem(GameObject go, Vector2 endPos)
    {
        Require<Rigidbody>(go);
        Require<BoxCollider>(go);
        Require<PickedItem>(go).SetTargetScreenPosition(endPos);
    }

    /// <summary>
    /// The object's component of T; the prefab's holds it, a blank one gets it here.
    /// </summary>
    private static T Require<T>(GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        return comp;
    }

    /// <summary>
    /// Where the pick-ups go: among the scene's items, or under the maker when the scene has no
    /// place for them.
    /// </summary>
    private Transform PickedTier()
    {
        Transform itemTier = Com.Zalsafen.Common.Tool.GlobalParameters.Instance.itemTier;
        return itemTier != null ? itemTier : transform;
    }

    private GameObject CreatPicked(string name, string prefabName, Transform from)
    {
        GameObject prefab = Resources.Load(PICKED_PATH + prefabName) as GameObject;
        Vector3 pos = from != null ? from.position : Vector3.zero;
        GameObject go = Instantiate(prefab, pos, Quaternion.identity);
        go.name = name;
        go.transform.parent = PickedTier();
        go.transform.position = pos;
        return go;
    }
}
