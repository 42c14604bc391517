// Stand-in for the Unity engine's rendering, audio, animation and particles: plain data holders
// with the members the scripts call. Nothing is drawn or heard; AudioSource.Play prints its clip.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		/// <summary>
		/// Always gives transparent black, while Unity samples the texture at u, v with bilinear
		/// filtering.
		/// </summary>
		public Color GetPixelBilinear(float u, float v) { return new Color(0, 0, 0, 0); }
	}

	public class Font : Object { }

	public class Shader : Object
	{
		public static int globalMaximumLOD = 600;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Texture GetTexture(string propertyName) { return null; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		Material instance;
		/// <summary>As in Unity, the first read gives this renderer its own copy of the shared material.</summary>
		public Material material
		{
			get
			{
				if (instance == null && sharedMaterial != null) instance = (Material)Instantiate(sharedMaterial);
				return instance;
			}
			set { instance = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 1f;
		public static Camera main { get { return FindMain(); } }
		public static Camera mainCamera { get { return FindMain(); } }
		static Camera FindMain()
		{
			foreach (GameObject go in Engine.objects)
			{
				Camera c = go.GetComponent<Camera>();
				if (go.tag == "MainCamera" && c != null && c.isActiveAndEnabled) return c;
			}
			return null;
		}
		/// <summary>
		/// Returns the world position unchanged, while Unity returns pixel coordinates with the
		/// distance from the camera in z.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
	}

	public class AudioClip : Object
	{
		public int samples = 44100;
		public float length = 1f;
	}

	public class AudioSource : MonoBehaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public int timeSamples;
		public bool isPlaying { get; private set; }
		void OnEnable()
		{
			if (playOnAwake && clip != null) Play();
		}
		public void Play()
		{
			isPlaying = true;
			timeSamples = 0;
			Debug.Log("[audio] " + (clip != null ? clip.name : "(none)"));
		}
		public void Stop() { isPlaying = false; }
		void Update()
		{
			if (!isPlaying || clip == null) return;
			timeSamples += (int)(clip.samples / clip.length * Time.unscaledDeltaTime);
			if (timeSamples < clip.samples) return;
			if (loop) timeSamples = 0;
			else isPlaying = false;
		}
	}

	public class AnimationState
	{
		public string name;
		public float time, speed = 1f, length = 1f;
		public bool enabled;
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState State(string name)
		{
			AnimationState s;
			if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
			return s;
		}
		public AnimationState this[string name] { get { return State(name); } }
		/// <summary>
		/// Any name creates a state and returns true, while Unity's Play returns false when no clip
		/// has that name.
		/// </summary>
		public bool Play(string name)
		{
			foreach (AnimationState s in states.Values) s.enabled = false;
			State(name).enabled = true;
			return true;
		}
		public void CrossFade(string name) { Play(name); }
		public bool IsPlaying(string name) { return State(name).enabled; }
		public void Rewind(string name) { State(name).time = 0f; }
		public void Sample() { }
		public IEnumerator GetEnumerator()
		{
			return new List<AnimationState>(states.Values).GetEnumerator();
		}
	}

	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Simulate(float t) { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
