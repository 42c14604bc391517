/*
 * Hands out new instances of prop effects and materials stored in Resources under Props/. Every
 * getter goes through GetObject, which uses the given prefab field if it is set and otherwise
 * loads the asset by name. A missing asset logs an error and returns null; otherwise a copy is
 * instantiated. Results are cast to GameObject or Material with as, so a type mismatch also comes
 * back as null. Only the star prefab is stored in its field, one frame after start.
 */
using UnityEngine;
using System.Collections;

// prop instants manager 

public class PropsSystem : MonoBehaviour
{
	private Object simpleMissilePrefab, seekerMissilePrefab;
	private Object ufoPrefab;
	private Object faintYellowPrefab;
	private Object lightningPrefab, charmPrefab;
	private Object invinciblePrefab;
	private Object ninjutsuPrefab;
	private Object ShieldPrefab;
	private Object minePrefab;
	private Object roadBlockPrefab;
	private Object balloonPrefab;
	private Object bodyInvisibleM;
	private Object invisibleM;
	private Object starPrefab;
	
	/// <summary>
	/// These are public defaults that the inspector can override.
	/// </summary>
	public float speedUpTime = 5.0f;
	public float shieldTime = 10.0f;
	public float ninjutsuTime = 5.0f;
	public float UFOTime = 5.0f;
	public float lightningTime = 5.0f;
	public float charmTime = 5.0f;
	
	public static PropsSystem Instance {
		get;
		private set;
	}
	void Awake () 
	{
		if(Instance == null)
			Instance = this;
		else
			Debug.LogError("Too many PropsSystem!");
	}
	
	/// <summary>
	/// Yields once so the star load runs a frame after startup; a GetStar call before then loads
	/// the star by name instead.
	/// </summary>
	private IEnumerator Start()
	{
		yield return 1;
		starPrefab = LoadProp("Star");
	}
	
	public GameObject GetStar()
	{
		return GetObject(starPrefab, "Star") as GameObject;
	}
	
	public GameObject GetSimpleMissile()
	{
		return GetObject(simpleMissilePrefab, "SimpleMissile") as GameObject;
	}
	
	public GameObject GetSeekerMissile()
	{
		return GetObject(seekerMissilePrefab, "SeekerMissile") as GameObject;
	}
	
	public GameObject GetUFO()
	{
		return GetObject(ufoPrefab, "UFO") as GameObject;
	}
	
	public GameObject GetFaintYellow()
	{
		return GetObject(faintYellowPrefab, "FaintYellow") as GameObject;
	}
	
	public GameObject GetLightning()
	{
		return GetObject(lightningPrefab, "Lightning") as GameObject;
	}
	
	public GameObject GetElectricity()
	{
		return GetObject(lightningPrefab, "Electricity") as GameObject;
	}
	
	public GameObject GetCharm()
	{
		return GetObject(charmPrefab, "Charm") as GameObject;
	}
	
	public GameObject GetInvincible()
	{
		return GetObject(invinciblePrefab, "Invincible") as GameObject;
	}
	
	public GameObject GetNinjutsu()
	{
		return GetObject(ninjutsuPrefab, "Ninjutsu") as GameObject;
	}
	
	public GameObject GetShield()
	{
		return GetObject(ShieldPrefab, "Shield") as GameObject;
	}
	
	public GameObject GetMine()
	{
		return GetObject(minePrefab, "Mine") as GameObject;
	}
	
	public Material GetBodyInvisibleM()
	{
		return GetObject(bodyInvisibleM, "body_invisible") as Material;
	}
	
	public GameObject GetBanana()
	{
		return GetObject(minePrefab, "banana") as GameObject;
	}
	
	public GameObject GetBalloon()
	{
		return GetObject(balloonPrefab, "balloon") as GameObject;
	}
	
	public Material GetInvisibleM()
	{
		return GetObject(invisibleM, "invisible") as Material;
	}
	
	public GameObject GetRoadBlock()
	{
		return GetObject(roadBlockPrefab, "RoadBlock") as GameObject;
	}
	
	/// <summary>
	/// prefab is a value parameter, so a load here does not set the caller's field; every call
	/// whose field is null reads from Resources again.
	/// </summary>
	private Object GetObject(Object  prefab, string name)
	{
		if(prefab == null)
		{
			prefab = LoadProp(name);
			if(prefab == null)
			{
				Debug.LogError("Load Prop '" + name + "' Error!");
				return null;
			}
		}
		return Instantiate(prefab);
	}
	
	private Object LoadProp(string name)
	{
		return Resources.Load(string.Format("Props/{0}", name));	
	}
}
