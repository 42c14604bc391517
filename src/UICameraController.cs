using UnityEngine;

/// <summary>
/// Moves the menu's 3D camera to the spot each kind of window looks at.
/// </summary>
public class UICameraController : MonoBehaviour
{
	public enum PositionType
	{
		Play,
		Main,
		Level,
		ShowCar
	}

	public Vector3[] positions = new Vector3[]
	{
		new Vector3(0, 1, -6),
		new Vector3(2, 1, -6),
		new Vector3(-2, 1, -6),
		new Vector3(0, 1, -3)
	};

	public void SetCamera(PositionType type, bool smooth)
	{
		transform.localPosition = positions[(int)type];
	}
}
