/*
 * Turns its object about the Z axis at 100 degrees per second of NGUI's unscaled RealTime.
 */
using UnityEngine;

public class LightRotation : MonoBehaviour
{
    Transform mTransform;

    void Start()
    {
        mTransform = transform;
    }

    void Update()
    {
        mTransform.Rotate(0, 0, -100 * RealTime.deltaTime);
    }
}
