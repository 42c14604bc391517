// Stand-in for the FastBlur image effect (a camera post-process): nothing is drawn, so it only
// holds its enabled state.
using UnityEngine;

public class FastBlur : MonoBehaviour
{
}
