using UnityEngine;

/// <summary>
/// Simple script that makes an object follow the first touch. The object is attached with Set().
/// </summary>
public class YxCursor : MonoBehaviour
{
    static YxCursor mInstance;
    public Camera uiCamera;
    Transform mTrans;

    /// <summary>
    /// The object that follows the touch.
    /// </summary>
    [HideInInspector]
    public GameObject obj;

    /// <summary>
    /// Only one cursor is reachable through Set; the last one to wake replaces any earlier
    /// instance.
    /// </summary>
    void Awake()
    {
        mInstance = this;
        mTrans = transform;

        // With no camera assigned, the camera that renders this object's layer is used, so touches
        // map into the same UI space.
        if (uiCamera == null)
            uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
    }

    void OnDestroy() { mInstance = null; }
    void Start() { }

    /// <summary>
    /// Update the cursor's position.
    /// </summary>

    void Update()
    {
        if (obj != null)
        {
            // Without a touch the object keeps its last position.
            if (Input.touches.Length <= 0)
            {
                return;
            }
            Touch t = Input.GetTouch(0);
            Vector3 pos = new Vector3(t.position.x, t.position.y, 0);

            if (uiCamera != null)
            {
                // Since the screen can be of different than expected size, we want to convert
                // touch coordinates to view space, then convert that to world position.
                pos.x = Mathf.Clamp01(pos.x / Screen.width);
                // Example: a touch at x 540 on a 1080 wide screen gives a viewport x of 0.5;
                // touches off the screen clamp to 0 or 1.
                pos.y = Mathf.Clamp01(pos.y / Screen.height);

                mTrans.position = uiCamera.ViewportToWorldPoint(pos);
            }
            else
            {
                // Without a camera the touch is made relative to the screen centre, so on a 1080
                // wide screen x 540 becomes local x 0.
                pos.x -= Screen.width * 0.5f;
                pos.y -= Screen.height * 0.5f;
                mTrans.localPosition = pos;
            }
        }
    }

    /// <summary>
    /// Clear the cursor.
    /// </summary>

    static public void Clear() { Set(null); }

    /// <summary>
    /// Set the cursor to the specified object.
    /// </summary>

    static public void Set(GameObject obj)
    {
        // Calls made before any cursor wakes, or after it is destroyed, do nothing.
        if (mInstance != null)
        {
            mInstance.obj = obj;

            if (obj != null)
            {
                Transform t = obj.transform;
                // The object is reparented under the cursor and reset so that it sits exactly at
                // the cursor and draws on the cursor's layer.
                t.parent = mInstance.transform;
                t.localPosition = Vector3.zero;
                t.localRotation = Quaternion.identity;
                t.localScale = Vector3.one;
                obj.layer = mInstance.gameObject.layer;
                // The position is updated at once so the object does not flash at the origin for a
                // frame.
                mInstance.Update();
            }
        }
    }
}
