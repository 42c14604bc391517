using UnityEngine;

/// <summary>
/// One upgrade row of the garage.
/// </summary>
public class CarUpateItem : MonoBehaviour
{
	public GameObject info;
}
