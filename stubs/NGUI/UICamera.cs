// Stand-in for NGUI's UICamera: the script on a camera that turns touches into UI events. Here it keeps the
// current camera and ray-casts a screen point against the colliders its camera sees (Raycast / lastHit).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>The UICamera that handled the last event.</summary>
	public static UICamera current;
	/// <summary>What the last successful Raycast hit.</summary>
	public static RaycastHit lastHit;
	public static GameObject hoveredObject;

	static Camera mCurrentCamera;

	public float rangeDistance = -1f;

	public Camera cachedCamera { get { return GetComponent<Camera>(); } }

	/// <summary>The camera of the last event, else the first UI camera, else the main camera.</summary>
	public static Camera currentCamera
	{
		get
		{
			if (mCurrentCamera != null) return mCurrentCamera;
			foreach (UICamera ui in Object.FindObjectsOfType<UICamera>())
				if (ui.enabled && ui.cachedCamera != null) return ui.cachedCamera;
			return Camera.main;
		}
		set { mCurrentCamera = value; }
	}

	/// <summary>True when a collider is under the screen point, seen by one of the UI cameras (or the main camera).</summary>
	public static bool Raycast(Vector3 inPos)
	{
		foreach (UICamera ui in Object.FindObjectsOfType<UICamera>())
		{
			Camera cam = ui.cachedCamera;
			if (!ui.enabled || cam == null) continue;
			float dist = ui.rangeDistance > 0f ? ui.rangeDistance : cam.farClipPlane - cam.nearClipPlane;
			if (Hit(cam, inPos, dist, ui)) return true;
		}
		Camera main = Camera.main;
		if (main != null && Hit(main, inPos, main.farClipPlane - main.nearClipPlane, null)) return true;
		hoveredObject = null;
		return false;
	}

	static bool Hit(Camera cam, Vector3 inPos, float dist, UICamera ui)
	{
		RaycastHit hit;
		if (!Physics.Raycast(cam.ScreenPointToRay(inPos), out hit, dist, cam.cullingMask)) return false;
		lastHit = hit;
		hoveredObject = hit.collider != null ? hit.collider.gameObject : null;
		mCurrentCamera = cam;
		if (ui != null) current = ui;
		return true;
	}
}
