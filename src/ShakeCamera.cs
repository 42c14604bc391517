using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes this object's world position around the origin on each call, then resets it to
/// zero, so it assumes a rest position of (0,0,0).
/// </summary>
public class ShakeCamera : MonoBehaviour 
{
    private Transform mTransform;
    private bool     isShaking;

    public void OnCollider()
    {
        if (isShaking)
        {
            StopAllCoroutines();
        }

        isShaking =true;
        StartCoroutine(ShakingCamera());
    }

    IEnumerator ShakingCamera(float shakeStrength = 0.2f, float rate = 14, float shakeTime = 0.4f)
    {

        float progress = 0f;
        float progressPerSecond = 1f / shakeTime;

        // progress runs from 0 to 1 over shakeTime seconds; with 0.4 s, progressPerSecond is 2.5
        // and the amplitude fades linearly from 0.2 to 0.
        while (progress < 1f)
        {
            progress += Time.deltaTime * progressPerSecond;
            transform.position = new Vector3(Mathf.Sin(rate * progress), Mathf.Cos(rate * progress), Mathf.Sin(rate * progress))* Mathf.Lerp(shakeStrength, 0, progress);
            yield return null;
        }
        transform.position = Vector3.zero;

        isShaking = false;
    }
}
