using UnityEngine;

/// <summary>
/// The turning controls of the decorating screen (PaintUI): shown while Act is on; its left and right
/// buttons turn the selected item (PaintMgr.RotatePaintItem) by a step.
/// </summary>
public class RotateUI : MonoBehaviour
{
    /// <summary>
    /// Degrees of one turn.
    /// </summary>
    private const float ROTATE_STEP = 45f;

    [SerializeField]
    private GameObject left;

    [SerializeField]
    private GameObject right;

    /// <summary>
    /// Write-only; shows or hides the controls.
    /// </summary>
    public bool Act
    {
        set
        {
            gameObject.SetActive(value);
        }
    }

    void OnClickFunc(GameObject go)
    {
        if (go == left)
        {
            GameHelper.GetPaintMgr().RotatePaintItem(-ROTATE_STEP);
        }
        else if (go == right)
        {
            GameHelper.GetPaintMgr().RotatePaintItem(ROTATE_STEP);
        }
    }
}
