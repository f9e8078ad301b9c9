/*
 * Turns the emitter's particle emission on and off at random once health falls below burnAt. Lower
 * health makes the emission flicker on more often.
 */
using UnityEngine;

public class HullBurn : MonoBehaviour {

	public Health health;
	public GameObject emitter;
	public float burnAt;

	private ParticleSystem[] particleSystems;
	private bool dead = false;

	// Use this for initialization
	void Start () {
		particleSystems = emitter.GetComponentsInChildren<ParticleSystem>();

		foreach (ParticleSystem part in particleSystems) {
			part.enableEmission = false;
		}
	}
	
	// Update is called once per frame
	void Update () {

		bool emission = false;
		if (health.HealthPercent < burnAt) {
			float rand = Random.Range(0, burnAt);
			// Example: with burnAt 0.5 and health 0.2, the random value beats 0.3 in about 40% of
			// frames; from health 0.4 upward it never does.
			if (rand > health.HealthPercent + 0.1f) {
				emission = true;
			}
		}

		foreach (ParticleSystem part in particleSystems) {
			part.enableEmission = emission;
		}
	}
}
