using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes this object's local-free world position around the origin on each call, then resets it to
/// zero, so it assumes a rest position of (0,0,0).
/// </summary>
public class ShakeCamera : MonoBehaviour 
{
    private Transform mTransform;
    private bool     isCollider;

    public void OnCollider()
    {
        if (isCollider)
        {
            StopAllCoroutines();
        }

        isCollider =true;
        StartCoroutine(ShakingCamera());
    }

    IEnumerator ShakingCamera(float shakeStrength = 0.2f, float rate = 14, float shakeTime = 0.4f)
    {

        float i = 0f;
        float rate1 = 1f / shakeTime;

        // i runs from 0 to 1 over shakeTime seconds; with 0.4 s, rate1 is 2.5 per second and the
        // amplitude fades linearly from 0.2 to 0.
        while (i < 1f)
        {
            i += Time.deltaTime * rate1;
            transform.position = new Vector3(Mathf.Sin(rate * i), Mathf.Cos(rate * i), Mathf.Sin(rate * i))* Mathf.Lerp(shakeStrength, 0, i);
            yield return null;
        }
        transform.position = Vector3.zero;

        isCollider = false;
    }
}
