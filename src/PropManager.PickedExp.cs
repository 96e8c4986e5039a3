using UnityEngine;

/// <summary>
/// The part of PropManager that sets up the experience orbs (PickedExp).
/// </summary>
public partial class PropManager
{
    partial void SetPickedExp(GameObject go, bool isPetExp, int id, int value)
    {
        PickedExp exp = Require<PickedExp>(go);
        exp.IsPetExp = isPetExp;
        exp.PetId = isPetExp ? id : 0;
        exp.UserId = isPetExp ? 0 : id;
        exp.ExpValue = value;
    }
}
