using UnityEngine;

/// <summary>
/// The start-prop picker.
/// </summary>
public class StartProps : MonoBehaviour
{
	public StartProp[] props;
}
