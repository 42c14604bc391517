// Stand-in for the Android platform bridge: it only holds the font the start screen hands it.
using UnityEngine;

public class AndroidController
{
	public static Font uIFont;
}
