using UnityEngine;

/// <summary>
/// The start scene's holder of the objects that live through every level load; it sits under
/// Global, which is kept by DontDestroyOnLoad.
/// </summary>
public class ImmortalObjects : MonoBehaviour
{
    /// <summary>
    /// The holder is the object "_immortalObjects" of the start scene, with the pick-ups' maker
    /// "PropManager" under it (GameHelper.GetPropManager).
    /// </summary>
    void Awake()
    {
        gameObject.name = "_immortalObjects";
        if (transform.Find("PropManager") == null)
        {
            GameObject propManager = new GameObject("PropManager");
            propManager.transform.parent = transform;
            propManager.AddComponent<PropManager>();
        }
    }
}
