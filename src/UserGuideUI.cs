using UnityEngine;

/// <summary>
/// The user guide's screen: its finger (tfFinger) points at what the guide's step shows.
/// </summary>
public class UserGuideUI : YxBaseUI
{
    public Transform tfFinger;

    /// <summary>
    /// Puts the finger at pos (a point of the screens' world) pointing the given way.
    /// </summary>
    public void SetFingerPosition(Vector3 pos, E_FINGER_DIRECTION direction)
    {
        tfFinger.gameObject.SetActive(true);
        tfFinger.position = pos;
        switch (direction)
        {
            case E_FINGER_DIRECTION.E_UP:
                tfFinger.localEulerAngles = Vector3.zero;
                break;
            case E_FINGER_DIRECTION.E_LEFT:
                tfFinger.localEulerAngles = new Vector3(0, 0, 90);
                break;
        }
    }
}
