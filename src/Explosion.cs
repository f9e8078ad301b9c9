/*
 * Runs a short-lived blast effect. It drifts at the velocity given to SetVelocity, which stays
 * zero if that is never called. Each frame it fades its light by lightDecay, and the flare
 * component's tint alpha follows the light intensity. The object destroys itself once its particle
 * systems have emitted and then all emptied.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {

	private Vector3 _velocity;

	private Light _light;

	private ProFlare _flare;

	public float lightDecay = 0.95f;

	private ParticleSystem[] particleSystems;

	private bool started = false;

	// Use this for initialization
	void Start () {
		_light = gameObject.GetComponent<Light>();
		_flare = gameObject.GetComponent<ProFlare>();

		particleSystems = GetComponentsInChildren<ParticleSystem>();
		// With no particle systems the script disables itself, so Update stops and this script
		// never destroys the object.
		if (particleSystems.Length == 0) {
			Debug.LogWarning(this + " not attached to a particle system.");
			enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {

		transform.position += _velocity * Time.deltaTime;

		if (_light != null) {
			// With the default 0.95, an intensity of 1 drops below 0.01 after about 90 frames and
			// is then set to exactly zero, which turns the flare off.
			_light.intensity *= lightDecay;
			if (_light.intensity < 0.01f) {
				_light.intensity = 0;
			}
			if (_flare != null) {
				if (_light.intensity > 0) {
					_flare.enabled = true;
					Color c = _flare.GlobalTintColor;
					c.a = _light.intensity;
					_flare.GlobalTintColor = c;
				}
				else {
					_flare.enabled = false;
				}
			}
		}

		AutoDestroy();
	}

	public void SetVelocity(Vector3 v) {
		_velocity = v;
	}

	private void AutoDestroy() {
		// Counting waits until some system has shown a particle, so the object isn't destroyed on
		// its first frame before emission begins.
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
