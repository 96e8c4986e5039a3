using UnityEngine;

/// <summary>
/// The parts of a pet's model that others place things at: its shadow (PetFactory) and its head
/// (the UI over the pet, UIFollowTarget). A component of the pet's prefab.
/// </summary>
public class PetModelCtrl : MonoBehaviour
{
    public Transform mTfShadow;
    public Transform mTfHead;

    /// <summary>
    /// Where the pet holds what it carries (a caught frisbee) and its mouth (a treat is thrown at it).
    /// </summary>
    public Transform mTfTake;
    public Transform mTfMouth;
}
