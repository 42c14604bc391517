/*
 * Caches the attached particle system, plays and then immediately stops it on each enable, and
 * calls Simulate with step t on every fixed update.
 */
using UnityEngine;

public class ParticleRewind : MonoBehaviour {

	private ParticleSystem particle;

	private bool rewind;
	private float timeRewind;
	public float t=0.02f;
	
	void Awake()
	{
		particle = GetComponent<ParticleSystem>();
		
		timeRewind = particle.duration/2;
	}
		
	void OnEnable()
	{
		rewind = false;
		
		particle.Play();
		particle.Stop();
	}
	
	void FixedUpdate () {
		
		particle.Simulate(t);
	}
	
	void Update()
	{

	}
}
