using UnityEngine;

/// <summary>
/// A kart's props.
/// </summary>
public class PropsController : MonoBehaviour
{
	public PropType currentProp;
	public int numberOfProp;
	public float n2oSpeed;

	public void Use() { }
	public void UseProp(PropType type) { }
	public void OnDead() { }
	public void OnPropAttack(PropType type, GameObject from) { }
}
