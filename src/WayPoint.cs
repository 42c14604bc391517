/*
 * One serializable route point: a marker transform, its point type and a maxSpeed that defaults to
 * -1.
 */
using UnityEngine;

[System.Serializable]
public class WayPoint
{
	public Transform pos;
	public PointType pointType;
	public float     maxSpeed = -1f;
}
