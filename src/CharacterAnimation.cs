/*
 * Turns a transform against the car's steering and swaps the renderer to a see-through copy of its
 * material that keeps the same texture. ResetMat undoes the swap, so it needs SetTransparent to
 * run first.
 */
using UnityEngine;

public class CharacterAnimation : MonoBehaviour {
	
	private CarController carController;
    public Transform head;
    public Transform neck;
	
	public Renderer myRenderer; 

    float initHeadAngle = 0;
    float initNeckAngle = 0;
	
	void Start()
	{
	    if (head == null)
	    {
			Debug.LogError("Character No Head?");
		}
		if (neck == null)
		{
			Debug.LogError("Character No neck?");
		}
	
	    initHeadAngle = head.localEulerAngles.y;

    }
	
	float angleVelocity = 0;
	
	public void SetAngle(Transform t, float init)
	{
	    Vector3 angle = t.localEulerAngles;
		// Euler y lies between 0 and 360; 350 becomes -10, so damping toward a target near 0 takes
		// the short way.
		if (angle.y > 180f)
		{
		    angle.y -= 360f;
		}
		// The target turns against steering at 8 degrees per unit; angleVelocity carries the
		// damping velocity between calls.
		angle.y = Mathf.SmoothDamp(angle.y, init - 8 * carController.steering, ref angleVelocity, 0.1f);
		t.localEulerAngles = angle;
	}
	
	Material prevMat;
	
	public void SetTransparent()
	{
	    // Keeps the current material so ResetMat can put it back.
	    prevMat = myRenderer.material;
		
	    Material mat = PropsSystem.Instance.GetInvisibleM();
		Material newM = Instantiate(mat) as Material;
		newM.mainTexture = myRenderer.material.mainTexture;
        myRenderer.material = newM;
	}
	
	public void ResetMat()
	{
	    // Destroys the per-renderer copy made in SetTransparent, so it does not linger.
	    Destroy(myRenderer.material);
	    myRenderer.material = prevMat;
		
	}
}
