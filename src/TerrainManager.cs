using UnityEngine;

public class TerrainManager : MonoBehaviour
{
	public static TerrainManager Instance{get;private set;}

	private Transform terrainTransform;
	private Texture2D             controlTexture;

	/// <summary>
	/// Indexed by (int)TerrainType, so the order must match the enum order.
	/// </summary>
	private bool[] terrainShowPath = new bool[]{
		true,  // lightSand
		true,  // greySand
		true,  // grass
		false, // rock
		false, // asphalt
	};

	/// <summary>
	/// Index matches the control texture channel picked by GetMaxComponent: 0 red, 1 green, 2 blue,
	/// 3 alpha.
	/// </summary>
	public  TerrainType[] colorTerrain = new TerrainType[]
	{
		TerrainType.LightSand,  // red
		TerrainType.GreySand,   // blue
		TerrainType.Grass,  // Greed
		TerrainType.Rock,   // White
	};

	private  float[] channels = new float[4];

	private void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
		else
		{
			Debug.LogError("Too many TerrainManager!");
		}
	}

	// Use this for initialization
	void Start ()
	{
		terrainTransform = GameObject.FindGameObjectWithTag("Terrain").transform;
		if (terrainTransform)
		{
			// Reads the splat map from the terrain material's "_Control" texture; it must be
			// readable for GetPixelBilinear to work.
			controlTexture = terrainTransform.renderer.material.GetTexture("_Control") as Texture2D;
		}
		else
		{
			Debug.LogError("Cann't find terrain gameobject");
		}
	}

	public bool IsTerrain(Transform t)
	{
		return t == terrainTransform;
	}

	/// <summary>
	/// uv is in 0..1 texture space; the channel with the largest weight at that point decides the
	/// ground type.
	/// </summary>
	public TerrainType GetTerrainType(Vector2 uv)
	{
		Color color = controlTexture.GetPixelBilinear(uv.x, uv.y);

		int maxColorIdx = GetMaxComponent(color);

		return colorTerrain[maxColorIdx];

	}

	/// <summary>
	/// Ties keep the earlier channel, so equal red and green give index 0. Reuses the field channels
	/// to avoid allocating per call.
	/// </summary>
	private int GetMaxComponent(Color c)
	{
		channels[0] = c.r;
		channels[1] = c.g;
		channels[2] = c.b;
		channels[3] = c.a;

		int idx = 0;
		float max = channels[0];

		for (int i = 1; i < channels.Length; i++)
		{
			if (channels[i] > max)
			{
				max = channels[i];
				idx = i;
			}
		}
		return idx;
	}

	public bool IsShowPath(TerrainType t)
	{
		return terrainShowPath[(int)t];
	}

}
