using UnityEngine;

/// <summary>
/// One start prop of the picker.
/// </summary>
public class StartProp : MonoBehaviour
{
	public PropType propType;
}
