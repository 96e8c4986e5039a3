using UnityEngine;

/// <summary>
/// Keeps a UI object over a pet's head (the sick bar, the birth bar, the thought bubble): each frame
/// it is placed at the point the active camera shows the pet at, moved by offX and offY.
/// </summary>
public class UIFollowTarget : MonoBehaviour
{
    public Transform target;
    public float offX;
    public float offY;

    /// <summary>
    /// Makes goFollow follow the pet's head (its model's head, or the pet itself) and returns the
    /// follower; none when either is missing.
    /// </summary>
    public static UIFollowTarget AddToPetHead(NNPetAI tarNai, GameObject goFollow, float offX, float offY)
    {
        if (tarNai == null || goFollow == null)
        {
            return null;
        }
        UIFollowTarget follow = goFollow.GetComponent<UIFollowTarget>();
        if (follow == null)
        {
            follow = goFollow.AddComponent<UIFollowTarget>();
        }
        PetModelCtrl modelCtrl = tarNai.GetComponent<PetModelCtrl>();
        follow.target = modelCtrl != null && modelCtrl.mTfHead != null ? modelCtrl.mTfHead : tarNai.transform;
        follow.offX = offX;
        follow.offY = offY;
        follow.LateUpdate();
        return follow;
    }

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        Vector3 pos = target.position;
        Camera cam = FindCamera();
        if (cam != null)
        {
            pos = cam.WorldToScreenPoint(pos);
            pos.z = 0;
        }
        pos.x += offX;
        pos.y += offY;
        transform.localPosition = pos;
    }

    private static Camera FindCamera()
    {
        Transform actCamera = Com.Zalsafen.Common.Tool.GlobalParameters.Instance.ActCamera;
        if (actCamera != null && actCamera.GetComponent<Camera>() != null)
        {
            return actCamera.GetComponent<Camera>();
        }
        return Camera.main;
    }
}
