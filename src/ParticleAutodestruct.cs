/*
 * Destroys its object once its child particle systems have started emitting and then have no
 * particles left. Without any particle systems it disables itself and destroys nothing.
 */
using UnityEngine;

public class ParticleAutodestruct : MonoBehaviour {

	private ParticleSystem[] particleSystems;

	private bool started = false;

	// Use this for initialization
	void Start () {
		particleSystems = GetComponentsInChildren<ParticleSystem>();
		if (particleSystems.Length == 0) {
			Debug.LogWarning(this + " not attached to a particle system.");
			enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Until the first particle appears, the object is left alone, so systems that start late
		// aren't cut off.
		if (!started) {
			foreach (ParticleSystem pSys in particleSystems) {
				if (pSys.particleCount > 0) {
					started = true;
				}
			}
		}

		if (started) {
			int count = 0;
			foreach (ParticleSystem pSys in particleSystems) {
				count += pSys.particleCount;
			}

			if (count == 0) {
				Destroy(gameObject);
			}
		}
	}
}
