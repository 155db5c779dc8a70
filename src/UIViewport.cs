using UnityEngine;

/// <summary>
/// This script will force the camera it's attached to to match the rectangle calculated
/// by taking the specified's camera view rectangle in world coordinates.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1.0f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}
	
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Viewport rect is normalised 0..1; e.g. tl.x=240 on a 960-wide screen gives x=0.25.
			// Bottom edge comes from br.y because screen y grows upward.
			Rect rect = new Rect(
				tl.x / Screen.width,
				br.y / Screen.height,
				(br.x - tl.x) / Screen.width,
				(tl.y - br.y) / Screen.height);

			// Ortho size scales with the rect height so content keeps its world scale inside the
			// smaller viewport.
			float size = fullSize * rect.height;

			// Assigning only on change avoids touching the camera every frame.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
