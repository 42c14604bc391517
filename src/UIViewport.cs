using UnityEngine;

/// <summary>
/// Attaching this script to a camera will make it sync up with the specified source camera, but render within the specified rectangle.
/// Example usage: making a picture-in-picture in the corner of the screen.
/// </summary>

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera; 
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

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
			Vector3 topLeftScreenPos = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 bottomRightScreenPos = sourceCamera.WorldToScreenPoint(bottomRight.position);
			
			// Viewport rect is in 0..1 screen fractions; y comes from bottomRight because screen y
			// grows upward. On a 1000-pixel-wide screen, x 100 to 300 gives x 0.1 and width 0.2.
			Rect camRect = new Rect(topLeftScreenPos.x / Screen.width, bottomRightScreenPos.y / Screen.height,
				(bottomRightScreenPos.x - topLeftScreenPos.x) / Screen.width, (topLeftScreenPos.y - bottomRightScreenPos.y) / Screen.height);
			// Orthographic size scales with the rect height, so fullSize 1 at height 0.25 gives
			// 0.25.
			float size = fullSize * camRect.height;
			
			// Assign only on change.
			if (camRect != mCam.rect) mCam.rect = camRect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
