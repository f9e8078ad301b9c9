/*
 * Flies forward through its Rigidbody at speed and destroys itself after MAX_LIFE seconds. When it
 * touches the collider of its own target, it applies its damage to that target's Health. It then
 * stops its particle effects while letting them fade, removes itself, and spawns the explosion
 * prefab.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(Rigidbody))]
public class Projectile : MonoBehaviour {

	private const float MAX_LIFE = 5f;

	public GameObject target;
	public float speed;
	public float damage;
	public GameObject explosionPrefab;

	private float age;

	// Use this for initialization
	void Start () {
		rigidbody.velocity = transform.forward * speed;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		age += Time.deltaTime;
		if (age >= MAX_LIFE) {
			Destroy(gameObject);
		}
	}

	/**
	 * This is where the damage messages are sent
	 */
	private void OnTriggerEnter(Collider collider) {
		// Only the assigned target counts; other colliders are passed through.
		if (collider.gameObject == target) {
			Damage(collider.gameObject);
			Remove();

			if (explosionPrefab != null) {
				GameObject explosion = Instantiate(explosionPrefab, transform.position, Quaternion.identity) as GameObject;
				Rigidbody body = explosion.GetComponent<Rigidbody>();
				if (body != null) {
					// The explosion drifts on with a tenth of the projectile's velocity, but only
					// if its prefab has a Rigidbody.
					body.velocity = rigidbody.velocity * 0.1f;
				}
			}
		}
	}

	protected void Remove() {
		ParticleSystem[] particleSystems = gameObject.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem part in particleSystems) {
			part.Stop();
			// Detaching and stopping lets the existing particles fade out for up to 4 seconds
			// after the projectile is gone.
			part.transform.parent = null;
			Destroy(part.gameObject, 4.0f);
		}
		Destroy(gameObject);
	}

	protected void Damage(GameObject target) {
		Health h = target.GetComponent<Health>();
		if (h != null) {
			h.Damage(damage);
		}
	}
}
