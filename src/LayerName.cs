/*
 * Holds the game's layer names as public static strings, which are read through the class rather
 * than an instance.
 */
using UnityEngine;

public class LayerName : MonoBehaviour {

	public static string TerrainLayer = "Terrain";
	public static string StealthLayer = "Stealth";
	public static string UILayer = "2DUI";
	public static string Popup1Layer = "2DUI_Popup1";
	public static string Popup2Layer = "2DUI_Popup2";
	public static string TutorialLayer = "Tutorial";
}
