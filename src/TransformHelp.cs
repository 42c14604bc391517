/*
 * Sets only a transform's local x, keeping its local y and z.
 */
using UnityEngine;

public class TransformHelp
{
	public static void SetLocalPositionX(Transform t, float x)
	{
		Vector3 pos = t.localPosition;
		pos.x = x;
		t.localPosition = pos;
	}
}
