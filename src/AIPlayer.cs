using UnityEngine;

/// <summary>
/// An AI kart's driver.
/// </summary>
public class AIPlayer : MonoBehaviour
{
	public void StopMove() { }
	public void SetTransition(Transition t) { }
}
