/// <summary>
/// Which way the user guide's finger points at what it shows (UserGuideUI.SetFingerPosition).
/// </summary>
public enum E_FINGER_DIRECTION
{
    E_UP,
    E_LEFT,
}
