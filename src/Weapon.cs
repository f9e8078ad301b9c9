/*
 * Fires salvos at currentTarget. The weapon charges for 1 / salvoRate seconds and loads salvoSize
 * shots. It then fires one shot every shotDelay seconds while a target is set. Fire spawns a
 * projectile aimed at the target and hands it this weapon's damage and target.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {

	public GameObject currentTarget;

	public AudioClip fireSound;
	public GameObject projectilePrefab;
	public int damage;
	public float range;
	public float salvoRate;
	public int salvoSize;
	public float shotDelay;

	private float _salvoCharge;
	private float _salvoCount;
	private float _shotCharge;

	// Use this for initialization
	void Start () {
		if (salvoRate <= 0.0f) {
			salvoRate = 1.0f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Example: a salvoRate of 0.5 charges for 2 seconds; with salvoSize 3 and shotDelay 0.2,
		// three shots then leave about 0.2 seconds apart.
		if (_salvoCharge < (1.0f / salvoRate)) {
			_salvoCharge += Time.deltaTime;
		}
		else {
			if (_salvoCount > 0) {
				if (_shotCharge < shotDelay) {
					_shotCharge += Time.deltaTime;
				}
				else if (currentTarget != null) {
					Fire(currentTarget);
				}
			}
			else {
				// The charge resets only after the last shot, so the wait for the next salvo
				// starts when the current salvo ends.
				_salvoCharge = 0.0f;
				_salvoCount = salvoSize;
			}
		}
	}

	public GameObject Fire(GameObject target) {
		if (projectilePrefab == null) {
			return null;
		}

		GameObject ammo = Instantiate(projectilePrefab, transform.position, Quaternion.identity) as GameObject;
		ammo.transform.LookAt(target.transform);
		Projectile m = ammo.GetComponent<Projectile>();
		m.damage = damage;
		m.target = target;

		_shotCharge = 0.0f;
		_salvoCount--;

		if (fireSound != null) {
			AudioSource.PlayClipAtPoint(fireSound, transform.position);
		}

		return ammo;
	}
}
